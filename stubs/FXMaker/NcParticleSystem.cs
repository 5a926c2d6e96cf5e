// Stand-in for FX Maker's NcParticleSystem: the behaviour that drives a particle effect; nothing
// more is needed here.
public class NcParticleSystem : NcEffectBehaviour
{
}
