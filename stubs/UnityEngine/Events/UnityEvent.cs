// Stand-in for Unity's UnityEngine.Events (UnityAction delegates and UnityEvent with runtime listeners).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Runtime listeners live outside the event's fields, so an Instantiate copy starts without them (as in Unity).
        private static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> s_Calls = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        internal void AddCall(Delegate call)
        {
            if (call == null)
            {
                return;
            }
            s_Calls.GetValue(this, _ => new List<Delegate>()).Add(call);
        }

        internal void RemoveCall(Delegate call)
        {
            List<Delegate> calls;
            if (call == null || !s_Calls.TryGetValue(this, out calls))
            {
                return;
            }
            calls.RemoveAll(c => c.Equals(call));
        }

        internal Delegate[] GetCalls()
        {
            List<Delegate> calls;
            if (!s_Calls.TryGetValue(this, out calls) || calls.Count == 0)
            {
                return Array.Empty<Delegate>();
            }
            return calls.ToArray();
        }

        public void RemoveAllListeners()
        {
            List<Delegate> calls;
            if (s_Calls.TryGetValue(this, out calls))
            {
                calls.Clear();
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveCall(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in GetCalls())
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in GetCalls())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
