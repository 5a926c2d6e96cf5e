// Stand-in for the Unity engine's Animator: plays the states of its controller asset. The first
// state plays when it goes live; a state with a next state moves there when its length has
// passed; its events are sent with SendMessage when the state's time passes theirs. No pose is
// animated.
using System;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public State[] states;

        [Serializable]
        public class State
        {
            public string name;
            public float length;
            public string next;
            public AnimationEvent[] events;
        }

        internal State Find(string stateName)
        {
            return Array.Find(states, s => s.name == stateName);
        }
    }

    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_name;

        internal AnimatorStateInfo(string name)
        {
            m_name = name;
        }

        public bool IsName(string name)
        {
            return m_name == name;
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        private RuntimeAnimatorController.State m_state;
        private float m_stateTime;
        private RuntimeAnimatorController.State m_fadeTarget;
        private float m_fadeLeft;

        private void OnEnable()
        {
            if (m_state == null && runtimeAnimatorController != null && runtimeAnimatorController.states.Length > 0)
            {
                Enter(runtimeAnimatorController.states[0]);
            }
        }

        private void Enter(RuntimeAnimatorController.State state)
        {
            m_state = state;
            m_stateTime = 0;
            m_fadeTarget = null;
        }

        /// <summary>
        /// Switches to the state at once.
        /// </summary>
        public void Play(string stateName)
        {
            Enter(runtimeAnimatorController.Find(stateName));
        }

        /// <summary>
        /// Switches to the state when the transition time has passed.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration)
        {
            m_fadeTarget = runtimeAnimatorController.Find(stateName);
            m_fadeLeft = transitionDuration;
        }

        public bool IsInTransition(int layerIndex)
        {
            return m_fadeTarget != null;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_state == null ? null : m_state.name);
        }

        internal void Tick(float deltaTime)
        {
            if (m_state == null)
            {
                return;
            }
            float previous = m_stateTime;
            m_stateTime += deltaTime;
            foreach (AnimationEvent e in m_state.events)
            {
                if (previous <= e.time && e.time < m_stateTime)
                {
                    SendMessage(e.functionName, e.stringParameter);
                }
            }
            if (m_fadeTarget != null)
            {
                m_fadeLeft -= deltaTime;
                if (m_fadeLeft <= 0)
                {
                    Enter(m_fadeTarget);
                }
            }
            else if (!string.IsNullOrEmpty(m_state.next) && m_stateTime >= m_state.length)
            {
                Enter(runtimeAnimatorController.Find(m_state.next));
            }
        }
    }
}
