/*
 * Keeps a scrollable column of conversation rows in step with the story's active message lists,
 * rewriting their contents every Tick. Rows are pooled by position: the Nth non-empty thread
 * always fills the Nth row. New prefab instances are spawned only when the pool runs short. Row
 * clicks return through here to the owning messenger app, which opens that thread.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class MobilePhoneAppMessengerConversationList : MonoBehaviour
    {
        [SerializeField]
        MobilePhoneAppMessengerConversationListEntry m_conversationListPrefab;
        [SerializeField]
        GameObject m_uiRoot;

        [SerializeField]
        ScrollRect m_scrollRect;
        [SerializeField]
        Transform m_contentRoot;

        MobilePhoneAppMessenger m_appMessenger;
        /// <summary>
        /// Pool of spawned rows in display order, presized for 64 to avoid early reallocations.
        /// </summary>
        List<MobilePhoneAppMessengerConversationListEntry> m_allConversationListEntries = new List<MobilePhoneAppMessengerConversationListEntry>(64);

        public void Initialise(MobilePhoneAppMessenger _messengerApp)
        {
            m_appMessenger = _messengerApp;
        }

        public void Show(bool _show)
        {
            m_uiRoot.gameObject.SetActive(_show);
        }

        public void SetUpConversationList()
        {
        }

        public void OnConversationEntryClicked(string _threadID)
        {
            m_appMessenger.OnConversationClicked(_threadID);
            MobilePhone.PlaySelectSound();
        }

        MobilePhoneAppMessengerConversationListEntry SpawnNewConversationItem()
        {
            GameObject go = Instantiate(m_conversationListPrefab.gameObject);
            MobilePhoneAppMessengerConversationListEntry item = go.GetComponent<MobilePhoneAppMessengerConversationListEntry>();
            item.Initialise(this);

            m_allConversationListEntries.Add(item);
            // Passing false keeps the prefab's local layout values under the content root instead
            // of preserving its world position.
            item.transform.SetParent(m_contentRoot, false);
            return item;
        }

        void ClearAllConversationItems()
        {
            for (int i = 0; i < m_allConversationListEntries.Count; ++i)
            {
                Destroy(m_allConversationListEntries[i].gameObject);
            }
            m_allConversationListEntries.Clear();
        }

        public void Tick()
        {
            LinkedList<MobilePhoneConversationManager.MessageList> all = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.ActiveMessageLists;;

            int index = 0;
            LinkedListNode<MobilePhoneConversationManager.MessageList> node = all.First;
            while (node != null)
            {
                MobilePhoneConversationManager.MessageList messages = node.Value;
                // The node is advanced before the empty check, so the continue below still moves
                // on to the next thread.
                node = node.Next;

                // Threads with no delivered messages get no row and use no index, so later threads
                // move up.
                if (messages.PreviousMessages.Count <= 0)
                {
                    continue;
                }

                MobilePhoneAppMessengerConversationListEntry item = null;
                if (index < m_allConversationListEntries.Count)
                {
                    item = m_allConversationListEntries[index];
                }
                else
                {
                    item = SpawnNewConversationItem();
                }

                // Example: with lists A (empty), B and C and one pooled row, B reuses row 0 and C
                // spawns row 1.
                item.SetInformation(m_appMessenger, messages);
                ++index;
            }
        }
    }
}
