/*
 * Sets up the effect system when the scene starts: it registers itself as the static instance in
 * Awake, then in Start turns on DontDestroyOnLoad for effect components and loads the animation
 * effect config, handing it to FXLoader.
 */
using UnityEngine;
using FileHelpers;



public class EffectModule : MonoBehaviour
{

    static EffectModule m_instance = null;

    public FXDNS fxDNS;

    AniformFXCfg m_aniformFXCfg = null;

    public static EffectModule Instance
    {
        get
        {
            return m_instance;
        }
    }

    void Awake()
    {
        m_instance = this;
    }

    void Start()
    {
        OnLoad();
    }

    //------------------------------------------------
    //载入
    public void OnLoad()
    {

        // Set before loading, so effect components awakened after this point survive scene
        // changes.
        EffectComponent.global_dontDestroyOnLoad = true;
        m_aniformFXCfg = new AniformFXCfg();
        m_aniformFXCfg.Load("aniform_fx_cfg");

        FXLoader.LoadFX(m_aniformFXCfg);
    }

    //当前战场结束
    public void OnRelease()
    {

    }

    /// <summary>
    /// 得到动效配置
    /// </summary>
    /// <returns></returns>
    public AniformFXCfg GetFXCfg()
    {
        return m_aniformFXCfg;
    }
}
