/*
 * Show picks a random blood object and tweens a value from 1 to 0 over 0.5 s with iTween, which
 * calls UpdateBlood on that object each step. Show requires an Awake to have set the instance.
 */
using UnityEngine;

public class BloodController : MonoBehaviour
{
    public GameObject[] bloods;
    
    private static BloodController s_instance;
    private int m_bloodIndex;
    
    void Awake()
    {
        s_instance = this;
    }
    
    public static void Show()
    {
        s_instance.ShowBlood();
    }

    private void ShowBlood()
    {
        iTween.ValueTo(bloods[RandomUtil.GetRandomInt(0, bloods.Length)], iTween.Hash("from", 1, "to", 0, "onupdate", "UpdateBlood", "time", 0.5f));
    }
    
    
}
