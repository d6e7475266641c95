// Stand-in for UnityEngine.Animator: CrossFade records the state; a state may carry animation
// events (a method name at a time) that are sent to the animator's GameObject, as clips do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        public class StateEvent
        {
            public string state;
            public float time;
            public string method;
        }

        public List<StateEvent> events = new List<StateEvent>();
        [NonSerialized] private string state;
        [NonSerialized] private float stateTime = -1;

        /// <summary>
        /// The state changes at once and transitionDuration, layer and normalizedTime are ignored,
        /// unlike Unity's CrossFade, which blends into the new state over the transition time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0)
        {
            state = stateName;
            stateTime = -1;
        }

        private void Update()
        {
            if (state == null) return;
            float before = stateTime;
            stateTime = before < 0 ? 0 : before + Time.deltaTime;
            string now = state;
            foreach (StateEvent e in events.ToArray())
                if (e.state == now && e.time > before && e.time <= stateTime && state == now)
                    gameObject.SendMessage(e.method);
            if (before < 0)
                foreach (StateEvent e in events.ToArray())
                    if (e.state == now && e.time == 0 && state == now) gameObject.SendMessage(e.method);
        }
    }

    public class Animation : Behaviour
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}
