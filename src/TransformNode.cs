/*
 * Pairs a transform with its recorded path and attribute.
 */
using UnityEngine;

[System.Serializable]
public class TransformNode
{
    public Transform transform;
    public string path;
    public TransformAttribute attribute;
}
