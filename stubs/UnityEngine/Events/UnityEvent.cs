// Stand-in for Unity's UnityEngine.Events (UnityAction delegates and UnityEvent with runtime and persistent listeners).
using System;
using System.Collections.Generic;
using System.Reflection;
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

        // The inspector's listeners: a method of an object, by name, which Instantiate copies with the object remapped.
        [Serializable]
        private class PersistentCall
        {
            [SerializeField]
            internal Object m_Target;

            [SerializeField]
            internal string m_MethodName;

            // The inspector's constant argument, for a method that takes a bool.
            [SerializeField]
            internal bool m_HasBoolArgument;

            [SerializeField]
            internal bool m_BoolArgument;

            // The inspector's constant argument, for a method that takes an int.
            [SerializeField]
            internal bool m_HasIntArgument;

            [SerializeField]
            internal int m_IntArgument;

            // A method without parameters on an event that has some (the inspector's "void" call).
            [SerializeField]
            internal bool m_Void;
        }

        [SerializeField]
        private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        // Not Unity's runtime API: what wiring the event in the inspector does (the call's target must be an Object).
        public void AddPersistentListener(Delegate call)
        {
            m_PersistentCalls.Add(new PersistentCall { m_Target = (Object)call.Target, m_MethodName = call.Method.Name, m_Void = call.Method.GetParameters().Length == 0 });
        }

        public void AddPersistentListener(Object target, string methodName, bool argument)
        {
            m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName, m_HasBoolArgument = true, m_BoolArgument = argument });
        }

        public void AddPersistentListener(Object target, string methodName, int argument)
        {
            m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName, m_HasIntArgument = true, m_IntArgument = argument });
        }

        internal void InvokePersistent(params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (!call.m_Target)
                {
                    continue;
                }
                object[] callArgs = call.m_HasBoolArgument ? new object[] { call.m_BoolArgument } : call.m_HasIntArgument ? new object[] { call.m_IntArgument }
                    : call.m_Void ? new object[0] : args;
                MethodInfo method = call.m_Target.GetType().GetMethod(call.m_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    Array.ConvertAll(callArgs, a => a.GetType()), null);
                try
                {
                    method.Invoke(call.m_Target, callArgs);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }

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
            InvokePersistent();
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
            InvokePersistent(arg0);
            foreach (Delegate call in GetCalls())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
