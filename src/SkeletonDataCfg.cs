/*
 * Serves as the scene-wide registry of skeleton data assets keyed by skName, set up when the
 * component's Awake runs. Callers reach it through Instance to look up a skeleton by name and
 * resolve an anchor point transform on a given object.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkeletonDataCfg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance is null before any instance has awoken, and the last one to awake
    /// replaces it.
    /// </summary>
    private static SkeletonDataCfg m_instance;
    public static SkeletonDataCfg Instance
    {
        get
        {
            return m_instance;
        }
    }

    public SkeletonData[] m_datas;
    private Dictionary<string, SkeletonData> m_dataDict = new Dictionary<string, SkeletonData>();

    private void Awake()
    {
        m_instance = this;
        Init();
    }

    private void Init()
    {
        m_dataDict.Clear();
        foreach (SkeletonData data in m_datas)
        {
            // Every asset is initialised before the duplicate check, even one that is then
            // skipped.
            data.Init();
            // On duplicate names the first asset is kept.
            if (m_dataDict.ContainsKey(data.skName))
            {
                CLog.LogError("SkeletonData has the same key! data = " + data);
                continue;
            }
            m_dataDict.Add(data.skName, data);
        }
    }

    /// <summary>
    /// 根据骨骼类型和骨骼部位值，获取定位点
    /// </summary>
    public Transform GetSkeletonAnchorPointTransform(GameObject skeletonObj, string skeletonName, SkeletonAnchorPosition position)
    {
        Transform skeletonTransform = skeletonObj.transform;
        SkeletonData data = GetSkeletonData(skeletonName);
        // An unknown skeleton name yields null rather than an error.
        if (data == null)
        {
            return null;
        }
        return data.GetAnchorPointTransform(skeletonObj, position);
    }

    public SkeletonData GetSkeletonData(string skeletonName)
    {
        SkeletonData data = null;
        m_dataDict.TryGetValue(skeletonName, out data);
        return data;
    }
}
