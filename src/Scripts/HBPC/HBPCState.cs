/*
 * Works through the step list held by HowToBuildAPC, one step at a time. A step with a message
 * first pushes the tutorial UI state; on a later tick the step index advances and the state for
 * the step's type is pushed on top of this one. Once the index passes the last step, it reports
 * completion and pushes a camera transition that loads the menu scene when it ends.
 */
using UnityEngine;

using I2.Loc;
using PCBS;
using UnityEngine.SceneManagement;

// Main HBPC state
public class HBPCState : State
{
    private HowToBuildAPC m_hbpc;
    private Case m_case;
    private Camera m_camera;
    private bool m_doneMessage;

    public HBPCState(Case caseC, Camera camera, HowToBuildAPC hbpc)
    {
        m_hbpc = hbpc;
		m_case = caseC;
		m_camera = camera;
	}

	public override GameState GetState()
	{
		return GameState.HBPCState;
	}

    public override void Tick()
    {
        if (m_hbpc.m_currentStep >= m_hbpc.m_steps.Length)
        {
            m_hbpc.OnFinish();

            // Return to the menu
            ctrl.SetCurrentState(new HBPCCameraTransition(m_camera, m_camera.transform, m_hbpc.m_finalCameraPosition, 2.0f, 
                                                            () => { SceneManager.LoadScene("Menu_V2"); }));
        }
        else
        {
            HowToBuildAPC.HBPCStep current = m_hbpc.m_steps[m_hbpc.m_currentStep];

            // m_doneMessage splits a step over two ticks: a step with a message shows it and
            // stops, and when this state ticks again the flag is set, so the flag is cleared and
            // the step's action runs. A step without a message runs on its first tick.
            if (!m_doneMessage && current.m_message != string.Empty)
            {
                HBPCUI.tutorialUI.Init(current.m_message.mTerm);
                GameController.Get().SetCurrentState(new UIState(HBPCUI.tutorialUI.gameObject));
                m_doneMessage = true;
            }
            else
            {
                m_doneMessage = false;
                // The index advances before the step's state is pushed, so control that returns
                // here moves on to the next step. MESSAGE steps match no case and only show their
                // message.
                m_hbpc.m_currentStep++;

                switch (current.m_type)
                {
                    case HowToBuildAPC.HBPCStepType.INSTALL:
                        {
                            if (current.m_message != string.Empty)
                            {
                                HBPCUI.checkListUI.SetTitleAndClear(StringExt.Localized(current.m_message.mTerm + "_TITLE", true));
                            }

                            // Pushed in this order so the install state is current first; when it
                            // goes back to the previous state, the connect state for the same slot
                            // type follows before control returns here.
                            ctrl.SetCurrentState(new HBPCConnect(m_case, m_camera, current.m_slotType));
                            ctrl.SetCurrentState(new HBPCInstall(m_case, m_camera, current.m_slotType, current.m_howMany, current.m_startSlot));

                            break;
                        }
                    case HowToBuildAPC.HBPCStepType.UNINSTALL:
                        {
                            if (current.m_message != string.Empty)
                            {
                                HBPCUI.checkListUI.SetTitleAndClear(StringExt.Localized(current.m_message.mTerm + "_TITLE", true));
                            }

                            ctrl.SetCurrentState(new HBPCUninstall(m_case, m_camera, current.m_slotType));
                            break;
                        }
                    case HowToBuildAPC.HBPCStepType.THERMAL_PASTE:
                        {
                            ctrl.SetCurrentState(new HBPCApplyThermalPaste(m_case, m_camera));
                            break;
                        }
                    case HowToBuildAPC.HBPCStepType.TURN_ON:
                        {
                            // Connect displays etc
                            ctrl.SetCurrentState(new HBPCTurnOn(m_case, m_camera));
                            // HBPCConnect is pushed last, so it is current first and the
                            // power-button state follows when it goes back.
                            ctrl.SetCurrentState(new HBPCConnect(m_case, m_camera));
                            break;
                        }
                }
            }
        }
    }
}
