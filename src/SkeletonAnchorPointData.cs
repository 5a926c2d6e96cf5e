/*
 * Serializable record of an anchor point's name, position and path, filled from a
 * SkeletonAnchorPoint and printable as multi-line text.
 */
using UnityEngine;
using System.Text;

[System.Serializable]
public class SkeletonAnchorPointData
{
    public string name;
    public SkeletonAnchorPosition position;
    public string path;

    public SkeletonAnchorPointData()
    {

    }

    /// <summary>
    /// Overwrites all three fields from anchorPoint, which must not be null.
    /// </summary>
    public void SetBy(SkeletonAnchorPoint anchorPoint)
    {
        name = anchorPoint.name;
        position = anchorPoint.position;
        path = anchorPoint.path;
    }

    /// <summary>
    /// Prints a header line, then one line each for name, position and path, with no trailing
    /// newline.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("[SkeletonAnchorPointData]: ");
        sb.AppendLine();
        sb.Append("name = " + name);
        sb.AppendLine();
        sb.Append("position = " + position);
        sb.AppendLine();
        sb.Append("path = " + path);

        return sb.ToString();
    }
}
