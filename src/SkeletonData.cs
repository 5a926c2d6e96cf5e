/*
 * Stores a named skeleton's anchor point data and node attributes as a ScriptableObject, and
 * resolves anchor points to transforms on a given skeleton object. Init must run before lookups,
 * because it builds the two private dictionaries from the serialized arrays.
 * GetAnchorPointTransform finds the anchor's stored path under the object or creates it using the
 * attribute dictionary.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[System.Serializable]
public class SkeletonData : ScriptableObject
{
    public string skName;
    public SkeletonAnchorPointData[] anchorPoints;
    public TransformAttribute[] attributes;

    /// <summary>
    /// Lookup tables filled by Init; until it runs every lookup returns null.
    /// </summary>
    private Dictionary<SkeletonAnchorPosition, SkeletonAnchorPointData> m_anchorPointDict = new Dictionary<SkeletonAnchorPosition, SkeletonAnchorPointData>();
    private Dictionary<string, TransformAttribute> m_attributeDict = new Dictionary<string, TransformAttribute>();

    public void Init()
    {
        m_anchorPointDict.Clear();
        foreach (SkeletonAnchorPointData anchorPoint in anchorPoints)
        {
            // On duplicate positions the first entry is kept and later ones are logged and
            // skipped.
            if (m_anchorPointDict.ContainsKey(anchorPoint.position))
            {
                CLog.LogError("SkeletonAnchorPointData has the same key! anchorPoint = " + anchorPoint);
                continue;
            }
            m_anchorPointDict.Add(anchorPoint.position, anchorPoint);
        }

        m_attributeDict.Clear();
        foreach (TransformAttribute attribute in attributes)
        {
            // Same first-wins rule for attribute names.
            if (m_attributeDict.ContainsKey(attribute.name))
            {
                CLog.LogError("TransformAttribute has the same key! attribute = " + attribute);
                continue;
            }
            m_attributeDict.Add(attribute.name, attribute);
        }
    }

    public SkeletonAnchorPointData GetAnchorPointData(SkeletonAnchorPosition position)
    {
        SkeletonAnchorPointData pointData = null;
        // TryGetValue leaves pointData null when the position is absent.
        m_anchorPointDict.TryGetValue(position, out pointData);
        return pointData;
    }

    /// <summary>
    /// 根据骨骼部位获取定位点
    /// </summary>
    public Transform GetAnchorPointTransform(GameObject skeletonObj, SkeletonAnchorPosition position)
    {
        SkeletonAnchorPointData pointData = GetAnchorPointData(position);
        if (pointData == null)
        {
            return null;
        }
        Transform skeletonTransform = skeletonObj.transform;
        string path = pointData.path;
        // A missing transform at the stored path is created on the spot, so a known position
        // always yields a transform here.
        Transform pointTransform = TransformUtil.FindChildTransform(skeletonTransform, path);
        if (pointTransform == null)
        {
            pointTransform = TransformUtil.CreateChildTransform(skeletonTransform, path, m_attributeDict);
        }
        return pointTransform;
    }

    /// <summary>
    /// Lists the name, the anchor count and each anchor on its own line; attributes are not
    /// included.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("[SkeletonData]: ");
        sb.Append("skName = " + skName);
        sb.Append(" ");
        sb.Append("anchorPointCount = " + anchorPoints.Length);
        foreach(SkeletonAnchorPointData anchorPoint in anchorPoints)
        {
            sb.AppendLine();
            sb.Append(anchorPoint.ToString());
        }
        return sb.ToString();
    }
}
