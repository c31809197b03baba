// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour (lifecycle state and coroutines).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A component knows its game object from the base constructor on, so a subclass constructor
    /// body can already read gameObject and transform here, whereas Unity throws when these are
    /// called from a MonoBehaviour constructor.
    /// </summary>
    public class Component : Object
    {
        [ThreadStatic]
        static GameObject s_pendingOwner;

        internal GameObject m_gameObject;

        public Component()
        {
            m_gameObject = s_pendingOwner;
            s_pendingOwner = null;
        }

        internal static Component Create(Type type, GameObject owner)
        {
            GameObject outer = s_pendingOwner;
            s_pendingOwner = owner;
            try
            {
                var c = (Component)Activator.CreateInstance(type, true);
                c.m_gameObject = owner;
                return c;
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                s_pendingOwner = outer;
            }
        }

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject?.m_transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        internal override string GetName()
        {
            return m_gameObject != null ? m_gameObject.name : base.GetName();
        }

        internal override void SetName(string value)
        {
            if (m_gameObject != null)
                m_gameObject.name = value;
            else
                base.SetName(value);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_enableCalled;
        internal bool m_started;
        internal bool m_startQueued;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                PlayerLoop.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject != null && m_gameObject.IsLive; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_owner == this)
                routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in PlayerLoop.CoroutinesOf(this))
                c.Stop();
        }
    }

    public class ScriptableObject : Object
    {
    }
}
