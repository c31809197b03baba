/*
 * Holds the inspector references for a workshop wallpaper tab: the item prefab, preview,
 * container, buttons and aspect toggle, plus a workshop page address and private selection and OS
 * fields. It defines no methods of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteamWorkshopTab :MonoBehaviour
{
	[Header("Prefabs")]
	[SerializeField]
	private WorkshopWallpaperAppItem m_wallpaperPrefab;
	[Header("Preview")]
	[SerializeField]
	private Image m_wallpaperPreview;
	[Header("Containers")]
	[SerializeField]
	private Transform m_workshopWallpaperContainer;

	[Header("Buttons")]
	[SerializeField]
	private Button m_selectWallpaperButton;
	[SerializeField]
	private Toggle m_preserveAspectToggle;
	[SerializeField]
	private Button m_openWorkshopButton;
	[SerializeField]
	private Button m_warningChangesButton;

	/// <summary>
	/// This is the community workshop page address, kept as a constant.
	/// </summary>
	private const string STEAM_WORKSHOP_URL = "https://steamcommunity.com/app/621060/workshop/";

	private int m_selectedWallpaper;
	private OS m_parentOs;
}
