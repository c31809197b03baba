/*
 * Fills one result column for a category: the description decides pass or fail for the save and
 * supplies the needed and actual text, and the outcome sets the actual text's colour and the icon
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// This is the whole left or right side.
/// </summary>
public class ResultColumn:MonoBehaviour
{
	public Text m_result;
	public Text m_needs;
	public Text m_got;
	public Image m_no;
	public Image m_yes;
	
	public void Init(ComputerSave save, ProgramRequirementsDesc desc, ProgramRequirementsDesc.Category cat)
	{
		bool pass = desc.Assess(save, cat);
		
		// Builds a localisation key from the category name, such as WillItRun/ followed by that
		// name.
		m_result.text = ("WillItRun/" + cat.ToString()).Localized(true);
		
		m_needs.text = desc.GetNeedsText(cat);
		m_got.text = desc.GetGotText(save, cat);
		
		m_got.color = (pass) ? Color.green : Color.red;
		
		m_no.gameObject.SetActive(!pass);
		m_yes.gameObject.SetActive(pass);
	}
}
