/*
 * A yes/no dialog. Show sets the message, keeps both callbacks and activates the box. Either
 * button hides the box before running its callback, which may be null.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotesAppMessageBox : MonoBehaviour
{
  public Text     m_messageText;
  public Button   m_yesButton;
  public Button   m_noButton;

  System.Action   m_yesAction;
  System.Action   m_noAction;

  // methods

  public void Show(string message, System.Action yesAction, System.Action noAction)
  {
    // store message and event handlers
    m_messageText.text = message;
    // Each Show replaces the callbacks from any earlier call.
    m_yesAction = yesAction;
    m_noAction = noAction;

    // show the messagebox
    gameObject.SetActive(true);
  }

  public void OnYesButtonClicked()
  {
    // hide the messagebox
    gameObject.SetActive(false);

    if (m_yesAction != null)
      m_yesAction();
  }

  public void OnNoButtonClicked()
  {
    // hide the messagebox
    gameObject.SetActive(false);

    if (m_noAction != null)
      m_noAction();
  }
}
