/*
 * Edits the business name. The field is prefilled on enable, Apply stores a non-empty name and
 * goes back, and Back leaves without saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenameCompany : MonoBehaviour
{
    public InputField m_input;

    public void OnEnable()
    {
        m_input.text = CareerStatus.Get().GetBusinessName();
    }

    public void OnApply()
    {
        if (string.IsNullOrEmpty(m_input.text))
        {
            return;
        }

        CareerStatus.Get().SetBusinessName(m_input.text);
        GameController.Get().GoToPreviousState();
    }

    public void OnBack()
    {
        GameController.Get().GoToPreviousState();
    }
}
