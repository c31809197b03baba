/*
 * Shows one onboarding message as a title and pages of body text taken from localization terms.
 * For a message ID the base is "Tutorial/<ID>", with the title at "_TITLE" and pages at "_1", "_2"
 * and so on. Each Dismiss moves to the next page. When no further term exists, it records the
 * message as seen, frees the manager for the next message and returns to the previous game state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class OnboardingUI : MonoBehaviour
    {
        public Text m_title;
        public Text m_body;
        private OnboardingManager.OnboardingMessages m_messageID;
        private string m_baseLookUp;
        private int m_currPage;
        private OnboardingManager m_owner;

        public void Init(
          OnboardingManager _owner,
          OnboardingManager.OnboardingMessages _messageID)
        {
            this.m_messageID = _messageID;
            this.m_owner = _owner;
            string str = "Tutorial/" + _messageID.ToString();
            this.m_baseLookUp = str;
            this.m_title.text = (str + "_TITLE").Localized();
            this.m_currPage = 0;
            this.ShowPage(this.m_currPage);
        }

        private bool ShowPage(int _index)
        {
            // Example: with terms _1 and _2, Init shows _1, the first Dismiss shows _2, and the
            // second Dismiss finds no _3, so it blanks the body and returns false.
            if (!I2.Loc.LocalizationManager.TryGetTermTranslation(this.m_baseLookUp + "_" + (_index + 1), out string _))
            {
                this.m_body.text = string.Empty;
                return false;
            }
            this.m_body.text = (this.m_baseLookUp + "_" + (_index + 1)).Localized();
            return true;
        }

        public void Dismiss()
        {
            ++this.m_currPage;
            if (this.ShowPage(this.m_currPage))
                return;
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.SetOnboardingMessage(this.m_messageID);
            this.m_owner.ClearCurrentMessage();
            GameController.Get().GoToPreviousState();
        }
    }
}
