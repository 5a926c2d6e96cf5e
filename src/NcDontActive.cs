/*
 * Destroys the host GameObject as soon as this component's Awake runs.
 */
using UnityEngine;

public class NcDontActive : NcEffectBehaviour
{
    void Awake()
    {
        Destroy(gameObject);
    }

    void OnEnable()
    {
    }
}
