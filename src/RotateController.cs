/*
 * Spins the object around axis at speed degrees per second, starting only after delay seconds
 * through Invoke.
 */
using UnityEngine;

public class RotateController : MonoBehaviour 
{
    public Vector3 axis = Vector3.up;
    public float speed = 90f;
    public float delay;
    private bool m_started;

    // Use this for initialization
    void Start () 
    {
        Invoke("BeginRotation", delay);
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (!m_started)
        {
            return;
        }
        // Scaling by deltaTime makes the rate frame-independent, so with speed 90 one second turns
        // 90 degrees.
        transform.Rotate(axis * Time.deltaTime * speed);
	}
    
    private void BeginRotation()
    {
        m_started = true;
    }
}
