/*
 * One tab in the program compatibility screen. It shows a requirement's localized type and a pass
 * or fail icon for the computer of the parent VirtualComputer. When clicked, it asks the parent
 * app to show that requirement.
 */
using UnityEngine;
using UnityEngine.UI;

public class WillItRunTab : MonoBehaviour
{
    public Text m_name;

    public Image m_no;
    public Image m_yes;
    public GameObject m_selected;

    private ProgramRequirementsDesc m_desc;

    public void Init(ProgramRequirementsDesc desc)
    {
        m_desc = desc;
        m_name.text = ("WillItRun/" + desc.m_type).Localized(true);

        var computer = GetComponentInParent<VirtualComputer>().GetComputer();
        var pass = desc.Assess(computer);

        // Only a result equal to true shows the yes icon; any other result shows the no icon.
        m_no.gameObject.SetActive(pass != true);
        m_yes.gameObject.SetActive(pass == true);
    }

    public void OnClick()
    {
        GetComponentInParent<WillItRunApp>().ShowIndividualResult(m_desc);
    }

    public void SetActive(ProgramRequirementsDesc forDesc)
    {
        m_selected.SetActive(forDesc == m_desc);
    }
}
