// Stand-in for the Unity engine's assets: text, ScriptableObject, Material and Sprite.
using System;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string m_text;

        public TextAsset(string text)
        {
            m_text = text;
        }

        public string text
        {
            get { return m_text; }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.InitDefaults(instance, 0);
            return instance;
        }
    }

    /// <summary>
    /// No shader or texture behind it; a name only.
    /// </summary>
    public class Material : Object
    {
    }

    /// <summary>
    /// No texture behind it; a name only.
    /// </summary>
    public class Sprite : Object
    {
    }
}
