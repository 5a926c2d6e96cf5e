using UnityEngine;

/// <summary>
/// Queues effects on EffectMgr: scene effects by name, and the effects of an aniform's animation.
/// </summary>
public class PlayEffect
{
    /// <summary>
    /// Plays an effect of the fight set. Returns its id, or 0 when there is no effect of that name.
    /// </summary>
    public static long PlayFX(bool isUI, string fxName, EffectScene scene)
    {
        EffectData data = EffectDataCfgMgr.Instance.GetData(EffectConst.ANIFORM_INDEX_FIGHT, fxName);
        if (data == null)
        {
            CLog.LogError("PlayFX: no effect named " + fxName);
            return 0;
        }
        int layer = isUI ? LayerMask.NameToLayer("UI") : -1;
        return EffectMgr.Instance.AddEvent(EffectEvent.EventCreateFX(null, null, data, CreatePlayData(scene, layer), 0));
    }

    /// <summary>
    /// Plays the effects that the aniform's AF table lists for the animation, each after its delay.
    /// </summary>
    public static void PlayAnimFX(GameObject aniform, string animationName)
    {
        int aniformIndex = AniformInfo.GetAniformInfo(aniform.name).aniformIndex;
        AFPrototype prototype = AFCfgMgr.Instance.Get(aniformIndex, animationName);
        if (prototype == null)
        {
            return;
        }
        for (int i = 0; i < prototype.fxNames.Count; i++)
        {
            string realName = EffectModule.Instance.fxDNS.GetRealFXName(prototype.fxNames[i], aniformIndex);
            EffectData data = EffectDataCfgMgr.Instance.GetData(aniformIndex, realName);
            if (data == null)
            {
                CLog.LogError("PlayAnimFX: no effect named " + realName + " for aniform " + aniformIndex);
                continue;
            }
            EffectPlayData playData = CreatePlayData(EffectScene.Fight, prototype.layer);
            SkeletonData skeletonData = SkeletonDataMgr.Instance.Get(aniformIndex);
            EffectMgr.Instance.AddEvent(EffectEvent.EventCreateFX(aniform, skeletonData, data, playData, prototype.fxDelays[i]));
        }
    }

    private static EffectPlayData CreatePlayData(EffectScene scene, int layer)
    {
        EffectPlayData playData = new EffectPlayData();
        playData.speedRate = 1;
        playData.scene = scene;
        playData.layer = layer;
        return playData;
    }
}
