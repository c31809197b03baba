using UnityEngine;
using UnityEngine.UI;

using Crosstales.BWF.Model;
using Crosstales.BWF;

public class BadWordFilter : MonoBehaviour
   {

		#region EventBrokerFilter Variables
	[SerializeField]
	private InputField m_inputField; // Input field in which we're sensoring.
	[SerializeField]
	private ManagerMask m_mask; // UI mask for advanced badword behaviours.

	//Words to replace
	[SerializeField]
	private string[] m_sources;
	#endregion
	#region EventBrokerFilter Methods

	/// <summary>
	/// Replaces words with BWF censor.
	/// </summary>
	public void ReplaceBadWords()
	{		
		// The filtered text is written back into the same field, so each call replaces what the
		// user typed.
		m_inputField.text = BWFManager.ReplaceAll(m_inputField.text, m_mask, m_sources); // Replace all bad words
	}
	#endregion
}
