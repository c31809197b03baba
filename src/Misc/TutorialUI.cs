using UnityEngine;
using UnityEngine.UI;

public class TutorialUI : MonoBehaviour
{
	public Text m_title;
	public Text m_body;

	public void Init( string id )
	{
		// tutorials currently code the reference as being more than just /:uid/ so this path is
		// for a new shorter style.
		if( !id.Contains( "/" ) )
		{
			id = "Tutorial/" + id;
		}

		m_title.text = ( id + "_TITLE" ).Localized( true );
		m_body.text = ( id ).Localized( true );
	}

	public void Dismiss()
	{
		GameController.Get().GoToPreviousState();
	}
}
