// The host's part of the Unity engine, which no script calls: the live objects, the frame loop
// (clock, Start, Update, due Invokes, animators, end-of-frame destroys), clicks, and the messages
// that the engine sends to components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Invocation
        {
            public MonoBehaviour target;
            public string methodName;
            public double time;
        }

        internal static double s_time;
        internal static float s_deltaTime;
        internal static bool s_mouseDown;
        private static bool s_click;
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<Object> s_destroyQueue = new List<Object>();
        private static readonly List<Invocation> s_invokes = new List<Invocation>();
        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Runs one frame of deltaTime seconds.
        /// </summary>
        public static void Step(float deltaTime)
        {
            s_deltaTime = deltaTime;
            s_time += deltaTime;
            s_mouseDown = s_click;
            s_click = false;

            // Unlike Unity, a frame here sends no FixedUpdate or LateUpdate and runs no
            // coroutines. It goes Start, Update, due Invokes, animators, then queued destroys.
            foreach (MonoBehaviour behaviour in LiveComponents<MonoBehaviour>())
            {
                if (!behaviour.m_started && behaviour.isActiveAndEnabled)
                {
                    behaviour.m_started = true;
                    Send(behaviour, "Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in LiveComponents<MonoBehaviour>())
            {
                if (behaviour.m_started && behaviour.isActiveAndEnabled)
                {
                    Send(behaviour, "Update", null);
                }
            }
            RunDueInvokes();
            foreach (Animator animator in LiveComponents<Animator>())
            {
                if (animator.isActiveAndEnabled)
                {
                    animator.Tick(deltaTime);
                }
            }
            foreach (Object obj in s_destroyQueue.ToArray())
            {
                DestroyNow(obj);
            }
            s_destroyQueue.Clear();
            s_mouseDown = false;
        }

        /// <summary>
        /// A left click, seen by Input in the next frame.
        /// </summary>
        public static void Click()
        {
            s_click = true;
        }

        /// <summary>
        /// Destroys every live object and sets the clock to 0.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.transform.m_parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_objects.Clear();
            s_destroyQueue.Clear();
            s_invokes.Clear();
            s_time = 0;
            s_deltaTime = 0;
            s_click = false;
            s_mouseDown = false;
        }

        private static List<T> LiveComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (GameObject go in s_objects.ToArray())
            {
                result.AddRange(go.GetComponents<T>());
            }
            return result;
        }

        private static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> result = new List<GameObject>();
            result.Add(root);
            for (int i = 0; i < result.Count; i++)
            {
                foreach (Transform child in result[i].transform.m_children)
                {
                    result.Add(child.gameObject);
                }
            }
            return result;
        }

        internal static void MakeLive(GameObject root)
        {
            List<GameObject> tree = Tree(root);
            foreach (GameObject go in tree)
            {
                go.m_live = true;
                s_objects.Add(go);
            }
            ActivateTree(tree, new HashSet<GameObject>());
        }

        /// <summary>
        /// Runs change, then sends Awake and OnEnable, or OnDisable, where it made objects under
        /// root active or inactive.
        /// </summary>
        internal static void ChangeActive(GameObject root, Action change)
        {
            List<GameObject> tree = Tree(root);
            HashSet<GameObject> wasActive = new HashSet<GameObject>();
            foreach (GameObject go in tree)
            {
                if (go.activeInHierarchy)
                {
                    wasActive.Add(go);
                }
            }
            change();
            foreach (GameObject go in tree)
            {
                if (wasActive.Contains(go) && !go.activeInHierarchy)
                {
                    foreach (Component component in go.m_components.ToArray())
                    {
                        Deactivate(component);
                    }
                }
            }
            ActivateTree(tree, wasActive);
        }

        private static void ActivateTree(List<GameObject> tree, HashSet<GameObject> wasActive)
        {
            foreach (GameObject go in tree)
            {
                if (!wasActive.Contains(go) && go.activeInHierarchy)
                {
                    foreach (Component component in go.m_components.ToArray())
                    {
                        Activate(component);
                    }
                }
            }
        }

        internal static void Activate(Component component)
        {
            if (!component.m_awoken)
            {
                component.m_awoken = true;
                Send(component, "Awake", null);
            }
            Behaviour behaviour = component as Behaviour;
            if (!component.m_enabledSent && !component.m_destroyed && (behaviour == null || behaviour.m_enabled))
            {
                component.m_enabledSent = true;
                Send(component, "OnEnable", null);
            }
        }

        internal static void Deactivate(Component component)
        {
            if (component.m_enabledSent)
            {
                component.m_enabledSent = false;
                Send(component, "OnDisable", null);
            }
        }

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (!Object.IsNull(obj) && !s_destroyQueue.Contains(obj))
            {
                s_destroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                Deactivate(component);
                if (component.m_awoken)
                {
                    Send(component, "OnDestroy", null);
                }
                component.m_gameObject.m_components.Remove(component);
                component.m_destroyed = true;
                return;
            }
            GameObject root = (GameObject)obj;
            List<GameObject> tree = Tree(root);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    Deactivate(c);
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    if (c.m_awoken)
                    {
                        Send(c, "OnDestroy", null);
                    }
                    c.m_destroyed = true;
                }
                go.m_destroyed = true;
                s_objects.Remove(go);
            }
            Transform parent = root.transform.m_parent;
            if (parent != null)
            {
                parent.m_children.Remove(root.transform);
                root.transform.m_parent = null;
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float time)
        {
            Invocation invocation = new Invocation();
            invocation.target = target;
            invocation.methodName = methodName;
            invocation.time = s_time + time;
            s_invokes.Add(invocation);
        }

        internal static bool IsInvoking(MonoBehaviour target, string methodName)
        {
            return s_invokes.Exists(i => i.target == target && i.methodName == methodName);
        }

        internal static void CancelInvoke(MonoBehaviour target, string methodName)
        {
            s_invokes.RemoveAll(i => ReferenceEquals(i.target, target) && i.methodName == methodName);
        }

        private static void RunDueInvokes()
        {
            while (true)
            {
                Invocation due = null;
                foreach (Invocation invocation in s_invokes)
                {
                    if (invocation.time <= s_time && (due == null || invocation.time < due.time))
                    {
                        due = invocation;
                    }
                }
                if (due == null)
                {
                    return;
                }
                s_invokes.Remove(due);
                if (due.target != null)
                {
                    Send(due.target, due.methodName, null);
                }
            }
        }

        /// <summary>
        /// Calls the component's method of that name, public or not, passing value where it takes
        /// one; nothing when it has none. An exception is logged, as the engine does.
        /// </summary>
        internal static void Send(Component component, string methodName, object value)
        {
            MethodInfo method = FindMethod(component.GetType(), methodName);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private static MethodInfo FindMethod(Type type, string methodName)
        {
            string key = type.FullName + "." + methodName;
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == methodName && method.GetParameters().Length <= 1)
                    {
                        found = method;
                        break;
                    }
                }
            }
            s_methods[key] = found;
            return found;
        }
    }
}
