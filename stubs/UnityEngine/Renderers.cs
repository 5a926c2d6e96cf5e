// Stand-in for the Unity engine's renderers and sound source. Nothing is drawn or heard here:
// they hold what the scripts set, and an AudioSource logs each Play and Stop.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer
    {
        public Material material;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
    }

    public class AudioSource : Behaviour
    {
        private bool m_playing;

        public bool isPlaying
        {
            get { return m_playing; }
        }

        public void Play()
        {
            m_playing = true;
            Debug.Log("AudioSource " + name + ": Play");
        }

        public void Stop()
        {
            m_playing = false;
            Debug.Log("AudioSource " + name + ": Stop");
        }
    }
}
