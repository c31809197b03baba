/*
 * Base component for phone apps: it owns a UI root that SetShowing toggles, the phone reference
 * set by Initialise, and an optional icon badge. Subclasses override the hooks for showing, back
 * press, closing, ticking and notification count, and the base versions do nothing or return false
 * or 0.
 */
namespace ElraTor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class MobilePhoneAppBase : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_uiRoot;

        [SerializeField]
        private GameObject m_iconNotificationRoot;

        [SerializeField]
        private bool m_iconNotificationShowNumber = true;

        [SerializeField]
        private Text m_iconNotificationText;

        protected MobilePhone m_mobilePhone;

        public void Initialise(MobilePhone _mobilePhone)
        {
            m_mobilePhone = _mobilePhone;
        }

        public void SetShowing(bool _showing)
        {
            m_uiRoot.SetActive(_showing);

            // The OnStartShowing hook runs only when the app becomes visible; hiding calls no
            // hook.
            if (_showing)
            {
                OnStartShowing();
            }
        }

        public virtual void OnStartShowing()
        {
        }

        public virtual bool ShouldShowBackButton()
        {
            return false;
        }

        public virtual int GetNumNewNotifications()
        {
            return 0;
        }
       
        /// <summary>
        /// With no badge root nothing happens. A count of 0 or less hides the badge; otherwise it
        /// is shown, and the number is written only when m_iconNotificationShowNumber is set, so a
        /// count of 3 shows "3" or a bare marker.
        /// </summary>
        public void UpdateIconNotification()
        {
            if (m_iconNotificationRoot == null)
            {
                return;
            }

            int notificationCount = GetNumNewNotifications();

            if (notificationCount <= 0)
            {
                m_iconNotificationRoot.SetActive(false);
            }
            else
            {
                m_iconNotificationRoot.SetActive(true);

                if (m_iconNotificationShowNumber)
                {
                    m_iconNotificationText.text = notificationCount.ToString();
                }
            }
        }

        public virtual void OnBackButtonPressed()
        {
        }

        public virtual void OnClosed()
        {
        }

        public void TickForHomescreen()
        {
            UpdateIconNotification();
        }

        public virtual void Tick()
        {
        }
    }
}
