/// <summary>
/// Declares Awake, Start, Update, FixedUpdate, LateUpdate and OnDrawGizmos on an NcEffectBehaviour
/// subclass, all with empty bodies.
/// </summary>
public class EffectScriptSample : NcEffectBehaviour
{
    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
    }

    public void LateUpdate()
    {
    }

    private void OnDrawGizmos()
    {
    }
}
