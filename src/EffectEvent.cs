/*
 * Describes a queued request to create an effect, or to delete one by id or by object and name,
 * that fires after a delay. Each factory sets the event type and only the fields that type uses,
 * then starts the timer. Update compares the time elapsed since creation with the delay.
 */
using UnityEngine;

public class EffectEvent
{
    public EffectEventType eventType;             //类型
    private float m_delay;                        //延时
    private float m_startTime;                    //开始时间
    private float m_curTime;                      //当前时间

    public long effectId;                                 //fx ID
    public GameObject obj;                                      //发生对象
    public SkeletonData skeletonData;                           //所在骨骼类
    public EffectData effectData;              //特效类
    public EffectPlayData playData;            //数据
    public long stopEffectId;                         //停止的特效ID

    private EffectEvent(EffectEventType type)
    {
        eventType = type;
    }

    public static EffectEvent EventCreateFX(GameObject obj, SkeletonData skeletonData, EffectData effectData, EffectPlayData playData, float delay)
    {
        EffectEvent eEvent = new EffectEvent(EffectEventType.CREATE_FX);
        eEvent.obj = obj;
        eEvent.skeletonData = skeletonData;
        eEvent.effectData = effectData;
        eEvent.playData = playData;
        eEvent.SetDelay(delay);
        return eEvent;
    }

    public static EffectEvent EventDelFX(long effectId, float delay)
    {
        EffectEvent eEvent = new EffectEvent(EffectEventType.DELETE_FX_BY_FXID);
        eEvent.stopEffectId = effectId;
        eEvent.SetDelay(delay);
        return eEvent;
    }
    
    /// <summary>
    /// The name travels in a new EffectData whose other fields keep their defaults.
    /// </summary>
    public static EffectEvent EventDelFX(GameObject obj, string fxName, float delay)
    {
        EffectEvent eEvent = new EffectEvent(EffectEventType.DELETE_FX_BY_OBJ_FXNAME);
        eEvent.obj = obj;
        EffectData eData = new EffectData();
        eData.name = fxName;
        eEvent.effectData = eData;
        eEvent.SetDelay(delay);
        return eEvent;
    }

    private void SetDelay(float delay)
    {
        m_delay = delay;
        // Time.time is scaled game time, so the delay stops counting down while timeScale is 0.
        m_startTime = Time.time;
        m_curTime = Time.time;
    }

    public bool Update()
    {
        // m_curTime becomes elapsed time, not a timestamp. Created at 10.0 with delay 0.5, Update
        // returns false at 10.4 and true at 10.5. A delay of 0 or less is due on the first call.
        m_curTime = Time.time - m_startTime;

        if (m_curTime >= m_delay)
        {
            return true;
        }

        return false;
    }
}
