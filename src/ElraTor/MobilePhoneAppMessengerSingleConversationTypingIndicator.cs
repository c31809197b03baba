/*
 * Shows or hides a typing indicator root, rebuilding the surrounding layout only when the active
 * state actually changes; Awake starts it hidden.
 */
namespace ElraTor
{
    using UnityEngine;

    public class MobilePhoneAppMessengerSingleConversationTypingIndicator : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_uiRoot;

        public void Awake()
        {
            Hide();
        }

        public void Show()
        {
            // The activeSelf check skips layout rebuilds when Show or Hide is called repeatedly.
            if (!m_uiRoot.activeSelf)
            {
                m_uiRoot.SetActive(true);
                UIHelper.UpdateLayout(m_uiRoot.transform);
            }
        }

        public void Hide()
        {
            if (m_uiRoot.activeSelf)
            {
                m_uiRoot.SetActive(false);
                UIHelper.UpdateLayout(m_uiRoot.transform);
            }
        }
    }
}
