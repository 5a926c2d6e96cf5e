/*
 * Records and restores a character's skeleton attachment points by turning transforms into paths
 * relative to the character object and back. RecordSkeleton stores each anchor point's and added
 * node's relative path, captures the added nodes' attributes, and rebuilds a name-keyed attribute
 * map. RestoreSkeleton resolves those stored paths, creating any missing child transforms with
 * that map. GetSkeletonData packs the recorded paths and attributes into a new SkeletonData asset
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skeleton : MonoBehaviour
{
    public string skName;
    public GameObject character;
    public SkeletonAnchorPoint[] anchorPoints;
    public TransformNode[] addedNodes;

    /// <summary>
    /// Maps attribute name to the added node's attribute; it is filled only by AddAttributes during
    /// RecordSkeleton, and RestoreSkeleton hands it to CreateChildTransform.
    /// </summary>
    private Dictionary<string, TransformAttribute> m_attributes = new Dictionary<string, TransformAttribute>();
    public void RecordSkeleton()
    {
        if (character == null)
        {
            CLog.LogError("RecordSkeleton failed: character object is not set!");
            return;
        }
        string characterName = character.name;
        CLog.Log("Start Record Skeleton for " + characterName);
        Transform characterTransform = character.transform;

        foreach (SkeletonAnchorPoint anchorPoint in anchorPoints)
        {
            string path = TransformUtil.CalRelativePath(characterTransform, anchorPoint.transform);
            // An unresolved path is warned about and skipped, so the anchor point keeps whatever
            // path it held before.
            if (path == null)
            {
                CLog.LogWarning("Skeleton Anchor Point not found for " + characterName + " part(" + anchorPoint.position + ")");
                continue;
            }
            anchorPoint.path = path;
            CLog.Log("Skeleton Anchor Point recorded for " + characterName + " part(" + anchorPoint.position + "): " + anchorPoint.path);
        }

        foreach (TransformNode node in addedNodes)
        {
            string path = TransformUtil.CalRelativePath(characterTransform, node.transform);
            if (path == null)
            {
                CLog.LogWarning("Skeleton Added Node not found for " + characterName + " part(" + node.attribute.name + ")");
                continue;
            }
            node.path = path;
            // Attributes are captured only for nodes whose path resolved.
            node.attribute.Record(node.transform);
            CLog.Log("Skeleton Added Node recorded for " + characterName + " part(" + node.attribute.name + "): " + node.path);
        }

        // Built from every added node, including ones whose path failed above.
        AddAttributes();
        CLog.Log("All Skeleton Anchor Point & Added Node recorded for " + characterName);
    }

    private void AddAttributes()
    {
        // Clearing first lets repeated recordings run without each name colliding with its own
        // earlier entry.
        m_attributes.Clear();
        foreach (TransformNode node in addedNodes)
        {
            TransformAttribute attribute = node.attribute;
            // On duplicate names the first node wins and later ones are logged and left out.
            if (m_attributes.ContainsKey(attribute.name))
            {
                CLog.LogError("TransformAttribute has the same key! attribute = " + attribute);
                continue;
            }
            m_attributes.Add(attribute.name, attribute);
        }
    }

    public void RestoreSkeleton()
    {
        if (character == null)
        {
            CLog.LogError("Restore Skeleton failed: character object is not set!");
            return;
        }
        string characterName = character.name;
        CLog.Log("Start Restore Skeleton for " + characterName);
        Transform characterTransform = character.transform;

        foreach (SkeletonAnchorPoint anchorPoint in anchorPoints)
        {
            // An existing transform at the stored path is reused; only a failed lookup falls
            // through to creation below.
            anchorPoint.transform = TransformUtil.FindChildTransform(characterTransform, anchorPoint.path);
            if (anchorPoint.transform != null)
            {
                CLog.Log("Skeleton Anchor Point restored for " + characterName + " part(" + anchorPoint.position + "): " + anchorPoint.path);
                continue;
            }

            // The attribute map is the one built by the last RecordSkeleton on this instance and
            // is empty if none ran.
            anchorPoint.transform = TransformUtil.CreateChildTransform(characterTransform, anchorPoint.path, m_attributes);
            CLog.Log("Skeleton Anchor Point not found, so create it autoly for " + characterName + " part(" + anchorPoint.position + "): " + anchorPoint.path);
        }

        if (addedNodes.Length > 0)
        {
            foreach (TransformNode node in addedNodes)
            {
                node.transform = TransformUtil.FindChildTransform(characterTransform, node.path);
                if (node.transform != null)
                {
                    CLog.Log("Skeleton Added Node restored for " + characterName + " node(" + node.attribute.name + "): " + node.path);
                    continue;
                }

                node.transform = TransformUtil.CreateChildTransform(characterTransform, node.path, m_attributes);
                CLog.Log("Skeleton Added Node not found, so create it autoly for " + characterName + " part(" + node.attribute.name + "): " + node.path);
            }
        }
        CLog.Log("All Skeleton Anchor Point & Added Node restored for " + characterName);
    }

    /// <summary>
    /// Each entry is copied into a newly created object through SetBy, so the returned data does
    /// not share anchor or attribute objects with this component; with 3 anchor points and 2 added
    /// nodes it gets arrays of lengths 3 and 2.
    /// </summary>
    public SkeletonData GetSkeletonData()
    {
        int anchorPointCount = anchorPoints.Length;
        SkeletonAnchorPointData[] anchorPointDatas = new SkeletonAnchorPointData[anchorPointCount];
        for (int i = 0; i < anchorPointCount; i++)
        {
            anchorPointDatas[i] = new SkeletonAnchorPointData();
            anchorPointDatas[i].SetBy(anchorPoints[i]);
        }

        int attributeCount = addedNodes.Length;
        TransformAttribute[] attributes = new TransformAttribute[attributeCount];
        for (int i = 0; i < attributeCount; i++)
        {
            attributes[i] = new TransformAttribute();
            attributes[i].SetBy(addedNodes[i].attribute);
        }

        // The instance is created in memory only and not saved as an asset here.
        SkeletonData data = ScriptableObject.CreateInstance<SkeletonData>();
        data.skName = skName;
        data.anchorPoints = anchorPointDatas;
        data.attributes = attributes;
        return data;
    }
}
