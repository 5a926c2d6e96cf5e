// Stand-in for FX Maker's NsEffectManager: passes speed and activation changes to the effect
// behaviours under an object.
using UnityEngine;

public class NsEffectManager
{
    public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
    {
        foreach (NcEffectBehaviour behaviour in target.GetComponentsInChildren<NcEffectBehaviour>(true))
        {
            behaviour.OnUpdateEffectSpeed(fSpeedRate, true);
        }
    }

    public static void SetActiveRecursively(GameObject target, bool bActive)
    {
        foreach (NcEffectBehaviour behaviour in target.GetComponentsInChildren<NcEffectBehaviour>(true))
        {
            behaviour.OnSetActiveRecursively(bActive);
        }
        foreach (Transform transform in target.GetComponentsInChildren<Transform>(true))
        {
            transform.gameObject.SetActive(bActive);
        }
    }
}
