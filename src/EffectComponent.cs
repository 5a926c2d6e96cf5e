/*
 * Runs the attached Effect's Update every frame, when one is set, and keeps its GameObject across
 * scene loads if the static flag is true at Awake.
 */
using UnityEngine;

public class EffectComponent: MonoBehaviour
{
    //是否DontDestroyOnLoad
    public static bool global_dontDestroyOnLoad = false;

    Effect m_effect = null;

    void Awake()
    {
        if (global_dontDestroyOnLoad)
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    void Update ()
    {
        if (m_effect != null)
            m_effect.Update();
    }

    public void SetEffect(Effect effect)
    {
        m_effect = effect;
    }
}
