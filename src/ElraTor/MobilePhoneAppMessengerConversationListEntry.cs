/*
 * Renders one row of the conversation list: thread title, icon, unread badge and a preview of the
 * latest message. The preview is chosen by the latest message's runtime type, and later checks
 * override earlier ones. Text fills the label, a player or other emoji shows a sprite from the
 * messenger app, and a thumbs-up hides both and shows a thumbs indicator from its score info.
 * Clicking the row sends the stored thread ID back to the owning list.
 */
using I2.Loc;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class MobilePhoneAppMessengerConversationListEntry : MonoBehaviour
    {
        [SerializeField]
        Text m_participantsLabel;
        [SerializeField]
        Text m_subjectLabel;
        [SerializeField]
        Image m_subjectSprite;
        [SerializeField]
        RawImage m_participantPhoto;
        [SerializeField]
        GameObject m_notificationIcon;
        [SerializeField]
        Text m_numUnreadLabel;

        [SerializeField]
        GameObject m_thumbsRoot;
        [SerializeField]
        Image[] m_thumbsIcons;
        [SerializeField]
        Text m_thumbMultiplier;

        [SerializeField]
        Font m_standardFont;
        [SerializeField]
        Font m_japaneseFont;

        /// <summary>
        /// Set on each SetInformation and sent back on click, so a pooled row always opens the
        /// thread it last displayed.
        /// </summary>
        string m_threadID;

        MobilePhoneAppMessengerConversationList m_conversationList;

        void Awake()
        {
        }

        public void Initialise(MobilePhoneAppMessengerConversationList _conversationList)
        {
            m_conversationList = _conversationList;
            // The font is chosen only here from the current language, so a language change after a
            // row is spawned does not reach that row.
            SwitchFont(LocalizationManager.CurrentLanguage == "Japanese");
        }

        void SwitchFont(bool _japanese)
        {
            Font sourceFont = m_standardFont;
            if (_japanese)
            {
                sourceFont = m_japaneseFont;
            }
            // Only the subject label changes font; the participants and unread labels keep theirs.
            m_subjectLabel.font = sourceFont;
        }

        [UsedImplicitly]
        public void OnOpenButtonClicked()
        {
            m_conversationList.OnConversationEntryClicked(m_threadID);
        }

        public void SetInformation(MobilePhoneAppMessenger _app, MobilePhoneConversationManager.MessageList _messageList)
        {
            m_threadID = _messageList.m_threadID;
            m_participantsLabel.text = _messageList.m_threadTitle;
            
            // Stays null unless the latest message is a thumbs-up, and a null value makes
            // ShowThumbs hide the thumbs area.
            EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo scoreInfo = null;
            
            MobilePhoneConversationManager.SinglePhoneMessageBase latestMessage = _messageList.GetLatestMessage();
            if(latestMessage == null)
            {
                m_subjectSprite.gameObject.SetActive(false);
                m_subjectLabel.gameObject.SetActive(true);
                m_subjectLabel.text = string.Empty;
            }

            MobilePhoneConversationManager.TextSinglePhoneMessage textMessage = latestMessage as MobilePhoneConversationManager.TextSinglePhoneMessage;
            if (textMessage != null)
            {
                m_subjectSprite.gameObject.SetActive(false);
                m_subjectLabel.gameObject.SetActive(true);
                m_subjectLabel.text = textMessage.GetLocalisedText();
            }

            // -1 means no emoji; any index of 0 or more from either emoji type switches the
            // preview to a sprite.
            int emojiIndex = -1;
            MobilePhoneConversationManager.PlayerEmojiSinglePhoneMessage playerEmoji = latestMessage as MobilePhoneConversationManager.PlayerEmojiSinglePhoneMessage;
            if (playerEmoji != null)
            {
                emojiIndex = playerEmoji.m_emojiIndex;
            }
            MobilePhoneConversationManager.OtherEmojiSinglePhoneMessage otherEmoji = latestMessage as MobilePhoneConversationManager.OtherEmojiSinglePhoneMessage;
            if (otherEmoji != null)
            {
                emojiIndex = otherEmoji.m_emojiIndex;
            }

            if (emojiIndex >= 0)
            {
                m_subjectSprite.gameObject.SetActive(true);
                m_subjectLabel.gameObject.SetActive(false);
                // An index out of range comes back from the app as sprite 0.
                m_subjectSprite.sprite = _app.GetSpriteByID(emojiIndex);
            }

            MobilePhoneConversationManager.OtherThumbsUpSinglePhoneMessage thumbUp = latestMessage as MobilePhoneConversationManager.OtherThumbsUpSinglePhoneMessage;
            if (thumbUp != null)
            {
                m_subjectSprite.gameObject.SetActive(false);
                m_subjectLabel.gameObject.SetActive(false);
                // Label and sprite are both hidden, so only the thumbs indicator stands for this
                // message.
                scoreInfo = thumbUp.m_scoreInfo;
            }

            ShowThumbs(scoreInfo);
            m_notificationIcon.SetActive(_messageList.NumUnread > 0);
            // The count is written even when it is zero; whether it shows depends on the
            // notification icon set above.
            m_numUnreadLabel.text = _messageList.NumUnread.ToString();
            m_participantPhoto.texture = _messageList.m_threadIcon;
        }

        void ShowThumbs(EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _scoreInfo)
        {
            if (_scoreInfo == null)
            {
                m_thumbsRoot.SetActive(false);
                return;
            }

            m_thumbsRoot.SetActive(true);
            // Only the first thumb icon is used, and its rotation shows up or down.
            m_thumbsIcons[0].gameObject.SetActive(true);
            m_thumbMultiplier.gameObject.SetActive(true);
            m_thumbMultiplier.text = _scoreInfo.GetTextDisplay();

            Vector3 rot = m_thumbsIcons[0].transform.eulerAngles;
            // Example: an m_numObjectivesCompleted of -2 turns the icon 180 degrees on Z, while 0
            // or 3 keeps it upright. Only the Z part of its world rotation is replaced.
            if (_scoreInfo.m_numObjectivesCompleted < 0)
            {
                rot.z = 180.0f;
            }
            else
            {
                rot.z = 0.0f;
            }
            m_thumbsIcons[0].transform.eulerAngles = rot;
        }
    }
}
