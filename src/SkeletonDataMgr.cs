/*
 * Keeps one lazily created manager that maps integer indices to SkeletonData and looks up anchor
 * transforms on a skeleton object through the stored data. Load is static and separate from the
 * map: it reads a SkeletonData asset from Resources and calls Init on it before returning it.
 * Callers must Add the result themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkeletonDataMgr
{
    private static SkeletonDataMgr m_instance = null;
    private Dictionary<int, SkeletonData> m_datas = new Dictionary<int, SkeletonData>();

    private SkeletonDataMgr()
    {

    }

    public static SkeletonDataMgr Instance
    {
        get
        {
            // Created on first access and reused afterwards.
            if (m_instance == null)
            {
                m_instance = new SkeletonDataMgr();
            }
            return m_instance;
        }
    }

    public static SkeletonData Load(string assetName)
    {
        // Yields null when the asset is missing or is not a SkeletonData; Init runs only on an
        // asset that was found.
        var data = Resources.Load(assetName, typeof(SkeletonData)) as SkeletonData;

        if (data != null)
        {
            data.Init();
        }
        return data;
    }

    public void Clean()
    {
        m_datas.Clear();
    }

    public void Add(int aniformIndex, SkeletonData data)
    {
        // Assigning through the indexer replaces an existing entry instead of throwing.
        m_datas[aniformIndex] = data;
    }

    public void Remove(int aniformIndex)
    {
        // Removing an index that is not stored does nothing.
        if (!Contains(aniformIndex))
            return;
        m_datas.Remove(aniformIndex);
    }

    public SkeletonData Get(int aniformIndex)
    {
        // An unknown index returns null rather than throwing KeyNotFoundException.
        if (!Contains(aniformIndex)) return null;
        return m_datas[aniformIndex];
    }

    public bool Contains(int aniformIndex)
    {
        if (m_datas.ContainsKey(aniformIndex))
        {
            return true;
        }
        return false;
    }

    public Transform GetSkeletonTransform(GameObject skeletonObj, int aniformIndex, SkeletonAnchorPosition position)
    {
        Transform destTransform = skeletonObj.transform;
        SkeletonData skeletonData = Get(aniformIndex);
        // Returns null when no data is registered for aniformIndex; skeletonObj must not be null
        // because its transform is read first.
        if (skeletonData == null) return null;

        Transform trans = skeletonData.GetAnchorPointTransform(skeletonObj, position);

        return trans;
    }
}
