/*
 * Drives a main-interface effect through one of three play modes. InitRootTransform places,
 * rotates and scales the root, InitData sets the counters for the play mode, and Update, run each
 * frame, checks with IsAliveAnimation whether the prefab is still playing and either recreates it
 * or stops the effect. Stop destroys the effect.
 */
using UnityEngine;

//主界面特效
public class FXEffect : Effect
{
    int m_count;
    int m_curCount;

    float m_duration;
    float m_startTime;
    float m_curDuration;

    public FXEffect()
    {

    }

    #region virtual function

    //是否设置Root的父节点
    protected override void InitRootTransform(Transform roleTrans, Transform targetTrans, EffectData data, Transform rootTrans)
    {
        // A following effect is parented to the target and zeroed locally; otherwise it is
        // unparented and moved to the target's position after the reset, so the reset cannot undo
        // the placement. Without a target it sits unparented at the origin.
        if (targetTrans != null)
        {
            if (data.isFollow)
            {
                rootTrans.parent = targetTrans;
                TransformUtil.ResetTransformLocal(rootTrans);
            }
            else
            {
                rootTrans.parent = null;
                TransformUtil.ResetTransformLocal(rootTrans);
                rootTrans.position = targetTrans.position;
            }
        }
        else
        {
            rootTrans.parent = null;
            TransformUtil.ResetTransformLocal(rootTrans);
        }

        // Rotation is set after parenting, so local rotations are taken relative to the new
        // parent.
        switch (data.rotation)
        {
            case EffectRotation.None:
                break;
            case EffectRotation.Character:
                if (roleTrans != null)
                {
                    rootTrans.rotation = roleTrans.rotation;
                }
                break;
            case EffectRotation.TargetPoint:
                if (targetTrans != null)
                {
                    rootTrans.localRotation = targetTrans.localRotation;

                }
                break;
            case EffectRotation.TargetPointYAxis:
                if (targetTrans != null)
                {
                    Quaternion q = rootTrans.localRotation;
                    // Only the raw y component of the quaternion is copied; x, z and w keep the
                    // root's current values.
                    q.y = targetTrans.localRotation.y;
                    rootTrans.localRotation = q;
                }
                break;
        }

        // Scale is applied last, after placement and rotation.
        rootTrans.localScale = data.scale;
    }

    protected override void InitData(EffectData data)
    {
        // Counters are reset here so a newly initialised effect starts from zero; LOOP needs no
        // state.
        switch (this.PlayType)
        {
            case EffectPlayType.COUNT:
                m_curCount = 0;
                m_count = data.count;
                break;
            case EffectPlayType.DURATION:
                m_curDuration = 0;
                m_startTime = Time.time;
                m_duration = data.duration;
                break;
            case EffectPlayType.LOOP:
                break;
            default:
                break;
        }
    }

    public override void Update()
    {
        switch (this.PlayType)
        {
            case EffectPlayType.COUNT:
                UpdateCountType();
                break;
            case EffectPlayType.DURATION:
                UpdateDurationType();
                break;
            case EffectPlayType.LOOP:
                UpdateLoopType();
                break;
            default:
                break;
        }
    }

    //停止
    public override void Stop()
    {
        this.Destroy();
    }

    //计数类型
    void UpdateCountType()
    {
        // A play is counted each time the prefab stops being alive. With count 3 the prefab is
        // recreated after the first and second plays and stopped after the third; a count of 0 or
        // 1 stops after the first play.
        bool isAlive = IsAliveAnimation(this.PrefabTrans);
        if (!isAlive)
        {
            m_curCount++;
            if (m_curCount >= m_count)
            {
                Stop();
            }
            else
            {
                ReCreate();
            }
        }
    }

    //持续时间类型
    void UpdateDurationType()
    {
        // The elapsed time is checked before liveness, so the effect stops once the duration has
        // passed even if the prefab is still playing.
        m_curDuration = Time.time - m_startTime;
        if (m_curDuration >= m_duration)
        {
            Stop();
            return;
        }

        bool isAlive = IsAliveAnimation(this.PrefabTrans);
        if (!isAlive)
        {
            ReCreate();
        }
    }

    //循环
    void UpdateLoopType()
    {
        // Recreates the prefab every time it finishes; the effect ends only when it is stopped
        // from outside.
        bool isAlive = IsAliveAnimation(this.PrefabTrans);
        if (!isAlive)
        {
            ReCreate();
        }
    }
    #endregion

    #region function

    //重新创建Prefab
    void ReCreate()
    {
        // The old prefab is detached before a new one is attached, so only one copy is active.
        DisAttachPrefab();
        AttachPrefab();
    }

    #endregion


    #region static function

    public static bool IsAliveAnimation(Transform effectTrans)
    {
        // A missing prefab counts as not alive, which makes the update methods recreate it or
        // count a finished play.
        if (effectTrans == null)
            return false;

        // Passing true includes inactive children, so inactive objects are examined too.
        Transform[] trans = effectTrans.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in trans)
        {
            // Each transform is judged on its own: -1 means no NcEffectBehaviour state was
            // recorded, and when several behaviours report, the last ACTIVE or INACTIVE one wins.
            int aliveState = -1;
            int isParticleFlg = -1;
            bool isObject = false;

            NcEffectBehaviour[] eBehs = t.GetComponents<NcEffectBehaviour>();
            foreach( NcEffectBehaviour eb in eBehs )
            {
                switch (eb.GetAnimationState()) {
                    case (int)NcEffectBehaviour.State.ACTIVE:
							aliveState = (int)NcEffectBehaviour.State.ACTIVE;
							break;
                    case (int)NcEffectBehaviour.State.INACTIVE:
							aliveState = (int)NcEffectBehaviour.State.INACTIVE;
							break;
                }
            }

            if (t.GetComponent<ParticleSystem>() != null)
            {
                isParticleFlg = (int)NcEffectBehaviour.State.INACTIVE;
                if (NgObject.IsActive(t.gameObject))
                {
                    if ((t.GetComponent<ParticleSystem>().enableEmission && t.GetComponent<ParticleSystem>().IsAlive()) || (0 < t.GetComponent<ParticleSystem>().particleCount))
                    {
                        isParticleFlg = (int)NcEffectBehaviour.State.ACTIVE;
                    }
                }
            }

            // The legacy emitter is checked only when no ParticleSystem on this transform was
            // found active.
            if ((isParticleFlg < (int)NcEffectBehaviour.State.ACTIVE) && (t.GetComponent<ParticleEmitter>() != null))
            {
                isParticleFlg = (int)NcEffectBehaviour.State.INACTIVE;
                if (NgObject.IsActive(t.gameObject))
                {
                    if (t.GetComponent<ParticleEmitter>().emit || (0 < t.GetComponent<ParticleEmitter>().particleCount))
                    {
                        isParticleFlg = (int)NcEffectBehaviour.State.ACTIVE;
                    }
                }
            }

            if (t.GetComponent<Renderer>() != null)
            {
                if (t.GetComponent<Renderer>().enabled && NgObject.IsActive(t.gameObject))
                {
                    isObject = true;
                }
            }

            // The method returns true at the first transform found alive and false only after
            // every transform has been checked.
            if (0 < aliveState)
            {
                return true;
            }
            if (isParticleFlg == (int)NcEffectBehaviour.State.ACTIVE)
            {
                return true;
            }

            // An enabled renderer on an active object counts as alive only if a mesh filter, trail
            // renderer or line renderer is also present.
            if (isObject)
            {
                if ((t.GetComponent<MeshFilter>() != null) || (t.GetComponent<TrailRenderer>() != null) || (t.GetComponent<LineRenderer>() != null))
                {
                    return true;
                }
            }
        }
        return false;
    }

    #endregion
}
