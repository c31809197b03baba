// Stand-in for Unity's coroutine and yield types (Coroutine, WaitForSeconds, WaitUntil, AsyncOperation, ...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal float m_resumeAt;
        internal int m_yieldFrame;
        internal bool m_done;

        internal void Stop()
        {
            m_done = true;
            m_stack.Clear();
            m_wait = null;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Unity's CustomYieldInstruction is an IEnumerator: the coroutine runs it as a nested routine until keepWaiting is false.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_waitUntil = -1f;

        readonly float m_waitTime;

        public WaitForSecondsRealtime(float time)
        {
            m_waitTime = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (m_waitUntil < 0f)
                    m_waitUntil = Time.realtimeSinceStartup + m_waitTime;
                bool wait = Time.realtimeSinceStartup < m_waitUntil;
                if (!wait)
                    Reset();
                return wait;
            }
        }

        public override void Reset()
        {
            m_waitUntil = -1f;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> m_step;

        public bool isDone { get; private set; }

        internal void Complete()
        {
            isDone = true;
        }
    }
}
