/*
 * A toolbar button with a normal child state and a highlighted one. Hovering swaps the normal
 * image between a hover colour, read from the image in Awake, and m_normalColour, and shows this
 * button's tooltip; leaving clears it. A click drops the highlight, then runs m_onClick and the
 * optional sound. SetHighlight tints the other Image and Text children but skips everything under
 * m_key, where SetKey places the input icon.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WorkingOnPCButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	// Public Fields
	public Action m_onClick;
	public Action m_onClickSound;

	public LocalizedString m_tooltip;

	public GameObject m_normalState;
	public GameObject m_highlightState;
	public Color m_highlightColour;
	private Color m_mouseOverColour;
	public Color m_normalColour;

	public Transform m_key;
	private GameObject m_currentIcon;

	public void Awake()
	{
		// The colour set on the image itself becomes the hover colour before it is replaced by the
		// normal one.
		m_mouseOverColour = m_normalState.GetComponent<Image>().color;
		m_normalState.GetComponent<Image>().color = m_normalColour;
	}

	public void SetOn( bool on )
	{
		SetHighlight( on );
	}

	public void SetKey( InputBase control )
	{
		if( m_currentIcon )
		{
			Destroy( m_currentIcon );
		}

		//create a new one if we dont have one, or replace the existing one
		m_currentIcon = CommonUI.inputIcon.Align( CommonUI.inputIcon.CreateForCurrent( control, m_key, 1f ), 0.5f );
	}

	public void OnPointerClick( PointerEventData eventData )
	{
		SetOn( false );

		// m_onClick is called without a null check, so it has to be assigned before the first
		// click.
		m_onClick();

		if( m_onClickSound != null )
		{
			m_onClickSound();
		}
	}

	public void OnPointerEnter( PointerEventData eventData )
	{
		m_normalState.GetComponent<Image>().color = m_mouseOverColour;
		ToolTips.Set( m_tooltip, this );
	}

	public void OnPointerExit( PointerEventData eventData )
	{
		m_normalState.GetComponent<Image>().color = m_normalColour;
		ToolTips.Clear( this );
	}

	public void SetHighlight( bool on )
	{
		// Resetting the normal colour clears any hover tint left from before the highlight
		// changed.
		m_normalState.GetComponent<Image>().color = m_normalColour;
		m_normalState.SetActive( !on );
		m_highlightState.SetActive( on );

		foreach( Image image in GetComponentsInChildren<Image>() )
		{
			if( image.transform.IsChildOf( m_key ) )
			{
				continue;
			}
			if( image.transform != m_normalState.transform && image.transform != m_highlightState.transform )
			{
				// The two state images are left out, so their own colours are kept.
				image.color = on ? m_highlightColour : Color.white;
			}
		}

		foreach( Text text in GetComponentsInChildren<Text>() )
		{
			if( text.transform.IsChildOf( m_key ) )
			{
				continue;
			}

			text.color = on ? m_highlightColour : Color.white;
		}
	}
}
