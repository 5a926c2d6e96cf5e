// Stand-in for FX Maker's NgObject helpers.
using UnityEngine;

public class NgObject
{
    /// <summary>
    /// Not null and active in the hierarchy.
    /// </summary>
    public static bool IsActive(GameObject target)
    {
        return target != null && target.activeInHierarchy;
    }
}
