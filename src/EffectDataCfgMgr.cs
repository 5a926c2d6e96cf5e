/*
 * Holds one EffectDataCfg per aniform index in a lazily created singleton and looks up EffectData
 * by index and effect name. The static Load builds a config from a Resources asset, which is then
 * registered with Add.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectDataCfgMgr
{
    private static EffectDataCfgMgr m_instance = null;
    private Dictionary<int, EffectDataCfg> m_datas = new Dictionary<int, EffectDataCfg>();

    private EffectDataCfgMgr()
    {

    }

    public static EffectDataCfgMgr Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new EffectDataCfgMgr();
            return m_instance;
        }
    }

    #region 资源相关操作
    //加载
    public static EffectDataCfg Load(string assetName)
    {
        // Instantiates a copy of the asset, takes its EffectDataCfg component and calls Prepare on
        // it before returning it; a missing asset returns null.
        UnityEngine.Object srcObject = Resources.Load(assetName);
        if (srcObject == null)
        {
            return null;
        }

        GameObject srcGo = GameObject.Instantiate(srcObject) as GameObject;
        EffectDataCfg data = srcGo.GetComponent<EffectDataCfg>();
        data.Prepare();

        return data;
    }
    #endregion

    public void Add(int aniformIndex, EffectDataCfg data)
    {
        // The indexer overwrites any config already stored under this index, so a second Add for
        // the same index replaces the first.
        m_datas[aniformIndex] = data;
        Debug.Log("Add aniformIndex: " + aniformIndex + ", data: " + data);
    }

    public void Remove(int aniformIndex)
    {
        if (!Contains(aniformIndex))
            return;
        m_datas.Remove(aniformIndex);
    }

    public void Clean()
    {
        m_datas.Clear();
    }

    public EffectDataCfg Get(int aniformIndex)
    {
        if (!Contains(aniformIndex))
            return null;
        EffectDataCfg cfg = m_datas[aniformIndex];
        return cfg;
    }

    public bool Contains(int aniformIndex)
    {
        if (m_datas.ContainsKey(aniformIndex))
            return true;
        return false;
    }

	/// <param name="aniformIndex">动作ID.</param>
	/// <param name="fxName">名称.</param>
    public EffectData GetData(int aniformIndex, string fxName)
    {
        // Returns null when no config is registered for the index; otherwise the lookup by effect
        // name is done by the config itself.
        EffectDataCfg cfg = Get(aniformIndex);
        if (cfg == null)
            return null;
        EffectData data = cfg.GetData(fxName);
        return data;
    }
}
