/*
 * Game state that hosts the onboarding pop-up; PhoneController checks for DLC_UI_Onboarding to
 * decide phone visibility.
 */
using System;
using PCBS;
using UnityEngine;

namespace ElraTor
{
    public class OnboardingUIState : UIState
    {
        public OnboardingUIState(GameObject ui, Action backAction = null)
          : base(ui, backAction)
        {
        }

        public override GameState GetState() => GameState.DLC_UI_Onboarding;

        public override bool HandleExit() => true;
    }
}
