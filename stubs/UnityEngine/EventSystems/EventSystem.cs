// Stand-in for Unity's UnityEngine.EventSystems.EventSystem (the current event system and the selected object).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        [SerializeField]
        private GameObject m_FirstSelected;

        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;

        public static EventSystem current
        {
            get
            {
                s_EventSystems.RemoveAll(e => e == null);
                return s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
            }
            set
            {
                s_EventSystems.RemoveAll(e => e == null);
                if (value == null)
                {
                    return;
                }
                // This stub puts a system that was never enabled in front and makes it current,
                // unlike Unity's setter, which only reorders a system already in its list.
                s_EventSystems.Remove(value);
                s_EventSystems.Insert(0, value);
            }
        }

        public GameObject firstSelectedGameObject
        {
            get { return m_FirstSelected; }
            set { m_FirstSelected = value; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        public bool alreadySelecting
        {
            get { return m_SelectionGuard; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }

            m_SelectionGuard = true;
            // A handler that throws here stops the remaining handlers and the steps after it, and
            // the finally only clears the guard. Unity's ExecuteEvents instead logs each handler's
            // exception and goes on.
            try
            {
                if (selected == m_CurrentSelected)
                {
                    return;
                }

                GameObject previous = m_CurrentSelected;
                if (previous != null)
                {
                    foreach (IDeselectHandler handler in Receivers<IDeselectHandler>(previous))
                    {
                        handler.OnDeselect(pointer);
                    }
                }

                m_CurrentSelected = selected;
                if (selected != null)
                {
                    foreach (ISelectHandler handler in Receivers<ISelectHandler>(selected))
                    {
                        handler.OnSelect(pointer);
                    }
                }
            }
            finally
            {
                m_SelectionGuard = false;
            }
        }

        internal static List<T> Receivers<T>(GameObject target) where T : class
        {
            List<T> result = new List<T>();
            if (target == null)
            {
                return result;
            }
            foreach (Component component in target.GetComponents<Component>())
            {
                T handler = component as T;
                if (handler == null)
                {
                    continue;
                }
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }
                result.Add(handler);
            }
            return result;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_EventSystems.Remove(this);
            s_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            s_EventSystems.Remove(this);
            base.OnDisable();
        }
    }
}
