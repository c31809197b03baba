/*
 * Renders one row of a messenger conversation: a message from the player, a message from another
 * sender as text, emoji or thumbs, or a date separator. ShowMessage first resets the row to the
 * other-person layout, then tests the message against each message class in turn, switching child
 * objects and recording the kind in m_messageType, which NeedsReply later reads. For rows with a
 * sender, the sender id is resolved against competitors, then teams, then sponsors to fill the
 * name and picture. Initialise takes the owning conversation and picks the font for the current
 * language.
 */
namespace ElraTor
{
    using static EsportsStoryDLC;

    using UnityEngine;
    using UnityEngine.UI;

    public class MobilePhoneAppMessengerSingleConversationItem : MonoBehaviour
    {
        /// <summary>
        /// UNSET is kept for time separators and for messages that match none of the tested
        /// classes, so NeedsReply returns false for them.
        /// </summary>
        private enum MessageType
        {
            UNSET,
            FromPlayer,
            FromOtherText,
            FromOtherEmoji,
            FromOtherThumbs
        }

        /// <summary>
        /// Filled in Awake, so it is only valid once the component has woken.
        /// </summary>
        public RectTransform RectTransform {get{return m_rectTransform;}}

        public const string c_midweekJobConversationId = "Conversation/DDLN_C_2A1_1_7";

        /// <summary>
        /// Written by ShowMessage and read by NeedsReply.
        /// </summary>
        private MobilePhoneAppMessengerSingleConversationItem.MessageType m_messageType;
        private RectTransform                                             m_rectTransform;

        [SerializeField]
        private GameObject m_playerRoot;

        [SerializeField]
        private GameObject m_otherPersonRoot;

        [SerializeField]
        private GameObject m_repliesRoot;

        [Header("Other Person")]
        [SerializeField]
        private Text m_otherPersonName;

        [SerializeField]
        private Text m_otherPersonMessage;

        [SerializeField]
        private RawImage m_otherPersonFace;

        [SerializeField]
        private Image m_otherPersonEmoji;

        [Header("Player")]
        [SerializeField]
        private Image m_playerEmoji;

        [Header("Thumbs")]
        [SerializeField]
        private GameObject m_thumbRoot;

        [SerializeField]
        private Image[] m_thumbsIcons;

        [SerializeField]
        private Text m_thumbMultiplier;

        [Header("Time Separator")]
        [SerializeField]
        private GameObject m_timeRoot;

        [SerializeField]
        private Text m_timeText;

        [Header("Misc")]
        [SerializeField]
        private RectTransform m_layoutGroup;

        [SerializeField]
        private Font m_standardFont;

        [SerializeField]
        private Font m_japaneseFont;

        private MobilePhoneAppMessengerSingleConversation m_conversation;

        private void Awake()
        {
            m_rectTransform = GetComponent <RectTransform>();
        }

        public void Initialise(MobilePhoneAppMessengerSingleConversation _conversation)
        {
            m_conversation = _conversation;

            // The language name must equal "Japanese" exactly; every other language gets the
            // standard font.
            SwitchFont(I2.Loc.LocalizationManager.CurrentLanguage == "Japanese");
        }

        private void SwitchFont(bool _japanese)
        {
            Font fontToUse = m_standardFont;

            if (_japanese)
            {
                fontToUse = m_japaneseFont;
            }

            // Only the sender name and message text change font; other text on the row keeps its
            // own font.
            m_otherPersonName.font    = fontToUse;
            m_otherPersonMessage.font = fontToUse;
        }

        public void ShowMessage(MobilePhoneAppMessenger _appMessenger, MobilePhoneConversationManager.SinglePhoneMessageBase _message)
        {
            // Default layout is the other-person bubble; the player and time-separator branches
            // below override it.
            m_playerRoot.SetActive(false);
            m_otherPersonRoot.SetActive(true);
            m_timeRoot.SetActive(false);

            // Cleared for player messages and time separators so the sender lookup at the end is
            // skipped.
            bool hasFrom = true;

            // Stays null unless the message is a thumbs message, which makes ShowThumbs hide the
            // thumb row.
            EsportsProgression.ObjectiveScoreInfo scoreInfo = null;

            // are we a text message from the other person instead?
            MobilePhoneConversationManager.TextSinglePhoneMessage textMessage = _message as MobilePhoneConversationManager.TextSinglePhoneMessage;

            if (textMessage != null)
            {
                m_messageType = MessageType.FromOtherText;

                m_otherPersonEmoji.gameObject.SetActive(false);
                m_otherPersonMessage.gameObject.SetActive(true);

                m_otherPersonMessage.text = textMessage.GetLocalisedText();

                // When the text lookup key equals this constant, showing the row triggers the
                // midweek-deadlines onboarding popup.
                if (textMessage.m_textLookUp == c_midweekJobConversationId)
                {
                    SceneOnlySingleton <EsportsStoryDLC>.Instance.Onboarding.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_MIDWEEK_DEADLINES, false);
                }
            }

            // are we a picture message from the player instead?
            MobilePhoneConversationManager.PlayerEmojiSinglePhoneMessage playerMessage = _message as MobilePhoneConversationManager.PlayerEmojiSinglePhoneMessage;

            // Player emoji rows swap which root is visible and take their sprite from the
            // messenger by emoji index.
            if (playerMessage != null)
            {
                hasFrom                                            = false;
                m_messageType                                      = MessageType.FromPlayer;
                m_playerRoot.SetActive(true);
                m_otherPersonRoot.SetActive(false);

                m_playerEmoji.sprite = _appMessenger.GetSpriteByID(playerMessage.m_emojiIndex);
            }

            // are we an emoji message from the other person instead?
            MobilePhoneConversationManager.OtherEmojiSinglePhoneMessage otherMessage = _message as MobilePhoneConversationManager.OtherEmojiSinglePhoneMessage;

            // Emoji from the other person replaces the text bubble with an image.
            if (otherMessage != null)
            {
                m_messageType = MessageType.FromOtherEmoji;

                m_otherPersonEmoji.sprite = _appMessenger.GetSpriteByID(otherMessage.m_emojiIndex);

                m_otherPersonEmoji.gameObject.SetActive(true);
                m_otherPersonMessage.gameObject.SetActive(false);
            }

            // are we a thumbs message from the other person instead?
            MobilePhoneConversationManager.OtherThumbsUpSinglePhoneMessage thumbsUpMessage = _message as MobilePhoneConversationManager.OtherThumbsUpSinglePhoneMessage;

            // Text and emoji are both hidden so only the thumb row that ShowThumbs fills remains
            // in the bubble.
            if (thumbsUpMessage != null)
            {
                m_messageType = MessageType.FromOtherThumbs;

                m_otherPersonEmoji.gameObject.SetActive(false);
                m_otherPersonMessage.gameObject.SetActive(false);

                scoreInfo = thumbsUpMessage.m_scoreInfo;
            }

            // are we a time separator?
            MobilePhoneConversationManager.TimeMarkerSinglePhoneMessage timeMessage = _message as MobilePhoneConversationManager.TimeMarkerSinglePhoneMessage;

            // A separator hides both bubbles and shows the date the message was created in the
            // given format.
            if (timeMessage != null)
            {
                m_playerRoot.SetActive(false);
                m_otherPersonRoot.SetActive(false);
                
                m_timeRoot.SetActive(true);
                hasFrom = false;

                m_timeText.text = CareerStatus.Get().GetCalendar().GetDateString(timeMessage.m_dayOfCreation, "dddd, dd MMMM");
            }

            // Runs for every message type, so the thumb row is hidden unless this is a thumbs
            // message with objectives available.
            ShowThumbs(scoreInfo);

            if (hasFrom)
            {
                // identify who is speaking
                EsportsStoryDLC s = SceneOnlySingleton <EsportsStoryDLC>.Instance;

                // The first of competitor, team and sponsor that resolves wins; if none match, the
                // name shows the "NO FROM NAME FOUND" text followed by the raw id and the picture
                // is cleared.
                EsportsCompetitorDesc competitor = s.Competitors.GetCompetitor(_message.m_fromLookUp, false);
                EsportsTeamDesc team = null;
                EsportsSponsorDesc sponsor = null;

                if (competitor == null)
                {
                    team = s.Teams.GetTeam(_message.m_fromLookUp, true);

                    if (team == null)
                    {
                        sponsor = s.Sponsors.GetSponsor(_message.m_fromLookUp, true);

                        if (sponsor == null)
                        {
                            m_otherPersonName.text = "NO FROM NAME FOUND: " + _message.m_fromLookUp;
                        }
                        else
                        {
                            m_otherPersonName.text = sponsor.GetLocalisedName();
                        }
                    }
                    else
                    {
                        m_otherPersonName.text = team.GetLocalisedName();
                    }
                }
                else
                {
                    m_otherPersonName.text = competitor.GetLocalisedName();
                }

                // The picture comes from the same entity that supplied the name: competitor face,
                // team small logo or sponsor chat logo.
                if (competitor != null)
                {
                    m_otherPersonFace.texture = competitor.Face;
                }
                else if (team != null)
                {
                    m_otherPersonFace.texture = team.LogoSmall;
                }
                else if (sponsor != null)
                {
                    m_otherPersonFace.texture = sponsor.ChatLogo;
                }
                else
                {
                    m_otherPersonFace.texture = null;
                }
            }
        }

        /// <summary>
        /// Hidden when there is no info or zero or fewer objectives are available. Otherwise only
        /// the first icon is used: it is rotated 180 degrees about z when the completed count is
        /// negative, else 0. For example available 3 and completed -1 flips the icon, while
        /// completed 0 leaves it upright.
        /// </summary>
        private void ShowThumbs(EsportsProgression.ObjectiveScoreInfo _scoreInfo)
        {
            if (_scoreInfo == null || _scoreInfo.m_numObjectivesAvailable <= 0)
            {
                m_thumbRoot.SetActive(false);
                return;
            }

            m_thumbRoot.SetActive(true);
            m_thumbsIcons[0].gameObject.SetActive(true);
            m_thumbMultiplier.gameObject.SetActive(true);

            m_thumbMultiplier.text = _scoreInfo.GetTextDisplay();

            // The current x and y angles are kept; only z is replaced.
            Vector3 angles = m_thumbsIcons[0].transform.eulerAngles;

            if (_scoreInfo.m_numObjectivesCompleted < 0)
            {
                angles.z = 180f;
            }
            else
            {
                angles.z = 0f;
            }

            m_thumbsIcons[0].transform.eulerAngles = angles;
        }

        public bool NeedsReply()
        {
            // Only text or thumbs rows from another sender ask for a reply; emoji, player,
            // separator and unset rows return false.
            return m_messageType == MessageType.FromOtherText || m_messageType == MessageType.FromOtherThumbs;
        }
    }
}
