// Stand-in for FX Maker's NcEffectBehaviour: the base of the effect behaviours, with hooks for
// the effect's animation state, speed and activation that do nothing here.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
    public enum State
    {
        INACTIVE = 0,
        ACTIVE = 1,
    }

    /// <summary>
    /// -1: no animation state.
    /// </summary>
    public virtual int GetAnimationState()
    {
        return -1;
    }

    public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
    {
    }

    public virtual void OnSetActiveRecursively(bool bActive)
    {
    }
}
