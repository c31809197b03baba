using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// This class is the UI helper that is shown when using click install
/// </summary>
public class HBPCInstallUI : MonoBehaviour 
{
	/// <summary>
	/// Holds references only. HBPCUI finds this object and hides it in Awake.
	/// </summary>
	public Button  		m_installButton;
	public Image 		m_installBreadcrumb;
}
