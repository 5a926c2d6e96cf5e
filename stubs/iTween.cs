// Stand-in for the iTween tweening library: ValueTo adds an iTween to the target, which sends the
// onupdate message each frame with a value going linearly from "from" to "to" over "time"
// seconds, ends on "to" and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private float m_from;
    private float m_to;
    private float m_time;
    private float m_startTime;
    private string m_onUpdate;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hashtable = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hashtable[args[i]] = args[i + 1];
        }
        return hashtable;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_from = Convert.ToSingle(args["from"]);
        tween.m_to = Convert.ToSingle(args["to"]);
        tween.m_time = Convert.ToSingle(args["time"]);
        tween.m_onUpdate = (string)args["onupdate"];
        tween.m_startTime = Time.time;
    }

    private void Update()
    {
        float rate = m_time <= 0 ? 1 : Mathf.Clamp01((Time.time - m_startTime) / m_time);
        SendMessage(m_onUpdate, m_from + (m_to - m_from) * rate);
        if (rate >= 1)
        {
            Destroy(this);
        }
    }
}
