/*
 * Wraps one spawned visual effect and manages its life. The public Init resolves the transform the
 * effect anchors to, then creates an "FX" root object carrying an EffectComponent, lets the
 * subclass place that root and read its data, and instantiates the configured prefab under it.
 * Subclasses supply root placement, data reading, per-frame Update and Stop. Destroy removes the
 * prefab and the root, then asks the owning manager to drop this effect.
 */
using System;
using UnityEngine;

public abstract class Effect
{
    private EffectData m_data;
    private EffectPlayData m_playData;
    private Transform m_roleTrans;
    private Transform m_targetTrans;
    private Transform m_rootTrans;
    private Transform m_prefabTrans;
    private float m_speedRate;
    private EffectRotateParam m_rotateParam;

    private long m_id;
    private EffectComponent m_component;
    private EffectMgr m_manager;

    public long ID
    {
        get
        {
            return m_id;
        }
        set
        {
            m_id = value;
        }
    }

    public EffectType Type
    {
        get
        {
            return m_data.type;
        }
    }

    public EffectPlayType PlayType
    {
        get
        {
            return m_data.playType;
        }
    }

    /// <summary>
    /// Returns null when Init received no role object.
    /// </summary>
    public GameObject getRole()
    {
        if(m_roleTrans != null)
        {
            return m_roleTrans.gameObject;
        }

        return null;
    }

    public EffectData GetEffectData()
    {
        return m_data;
    }

    public EffectPlayData GetPlayData()
    {
        return m_playData;
    }

    public void SetManager(EffectMgr manager)
    {
        m_manager = manager;
    }

    protected Transform PrefabTrans
    {
        get {
            return m_prefabTrans;
        }
    }

    public void SetWorldPosition(Vector3 position)
    {
        m_rootTrans.position = position;
    }

    /// <summary>
    /// With a skeleton, the anchor is the bone transform for data.position; without one, it is the
    /// role's own transform; with no role, the target stays null. Null data only logs an error,
    /// leaving the effect without a root or prefab.
    /// </summary>
    public void Init(GameObject role, SkeletonData skeleton, EffectData data, EffectPlayData playData)
    {
        if (data == null)
        {
            CLog.LogError("Effect.Init() params are invalid! data is null");
            return;
        }

        if (role != null)
        {
            m_roleTrans = role.transform;
            Transform effectAnchorTrans = null;
            if (skeleton != null)
            {
                effectAnchorTrans = skeleton.GetAnchorPointTransform(role, data.position);
            }
            else 
            {
                effectAnchorTrans = m_roleTrans;
            }
            Init(effectAnchorTrans, data, playData);
        }
        else 
        {
            Init(null, data, playData);
        }
    }

    private void Init(Transform targetTrans, EffectData data, EffectPlayData playData)
    {
        m_targetTrans = targetTrans;
        m_data = data;
        m_playData = playData;

        // CreateRoot must come first: AttachPrefab parents the prefab under m_rootTrans and copies
        // that root's layer onto it.
        CreateRoot();
        InitData(m_data);
        AttachPrefab();
    }

    private void CreateRoot()
    {
        GameObject goRoot = new GameObject("FX");
        m_rootTrans = goRoot.transform;
        m_component = goRoot.AddComponent<EffectComponent>();
        m_component.SetEffect(this);

        //初始化root
        InitRootTransform(m_roleTrans, m_targetTrans, m_data, m_rootTrans);

        // A layer of -1 means none was requested, so the target's layer is used; with -1 and no
        // target, the root keeps its default layer.
        int layer = m_playData.layer;
        if(layer == -1 && m_targetTrans != null)
        {
            layer = m_targetTrans.gameObject.layer;
        }

        if (layer != -1)
        {
            TransformUtil.SetLayer(m_rootTrans, layer, true);
        }

        //旋转代码
        if (m_data.enableGameRotate
            && m_playData.rotateParam != null && !Mathf.Approximately(m_playData.rotateParam.degrees, 0.0f))
        {
            // This runs after InitRootTransform, so it turns the root further from whatever
            // placement the subclass already gave it.
            EffectRotateParam param = m_playData.rotateParam;
            m_rootTrans.Rotate(param.axis, param.degrees, param.relativeTo);
        }
    }

    /// <summary>
    /// With a null prefab the error is logged and m_prefabTrans stays null, so PrefabTrans returns
    /// null to subclasses.
    /// </summary>
    protected virtual void AttachPrefab()
    {
        GameObject prefab = m_data.prefab;

        if (prefab == null)
        {
            CLog.LogError(string.Format("EffectData {0}'s prefab is null.", m_data.name));
            return;
        }

        GameObject goEffect = GameObject.Instantiate(prefab);
        Attach(goEffect.transform, m_rootTrans, m_data);

        m_prefabTrans = goEffect.transform;

        AdjustSpeedRuntime(goEffect, m_playData.speedRate);
    }
    /// <summary>
    /// A rate close to 1 returns early and changes nothing. Otherwise every NcEffectBehaviour in
    /// the hierarchy, inactive ones included, gets the new rate, except those that are
    /// NcParticleSystem.
    /// </summary>
    public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
    {
        if (Mathf.Approximately(fSpeedRate, 1.0f))
            return;

        var behaviours = target.GetComponentsInChildren<NcEffectBehaviour>(true);
        foreach (var behaviour in behaviours)
        {
            var particleSystem = behaviour as NcParticleSystem;
            if (particleSystem != null)
                continue;

            behaviour.OnUpdateEffectSpeed(fSpeedRate, true);
        }
    }

    protected virtual void DisAttachPrefab()
    {
        if (m_prefabTrans != null)
        {
            GameObject goEffect = m_prefabTrans.gameObject;
            GameObject.Destroy(goEffect);
            m_prefabTrans = null;
        }
    }

    /// <summary>
    /// Each step nulls its field, so a second call finds nothing left to destroy and does nothing.
    /// </summary>
    protected void Destroy()
    {
        DisAttachPrefab();

        if (m_rootTrans != null)
        {
            GameObject.Destroy(m_rootTrans.gameObject);
            m_component.SetEffect(null);
            m_rootTrans = null;
        }

        //通知从管理器删除，播完自己删除 或 程序强制删除，会调用此方法
        if (m_manager != null)
        {
            m_manager.DisAttachEffect(this);
            m_manager = null;
        }
    }

    /// <summary>
    /// Setting Transform.parent keeps the world pose, so the prefab's local rotation and scale are
    /// saved first and set again as local values. The position comes from data.offset instead, so
    /// the prefab's own position is discarded.
    /// </summary>
    private static void Attach(Transform effectTrans, Transform rootTrans, EffectData data)
    {
        Vector3 oriPosition = data.offset;
        Quaternion oriRotation = effectTrans.localRotation;
        Vector3 oriScale = effectTrans.localScale;

        effectTrans.parent = rootTrans;
        effectTrans.localPosition = oriPosition;
        effectTrans.localRotation = oriRotation;
        effectTrans.localScale = oriScale;

        int layer = rootTrans.gameObject.layer;
        TransformUtil.SetLayer(effectTrans, layer, true);
    }

    public Transform GetTransform()
    {
        return m_rootTrans;
    }

    protected abstract void InitRootTransform(Transform roleTrans, Transform targetTrans, EffectData data, Transform rootTrans);

    protected abstract void InitData(EffectData data);

    public abstract void Update();

    public abstract void Stop();
}
