/*
 * Loads scripted phone conversations from an HTML table, grouped by conversation id, and turns
 * them into timed messages queued on per-thread MessageLists. Those lists live in the story
 * progression's LinkedList rather than here. Tick, called per frame, counts down each thread's
 * queue, moves due messages into its history, brings threads with arrivals to the front and plays
 * one sound. The Create methods queue single job, manager or sponsor messages, optionally followed
 * by a thumbs-up carrying score info. Initialise must run before StartConversation can find
 * anything, and StopAll pauses ticking until Initialise or ResetAllConversations clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ElraTor
{
    public class MobilePhoneConversationManager : MonoBehaviour
    {
        /// <summary>
        /// Prefixed to a line id to form its localisation key, e.g. line "X" becomes
        /// "Conversation/X".
        /// </summary>
        public const string c_conversationLookUpPrefix = "Conversation/";

        [SerializeField]
        private TextAsset m_conversationData;

        /// <summary>
        /// Used when a table line has no Delay and when a Create method is given a negative wait.
        /// </summary>
        [SerializeField]
        private float m_defaultMessageWaitTime = 2.0f;

        /// <summary>
        /// Wait given to a thumbs-up that follows a text in CreateMessage.
        /// </summary>
        [SerializeField]
        private float m_followUpMessageWaitTime = 1.0f;

        [SerializeField]
        private float m_emojiReplyWaitTime = 1.5f;

        /// <summary>
        /// Exclusive upper bound of random emoji indices; values below 1 are treated as 1 in
        /// GetRandomEmojiIndex.
        /// </summary>
        [SerializeField]
        private int m_numEmojis = 3;

        // conversation id -> its lines, in the order of the table
        private Dictionary<string, List<ConversationLineDesc>> m_conversations = new Dictionary<string, List<ConversationLineDesc>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Set by StopAll and cleared by Initialise and ResetAllConversations; while set, Tick does
        /// nothing but queued messages stay queued.
        /// </summary>
        private bool m_stopped;

        /// <summary>
        /// One table row; its row key replaces m_id in Initialise and becomes the line's text key.
        /// </summary>
        private class ConversationLineDesc : HTMLTableReadable
        {
            public string m_id;
            public string m_conversationID;
            public string m_from;
            /// <summary>
            /// -1 marks an empty Delay cell, so StartConversation uses the default wait; 0 is a
            /// real value meaning no wait after the previous message.
            /// </summary>
            public float m_delay = -1f;

            public bool ImportProp(string name, string value, GetString errorStack)
            {
                switch (name)
                {
                    case "Id":
                        m_id = value.Trim();
                        return true;

                    case "Conversation":
                        m_conversationID = value.Trim();
                        return true;

                    case "From":
                        m_from = value.Trim();
                        return true;

                    case "Delay":
                        if (!string.IsNullOrEmpty(value))
                        {
                            m_delay = HTMLTableReader.GetFloatFromString(errorStack, value);
                        }
                        return true;

                    case "Comment":
                        return true;
                }

                return false;
            }
        }

        [Serializable]
        public abstract class SinglePhoneMessageBase
        {
            /// <summary>
            /// Sender id, which is also used to look up competitors, teams or sponsors; player and
            /// time-marker messages pass null.
            /// </summary>
            public string m_fromLookUp;
            public bool m_unread;
            public float m_waitTimeBeforeThisMessage;
            /// <summary>
            /// Stamped with the delivery day by Deliver; a time marker sets it in its constructor.
            /// </summary>
            public int m_dayOfCreation = -1;

            /// <summary>
            /// Negative waits are clamped to 0 here, e.g. -1 becomes 0, and RestartWait resets the
            /// countdown to this value.
            /// </summary>
            [SerializeField]
            private float m_fullWaitTime;

            protected SinglePhoneMessageBase(string _fromLookUp, float _waitTime)
            {
                m_fromLookUp = _fromLookUp;
                m_fullWaitTime = Mathf.Max(0f, _waitTime);
                m_waitTimeBeforeThisMessage = m_fullWaitTime;
            }

            public virtual bool IsFromPlayer
            {
                get { return false; }
            }

            public void RestartWait()
            {
                m_waitTimeBeforeThisMessage = m_fullWaitTime;
            }
        }

        [Serializable]
        public class TextSinglePhoneMessage : SinglePhoneMessageBase
        {
            public string m_textLookUp;

            public TextSinglePhoneMessage(string _fromLookUp, string _textLookUp, float _waitTime) : base(_fromLookUp, _waitTime)
            {
                m_textLookUp = _textLookUp;
            }

            /// <summary>
            /// Resolves the key at display time, so the text follows the current language.
            /// </summary>
            public string GetLocalisedText()
            {
                return m_textLookUp.Localized();
            }
        }

        [Serializable]
        public class PlayerEmojiSinglePhoneMessage : SinglePhoneMessageBase
        {
            public int m_emojiIndex;

            /// <summary>
            /// No sender and zero wait, since AddPlayerMessage delivers it straight away instead of
            /// queuing it.
            /// </summary>
            public PlayerEmojiSinglePhoneMessage(int _emojiIndex) : base(null, 0f)
            {
                m_emojiIndex = _emojiIndex;
            }

            public override bool IsFromPlayer
            {
                get { return true; }
            }
        }

        [Serializable]
        public class OtherEmojiSinglePhoneMessage : SinglePhoneMessageBase
        {
            public int m_emojiIndex;

            public OtherEmojiSinglePhoneMessage(string _fromLookUp, int _emojiIndex, float _waitTime) : base(_fromLookUp, _waitTime)
            {
                m_emojiIndex = _emojiIndex;
            }
        }

        [Serializable]
        public class OtherThumbsUpSinglePhoneMessage : SinglePhoneMessageBase
        {
            public EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo m_scoreInfo;

            public OtherThumbsUpSinglePhoneMessage(string _fromLookUp, EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _scoreInfo, float _waitTime) : base(_fromLookUp, _waitTime)
            {
                // a copy, the weekly counters it comes from are reset later
                m_scoreInfo = new EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo(_scoreInfo);
            }
        }

        [Serializable]
        public class TimeMarkerSinglePhoneMessage : SinglePhoneMessageBase
        {
            /// <summary>
            /// Separator in the history recording a day change; the other history scans skip it.
            /// </summary>
            public TimeMarkerSinglePhoneMessage(int _day) : base(null, 0f)
            {
                m_dayOfCreation = _day;
            }
        }

        /// <summary>
        /// One chat thread keyed by thread id, with delivered history in m_previousMessages,
        /// pending messages in m_nextMessages (head first, only the head counting down) and an
        /// unread count.
        /// </summary>
        [Serializable]
        public class MessageList
        {
            public string m_threadID;

            /// <summary>
            /// Title and icon are not serialized and are rebuilt by FixUpPostDeserialization.
            /// </summary>
            [NonSerialized]
            public string m_threadTitle;

            [NonSerialized]
            public Texture m_threadIcon;

            private List<SinglePhoneMessageBase> m_previousMessages = new List<SinglePhoneMessageBase>();

            private List<SinglePhoneMessageBase> m_nextMessages = new List<SinglePhoneMessageBase>();

            private int m_numUnread;

            /// <summary>
            /// Day of the last marker added; starting at -1 makes the first delivery add a marker
            /// unless the day is also -1.
            /// </summary>
            private int m_lastTimeMarkerDay = -1;

            public MessageList(string _threadID)
            {
                m_threadID = _threadID;
                FixUpPostDeserialization();
            }

            public List<SinglePhoneMessageBase> PreviousMessages
            {
                get { return m_previousMessages; }
            }

            public List<SinglePhoneMessageBase> NextMessages
            {
                get { return m_nextMessages; }
            }

            public int NumUnread
            {
                get { return m_numUnread; }
            }

            public void ResetUnread()
            {
                m_numUnread = 0;
            }

            /// <summary>
            /// Recreates missing lists, then sets the title to the thread id and replaces it with
            /// the first competitor, team or sponsor whose id matches, checked in that order.
            /// </summary>
            public void FixUpPostDeserialization()
            {
                if (m_previousMessages == null)
                {
                    m_previousMessages = new List<SinglePhoneMessageBase>();
                }

                if (m_nextMessages == null)
                {
                    m_nextMessages = new List<SinglePhoneMessageBase>();
                }

                m_threadTitle = m_threadID;
                m_threadIcon = null;

                EsportsStoryDLC story = SceneOnlySingleton<EsportsStoryDLC>.Instance;

                EsportsCompetitorDesc competitor = story.Competitors != null ? story.Competitors.GetCompetitor(m_threadID, false) : null;
                if (competitor != null)
                {
                    m_threadTitle = competitor.GetLocalisedName();
                    m_threadIcon = competitor.Face;
                    return;
                }

                EsportsTeamDesc team = story.Teams != null ? story.Teams.GetTeam(m_threadID, false) : null;
                if (team != null)
                {
                    m_threadTitle = team.GetLocalisedName();
                    m_threadIcon = team.LogoSmall;
                    return;
                }

                EsportsSponsorDesc sponsor = story.Sponsors != null ? story.Sponsors.GetSponsor(m_threadID, false) : null;
                if (sponsor != null)
                {
                    m_threadTitle = sponsor.GetLocalisedName();
                    m_threadIcon = sponsor.ChatLogo;
                }
            }

            /// <summary>
            /// Skips time markers and returns null when the history is empty or holds only markers.
            /// </summary>
            public SinglePhoneMessageBase GetLatestMessage()
            {
                for (int i = m_previousMessages.Count - 1; i >= 0; i--)
                {
                    if (!(m_previousMessages[i] is TimeMarkerSinglePhoneMessage))
                    {
                        return m_previousMessages[i];
                    }
                }

                return null;
            }

            /// <summary>
            /// Sender of the newest message that is neither the player's nor a time marker, or null
            /// if there is none.
            /// </summary>
            string GetFromForLastMessageNotFromPlayer()
            {
                for (int i = m_previousMessages.Count - 1; i >= 0; i--)
                {
                    SinglePhoneMessageBase message = m_previousMessages[i];

                    if (message.IsFromPlayer || message is TimeMarkerSinglePhoneMessage)
                    {
                        continue;
                    }

                    return message.m_fromLookUp;
                }

                return null;
            }

            public EsportsCompetitorDesc GetCompetitorForLastMessageNotFromPlayer()
            {
                return SceneOnlySingleton<EsportsStoryDLC>.Instance.Competitors.GetCompetitor(GetFromForLastMessageNotFromPlayer(), false);
            }

            public EsportsTeamDesc GetTeamForLastMessageNotFromPlayer()
            {
                string from = GetFromForLastMessageNotFromPlayer();
                if (string.IsNullOrEmpty(from))
                {
                    return null;
                }

                return SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(from, false);
            }

            public EsportsSponsorDesc GetSponsorForLastMessageNotFromPlayer()
            {
                string from = GetFromForLastMessageNotFromPlayer();
                if (string.IsNullOrEmpty(from))
                {
                    return null;
                }

                return SceneOnlySingleton<EsportsStoryDLC>.Instance.Sponsors.GetSponsor(from, false);
            }

            /// <summary>
            /// Newest thumbs-up in the history, returning its stored copy of the score info, or
            /// null.
            /// </summary>
            public EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo GetLatestScoreInfo()
            {
                for (int i = m_previousMessages.Count - 1; i >= 0; i--)
                {
                    OtherThumbsUpSinglePhoneMessage thumbs = m_previousMessages[i] as OtherThumbsUpSinglePhoneMessage;
                    if (thumbs != null)
                    {
                        return thumbs.m_scoreInfo;
                    }
                }

                return null;
            }

            public void AddOtherEmoji(EsportsCompetitorDesc _competitor)
            {
                AddOtherEmoji(_competitor.ID);
            }

            public void AddOtherEmoji(EsportsTeamDesc _team)
            {
                AddOtherEmoji(_team.ID);
            }

            public void AddOtherEmoji(EsportsSponsorDesc _sponsor)
            {
                AddOtherEmoji(_sponsor.ID);
            }

            void AddOtherEmoji(string _fromLookUp)
            {
                MobilePhoneConversationManager manager = SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations;

                // the other person reacts before carrying on with whatever they were still going to say
                OtherEmojiSinglePhoneMessage emoji = new OtherEmojiSinglePhoneMessage(_fromLookUp, manager.GetRandomEmojiIndex(), manager.m_emojiReplyWaitTime);
                // Its wait starts at m_emojiReplyWaitTime, while the former head keeps whatever
                // wait it has left and resumes counting after the emoji arrives.
                m_nextMessages.Insert(0, emoji);
            }

            public void AddPlayerMessage(int _emojiIndex)
            {
                // Bypasses the queue and lands in the history at once; being from the player, it
                // does not raise the unread count.
                Deliver(new PlayerEmojiSinglePhoneMessage(_emojiIndex));

                SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.NumEmojisSent++;
            }

            public void AddOtherMessage(string _textLookUp)
            {
                // Sender is the thread id itself, with the default wait.
                QueueMessage(new TextSinglePhoneMessage(m_threadID, _textLookUp, SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.m_defaultMessageWaitTime));
            }

            public void QueueMessage(SinglePhoneMessageBase _message)
            {
                m_nextMessages.Add(_message);
            }

            public void RestartPendingMessage()
            {
                // Only the head is reset, because Tick counts down nothing but the head and the
                // later messages still hold their full waits.
                if (m_nextMessages.Count > 0)
                {
                    m_nextMessages[0].RestartWait();
                }
            }

            // counts down the wait of the next messages, returns true when a message from the other person arrived
            public bool Tick(float _deltaTime)
            {
                // Example: pending waits 0.5 and 1.0 with a delta of 2.0; the head goes to -1.5
                // and is delivered, 1.5 carries over, the second goes to -0.5 and is delivered,
                // and the loop ends with the queue empty.
                bool anyArrived = false;

                while (m_nextMessages.Count > 0)
                {
                    SinglePhoneMessageBase next = m_nextMessages[0];
                    next.m_waitTimeBeforeThisMessage -= _deltaTime;

                    // A wait that reaches exactly 0 counts as arrived.
                    if (next.m_waitTimeBeforeThisMessage > 0f)
                    {
                        break;
                    }

                    // time left over goes to the message after this one
                    _deltaTime = -next.m_waitTimeBeforeThisMessage;
                    next.m_waitTimeBeforeThisMessage = 0f;

                    m_nextMessages.RemoveAt(0);
                    Deliver(next);
                    anyArrived = true;
                }

                return anyArrived;
            }

            public bool FastForwardToEnd()
            {
                // True when anything was pending; the waits are ignored and every message is
                // delivered in order on the same day.
                bool anyArrived = m_nextMessages.Count > 0;

                while (m_nextMessages.Count > 0)
                {
                    SinglePhoneMessageBase next = m_nextMessages[0];
                    next.m_waitTimeBeforeThisMessage = 0f;

                    m_nextMessages.RemoveAt(0);
                    Deliver(next);
                }

                return anyArrived;
            }

            void Deliver(SinglePhoneMessageBase _message)
            {
                // Day 0 is used when there is no CareerStatus.
                int today = CareerStatus.Get() != null ? CareerStatus.Get().GetToday() : 0;

                // A marker goes in before the first message of each new day, so the history reads
                // marker, then that day's messages.
                if (today != m_lastTimeMarkerDay)
                {
                    m_previousMessages.Add(new TimeMarkerSinglePhoneMessage(today));
                    m_lastTimeMarkerDay = today;
                }

                _message.m_dayOfCreation = today;

                // Only messages not from the player become unread; ResetUnread clears the count.
                if (!_message.IsFromPlayer)
                {
                    _message.m_unread = true;
                    m_numUnread++;
                }

                m_previousMessages.Add(_message);
            }
        }

        public void Initialise()
        {
            // Rebuilds the lookup from scratch, so a second call drops the earlier data.
            m_conversations.Clear();
            m_stopped = false;

            if (m_conversationData == null)
            {
                Debug.LogWarning("MobilePhoneConversationManager:Initialise:No conversation data set");
                return;
            }

            Dictionary<string, ConversationLineDesc> lines = HTMLTableReader.GetContents<ConversationLineDesc>(m_conversationData);

            foreach (var kvp in lines)
            {
                ConversationLineDesc line = kvp.Value;
                // The row key overrides any Id column, so it is what StartConversation uses as the
                // line's key.
                line.m_id = kvp.Key;

                // A line with no Conversation value is skipped with a warning.
                if (string.IsNullOrEmpty(line.m_conversationID))
                {
                    Debug.LogWarning("MobilePhoneConversationManager:Initialise:This line belongs to no conversation: " + kvp.Key);
                    continue;
                }

                List<ConversationLineDesc> conversation;
                if (!m_conversations.TryGetValue(line.m_conversationID, out conversation))
                {
                    conversation = new List<ConversationLineDesc>();
                    m_conversations.Add(line.m_conversationID, conversation);
                }

                conversation.Add(line);
            }
        }

        /// <summary>
        /// Threads live in the progression, so the manager keeps no list of its own.
        /// </summary>
        LinkedList<MessageList> ActiveMessageLists
        {
            get { return SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.ActiveMessageLists; }
        }

        public void Tick()
        {
            if (m_stopped)
            {
                return;
            }

            EsportsStoryDLC story = SceneOnlySingleton<EsportsStoryDLC>.Instance;

            // A debug setting delivers every pending message at once on each tick.
            if (story.DebugSceneConfig != null && story.DebugSceneConfig.InstantPhoneMessageDelivery)
            {
                FastForwardAllToEnd();
                return;
            }

            bool anyArrived = false;
            LinkedList<MessageList> all = ActiveMessageLists;
            LinkedListNode<MessageList> node = all.First;

            while (node != null)
            {
                // Next is saved first because moving this node to the front changes its Next;
                // threads that were moved are not visited again this frame.
                LinkedListNode<MessageList> next = node.Next;

                // Every thread counts down by the same frame delta.
                if (node.Value.Tick(Time.deltaTime))
                {
                    anyArrived = true;

                    // the thread with the newest message goes to the top of the list
                    all.Remove(node);
                    all.AddFirst(node);
                }

                node = next;
            }

            if (anyArrived)
            {
                // One sound per frame, however many threads received messages.
                story.PlayNewPhoneMessageSound();
            }
        }

        /// <summary>
        /// Queues every line of the conversation into one thread: _threadID when given, otherwise
        /// the sender of the first line that has one, even if later lines come from others. Lines
        /// without a resolvable sender are skipped, and calling again queues the lines again.
        /// </summary>
        public void StartConversation(string _conversationID, string _threadID = null, string _fromID = null)
        {
            List<ConversationLineDesc> lines;

            if (string.IsNullOrEmpty(_conversationID) || !m_conversations.TryGetValue(_conversationID, out lines))
            {
                Debug.LogWarning("MobilePhoneConversationManager:StartConversation:Unable to find conversation: " + _conversationID);
                return;
            }

            MessageList messageList = null;

            for (int i = 0; i < lines.Count; i++)
            {
                ConversationLineDesc line = lines[i];

                string from = ResolveFrom(line.m_from, _fromID);
                if (string.IsNullOrEmpty(from))
                {
                    Debug.LogWarningFormat("MobilePhoneConversationManager:StartConversation:No sender for line [{0}] of conversation [{1}]", line.m_id, _conversationID);
                    continue;
                }

                if (messageList == null)
                {
                    messageList = GetExistingMessageListOrCreateNewOne(string.IsNullOrEmpty(_threadID) ? from : _threadID);
                }

                // E.g. Delay 0 arrives right after the previous message, while an empty Delay (-1)
                // waits m_defaultMessageWaitTime, 2 seconds by default.
                float waitTime = (line.m_delay >= 0f) ? line.m_delay : m_defaultMessageWaitTime;
                messageList.QueueMessage(new TextSinglePhoneMessage(from, c_conversationLookUpPrefix + line.m_id, waitTime));
            }
        }

        /// <summary>
        /// An empty From or "COMPETITOR" gives _fromID, "MANAGER" gives the current team's manager
        /// id, "SPONSOR" gives the current sponsor's id, and any other value is used as the id
        /// itself; the keywords ignore case, and null means no sender.
        /// </summary>
        string ResolveFrom(string _from, string _fromID)
        {
            EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            if (string.IsNullOrEmpty(_from) || string.Equals(_from, "COMPETITOR", StringComparison.OrdinalIgnoreCase))
            {
                return _fromID;
            }

            if (string.Equals(_from, "MANAGER", StringComparison.OrdinalIgnoreCase))
            {
                return progression.CurrentTeam != null ? GetManagerID(progression.CurrentTeam) : null;
            }

            if (string.Equals(_from, "SPONSOR", StringComparison.OrdinalIgnoreCase))
            {
                return progression.CurrentSponsor != null ? progression.CurrentSponsor.ID : null;
            }

            return _from;
        }

        // the manager's messages come from the one team of the franchise used for text messages,
        // so that they stay in one thread when the player moves between the franchise's teams
        string GetManagerID(EsportsTeamDesc _team)
        {
            // When the text-message id names no known team, the team's own id is used instead.
            string id = _team.IDForTextMessages();

            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(id, false) == null)
            {
                return _team.ID;
            }

            return id;
        }

        int GetRandomEmojiIndex()
        {
            // Unity's integer Random.Range excludes the maximum, so 3 emojis give 0, 1 or 2, and 0
            // or fewer always give 0.
            return Random.Range(0, Mathf.Max(1, m_numEmojis));
        }

        public void StopAll()
        {
            m_stopped = true;
        }

        public void ResetAllConversations()
        {
            // Clears the stop and refreshes titles and icons, then restarts each head message's
            // wait so a pending reply waits its full delay again.
            m_stopped = false;

            foreach (MessageList messageList in ActiveMessageLists)
            {
                messageList.FixUpPostDeserialization();
                messageList.RestartPendingMessage();
            }
        }

        /// <summary>
        /// Same front-moving walk as Tick, without waits; one sound plays if any thread had pending
        /// messages.
        /// </summary>
        public void FastForwardAllToEnd()
        {
            bool anyArrived = false;
            LinkedList<MessageList> all = ActiveMessageLists;
            LinkedListNode<MessageList> node = all.First;

            while (node != null)
            {
                LinkedListNode<MessageList> next = node.Next;

                if (node.Value.FastForwardToEnd())
                {
                    anyArrived = true;
                    all.Remove(node);
                    all.AddFirst(node);
                }

                node = next;
            }

            if (anyArrived)
            {
                SceneOnlySingleton<EsportsStoryDLC>.Instance.PlayNewPhoneMessageSound();
            }
        }

        /// <summary>
        /// Linear case-insensitive search over the active threads; returns null when none matches.
        /// </summary>
        public MessageList FindMessageList(string _threadID)
        {
            foreach (MessageList messageList in ActiveMessageLists)
            {
                if (string.Equals(messageList.m_threadID, _threadID, StringComparison.OrdinalIgnoreCase))
                {
                    return messageList;
                }
            }

            return null;
        }

        public MessageList GetExistingMessageListOrCreateNewOne(string _threadID)
        {
            MessageList messageList = FindMessageList(_threadID);

            if (messageList == null)
            {
                messageList = new MessageList(_threadID);
                // A new thread goes to the front of the list.
                ActiveMessageLists.AddFirst(messageList);
            }

            return messageList;
        }

        void CreateMessage(string _from, string _textLookUp, EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _scoreInfo, float _waitTime)
        {
            // Does nothing, not even creating a thread, when there is neither text nor score info.
            if (string.IsNullOrEmpty(_textLookUp) && _scoreInfo == null)
            {
                return;
            }

            MessageList messageList = GetExistingMessageListOrCreateNewOne(_from);

            // A negative wait means the default, e.g. -1 becomes 2 seconds.
            if (_waitTime < 0f)
            {
                _waitTime = m_defaultMessageWaitTime;
            }

            if (!string.IsNullOrEmpty(_textLookUp))
            {
                messageList.QueueMessage(new TextSinglePhoneMessage(_from, _textLookUp, _waitTime));
                // The thumbs-up after a text waits the shorter follow-up time, e.g. 2 seconds for
                // the text, then 1 more for the thumbs-up; without a text the thumbs-up takes the
                // first wait.
                _waitTime = m_followUpMessageWaitTime;
            }

            if (_scoreInfo != null)
            {
                messageList.QueueMessage(new OtherThumbsUpSinglePhoneMessage(_from, _scoreInfo, _waitTime));
            }
        }

        public void CreateJobMessage(string _textLookUp, EsportsCompetitorDesc _competitor)
        {
            if (_competitor == null)
            {
                Debug.LogWarning("MobilePhoneConversationManager:CreateJobMessage:No competitor for message: " + _textLookUp);
                return;
            }

            CreateMessage(_competitor.ID, _textLookUp, null, -1f);
        }

        public void CreateJobCompleteMessage(string _textLookUp, EsportsCompetitorDesc _competitor, EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _scoreInfo, float _waitTime = -1f)
        {
            if (_competitor == null)
            {
                Debug.LogWarning("MobilePhoneConversationManager:CreateJobCompleteMessage:No competitor for message: " + _textLookUp);
                return;
            }

            CreateMessage(_competitor.ID, _textLookUp, _scoreInfo, _waitTime);
        }

        public void CreateManagerMessage(string _textLookUp, EsportsTeamDesc _team, EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _scoreInfo = null)
        {
            if (_team == null)
            {
                Debug.LogWarning("MobilePhoneConversationManager:CreateManagerMessage:No team for message: " + _textLookUp);
                return;
            }

            // Manager messages go to the thread of the franchise's text-message team id.
            CreateMessage(GetManagerID(_team), _textLookUp, _scoreInfo, -1f);
        }

        public void CreateTeamJobCompleteMessage(string _textLookUp, EsportsTeamDesc _team, EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _scoreInfo)
        {
            // Routed through CreateManagerMessage, so a team's completion message lands in the
            // manager thread, and a null team only logs a warning.
            CreateManagerMessage(_textLookUp, _team, _scoreInfo);
        }

        public void CreateSponsorJobCompleteMessage(string _textLookUp, EsportsSponsorDesc _sponsor, EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _scoreInfo)
        {
            if (_sponsor == null)
            {
                Debug.LogWarning("MobilePhoneConversationManager:CreateSponsorJobCompleteMessage:No sponsor for message: " + _textLookUp);
                return;
            }

            CreateMessage(_sponsor.ID, _textLookUp, _scoreInfo, -1f);
        }
    }
}
