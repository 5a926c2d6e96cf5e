/*
 * Turns queued effect events into running effects and keeps the live effects keyed by a generated
 * long ID. Callers queue events with AddEvent and get back the ID that the effect will carry. Each
 * frame, Update drains the events whose own Update reports them ready: create events spawn an
 * FXEffect and register it, and delete events stop an effect found by ID or by owner and name. The
 * Stop and Find methods search the registered effects, and DisAttachEffect removes an effect from
 * the registry.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectMgr : MonoBehaviour
{
    /// <summary>
    /// 存储为此帧Effect事件
    /// </summary>
    List<EffectEvent> m_events = new List<EffectEvent>();

    /// <summary>
    /// 存储Effect
    /// </summary>
    Dictionary<long, Effect> m_effects = new Dictionary<long, Effect>();

    /// <summary>
    /// EffectID count
    /// </summary>
    long m_idCount = 0;

    /// <summary>
    /// instance
    /// </summary>
    static EffectMgr m_instance;

    /// <summary>
    /// Instance is not set here but in Awake, so it stays null until the component has awakened.
    /// </summary>
    public EffectMgr()
    {

    }

    /// <summary>
    /// EffectMgr instance
    /// </summary>
    public static EffectMgr Instance
    {
        get
        {
            return m_instance;
        }
    }

    void Awake()
    {
        m_instance = this;
    }

    //清除
    public void Clear()
    {
        // Resetting the counter makes the next AddEvent hand out ID 1 again.
        m_events.Clear();
        m_effects.Clear();

        m_idCount = 0;
    }

    void Update()
    {
        ProcessEvents();
    }

    //添加动效事件
    public long AddEvent(EffectEvent e)
    {
        // The ID is assigned at queue time, so the caller can stop the effect by that ID before it
        // has been spawned.
        AutoIncreaseId(e);
        m_events.Add(e);
        return e.effectId;
    }
    //自增长ID
    public void AutoIncreaseId(EffectEvent e)
    {
        // Pre-increment means IDs start at 1; after two calls the events carry 1 and 2.
        m_idCount++;
        e.effectId = m_idCount;
    }

    //处理动效事件
    void ProcessEvents()
    {
        //请注意是倒序
        int count = m_events.Count;
        // Iterating from the end keeps RemoveAt from shifting events that are still to be visited.
        // An event is handled and removed only once its Update returns true; otherwise it stays
        // queued for a later frame, and events of other types are left in the list untouched.
        for (int i = count - 1; i >= 0; i--)
        {
            EffectEvent e = m_events[i];
            bool ret = false;
            switch (e.eventType)
            {
                case EffectEventType.CREATE_FX:
                    ret = e.Update();
                    if (ret)
                    {
                        ProcessEvent_CreateFX(e);
                        m_events.RemoveAt(i);
                    }
                    break;
                case EffectEventType.DELETE_FX_BY_FXID:
                case EffectEventType.DELETE_FX_BY_OBJ_FXNAME:
                    ret = e.Update();
                    if (ret)
                    {
                        ProcessEvent_DeleteFX(e);
                        m_events.RemoveAt(i);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 移除动效事件
    /// </summary>
	/// <param name="obj">目标GameObject.</param>
    /// <param name="scene">场景.空代表不处理</param>
    public void RemoveEvents(GameObject obj, EffectEventType eventType, EffectScene scene, bool useObj)
    {
        // Removes queued events of the given type; with useObj false the target object is ignored,
        // and EffectScene.All matches every scene instead of comparing the event's play scene.
        int count = m_events.Count;
        for (int i = count - 1; i >= 0; i--)
        {
            EffectEvent e = m_events[i];
            if (e.eventType != eventType)
                continue;
            if (useObj && e.obj != obj)
                continue;

            if (EffectScene.All == scene)
            {
                m_events.RemoveAt(i);
                continue;
            }

            if (e.playData.scene == scene)
            {
                m_events.RemoveAt(i);
                continue;
            }
        }
    }

    //-------------------------------------------------------------------------
    #region Effect Event

    //创建特效
    void ProcessEvent_CreateFX(EffectEvent e)
    {
        SpawnFX(e);
    }

    //创建Effect
    //@return Effect实例
    public Effect SpawnFX(EffectEvent e)
    {
        // Without effect data nothing is spawned and null is returned.
        if (e.effectData == null)
        {
            return null;
        }
        // Every type is spawned as an FXEffect.
        Effect effect = new FXEffect();
        // The effect takes the event's ID, so the value returned by AddEvent is the key it is
        // stored under.
        effect.Init(e.obj, e.skeletonData, e.effectData, e.playData);
        effect.ID = e.effectId;
        AddEffect(effect);

        return effect;
    }

    //禁用特效
    void ProcessEvent_DeleteFX(EffectEvent e)
    {
        if (e.eventType == EffectEventType.DELETE_FX_BY_FXID)
        {
            long fxId = e.stopEffectId;
            DeleteEffect(fxId);
        }
        else
        {
            GameObject obj = e.obj;
            string fxName = e.effectData.name;
            DeleteEffect(obj, fxName);
        }
    }

    #endregion

    //-------------------------------------------------------------------------
    #region Effect Operator

    //添加Effect
    void AddEffect(Effect effect)
    {
        // The manager is set even when the ID is a duplicate; the duplicate is then logged and
        // left out of the registry.
        effect.SetManager(this);
        if (m_effects.ContainsKey(effect.ID))
        {
            CLog.LogError("Effect has the same key! effect = " + effect);
            return;
        }

        m_effects.Add(effect.ID, effect);
    }

    //移除Effect
    void DeleteEffect(long effectId)
    {
        Effect effect = FindEffect(effectId);
        DeleteEffect(effect);
    }
    //移除Effect
    void DeleteEffect(GameObject obj, string fxName)
    {
        Effect effect = FindEffect(obj, fxName);
        DeleteEffect(effect);
    }

    /// <summary>
    /// Only stops the effect; removing it from the registry is DisAttachEffect's job.
    /// </summary>
    public void DeleteEffect(Effect effect)
    {
        if (effect == null)
        {
            return;
        }
        effect.Stop();
    }

    public void DisAttachEffect(Effect effect)
    {
        if (effect == null)
        {
            return;
        }
        m_effects.Remove(effect.ID);
    }
    //查询Effect
    public Effect FindEffect(long fxId)
    {
        // Returns null when no effect has this ID.
        Effect effect = null;
        m_effects.TryGetValue(fxId, out effect);
        return effect;
    }
    //查询Effect
    public Effect FindEffect(GameObject obj, string fxName)
    {
        // Returns the first effect owned by obj whose data name equals fxName, in dictionary
        // enumeration order; fxName must not be null because Equals is called on it.
        foreach (KeyValuePair<long, Effect> pair in m_effects)
        {
            Effect effect = pair.Value;
            GameObject parentObj = effect.getRole();
            if (parentObj != obj)
                continue;
            EffectData effectData = effect.GetEffectData();
            if (fxName.Equals(effectData.name))
            {
                return effect;
            }
        }
        return null;
    }
    //查询Effect
    public Effect FindEffect(string fxName)
    {
        // Same name match as above but over every owner, so with several objects playing the same
        // effect, which one is returned depends on enumeration order.
        foreach (KeyValuePair<long, Effect> pair in m_effects)
        {
            Effect effect = pair.Value;

            EffectData effectData = effect.GetEffectData();
            if (fxName.Equals(effectData.name))
            {
                return effect;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据类型停止特效
    /// </summary>
    /// <param name="obj">Target GameObject</param>
    /// <param name="type">Effect Type</param>
    public void StopEffectsByType(GameObject obj, EffectType type)
    {
        // Matching IDs are collected first and stopped afterwards, so any removal Stop triggers
        // does not happen while the dictionary is being enumerated.
        List<long> list = new List<long>();

        foreach (KeyValuePair<long, Effect> pair in m_effects)
        {
            Effect effect = pair.Value;
            EffectData effectData = effect.GetEffectData();
            if (effectData == null)
                continue;

            if (effect.getRole() != obj)
                continue;

            if (effectData.type != type)
                continue;

            list.Add(pair.Key);
        }

        foreach (long v in list)
        {
            DeleteEffect(v);
        }
    }

    /// <summary>
    /// 根据类型停止特效
    /// </summary>
    /// <param name="obj">Target GameObject</param>
    /// <param name="category">Effect Category</param>
    public void StopEffectsByCategory(GameObject obj, EffectCategory category)
    {
        // EffectCategory.All skips the category test, so every effect owned by obj is stopped.
        List<long> list = new List<long>();

        foreach (KeyValuePair<long, Effect> pair in m_effects)
        {
            Effect effect = pair.Value;
            EffectData effectData = effect.GetEffectData();
            if (effectData == null)
                continue;

            if (effect.getRole() != obj)
                continue;

            if (EffectCategory.All != category)
            {
                if (effectData.category != category)
                {
                    continue;
                }
            }

            list.Add(pair.Key);
        }

        foreach (long v in list)
        {
            DeleteEffect(v);
        }
    }

    /// <summary>
    /// 根据播放场景停止特效
    /// </summary>
    /// <param name="obj">Target GameObject</param>
    /// <param name="scene">Effect Play Scene</param>
    public void StopEffectsByScene(GameObject obj, EffectScene scene, bool useObj)
    {
        // With useObj false effects of all owners are considered; EffectScene.All stops every
        // effect that has data, otherwise only those whose play scene equals the given scene.
        List<long> list = new List<long>();

        foreach (KeyValuePair<long, Effect> pair in m_effects)
        {
            Effect effect = pair.Value;
            EffectData effectData = effect.GetEffectData();
            EffectPlayData playData = effect.GetPlayData();

            if (effectData == null)
                continue;

            if (useObj)
            {
                if (effect.getRole() != obj)
                    continue;
            }

            if (EffectScene.All == scene)
            {
                list.Add(pair.Key);
                continue;
            }

            if (playData.scene != scene)
                continue;

            list.Add(pair.Key);
        }

        foreach (long v in list)
        {
            DeleteEffect(v);
        }
    }

    #endregion
}
