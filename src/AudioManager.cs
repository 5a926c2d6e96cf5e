/*
 * Holds five AudioSources and exposes them through a static Instance set in Awake. The last Awake
 * wins, and Instance is null before any Awake. PlayBGM stops the victory sound and restarts the
 * background music from its start.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{
    public AudioSource bgm;
    public AudioSource beHit;
    public AudioSource hit;
    public AudioSource victory;
    public AudioSource swoosh;
    
    private static AudioManager s_instance;
    
    void Awake()
    {
        s_instance = this;
    }
    
    public static AudioManager Instance
    {
        get
        {
            return s_instance;
        }
    }
    
    public void PlayBGM()
    {
        victory.Stop();
        bgm.Stop();
        bgm.Play();
    }
    
    public void PlayBeHit()
    {
        beHit.Play();
    }
    
    public void PlayHit()
    {
        hit.Play();
    }

    public void PlayVictory()
    {
        victory.Play();
    }
    
    public void PlaySwoosh()
    {
        swoosh.Play();
    }

}
