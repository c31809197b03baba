/*
 * State the game enters while the phone is open. Entering it maximises the phone and shows the
 * cursor. Exiting is decided by HandleExit: keyboard users minimise at once, while on a joypad the
 * back input first goes back through the phone's own screens and minimises only from the home
 * screen. A disabled phone shows no exit button and minimises nothing.
 */
using PCBS;
using UnityEngine;

namespace ElraTor
{
    public class PhoneState : State
    {
        private PhoneController m_owner;

        public PhoneState(PhoneController _phoneController) => this.m_owner = _phoneController;

        public override GameState GetState() => GameState.DLC_UsingPhoneState;

        public override bool ShowExitButton() => !this.m_owner.IsPhoneDisabled();

        public override bool HandleExit()
        {
            if (this.m_owner.IsPhoneDisabled())
                return true;
            // Any non-joystick mode closes the phone in one step.
            if (PCBSInput.m_inputMode != PCBSInput.Mode.JOYSTICK)
            {
                this.m_owner.SetMode(PhoneController.PhoneControllerMode.MINIMISED);
                return false;
            }
            if (this.m_owner.Phone.IsOnHomeScreen())
            {
                this.m_owner.SetMode(PhoneController.PhoneControllerMode.MINIMISED);
                return false;
            }
            // Off the home screen on a joypad, back navigates inside the phone, and the phone
            // stays maximised.
            this.m_owner.Phone.OnBackButtonPressed();
            return true;
        }

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // The phone is maximised only here, after the base enter, which is why PhoneController
            // opens the phone by pushing this state.
            this.m_owner.SetMode(PhoneController.PhoneControllerMode.MAXIMISED);
            InputModule.SetCursorVisible(true);
        }

        public override void OnStateExit() => base.OnStateExit();

        public override void Tick()
        {
        }
    }
}
