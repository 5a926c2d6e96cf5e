/*
 * After delay seconds, repeatedly sweeps the local rotation between the Euler angles startAxis and
 * endAxis. The sweep is shaped by curve over each duration-second cycle, then loops from the
 * start.
 */
using UnityEngine;

public class WaveController : MonoBehaviour
{
	public Vector3 startAxis;
	public Vector3 endAxis;
	public float duration = 5.0f;
	public float delay;
	public AnimationCurve curve;
	
	void Start () 
	{
		Invoke("BeginRotation", delay);
	}
	
	void Update () 
	{
		// A zero or negative duration is skipped, which keeps flowTime / duration from dividing by
		// zero.
		if (!m_started || duration <= 0)
		{
			return;
		}
		float flowTime = Time.time - m_startTime;
		// On overrun, the frame uses the curve's end value and the cycle restarts. For example,
		// with duration 5 at 5.2 s, curve(1) is used and the 0.2 s overshoot is dropped.
		if(flowTime > duration)
		{
			flowTime = duration;
			m_startTime = Time.time;
		}
		float rate = curve.Evaluate(flowTime / duration);
		var axis = Vector3.Lerp(startAxis, endAxis, rate);
		transform.localRotation = Quaternion.Euler(axis);
	}
	
	private bool m_started = false;
	private float m_startTime = 0;
	private void BeginRotation()
	{
		m_started = true;
		m_startTime = Time.time;
	}
}
