using UnityEngine;

/// <summary>
/// An anchor point on a live skeleton: its part, its path from the character root and its node.
/// </summary>
[System.Serializable]
public class SkeletonAnchorPoint
{
    public string name;
    public SkeletonAnchorPosition position;
    public string path;
    public Transform transform;
}
