using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using System.IO;
using I2.Loc; 
using I2.Loc.SimpleJSON;

using Rewired;

using PCBS; 

namespace PCBS
{
/// <summary>
/// Career mode manager.
/// </summary>
public class CareerModeManager : Singleton<CareerModeManager>
{
	#region Subtypes
	/// <summary>
	/// DLC data.
	/// </summary>
	public struct DLCData {
		/// <summary>
		/// DLC asset bundle.
		/// </summary>
		public AssetBundle assetBundle;
		/// <summary>
		/// DLC type.
		/// </summary>
		public DLCType dlcType;
		/// <summary>
		/// Data validation, true when the required DLC is installed.
		/// </summary>
		public bool isValid;
		/// <summary>
		/// Dlc ID.
		/// </summary>
		public int id;
		/// <summary>
		/// DLC steam app ID.
		/// </summary>
		public int steamAppId;
		/// <summary>
		/// DLC WeGame ID.
		/// </summary>
		public int wegameId;
		/// <summary>
		/// DLC GOG ID.
		/// </summary>
		public int gogId;
		/// <summary>
		/// DLC Steam URL.
		/// </summary>
		public string steamURL;
		/// <summary>
		/// DLC WeGame URL.
		/// </summary>
		public string wegameURL;
		/// <summary>
		/// DLC GOG URL.
		/// </summary>
		public string gogURL;
		/// <summary>
		/// Path to the DLC.
		/// </summary>
		public string dlcPath;
	}
	#endregion
	
	#region Private Fields 
	/// <summary>
	/// JSON root node name.
	/// </summary>
	private string m_jsonNode = "careerModes";
	/// <summary>
	/// JSON array node name.
	/// </summary>
	private string m_jsonArrayNode = "careerModesArray";

	/// <summary>
	/// Database file.
	/// </summary>
	[SerializeField]
	private TextAsset m_databaseFile = null;

	/// <summary>
	/// Base path to the folder containing the DLC data.
	/// </summary>
	private string m_dlcBasePath = string.Empty;

	/// <summary>
	/// The DLC data array
	/// </summary>
	private DLCData[] m_dlcDataArray;

	#endregion

	#region Serialized Fields
	/// <summary>
	/// The message box.
	/// </summary>
	[SerializeField]
	private GameObject m_messageBox = null;

	/// <summary>
	/// The career preview.
	/// </summary>
	[SerializeField]
	private GameObject m_careerPreview = null;

	/// <summary>
	/// The message box yes button.
	/// </summary>
	[SerializeField]
	private Button m_messageBoxYesBtn = null;

	/// <summary>
	/// The message box no button.
	/// </summary>
	[SerializeField]
	private Button m_messageBoxNoBtn = null;

	/// <summary>
	/// The career preview button.
	/// </summary>
	[SerializeField]
	private Button m_careerPreviewBtn = null;

	/// <summary>
	/// If true, this manager will show the career preview button.
	/// </summary>
	[SerializeField]
	private bool m_showCareerPreviewBtn = false;

	/// <summary>
	/// The localization text.
	/// </summary>
	[SerializeField]
	private Localize m_localizationText = null; 
	#endregion

	#region Public Properties 
	/// <summary>
	/// Gets or sets the ID of the DLC to load. 
	/// Call LoadCareerMode to load the DLC.
	/// </summary>
	/// <value>The ID of the DLC to load</value>
	public int CareerModeToLoad { 
		get {
			// With no selection (-1) or an index outside the array, this returns -1 instead of an
			// id.
			if (m_dlcToLoadIdx >= 0 && m_dlcToLoadIdx < m_dlcDataArray.Length) {
				return m_dlcDataArray [m_dlcToLoadIdx].id;
			}

			return -1;
		} set {
			// Values below zero or above the CareerID count clear the selection. For an id inside
			// that range with no matching entry, the previous index is kept.
			if (value < 0 || value > System.Enum.GetValues(typeof(CareerID)).Length) {
				m_dlcToLoadIdx = -1;
			} else {
				// Maps the career id to its position in the database array, and the first entry
				// with that id wins.
				for (int i = 0; i < m_dlcDataArray.Length; ++i) {
					if (m_dlcDataArray[i].id == value) {
						m_dlcToLoadIdx = i;
						break;
					}
				}
			}
		}
	}
	#endregion

	#region Private Methods 
	/// <summary>
	/// Initialises the message box with the current theme.
	/// </summary>
	private void InitMessageBox()
	{
		// Initialisation always wires the linked variant of the prompt.
		ShowLinkedMessageBox ();
	}

	/// <summary>
	/// Shows the linked message box.
	/// </summary>
	private void ShowLinkedMessageBox()
	{
		m_localizationText.Term = ScriptLocalization.Menu.ESPORTS_DLC_POPUP_LINKED;

		// AddListener appends, so each call adds another handler to the same buttons.
		m_messageBoxYesBtn.onClick.AddListener (() => {
			OpenDLCStore();
		});
		
		m_careerPreviewBtn.onClick.AddListener (() => {
			OpenDLCStore();
		});

		m_messageBoxNoBtn.onClick.AddListener (() => {
			CloseMessageBox();
		});
	}

	/// <summary>
	/// Shows the un linked message box.
	/// </summary>
	private void ShowUnlinkedMessageBox()
	{
		m_localizationText.Term = ScriptLocalization.Menu.ESPORTS_DLC_POPUP_UNLINKED;

		m_messageBoxYesBtn.onClick.AddListener (() => {
			CloseMessageBox();
		});

		// In the unlinked state only the Yes button stays visible, and it just closes the box.
		m_careerPreviewBtn.gameObject.SetActive (false);
		m_messageBoxNoBtn.gameObject.SetActive (false);
	}

	/// <summary>
	/// Initialises the base path.
	/// </summary>
	private void InitBasePath ()
	{
		// The path is resolved once, and a value that is already set is kept.
		if (string.IsNullOrEmpty(m_dlcBasePath))
		{
			m_dlcBasePath = GetDLCPath();
		}
	}
	
	/// <summary>
	/// Loads the DLC database.
	/// </summary>
	private void LoadDLCDatabase()
	{
		if (m_databaseFile != null)
		{
			List<DLCData> dataList = new List<DLCData>();

			// If parsing yields null, the list stays empty and m_dlcDataArray becomes an empty
			// array.
			JSONNode root = JSON.Parse(m_databaseFile.ToString());
			if (root != null)
			{
				int loadedVersion = root["version"].AsInt;
				int count = root[m_jsonNode][m_jsonArrayNode].Count;
				for (int i = 0; i < count; ++i)
				{
					DLCData data = new DLCData();
					data.assetBundle = null;
					data.id = root[m_jsonNode][m_jsonArrayNode][i]["id"].AsInt;
					// "isDlc" is cast straight to DLCType, so the JSON numbers must match the
					// enum's numeric values.
					data.dlcType = (DLCType)root[m_jsonNode][m_jsonArrayNode][i]["isDlc"].AsInt;
					data.steamAppId = root[m_jsonNode][m_jsonArrayNode][i]["dlcSteamAppId"].AsInt;
					data.wegameId = root[m_jsonNode][m_jsonArrayNode][i]["dlcWegameId"].AsInt;
					data.gogId = root[m_jsonNode][m_jsonArrayNode][i]["dlcGOGId"].AsInt;
					data.steamURL = root[m_jsonNode][m_jsonArrayNode][i]["urlSteam"];
					data.wegameURL = root[m_jsonNode][m_jsonArrayNode][i]["urlWeGame"];
					data.gogURL = root[m_jsonNode][m_jsonArrayNode][i]["urlGOG"];
					data.dlcPath = root[m_jsonNode][m_jsonArrayNode][i]["dlcPath"];

					// Entries with no DLC requirement are always valid. DLC entries need both the
					// GOG ownership check and the bundle file on disk.
					if (data.dlcType != DLCType.None)
					{
						data.isValid = IsDLCValid(data);
					}
					else
					{
						data.isValid = true;
					}

					dataList.Add(data);
				}
			}

			m_dlcDataArray = dataList.ToArray();
		}
		else
		{
			Debug.LogError ("The Career Mode Manager database file is not defined");
		}

		// Set the check for the dlc validation 
		if (GogGalaxyManager.Initialized) {
			// This flag is raised even when the database file is unassigned.
			GogGalaxyManager.Instance.WorkshopsReady = true;
		}
	}

	/// <summary>
	/// Gets the DLC path.
	/// </summary>
	/// <returns>The DLC path.</returns>
	public static string GetDLCPath()
	{
		return Application.streamingAssetsPath;
	}

	/// <summary>
	/// Determines whether the DLC is valid depending on the library it has been built with.
	/// </summary>
	/// <returns><c>true</c> if this instance is DLC valid the specified data; otherwise, <c>false</c>.</returns>
	/// <param name="data">Data.</param>
	private bool IsDLCValid(DLCData data)
	{
		// Without an initialised GOG manager, every DLC entry is marked invalid. The flag is
		// computed only while the database loads.
		if (!GogGalaxyManager.Initialized) {
			Debug.LogError ("GOG Manager not initialized");
			return false;
		}

		// The file check only runs when the ownership check passes.
		return GogGalaxyManager.Instance.IsDlcInstalled ((ulong)data.gogId) && IsDLCInstalled (data.dlcPath);
	}

	/// <summary>
	/// Determines whether the DLC is installed.
	/// </summary>
	/// <returns><c>true</c> if this instance is DLC installed; otherwise, <c>false</c>.</returns>
	/// <param name="dlcPath">Dlc path.</param>
	private bool IsDLCInstalled (string dlcPath)
	{
		// A null or empty path counts as not installed. The path is relative to m_dlcBasePath, so
		// InitBasePath must run first.
		return ! string.IsNullOrEmpty (dlcPath) && File.Exists (Path.Combine (m_dlcBasePath, dlcPath));
	}
	#endregion

	#region Public Methods 

	/// <summary>
	/// Prepares a DLC to be loaded. 
	/// </summary>
	/// <param name="mode">Career mode ID.</param>
	public void LoadCareerMode (CareerID mode)
	{
		// Unload the asset bundle of the DLC
		UnloadCurrentDLCAssetBundle ();

		// Reinit the DLC IDX to be loaded
		CareerModeToLoad = (int)mode;

		// Load asset bundle
		LoadCurrentDLCAssetBundle ();
		// The previous bundle is unloaded through m_currentDlcIdx before that index is
		// overwritten. When the mode matches no entry, the old selection stays and is loaded
		// again. PlayerPrefs receives -1 when nothing is selected.
		m_currentDlcIdx = m_dlcToLoadIdx;

		// Store the last career mode played
		PlayerPrefs.SetInt ("LastCareerModePlayed", CareerModeToLoad);
	}

	/// <summary>
	/// Determines whether the required career DLC is valid.
	/// </summary>
	/// <returns><c>true</c> if the career is DLC valid; otherwise, <c>false</c>.</returns>
	/// <param name="mode">Career mode ID.</param>
	public bool IsCareerDLCValid(CareerID mode)
	{
		// An id absent from the database is reported as invalid.
		for (int i = 0; i < m_dlcDataArray.Length; ++i)
		{
			if (m_dlcDataArray[i].id == (int)mode)
			{
				return m_dlcDataArray[i].isValid;
			}
		}

		return false;
	}
    #endregion 

    #region Private Fields

    /// <summary>
    /// Next DLC IDX to be loaded. Should be set by LoadCareerMode.
    /// </summary>
    private int m_dlcToLoadIdx = -1;
	/// <summary>
	/// The current dlc index.
	/// </summary>
	private int m_currentDlcIdx = -1;

    #endregion 

    #region Private Methods

    /// <summary>
    /// Loads the current DLC asset bundle.
    /// </summary>
    private void LoadCurrentDLCAssetBundle()
	{
		// Only DLC entries have a bundle, and one already loaded for the entry is reused.
		// LoadFromFile returns null on failure, which leaves the slot empty for a later attempt.
		if (m_dlcToLoadIdx != -1 && m_dlcDataArray[m_dlcToLoadIdx].dlcType != DLCType.None && m_dlcDataArray[m_dlcToLoadIdx].assetBundle == null)
        {
			m_dlcDataArray [m_dlcToLoadIdx].assetBundle = AssetBundle.LoadFromFile (Path.Combine (m_dlcBasePath, m_dlcDataArray [m_dlcToLoadIdx].dlcPath));
        }
    }

	/// <summary>
	/// Unloads the current DLC asset bundle.
	/// </summary>
	private void UnloadCurrentDLCAssetBundle()
	{
		// Unload(false) frees the bundle but keeps objects already created from it.
		if (m_currentDlcIdx != -1 && m_dlcDataArray[m_currentDlcIdx].dlcType != DLCType.None && m_dlcDataArray[m_currentDlcIdx].assetBundle != null)
		{
			m_dlcDataArray[m_currentDlcIdx].assetBundle.Unload(false);
		}	
	}

	/// <summary>
	/// Removes all asset bundles.
	/// </summary>
	private void RemoveAllAssetBundles()
	{
		// The array is null when no database file was assigned.
		if (m_dlcDataArray != null)
		{
			for (int i = 0; i < m_dlcDataArray.Length; ++i)
			{
				if (m_dlcDataArray[i].assetBundle != null)
				{
					m_dlcDataArray[i].assetBundle.Unload(false);
				}
			}
		}
	}
	#endregion

	#region Public Methods 

	/// <summary>
	/// Button callback to show the message window.
	/// </summary>
	public void ShowMessageBox()
	{
		m_messageBox.SetActive (true);
	}

	//Make the Career Preview visible or not
	public void ShowCareerPreview(bool active)
	{
		m_careerPreview.SetActive( active );
	}

	/// <summary>
	/// Button callback to go to the store.
	/// </summary>
	public void OnOkClicked()
	{
		// The store opens for the selected entry before the box closes. With no selection, only
		// the box closes.
		OpenDLCStore ();
		CloseMessageBox ();
	}

	/// <summary>
	/// Button callback to close the message window.
	/// </summary>
	public void OnCancelClicked()
	{
		CloseMessageBox ();
	}

	/// <summary>
	/// Button callback to return to the menu.
	/// </summary>
	public void OnBack()
	{
		CloseCareerPreview();
	}
	#endregion

	#region Private Methods 

	/// <summary>
	/// Closes the message window.
	/// </summary>
	private void CloseMessageBox()
	{
		m_messageBox.SetActive (false);
	}

	/// <summary>
	/// Closes the career preview.
	/// </summary>
	private void CloseCareerPreview()
	{
		ShowCareerPreview (false);
	}

	/// <summary>
	/// Opens the DLC store.
	/// </summary>
	private void OpenDLCStore()
	{
		if (m_dlcToLoadIdx != -1)
		{
			// This always opens the GOG store page of the selected entry.
			Application.OpenURL(m_dlcDataArray[m_dlcToLoadIdx].gogURL);
		}
	}
    #endregion 

    #region MonoBehaviour Callbacks

    /// <summary>
    /// Initialisation point of the Career mode manager.
    /// </summary>
    protected override void Awake()
	{
		// base.Awake runs first so the singleton is registered. The base path must be set before
		// the database load, because the installed check combines paths with it.
		base.Awake ();

		InitBasePath ();
		LoadDLCDatabase ();
		InitMessageBox ();
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy ();
		// Bundles are unloaded with false, so objects already loaded from them stay alive.
		RemoveAllAssetBundles ();
	}
	#endregion 
} // CareerModeManager
}
