/*
 * Forwards effect speed changes and recursive activation from the object that carries this
 * component to a separate linked GameObject, using NsEffectManager.
 */
using UnityEngine;

public class NcDetachObject : NcEffectBehaviour
{
    public GameObject m_LinkGameObject;

    /// <summary>
    /// Adds the component to parentObj and stores linkObject in it, so later speed and activation
    /// calls on parentObj reach the linked object.
    /// </summary>
    public static NcDetachObject Create(GameObject parentObj, GameObject linkObject)
    {
        NcDetachObject detachObject = parentObj.AddComponent<NcDetachObject>();
        detachObject.m_LinkGameObject = linkObject;

        return detachObject;
    }

    public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
    {
        // Speed is forwarded only when bRuntime is true; other speed updates are ignored here.
        if (bRuntime)
        {
            NsEffectManager.AdjustSpeedRuntime(m_LinkGameObject, fSpeedRate);
        }
    }

    public override void OnSetActiveRecursively(bool bActive)
    {
        if (m_LinkGameObject != null)
        {
            NsEffectManager.SetActiveRecursively(m_LinkGameObject, bActive);
        }
    }
}
