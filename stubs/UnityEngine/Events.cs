// Stand-in for UnityEngine.Events. Persistent listeners are what a scene or prefab wires in the
// editor (they follow Instantiate to the copy); AddListener ones are added by code at run time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        [Serializable]
        internal class PersistentCall
        {
            public object target;
            public MethodInfo method;
            public object[] arguments;
        }

        internal List<PersistentCall> persistent = new List<PersistentCall>();
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        /// <summary>What the editor's inspector wires: a call on a scene or prefab object.</summary>
        public void AddPersistentListener(UnityAction call)
        {
            persistent.Add(new PersistentCall { target = call.Target, method = call.Method, arguments = new object[0] });
        }

        public void AddPersistentListener<T>(UnityAction<T> call, T argument)
        {
            persistent.Add(new PersistentCall { target = call.Target, method = call.Method, arguments = new object[] { argument } });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in persistent.ToArray())
                Host.Guard(() => call.method.Invoke(call.target, call.arguments));
            foreach (UnityAction call in listeners.ToArray())
                Host.Guard(() => call());
        }

        internal UnityEvent CopyFor(Func<object, object> map)
        {
            UnityEvent copy = new UnityEvent();
            foreach (PersistentCall call in persistent)
                copy.persistent.Add(new PersistentCall { target = map(call.target), method = call.method, arguments = call.arguments });
            return copy;
        }
    }
}
