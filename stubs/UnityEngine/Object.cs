// Stand-in for the Unity engine's Object: a name, Instantiate as a deep copy, Destroy, and the
// engine's test that a destroyed object equals null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public static Object Instantiate(Object original)
        {
            Component component = original as Component;
            // An Object that is neither a Component nor a GameObject, such as a ScriptableObject,
            // fails this cast with InvalidCastException, whereas the engine clones it.
            GameObject go = component != null ? component.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(go, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    Serialization.CopyFields(pair.Key, pair.Value, map);
                }
            }
            clone.name = go.name + "(Clone)";
            Engine.MakeLive(clone);
            return component != null ? map[component] : clone;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(original.name, false);
            clone.layer = original.layer;
            clone.m_activeSelf = original.m_activeSelf;
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (Component component in original.m_components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component copy = clone.AddComponent(component.GetType());
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null)
                {
                    ((Behaviour)copy).m_enabled = behaviour.m_enabled;
                }
                map[component] = copy;
            }
            foreach (Transform child in original.transform.m_children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        /// <summary>
        /// Destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.DestroyAtEndOfFrame(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        /// <summary>
        /// There are no scene loads here for an object to outlive.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (GameObject go in Engine.s_objects)
            {
                if (go.activeInHierarchy)
                {
                    result.AddRange(go.GetComponents<T>());
                }
            }
            return result.ToArray();
        }

        internal static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public override bool Equals(object other)
        {
            // This uses reference equality only, so a destroyed object's Equals(null) is false
            // here, while the engine's Equals applies the same destroyed-equals-null test as ==.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // This uses the short type name, whereas the engine shows the full one, as in
            // (UnityEngine.GameObject).
            return name + " (" + GetType().Name + ")";
        }
    }
}
