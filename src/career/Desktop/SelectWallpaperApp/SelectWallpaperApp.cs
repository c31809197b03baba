/*
 * Wallpaper picker with tabs. On Start it builds one item for each distinct wallpaper name from
 * the computer's save and from the career prebuilds, then opens the client tab. The custom tab
 * works through a FileExplorer: selecting a file swaps in a preview sprite, and Apply sends that
 * file's sprite, its path and the aspect setting to the OS. Tab handlers share one pattern: they
 * reset every tab, then mark one current. Start needs the VirtualComputer before it reads the
 * options, and both FileExplorer handlers are paired, added in Start and removed in OnDestroy.
 */
using PCBS.FileExplorer;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SelectWallpaperApp : MonoBehaviour
{
    [Header("Prefabs")]
    [SerializeField]
    private DefaultWallpaperAppItem m_itemPrefab;

    [Header("Tabs")]
    [SerializeField]
    private Transform m_tabsContainer;
    [SerializeField]
    private Button m_clientWallpaperTab;
    [SerializeField]
    private Button m_customWallpaperTab;
    [SerializeField]
    private Button m_workshopWallpaperTab;
    [SerializeField]
    private GameObject m_workshopWallpaperTabParent;

    [Header("Layouts")]
    [SerializeField]
    private GameObject m_clientWallpaperLayout;
    [SerializeField]
    private GameObject m_customWallpaperLayout;
    [SerializeField]
    private GameObject m_workshopWallpaperLayout;
    [SerializeField]
    private GameObject m_uploadWorkshopLayout;


    [Header("Containers")]
    [SerializeField]
    private Transform m_clientWallpaperContainer;
    
    [Header("Custom Wallpaper")]
    [SerializeField]
    private Image m_customWallpaperPreview;
    [SerializeField]
    private Toggle m_preserveAspect;
    [SerializeField]
    private Button m_applyCustomWallpaperButton;
    [SerializeField]
    private Button m_uploadToWorkshopButton;
    [SerializeField]
    private FileExplorer m_fileExplorer;
    [SerializeField]
    private Text m_currentFilePath;

    private VirtualComputer m_vc;
    /// <summary>
    /// This always returns true, so OnEnable always takes the ShowTabs branch.
    /// </summary>
    public static bool AreCustomWallpapersActive
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// This always returns false, so the workshop tab and the upload button stay hidden.
    /// </summary>
    public bool IsSteamWorkshopActive
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// OnEnable runs on every enable, and the first time it runs before Start.
    /// </summary>
    private void OnEnable()
    {
        if (AreCustomWallpapersActive)
        {
            ShowTabs();
        }
        else
        {
            HideTabs();
        }
    }

    // Start is called before the first frame update
    private void Start()
    {
        // The button listeners are added once, in Start, not in OnEnable, so enabling the app
        // again does not stack handlers.
        SubscribeButtons();
        
        // Options reads the computer through this reference, so it has to be set before the loop
        // below.
        m_vc = GetComponentInParent<VirtualComputer>();

        // Distinct drops repeated names, so a wallpaper shared by the save and a prebuild gets
        // only one item.
        var options = Options().Distinct();

        foreach (var option in options)
        {
            var item = Instantiate(m_itemPrefab, m_clientWallpaperContainer);
            // Each item looks up its own sprite; names without a sprite hide their item.
            item.Init(option, m_clientWallpaperContainer);
        }

        if (m_fileExplorer)
        {
            m_fileExplorer.FileSelectedEvent += OnShowFilePreview;
        }

        // The client tab is the one open by default.
        OnClientWallpaperTabSelected();
    }

    private void ShowTabs()
    {
        m_workshopWallpaperTabParent.SetActive(IsSteamWorkshopActive);
        m_uploadToWorkshopButton.gameObject.SetActive(false);

    }

    private void SubscribeButtons()
    {
        SubscribeButton(m_clientWallpaperTab, OnClientWallpaperTabSelected);
        SubscribeButton(m_customWallpaperTab, OnCustomWallpaperTabSelected);
        SubscribeButton(m_applyCustomWallpaperButton, OnApplyCustomWallpaper);
    }

    /// <summary>
    /// A missing button is logged by handler name instead of throwing, so the rest of the setup
    /// still runs.
    /// </summary>
    private void SubscribeButton(Button button, UnityAction action)
    {
        if (button)
        {
            button.onClick.AddListener(action);
        }
        else
        {
            Debug.LogError("Please assign the button property for " + action.Method.Name + " at the Wallpaper App prefab");
        }
    }

    private void HideTabs()
    {
        if (m_tabsContainer)
        {
            m_tabsContainer.gameObject.SetActive(false);
        }
        
    }

    private void OnDestroy()
    {
        if (m_fileExplorer)
        {
            m_fileExplorer.FileSelectedEvent -= OnShowFilePreview;
        }
    }

    /// <summary>
    /// This is a lazy sequence that runs as Start enumerates it. If the save has no user wallpaper,
    /// it copies the current wallpaper into the save as a side effect.
    /// </summary>
    private IEnumerable<string> Options()
    {
        ComputerSave comp = m_vc.GetComputer();
        if(string.IsNullOrEmpty(comp.m_software.m_userWallpaper))
        {
            comp.m_software.m_userWallpaper = comp.m_software.m_wallpaper;
        }
        yield return comp.m_software.m_userWallpaper;
        // The empty name and the literal USER_WALLPAPER are yielded like any other entry, and each
        // shows only if the OS gives it a sprite.
        yield return string.Empty;
        yield return "USER_WALLPAPER";

        // Wallpapers from the "client" prebuilds come first, then those from "wallpaper_only".
        foreach (ComputerSpec spec in CareerDesc.GetPreBuildFromRoot("client"))
        {
            yield return spec.m_wallpaper;
        }
        foreach (ComputerSpec spec in CareerDesc.GetPreBuildFromRoot("wallpaper_only"))
        {
            yield return spec.m_wallpaper;
        }
    }

    #region Tabs

    private void OnClientWallpaperTabSelected()
    {
        DeselectAllTabs();
        // Making the chosen tab button non-interactable marks it as the current tab.
        m_clientWallpaperTab.interactable = false;
        m_clientWallpaperLayout.SetActive(true);
    }

    private void OnCustomWallpaperTabSelected()
    {
        DeselectAllTabs();
        m_customWallpaperTab.interactable = false;
        m_customWallpaperLayout.SetActive(true);
    }

    private void OnWorkshopWallpaperTabSelected()
    {
        DeselectAllTabs();
        m_workshopWallpaperTab.interactable = false;
        m_workshopWallpaperLayout.SetActive(true);
    }

    /// <summary>
    /// Every tab is made clickable again and every layout is hidden, including the upload layout,
    /// so the caller can then show exactly one.
    /// </summary>
    private void DeselectAllTabs()
    {
        m_clientWallpaperTab.interactable = true;
        m_customWallpaperTab.interactable = true;
        m_workshopWallpaperTab.interactable = true;

        m_clientWallpaperLayout.SetActive(false);
        m_customWallpaperLayout.SetActive(false);
        m_workshopWallpaperLayout.SetActive(false);
        m_uploadWorkshopLayout.SetActive(false); 
    }

    #endregion

    //Tab for choosing a file as Custom Wallpaper
    private void OnShowFilePreview(object sender, EventArgs e)
    {
        
        if (m_fileExplorer)
        {
            // The old preview texture is freed before the new sprite replaces it, so that texture
            // is not left orphaned.
            FreeTextureMemory();
            m_customWallpaperPreview.sprite = m_fileExplorer.GetSelectedFilePreview(); //Changes preview image
            if (!m_customWallpaperPreview.gameObject.activeSelf)
            {
                m_customWallpaperPreview.gameObject.SetActive(true); //Activates preview image
            }

            if (m_currentFilePath)
            {
                m_currentFilePath.text = m_fileExplorer.GetSelectedFileName(); //Changes file path text
            }
            // The upload button becomes visible only when the workshop is active, which is never
            // with the current property.
            m_uploadToWorkshopButton.gameObject.SetActive(IsSteamWorkshopActive);

        }
        
    }

    private void FreeTextureMemory()
    {
        //Need to free memory
        if (m_customWallpaperPreview.mainTexture != Texture2D.whiteTexture) //Not white texture - it was dynamically generated
        {
            Destroy(m_customWallpaperPreview.mainTexture);
        }
    }
    

    //Button for setting file as custom wallpaper
    private void OnApplyCustomWallpaper()
    {
        // Nothing happens unless a file explorer is assigned and a file is selected.
        if (m_fileExplorer && m_fileExplorer.GetSelectedFile() != null)
        {
            Sprite wallpaper = m_fileExplorer.GetSelectedFilePreview();
            // The preview is fetched again for the OS, apart from the one shown in the preview
            // image, and the full path and aspect toggle go with it.
            GetComponentInParent<OS>().SetCustomWallpaper(wallpaper, m_fileExplorer.GetSelectedFile().GetFullPath(), m_preserveAspect.isOn);

        }
    }

}
