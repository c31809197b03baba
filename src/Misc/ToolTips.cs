/*
 * Runs one on-screen tooltip for the whole game through static methods that forward to the last
 * instance to wake. Set stores a title, subject, extra info and the object that asked, and shows
 * the title and subject at once. Update reveals the extra info after the same context has held it
 * for over two seconds, or at once in the how-to-build mode. Each frame, Update also moves the
 * panel to the cursor or to the selected UI element. Clear(context) hides the tooltip only while
 * that context still owns it. The on/off choice is kept in player preferences.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class ToolTips : MonoBehaviour
{
	private const string Pref = "Tooltip";

	public GameObject m_toolTip;
	public Text m_title;
	public GameObject m_divider1;
	public Text m_subject;
	public GameObject m_divider2;
	public Text m_info;

	private static string toolTipText = string.Empty;
	private static string toolTipSubject;
	private static string toolTipMoreInfo;
	private static MonoBehaviour toolTipContext;
	private static float toolTipDuration;
	private static ToolTips s_instance;
	private bool m_allowTooltips;

	private void Awake()
	{
		m_toolTip.SetActive( false );
		s_instance = this;
		// A missing preference counts as 1, so tooltips are allowed unless a 0 has been stored.
		m_allowTooltips = !( PlayerPrefs.GetInt( Pref, 1 ) == 0 );
	}

	private void Update()
	{
		if( toolTipMoreInfo != null )
		{
			// The timer only runs while extra info is waiting to be shown.
			toolTipDuration += Time.deltaTime;
			if( toolTipDuration > 2f || GameController.Get().m_gameMode == GameMode.HOW_TO_BUILD_A_PC )
			{
				m_divider2.SetActive( toolTipMoreInfo != null );
				m_info.gameObject.SetActive( toolTipMoreInfo != null );
				if( toolTipMoreInfo != null )
				{
					m_info.text = toolTipMoreInfo;
				}
				// Clearing the pending text stops the timer, so the reveal happens once per Set.
				toolTipMoreInfo = null;
			}
		}

		if( m_toolTip.activeSelf )
		{
			// Position the tooltip element
			if( PCBSInput.m_guiMode == PCBSInput.GuiControllerMode.CURSOR || PCBSInput.m_inputMode == PCBSInput.Mode.KEYBOARD_AND_MOUSE )
			{
				// Use local cursor position for a mouse mode
				m_toolTip.rectTransform().anchoredPosition = InputModule.GetLocalCursorPos();
			}
			else if( EventSystem.current.currentSelectedGameObject )
			{
				// Find the element with a tooltip
				var selectedElement = EventSystem.current.currentSelectedGameObject;
				// Find the center of the element in global space
				var globalElementCenterPosition =
					selectedElement.transform.TransformPoint( selectedElement.rectTransform().rect.center );
				// Use global position positon of the element to find where it should be relative to the tooltip holder ( one level higher than a tooltip )
				m_toolTip.transform.localPosition = transform.InverseTransformPoint( globalElementCenterPosition ).xy() - m_toolTip.rectTransform().rect.center;
			}
		}
	}

	public static void SetAllowTooltips( bool allow )
	{
		s_instance.m_allowTooltips  = allow;
		PlayerPrefs.SetInt( Pref, allow ? 1 : 0 );
	}

	public static bool AllowTooltips()
	{
		return s_instance.m_allowTooltips;
	}

	/// <summary>
	/// The action is a format string whose {0} receives the part's UI type name.
	/// </summary>
	public static void SetComponent( string action, PartInstanceContainer context )
	{
		var part = context.GetInstance().GetPart();
		Set( string.Format( action, part.m_uiTypeName ), context, part.m_uiName, part.m_uiTypeFunction );
	}

	public static void SetConnector( string action, PartInstanceContainer context, PowerConnector connector )
	{
		var part = context.GetInstance().GetPart();
		// The connector, not the part container, becomes the context, so only Clear(connector)
		// will hide this tooltip.
		Set( string.Format( action, part.m_uiTypeName ), connector, connector.GetUIName(), connector.GetUIFunction());
	}

	public static void Set( string text, MonoBehaviour context, string subject = null, string moreInfo = null )
	{
		// When tooltips are off or in hard mode, nothing changes and any tooltip already shown
		// stays.
		if( !s_instance.m_allowTooltips || CareerStatus.IsHardMode() )
		{
			return;
		}

		// The timer restarts only for a new context, so repeated Set calls from the same object
		// keep counting toward the two seconds.
		if( context != toolTipContext )
		{
			toolTipDuration = 0f;
		}

		toolTipText = text;
		toolTipContext = context;
		toolTipSubject = subject;
		toolTipMoreInfo = moreInfo;
		s_instance.ShowToolTip();
	}

	public static void Clear( MonoBehaviour context )
	{
		if( toolTipContext == context )
		{
			Clear();
		}
	}

	public static void Clear()
	{
		toolTipText = string.Empty;
		toolTipSubject = null;
		toolTipContext = null;
		s_instance.m_toolTip.SetActive( false );
	}

	private void ShowToolTip()
	{
		m_title.text = toolTipText;
		m_divider1.SetActive( toolTipSubject != null );
		m_subject.gameObject.SetActive( toolTipSubject != null );
		if( toolTipSubject != null )
		{
			m_subject.text = toolTipSubject;
		}
		// The extra-info section always starts hidden; Update shows it later.
		m_divider2.SetActive( false );
		m_info.gameObject.SetActive( false );
		m_toolTip.SetActive( true );
	}
}
