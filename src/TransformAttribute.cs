/*
 * Serializable snapshot of a Transform's name and its local position, rotation and scale. Record
 * captures these values, Restore writes them back, and SetBy copies them from another snapshot.
 */
using UnityEngine;

[System.Serializable]
public class TransformAttribute
{
    public string name;
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;

    public TransformAttribute()
    {
    }

    /// <summary>
    /// Local values are relative to the parent, so Restore reproduces the same world pose only
    /// under the same parent.
    /// </summary>
    public void Record(Transform transform)
    {
        name = transform.name;
        localPosition = transform.localPosition;
        localRotation = transform.localRotation;
        localScale = transform.localScale;
    }

    public void Restore(Transform transform)
    {
        // Restore also renames the transform to the recorded name.
        transform.name = name;
        transform.localPosition = localPosition;
        transform.localRotation = localRotation;
        transform.localScale = localScale;
    }

    public void SetBy(TransformAttribute attribute)
    {
        name = attribute.name;
        localPosition = attribute.localPosition;
        localRotation = attribute.localRotation;
        localScale = attribute.localScale;
    }
}
