using UnityEngine;
using I2.Loc;

namespace PCBS
{
public class CultureSwap : MonoBehaviour
{

	//########################################
	// VARIABLES
	//########################################

	//Properties
	[SerializeField]
	private cultureID m_cultureID;

	/// <summary>
	/// The order must match cultureID, since the enum value indexes this array. Names are compared
	/// with LocalizationManager.CurrentLanguage, so they must equal those language names exactly.
	/// None (index 9) has no entry, so m_cultureName must not be read when the id is None.
	/// </summary>
	private string[] m_cultureNames = new string[]{ "English (United Kingdom)",
		"French",
		"Russian",
		"German",
		"Portuguese",
		"Japanese",
		"Chinese (Simplified)",
		"Spanish",
		"Korean" };

	//References
	[SerializeField]
	private GameObject[] m_objectsToHide; //Objects that disappear when we swap to this culture. It's useful in showing/hiding wordart texts

	[HideInInspector]
	public Renderer[] m_renderer;

	[HideInInspector]
	public Texture[] m_textureSwap;
	private Texture[] m_originalTextures;

	[SerializeField]
	private string m_textureKey = "_AlbedoTexture";

	//Used to determine the culture name
	private string m_cultureName
	{
		get { return m_cultureNames[(int)m_cultureID]; }
	}

	//Used to track selected struct
	private static CultureSwap m_currentCulture;

	enum cultureID
	{
		English,
		French,
		Russian,
		German,
		Portuguese,
		Japanese,
		Chinese,
		Spanish,
		Korean,
		None
	}

	//########################################
	// FUNCTIONS
	//########################################

	void Start()
	{
		CacheOriginalTextures();

		if( m_cultureID != CultureSwap.cultureID.None )
			TryApplyCulture();
	}
	/// <summary>
	/// Saves the texture values set in the inspector
	/// </summary>
	void CacheOriginalTextures()
	{
		// The array has the same length as m_renderer, so slot i holds renderer i's original
		// texture. A null renderer leaves its slot null. Reading .material gives this renderer its
		// own material instance.
		m_originalTextures = new Texture[ m_renderer.Length ];
		
		for( int i = 0; i < m_renderer.Length; i++ )
		{
			if( m_renderer[ i ] == null )
				continue;

			m_originalTextures[ i ] = m_renderer[ i ].material.GetTexture( m_textureKey );	
		}
	}

	void ResetCulture()
	{
		SwapTextures( m_originalTextures );
		SetObjectsVisible( true );
		m_currentCulture = null;
	}

	/// <summary>
	/// Checks if this structure matches the current language/culture and swaps out the texture and applies variant behaviour if positive
	/// </summary>
	public void TryApplyCulture()
	{
		if( IsSelected() )
		{
			SwapTextures( m_textureSwap );
			SetObjectsVisible( false );

			m_currentCulture = this;
		}
	}

	void SwapTextures( Texture[] textures )
	{
		// The loop stops at the shorter of the two arrays, so extra renderers or textures are left
		// untouched.
		for( int i = 0; i < m_renderer.Length && i < textures.Length; i++ )
		{
			if( m_renderer[ i ] == null )
				continue;

			m_renderer[ i ].material.SetTexture( m_textureKey, textures[ i ] );	
		}
	}

	void SetObjectsVisible( bool state )
	{
		if( m_objectsToHide != null )
		{
			for( int i = 0; i < m_objectsToHide.Length; i++ )
			{
				// Every entry must be non-null, because none is checked.
				m_objectsToHide[ i ].SetActive( state );
			}
		}
	}

	/// <summary>
	/// compares the current language/culture to determine if this struct is selected
	/// </summary>
	private bool IsSelected()
	{
		// Before matching, a differently named culture that was applied earlier is reset. This
		// keeps only one CultureSwap applied at a time.
		string culture = LocalizationManager.CurrentLanguage;
		//Reset the structure to use Original Textures if we've got a mismatch between selected combobox item and current language
		if( m_currentCulture && m_currentCulture.m_cultureName != culture )
			m_currentCulture.ResetCulture();

		if( m_cultureName == culture ) 
			return true;
		else
			return false;
	}
}
}
