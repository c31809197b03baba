/*
 * Shows one conversation thread as a scrolling column of message items and runs its live behaviour
 * each Tick. SetConversationID fetches or creates the thread, then does a first refresh that marks
 * everything read and scrolls to the first unread message or to the end. Each Tick shows a typing
 * indicator when the next queued message is due soon, redraws the thread when new unread messages
 * arrive, and shows reply buttons while the last item needs a reply. A reply press adds an emoji
 * from the other party, then the player's chosen message.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class MobilePhoneAppMessengerSingleConversation : MonoBehaviour
    {
        [SerializeField]
        MobilePhoneAppMessengerSingleConversationItem m_conversationItemPrefab;
        [SerializeField]
        GameObject m_uiRoot;
        [SerializeField]
        RectTransform m_contentRoot;

        [SerializeField]
        VerticalLayoutGroup m_verticalLayoutGroup;
        [SerializeField]
        ScrollRect m_scrollRect;

        [SerializeField]
        GameObject m_replyButtonsRoot;

        /// <summary>
        /// Seconds a qualifying wait must last before the typing indicator appears.
        /// </summary>
        [SerializeField]
        float m_typingInitialDelayTime = 0.25f;
        /// <summary>
        /// Waits at or below this count as about to arrive, so no indicator shows.
        /// </summary>
        [SerializeField]
        float m_typingHideIfIminentTime = 0.25f;
        /// <summary>
        /// Waits at or above this count as too far off for an indicator.
        /// </summary>
        [SerializeField]
        float m_typingTooFarInFutureTime = 5.0f;

        MobilePhoneConversationManager.MessageList m_messageList;
        MobilePhoneAppMessenger m_appMessenger;
        /// <summary>
        /// Item pool that matches PreviousMessages one-to-one after each refresh; presized for 128.
        /// </summary>
        List<MobilePhoneAppMessengerSingleConversationItem> m_allConversationItems = new List<MobilePhoneAppMessengerSingleConversationItem>(128);

        [SerializeField]
        MobilePhoneAppMessengerSingleConversationTypingIndicator m_otherPersonTypingRoot;
        /// <summary>
        /// Grows while a typing-worthy message is pending and resets to zero otherwise.
        /// </summary>
        float m_typingTimer = 0;

        public void Initialise(MobilePhoneAppMessenger _messengerApp)
        {
            m_appMessenger = _messengerApp;
        }

        public void SetConversationID(string _id)
        {
            // A thread is created if the ID has none yet, so m_messageList is set before Tick
            // reads it.
            m_messageList = SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.GetExistingMessageListOrCreateNewOne(_id);
            RefreshMessageList(m_messageList, true);
        }

        void RefreshMessageList(MobilePhoneConversationManager.MessageList _messageList, bool _initialRefresh)
        {
            // The unread count is reset before the loop; each message's own flag is read and
            // cleared in turn below, so the first unread message can still be found.
            _messageList.ResetUnread();
            List<MobilePhoneConversationManager.SinglePhoneMessageBase> all = _messageList.PreviousMessages;

            MobilePhoneAppMessengerSingleConversationItem firstUnread = null;

            for (int i = 0; i < all.Count; ++i)
            {
                MobilePhoneAppMessengerSingleConversationItem item;
                MobilePhoneConversationManager.SinglePhoneMessageBase message = all[i];

                if (i < m_allConversationItems.Count)
                {
                    item = m_allConversationItems[i];
                }
                else
                {
                    item = SpawnNewConversationItem();
                }

                item.ShowMessage(m_appMessenger, message);

                // Checked before the flag is cleared, so firstUnread is the earliest message that
                // was unread on entry.
                if(firstUnread == null && message.m_unread)
                {
                    firstUnread = item;
                }
                message.m_unread = false;
            }

            // Extra items, such as 10 pooled for a 6-message thread, are destroyed and removed so
            // the pool matches the message count again.
            if(m_allConversationItems.Count > all.Count)
            {
                for (int i = all.Count; i < m_allConversationItems.Count; ++i)
                {
                    Destroy(m_allConversationItems[i].gameObject);
                }
                m_allConversationItems.RemoveRange(all.Count, m_allConversationItems.Count - all.Count);
            }
            
            // The layout is rebuilt so item positions are final before scrolling reads them.
            UIHelper.UpdateLayout(m_uiRoot.transform);

            // Only the first refresh after opening scrolls; later refreshes leave the player's
            // scroll position alone.
            if (_initialRefresh)
            {
                // With an unread message the view lands near that message; otherwise it lands
                // relative to the last item, using the larger offset.
                if (firstUnread != null)
                {
                    JumpMessageToTop(firstUnread, -100.0f);
                }
                else
                {
                    JumpMessageToTop(m_allConversationItems[m_allConversationItems.Count - 1], -950.0f);
                }
                UIHelper.UpdateLayout(m_uiRoot.transform);
            }
        }

        public void Show(bool _show)
        {
            m_uiRoot.gameObject.SetActive(_show);
        }

        MobilePhoneAppMessengerSingleConversationItem SpawnNewConversationItem()
        {
            GameObject go = Instantiate(m_conversationItemPrefab.gameObject);
            MobilePhoneAppMessengerSingleConversationItem item = go.GetComponent<MobilePhoneAppMessengerSingleConversationItem>();
            item.Initialise(this);

            m_allConversationItems.Add(item);
            item.transform.SetParent(m_contentRoot.transform, false);
            // Keeps the new item after the existing ones; TickTyping moves the typing indicator
            // last again afterwards.
            item.RectTransform.SetAsLastSibling();
            return item;
        }

        public void JumpToBottom()
        {
            HackJumpToBottom();

        }

        void HackJumpToBottom()
        {
            // A normalized position of 0 is the bottom of a Unity ScrollRect.
            m_scrollRect.verticalNormalizedPosition = 0.0f;
        }

        void JumpMessageToTop(MobilePhoneAppMessengerSingleConversationItem _message, float _offset)
        {
            // The layout must be current, or the content height and item positions read below
            // would be stale.
            UIHelper.UpdateLayout(m_scrollRect.content.transform);

            float viewpermHeight = m_scrollRect.viewport.rect.height;
            float contentHeight = m_scrollRect.content.rect.height;

            float diffContentHeight = contentHeight - viewpermHeight;
            // Content shorter than the viewport cannot scroll, so the position is left as it is.
            if (diffContentHeight < 0.0f)
            {
                // Not scrollable
                return;
            }

            float anchorToMove = -_message.RectTransform.anchoredPosition.y;
            anchorToMove += _offset;

            // Example: content 2000 and viewport 500 give a range of 1500. An item at anchored y
            // -600 with offset -100 gives 500, and 500/1500 is about 0.33, so the normalized
            // position becomes about 0.67, where 1 is the top.
            float desiredYPos = anchorToMove / diffContentHeight;
            float desiredPos = Mathf.Clamp01(1.0f - desiredYPos);
            m_scrollRect.verticalNormalizedPosition = desiredPos;
        }

        void TickReplyButtons()
        {
            bool show = false;

            // Reply buttons hide when there are no items or when the last item needs no reply.
            if (m_allConversationItems != null && m_allConversationItems.Count > 0)
            {
                MobilePhoneAppMessengerSingleConversationItem latestItem = m_allConversationItems[m_allConversationItems.Count - 1];
                if (latestItem.NeedsReply())
                {
                    show = true;
                }
            }

            m_replyButtonsRoot.SetActive(show);
        }

        [UsedImplicitly]
        public void OnReplyButtonPressed(int _index)
        {
            MobilePhone.PlaySelectSound();

            // The emoji sender is the first competitor, team or sponsor found for the last message
            // not from the player. If none is found, no emoji is added.
            EsportsCompetitorDesc competitor = m_messageList.GetCompetitorForLastMessageNotFromPlayer();
            if (competitor != null)
            {
                m_messageList.AddOtherEmoji(competitor);
            }
            else
            {
                EsportsTeamDesc team = m_messageList.GetTeamForLastMessageNotFromPlayer();
                if (team != null)
                {
                    m_messageList.AddOtherEmoji(team);
                }
                else
                {
                    EsportsSponsorDesc sponsor = m_messageList.GetSponsorForLastMessageNotFromPlayer();
                    if (sponsor != null)
                    {
                        m_messageList.AddOtherEmoji(sponsor);
                    }
                }
            }

            // The player's message is added after any emoji, so it ends up last in the thread.
            m_messageList.AddPlayerMessage(_index);
        }

        void TickTyping(MobilePhoneConversationManager.MessageList _messageList)
        {
            bool shouldBeTyping = false;

            if (_messageList.NextMessages.Count > 0)
            {
                float waitTime = _messageList.NextMessages[0].m_waitTimeBeforeThisMessage;

                // Example: a next wait of 2.0 lies strictly between 0.25 and 5.0, so the timer
                // runs; a wait of exactly 0.25 or 5.0 does not count.
                if (waitTime > m_typingHideIfIminentTime && waitTime < m_typingTooFarInFutureTime)
                {
                    shouldBeTyping = true;
                }
            }
            
            if (shouldBeTyping)
            {
                m_typingTimer += Time.deltaTime;
            }
            else
            {
                m_typingTimer = 0.0f;
            }

            if(m_typingTimer >= m_typingInitialDelayTime)
            {
                m_otherPersonTypingRoot.Show();
                // Moved last every frame so it sits below all messages, including ones spawned
                // since.
                m_otherPersonTypingRoot.transform.SetAsLastSibling();
            }
            else
            {
                m_otherPersonTypingRoot.Hide();
            }
        }

        public void Tick()
        {
            TickTyping(m_messageList);

            // A positive unread count means new messages arrived since the last refresh, and the
            // refresh clears it again.
            if (m_messageList.NumUnread > 0)
            {
                RefreshMessageList(m_messageList, false);
            }

            TickReplyButtons();
        }
    }
}
