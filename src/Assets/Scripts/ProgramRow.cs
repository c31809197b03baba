using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets the player select which program they want to evaluate.
/// </summary>
public class ProgramRow:MonoBehaviour
{
	public Text m_name;
	
	ProgramRequirementsDesc m_desc;
	
	public void Init(string id)
	{
		m_name.text = id;
	}
	
	public void OnClick()
	{
		// The displayed id doubles as the program key passed to the app.
		GetComponentInParent<WillItRunApp>().ShowResults(m_name.text);
	}
}
