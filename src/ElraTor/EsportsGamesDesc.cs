/*
 * Describes one game read from an HTML table. ImportProp reads the player count, then Initialise
 * sets the ID and loads textures named after it from the Games asset directory. The localisation
 * methods build their keys from the same ID.
 */
using ElraTor;
using UnityEngine;
using Crosstales.ExtensionMethods;

namespace ElraTor
{
public class EsportsGameDesc : HTMLTableReadable
{
	//Supplied by Import
	string			m_id;
	int				m_numPlayers;

	//local icons
	Texture2D		m_logo;
	Texture2D		m_logoOnly;
	Texture2D		m_logoBackground;
	Sprite			m_icon;
	Texture2D		m_rollerBanner;
	
	// ===============================================================
	//  
	// ===============================================================
	public string ID
	{
		get { return m_id; }
	}

	public Texture2D Logo
	{
		get { return m_logo; }
	}

	public Texture2D LogoOnly
	{
		get { return m_logoOnly; }
	}

	public Texture2D LogoBackground
	{
		get { return m_logoBackground; }
	}

	public Sprite Icon
	{
		get { return m_icon; }
	}

	public Texture2D RollerBanner
	{
		get { return m_rollerBanner; }
	}

	public int NumPlayers
	{
		get { return m_numPlayers; }
	}

	// ===============================================================
	// ImportProp
	// ===============================================================
	public bool ImportProp( string name, string value, GetString errorStack)
	{
		if (name != null)
		{
			switch (name)
			{

			// Column names match exactly; Comment is accepted and ignored, and any other name
			// returns false.
			case "NumberOfPlayers":
				m_numPlayers = HTMLTableReader.GetIntFromString(errorStack, value);
				return true;
			case "Comment":
				return true;
			}
		}//if not a specific prop then return false
		return false;
	}

	public void Initialise( string _id )
	{
		m_id = _id;

		// Without a Games directory, every texture and the icon stay null.
		GenericAssetWrangler.AssetDirectory directory = SceneOnlySingleton<GenericAssetWrangler>.Instance.GetDirectory("Games");
		if( directory != null )
		{
			// Asset names are the ID plus a suffix; ID G gives G_Logo, G_Logo_Only,
			// G_Logo_Background, G_Icon and G_Logo_Rollerbanner.
			string assetName = m_id+"_Logo";
			m_logo = directory.RetrieveAsset(assetName,true) as Texture2D;

			assetName = m_id+"_Logo_Only";
			m_logoOnly = directory.RetrieveAsset(assetName,true) as Texture2D;

			assetName = m_id+"_Logo_Background";
			m_logoBackground = directory.RetrieveAsset(assetName,true) as Texture2D;

			assetName = m_id+"_Icon";
			Texture2D icon = directory.RetrieveAsset(assetName,true) as Texture2D;
			if( icon != null )
			{
				// The sprite spans the whole texture with its pivot at the centre; a missing icon
				// asset, or one that is not a texture, leaves Icon null.
				m_icon = Sprite.Create(icon,new Rect(0f, 0f, icon.width, icon.height),new Vector2(0.5f,0.5f));
			}

			assetName = m_id+"_Logo_Rollerbanner";
			m_rollerBanner = directory.RetrieveAsset(assetName,true) as Texture2D;
		}
	}


	public string GetLocalisedName()
	{
		string prefix = "Game/";
		string suffix = "_NAME";
		
		string stringID = prefix+m_id+suffix;
		// The key is Game/<ID>_NAME, resolved through the Localized extension.
		return stringID.Localized(true);
	}

	public string GetLocalisedDescription()
	{
		string prefix = "Game/";
		string suffix = "_DESCRIPTION";
		
		string stringID = prefix+m_id+suffix;
		return stringID.Localized(true);
	}
}
}//End Namespace
