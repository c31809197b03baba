/*
 * Runs the key binding screen: it lists a KeyBinding row for every valid, redefinable input plus a
 * reset button, and drives Rewired's InputMapper when a row asks to redefine. When an axis input's
 * positive side is captured from a button, a second capture starts for the negative side. A
 * stopped or finished capture hides the prompt, refreshes every row and consumes pending input.
 * Captures stay in Rewired's maps until Apply writes prefs. Closing reloads prefs, asking first
 * when there are unapplied changes, and after a discard the rows are refreshed the next time the
 * menu is enabled.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using Rewired;

public class KeyBindingMenu : MonoBehaviour {
    public ScrollRect m_bindings;
    public KeyBinding m_bindingPrefab;
    public GameObject m_redefinePrompt;
    public Text m_redefineText;
    public Button m_resetButton;
    private InputBase m_redefineControl;
    private ControllerMap m_redefineMap;
    private bool m_needsToUpdateBindings;
    private bool m_hasUnsavedMappings;
    
    private readonly InputMapper m_inputMapper = new InputMapper();

    public void Awake() {
        Populate();
        // A capture gives up after five seconds, and mouse movement is ignored so that moving the
        // mouse cannot become a binding.
        m_inputMapper.options.timeout = 5f;
        m_inputMapper.options.ignoreMouseXAxis = true;
        m_inputMapper.options.ignoreMouseYAxis = true;
        m_inputMapper.InputMappedEvent += OnInputMapped;
        m_inputMapper.StoppedEvent += OnStopped;
        m_inputMapper.ConflictFoundEvent += OnConflict;
        // Connecting or disconnecting any controller rebuilds the whole list, because the rows'
        // joystick glyphs depend on which joystick is present.
        ReInput.ControllerConnectedEvent += OnControllerConnected;
        ReInput.ControllerDisconnectedEvent += OnControllerConnected;
    }

    private void OnEnable() {
        if (m_needsToUpdateBindings) {
            UpdateBindings();
            m_needsToUpdateBindings = false;
        }
    }

    private void Populate() {
        // Clear existing bindings
        foreach (Transform child in m_bindings.content) {
            // Rows are rebuilt from scratch, so repeated calls, such as on controller changes, do
            // not duplicate them.
            Destroy(child.gameObject);
        }
        foreach (var control in PCBSInput.m_inputs) {
            if (control.IsValid() && control.IsRedefinable()) {
                m_bindingPrefab.Instantiate(control, m_bindings.content);
            }
        }

        // The reset button is added after the rows so it ends the list, and then navigation is
        // recomputed for the new children.
        var button = Instantiate(m_resetButton, m_bindings.content);
        button.onClick.AddListener(OnReset);
        m_bindings.content.GetComponent<NavigateChildren>().UpdateNavigation();
    }

    private void UpdateBindings() {
        foreach (Transform child in m_bindings.content) {
            var binding = child.GetComponent<KeyBinding>();
            if (binding) {
                binding.UpdateBinding();
            }
        }
        PCBSInput.TriggerControlRedefineEvent();
    }

    public void Redefine(InputBase control, ControllerMap controllerMap, bool doNegative = false) {
        m_redefineControl = control;
        m_redefineMap = controllerMap;
        m_redefinePrompt.SetActive(true);

        // First throws if no Rewired action has the control's id.
        InputAction action = ReInput.mapping.Actions.First(x => x.id == control.GetActionId());
        if (action.type == InputActionType.Axis) {
            if (doNegative) {
                m_redefineText.text = string.Format(ScriptLocalization.Input.PressNew, ("Input/" + action.negativeDescriptiveName).Localized());
            } else {
                m_redefineText.text = string.Format(ScriptLocalization.Input.PressNew, ("Input/" + action.positiveDescriptiveName).Localized());
            }
        } else {
            m_redefineText.text = string.Format(ScriptLocalization.Input.PressNew, control.m_uiName);
        }

        // Picks the existing element map to overwrite. For button actions it takes the first map
        // bound to the action; for axis actions it takes the first whose contribution matches the
        // requested pole. If none matches, the id stays 0 and is passed on as is.
        int actionId = 0;
        foreach (ActionElementMap actionElementMap in controllerMap.ElementMapsWithAction(action.id)) {
            if (action.type == InputActionType.Button || ( actionElementMap.axisContribution == (doNegative ? Pole.Negative : Pole.Positive) )) {
                actionId = actionElementMap.id;
                break;
            }
        }
        m_inputMapper.Start(new InputMapper.Context {
            actionId = m_redefineControl.GetActionId(),
            controllerMap = m_redefineMap,
            actionRange = action.type != InputActionType.Axis ? AxisRange.Positive : (doNegative ? AxisRange.Negative : AxisRange.Full),
            actionElementMapToReplace = m_redefineMap.GetElementMap(actionId)
        });
    }

    private void OnInputMapped(InputMapper.InputMappedEventData data) {
        // A button bound to the positive pole of an axis input leaves the negative direction
        // unbound, so a second capture follows. An axis element, the negative pass or a button
        // input ends the capture here.
        if (m_redefineControl is InputAxis && data.actionElementMap.axisContribution == Pole.Positive && data.actionElementMap.elementType == ControllerElementType.Button) {
            StartCoroutine(RedefineNegative(m_redefineControl, m_redefineMap));
        } else {
            OnStopped(null);
            CommonUI.ShowBackIcon();
        }
        m_hasUnsavedMappings = true;
    }

    private void ConsumeCurrent() {
        foreach (var control in PCBSInput.m_inputs) {
            control.ConsumeFrameInput();
        }
    }

    private IEnumerator RedefineNegative(InputBase control, ControllerMap controllerMap) {
        // Wait for current input to complete
        yield return new WaitForEndOfFrame();
        Redefine(control, controllerMap, true);
    }

    private void OnStopped(InputMapper.StoppedEventData data) {
        m_redefineControl = null;
        m_redefinePrompt.SetActive(false);
        UpdateBindings();
        // Pending frame input is consumed so the key just used for the capture does not also drive
        // game actions.
        ConsumeCurrent();
        ConsumeCurrent();
        ConsumeCurrent();
    }

    private void OnConflict(InputMapper.ConflictFoundEventData data) {
        ConsumeCurrent();
        // Only the first conflict is named. The body is formatted with a literal "{0}" left in
        // place, and the conflicting element map is passed to MessageBox last. Confirming replaces
        // the old binding and cancelling abandons the capture.
        var name = ("Input/" + data.conflicts[0].action.name).Localized();
        MessageBox.Show(ScriptLocalization.Input.Rebind_Title, string.Format(ScriptLocalization.Input.Rebind_Body, "{0}", name), () => {
            data.responseCallback(InputMapper.ConflictResponse.Replace);
        }, true, () => {
            data.responseCallback(InputMapper.ConflictResponse.Cancel);
        }, data.conflicts[0].elementMap);
    }

    public void OnReset() {
        // Rows are refreshed right away; the unsaved flag is left as it was.
        PCBSInput.ResetPrefs();
        UpdateBindings();
    }

    public void OnApply() {
        PCBSInput.WritePrefs();
        m_hasUnsavedMappings = false;
        PCBSInput.TriggerControlRedefineEvent();
    }

    void OnControllerConnected(ControllerStatusChangedEventArgs args) {
        Populate();
    }

    public void OnBack() {
        // While a capture is running, back cancels it instead of leaving the menu, unless the exit
        // input is held down this frame, in which case nothing happens.
        if (m_redefineControl != null) {
            if (!PCBSInput.m_exit.IsDown()) {
                m_inputMapper.Stop();
                m_redefinePrompt.SetActive(false);
                m_redefineControl = null;
            }
        } else if (m_hasUnsavedMappings) {
            MessageBox.Show(ScriptLocalization.Menu.DiscardChangesTitle, ScriptLocalization.Menu.DiscardChangesBody, () => {
                m_needsToUpdateBindings = true;
                Close();
            });
        } else {
            Close();
        }
    }

    private void Close() {
        // Saved prefs are reloaded on every close, so captures that were never applied are dropped
        // from Rewired's maps.
        PCBSInput.ReadPrefs();
        GameController.Get().GoToPreviousState();
        m_hasUnsavedMappings = false;
    }
}
