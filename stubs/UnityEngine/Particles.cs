// Stand-in for the Unity engine's particle systems. No particles are simulated: a ParticleSystem
// is alive for its duration in seconds after it goes live, with no particles counted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float duration = 5;
        public bool enableEmission = true;

        private bool m_live;
        private float m_liveTime;

        private void Awake()
        {
            m_live = true;
            m_liveTime = Time.time;
        }

        public int particleCount
        {
            get { return 0; }
        }

        public bool IsAlive()
        {
            return m_live && Time.time - m_liveTime < duration;
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public int particleCount;
    }
}
