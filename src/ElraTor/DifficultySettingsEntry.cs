/*
 * Shows one easy-mode option as a localized title and description with a toggle; the owning menu
 * fills it in, listens to the toggle and can lock it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class DifficultySettingsEntry : MonoBehaviour
    {
        public Toggle m_toggle;
        [SerializeField]
        private Text m_title;
        [SerializeField]
        private Text m_description;

        /// <summary>
        /// Both strings are localization terms built from _baseID, so "X" reads "EasyMode/X" and
        /// "EasyMode/X_DESCRIPTION".
        /// </summary>
        public void Initialise(string _baseID, bool _showOn)
        {
            this.m_title.text = ("EasyMode/" + _baseID).Localized();
            this.m_description.text = ("EasyMode/" + _baseID + "_DESCRIPTION").Localized();
            this.m_toggle.isOn = _showOn;
        }

        public void SetAllowed(bool _allowed) => this.m_toggle.interactable = _allowed;
    }
}
