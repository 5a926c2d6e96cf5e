/*
 * Holds an inspector-edited array of EffectData on a GameObject kept across scene loads. Prepare
 * builds a name index over the array, and GetData looks entries up by name or by position. Copy
 * overwrites a range of this array with entries from another config. Dictionary values and array
 * elements are the same objects, so Copy's edits also show through name lookups.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectDataCfg : MonoBehaviour
{
    //数据
    public EffectData[] m_datas;
    //字典：方便查询
    private Dictionary<string, EffectData> m_dataDict;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Must run before GetData(string), since m_dataDict is only built here.
    /// </summary>
    public void Prepare()
    {
        Dictionary<string, EffectData> dataDict = new Dictionary<string, EffectData>();

        foreach (EffectData data in m_datas)
        {
            string key = data.name;
            if (dataDict.ContainsKey(key))
            {
                // The first entry with a given name is kept; later duplicates are only logged.
                CLog.LogError(string.Format("EffectData {0} has the same key! effectData = {1}", gameObject.name, key));
            }
            else
            {
                dataDict.Add(key, data);
            }
        }

        m_dataDict = dataDict;
    }

    public EffectData GetData(string name)
    {
        EffectData data = null;
        // An unknown name leaves data as null; a null name makes TryGetValue throw.
        m_dataDict.TryGetValue(name, out data);
        return data;
    }

    public EffectData GetData(int index)
    {
        if (!IsValidIndex(index))
        {
            return null;
        }

        return m_datas[index];
    }

    public bool IsValidIndex(int index)
    {
        if (index < 0 || index > m_datas.Length - 1)
        {
            return false;
        }

        return true;
    }

    public bool Copy(EffectDataCfg src, int srcStartIndex, int srcEndIndex, int dstStartIndex)
    {
        // The source range is inclusive: start 2 and end 4 give 3 entries, written to
        // dstStartIndex through dstStartIndex + 2. If the end is before the start, the count is at
        // most 0 and the method returns true without copying.
        int srcCount = srcEndIndex - srcStartIndex + 1;
        for (int index = 0; index < srcCount; ++index)
        {
            EffectData srcData = src.GetData(srcStartIndex + index);
            if (srcData == null)
            {
                // Entries copied before the failing index stay overwritten.
                return false;
            }

            EffectData dstData = GetData(dstStartIndex + index);
            if (dstData == null)
            {
                return false;
            }

            // Set changes the stored entry in place.
            dstData.Set(srcData);
        }

        return true;
    }

}
