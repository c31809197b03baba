/*
 * Shows the arena's end-phase / end-day prompt and the use-phone prompt, each with the key or
 * button icon for the current input device. RefreshKeyDisplay destroys and rebuilds both icons. It
 * sizes and spaces them for keyboard or joypad and slides the root to a matching x position. It
 * runs at Start, whenever controls are remapped (through PCBSInput.m_onControlRedefineAction) and
 * whenever Update sees the input mode change. Update also decides every frame whether the
 * end-phase prompt is visible and which label it shows.
 */
using System;
using PCBS;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class EndPhaseButtonPrompt : MonoBehaviour
    {
        [SerializeField]
        private RectTransform m_rootTransform;
        [SerializeField]
        private GameObject m_endPhaseButtonRoot;
        [SerializeField]
        private HorizontalLayoutGroup m_endPhaseLayoutGroup;
        /// <summary>
        /// Icon instance created by RefreshKeyDisplay. It is kept so the next refresh can destroy
        /// it before making a new one.
        /// </summary>
        private GameObject m_endPhasePrompt;
        [SerializeField]
        private Text m_endPhaseText;
        [SerializeField]
        private GameObject m_usePhoneButtonRoot;
        [SerializeField]
        private HorizontalLayoutGroup m_usePhoneLayoutGroup;
        private GameObject m_usePhonePrompt;

        /// <summary>
        /// The paired keyboard/joypad fields give root x, icon scale and layout spacing. Only one
        /// set applies at a time, chosen by the input mode.
        /// </summary>
        [SerializeField]
        private float m_keyboardRootX = 500f;
        [SerializeField]
        private float m_joypadRootX = 700f;
        [SerializeField]
        private float m_keyboardButtonScale = 3f;
        [SerializeField]
        private float m_joypadButtonScale = 4f;
        [SerializeField]
        private float m_keyboardButtonLayoutSpacing = 75f;
        [SerializeField]
        private float m_joypadButtonLayoutSpacing;

        /// <summary>
        /// Last input mode Update acted on. Any difference from PCBSInput.m_inputMode triggers a
        /// rebuild.
        /// </summary>
        private PCBSInput.Mode m_currMode;

        public void Start()
        {
            this.RefreshKeyDisplay();
            // The refresh is subscribed here and removed in OnDestroy.
            PCBSInput.m_onControlRedefineAction += new Action(this.RefreshKeyDisplay);
        }

        private void RefreshKeyDisplay()
        {
            InputIcon inputIcon = CommonUI.inputIcon;
            // Nothing is destroyed or rebuilt when there is no icon source, so any old icons stay.
            if (inputIcon == null)
                return;
            // The old icons are removed first, so each prompt root never holds more than one icon
            // after repeated refreshes.
            if (this.m_usePhonePrompt != null)
            {
                UnityEngine.Object.Destroy(this.m_usePhonePrompt);
                this.m_usePhonePrompt = null;
            }
            if (this.m_endPhasePrompt != null)
            {
                UnityEngine.Object.Destroy(this.m_endPhasePrompt);
                this.m_endPhasePrompt = null;
            }
            float buttonScale = this.m_keyboardButtonScale;
            float layoutSpacing = this.m_keyboardButtonLayoutSpacing;
            float rootX = this.m_keyboardRootX;
            // Example: in JOYSTICK mode the root moves to x = 700, icons scale by 4 and spacing
            // becomes m_joypadButtonLayoutSpacing (0 by default). Any other mode uses 500, 3 and
            // 75.
            if (PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK)
            {
                buttonScale = this.m_joypadButtonScale;
                layoutSpacing = this.m_joypadButtonLayoutSpacing;
                rootX = this.m_joypadRootX;
            }
            Vector2 anchoredPosition = this.m_rootTransform.anchoredPosition;
            anchoredPosition.x = rootX;
            this.m_rootTransform.anchoredPosition = anchoredPosition;
            this.m_usePhonePrompt = inputIcon.CreateForCurrent(PCBSInput.m_dlcUsePhone, this.m_usePhoneButtonRoot.transform, 1f);
            // The icon is moved to the front of its horizontal layout so it sits before the
            // prompt's label.
            this.m_usePhonePrompt.transform.SetAsFirstSibling();
            this.m_usePhonePrompt.transform.localScale = Vector3.one * buttonScale;
            this.m_usePhoneLayoutGroup.spacing = layoutSpacing;
            this.m_endPhasePrompt = inputIcon.CreateForCurrent(PCBSInput.m_dlcEndPhase, this.m_endPhaseButtonRoot.transform, 1f);
            this.m_endPhasePrompt.transform.SetAsFirstSibling();
            this.m_endPhasePrompt.transform.localScale = Vector3.one * buttonScale;
            this.m_endPhaseLayoutGroup.spacing = layoutSpacing;
        }

        public void Update()
        {
            EsportsStoryDLC instance = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            bool showEndPhaseButton = false;
            // In the arena outside DLC_ArenaState, the prompt reads END_PHASE. In DLC_ArenaState
            // it reads END_DAY, unless the team must be changed, and then it is hidden. Outside
            // the arena it is always hidden.
            if (instance.IsCurrentSceneTheArena())
            {
                if (GameController.instance.GetCurrentGameState() != GameState.DLC_ArenaState)
                {
                    showEndPhaseButton = true;
                    this.m_endPhaseText.text = "UI/PROMPT_END_PHASE".Localized();
                }
                else if (!instance.NeedToChangeTeam())
                {
                    showEndPhaseButton = true;
                    this.m_endPhaseText.text = "UI/PROMPT_END_DAY".Localized();
                }
            }
            this.m_endPhaseButtonRoot.SetActive(showEndPhaseButton);
            if (PCBSInput.m_inputMode != this.m_currMode)
            {
                this.m_currMode = PCBSInput.m_inputMode;
                this.RefreshKeyDisplay();
            }
        }

        private void OnDestroy()
        {
            // A new delegate for the same instance method is equal to the one added in Start, so
            // this removes that subscription.
            PCBSInput.m_onControlRedefineAction -= new Action(this.RefreshKeyDisplay);
        }
    }
}
