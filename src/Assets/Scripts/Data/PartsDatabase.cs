/*
 * Loads every part description from HTML tables into one id-keyed dictionary and serves it, along
 * with programs, bridges, cables, screw sets and category visuals, through static methods on a
 * single scene instance. Load must run first, and Awake calls it. Load sets the static instance,
 * imports the tables, links variants to their parents, builds the SLI bridge list from its table
 * and trims each case's motherboard list. Prefab lookup tries a DLC bundle, an asset bundle,
 * CacheResources or plain Resources in turn, falls back to a per-type placeholder, then unwraps
 * any MaterialSwap. InstantiatePart builds on GetPrefab to spawn a part with its scale, swaps and
 * cables applied.
 */
using PCBS;
using System.Collections.Generic;
using System.Collections;
using I2.Loc;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Maps a PSUSize to a UI label by its integer value, so value 2 gives "SFX". The first value maps
/// to an empty string, and any value past the array end throws.
/// </summary>
public static class PSUSizeExt
{
    public static string GetUIName(this PSUSize type) { return s_names[(int)type]; }

    public static string[] s_names = {
        string.Empty, "ATX", "SFX"
    };
}

/// <summary>
/// Same scheme for RAMType: value 1 gives "DDR3", value 2 gives "DDR4", and the first value gives
/// an empty label.
/// </summary>
public static class RAMTypeExt
{
    public static string GetUIName(this RAMType type) { return s_names[(int)type]; }

    public static string[] s_names = {
        string.Empty, "DDR3", "DDR4"
    };
}

public class PartsDatabase : MonoBehaviour
{
    /// <summary>
    /// Set by Load, and every static accessor reads through it, so none of them works before Load
    /// has run.
    /// </summary>
    private static PartsDatabase s_instance;

    public TextAsset m_designConstants;

    /// <summary>
    /// Part tables are imported in array order; a later row with an existing id replaces the
    /// earlier entry.
    /// </summary>
    public TextAsset[] m_html;
    /// <summary>
    /// Table of SLI bridges whose rows replace the rigid bridge list in Load.
    /// </summary>
    public TextAsset m_sliBridges;

    /// <summary>
    /// Placeholder prefab paths indexed by PartDesc.Type, used when a part's own model can't be
    /// loaded.
    /// </summary>
    public string[] m_placeholderPrefabs;
    /// <summary>
    /// Indexed by ShopCategory; Awake checks that this array and the colour array each hold 25
    /// entries, the count MarketCategories walks.
    /// </summary>
    public Sprite[] m_categoryIcons;
    public Color[] m_categoryColours;
    public CableDesc[] m_cableDescs;
    public PSUScrewSet[] m_PSUScrewSets;
    /// <summary>
    /// Bundle names are built under this folder, and bundled asset names under "Assets" joined with
    /// it, both through Path.Combine.
    /// </summary>
    static string s_resourcesInAssetBundlesPath = "ResourcesInAssetBundles";
    static string s_resourcesInAssetBundlesFullPath = Path.Combine("Assets", s_resourcesInAssetBundlesPath);

    /// <summary>
    /// Every imported part, keyed by its id; Load replaces the dictionary, so a reload drops
    /// earlier entries.
    /// </summary>
    public Dictionary<string, PartDesc> m_parts = new Dictionary<string, PartDesc>();
    public GameObject m_programContainer;
    public TextAsset m_kudosLevelData;

    OSProgramDesc[] m_programs;

    public MGPUBridge m_crossFireBridgePrefab;
    public MGPUBridge m_sliFlexibleBridgePrefab;
    /// <summary>
    /// Overwritten in Load from the SLI bridge table, so the serialized value is replaced at
    /// runtime.
    /// </summary>
    [SerializeField]
    MGPUBridge[] m_sliRigidBridgePrefab;
    /// <summary>
    /// Fallback rigid bridges for "RTX" and "RTX 3000" cards; ChooseBridge searches them by size
    /// only.
    /// </summary>
    [SerializeField]
    MGPUBridge[] m_sliRTXDefaultRigidBridgePrefab;
    [SerializeField]
    MGPUBridge[] m_sliRTX3000DefaultRigidBridgePrefab;
    public PowerConnector m_gpuRiserMBConnectorPrefab;

    public Material m_emptyPipe;
    /// <summary>
    /// Set in Load to the first ColourLib component named "Pipe Colours"; if no component has that
    /// name, it stays unset.
    /// </summary>
    ColourLib m_pipeColours;

    private void Awake()
    {
        // GetColour and GetSprite index these arrays by ShopCategory; a wrong length is only
        // logged and loading goes on.
        if (m_categoryIcons.Length != 25)
        {
            Debug.LogError("Number of category icons must match number of shop categories");
        }
        if (m_categoryColours.Length != 25)
        {
            Debug.LogError("Number of category colours must match number of shop categories");
        }

        Load();

        // Logs a count per part type, pairing the i-th enum name with the parts whose type has
        // integer value i.
        string[] names = Enum.GetNames(typeof(PartDesc.Type));
        string counts = string.Empty;
        for(int i = 0; i < names.Length; i++)
        {
            int thisCount = m_parts.Count(x => (int)x.Value.m_type == i);
            counts += names[i] + ": " + thisCount + "\n";
        }
        counts += "Total " + m_parts.Count + " parts";
        Debug.Log(counts);
    }

    /// <summary>
    /// The first cable part met while enumerating m_parts in Load, returned by GetDefaultCables.
    /// </summary>
    PartDesc m_defaultCables;
    /// <summary>
    /// Optional extra parts table, imported after m_html so its ids can replace ids from those
    /// tables.
    /// </summary>
    public TextAsset m_additionalDLCParts;
    public void Load()
    {
        // Must come first: later steps in Load call GetAllParts, which reads through s_instance.
        s_instance = this;
        DesignConstants.Load(m_designConstants);
        foreach (ColourLib lib in GetComponents<ColourLib>())
        {
            if (lib.m_name == "Pipe Colours")
            {
                m_pipeColours = lib;
                break;
            }
        }
        LevelProgression.Load(m_kudosLevelData);

        // A fresh dictionary, so a repeated Load keeps no stale parts.
        m_parts = new Dictionary<string, PartDesc>();

        // Import parts from the list of html tables
        foreach (TextAsset asset in m_html)
        {
            ImportFromHTML(asset);
        }

        if (m_additionalDLCParts != null)
        {
            ImportFromHTML(m_additionalDLCParts);
        }

        // Programs are the OSProgramDesc components under the container, nested children included.
        m_programs = m_programContainer.GetComponentsInChildren<OSProgramDesc>();

        // First throws if no CABLE part was imported, so the tables must contain at least one
        // cable.
        m_defaultCables = GetAllParts().First(x => x.m_type == PartDesc.Type.CABLE);

        foreach (PartDesc desc in m_parts.Values)
        {
            // Sort out little variant connections
            if (!string.IsNullOrEmpty(desc.m_variantOf))
            {
                // The parent id must be a key once all tables are in, since the indexer throws on
                // an unknown id. Row order doesn't matter, because linking runs after every
                // import.
                PartDesc parent = m_parts[desc.m_variantOf];
                if (parent.m_variants == null)
                {
                    parent.m_variants = new List<PartDesc>();
                }
                parent.m_variants.Add(desc);
            }
        }

        // For each bridge row, loads the prefab and copies the table's manufacturer, model,
        // flexibility, size and type onto its MGPUBridge component. A missing prefab is logged,
        // and that slot is left null.
        m_sliRigidBridgePrefab = HTMLTableReader.GetContentsArray<SLIBridgeDesc>(m_sliBridges).Select(x => {
            GameObject res = GetSLIBridgePrefab(x);
            if (!res)
            {
                Debug.LogErrorFormat("SLI prefab '{0}' doesn't exist", x.m_assetPath);
                return null;
            }
            MGPUBridge bridge = res.GetComponent<MGPUBridge>();
            bridge.m_manufacturer = x.m_manufacturer;
            bridge.m_model = x.m_model;
            bridge.m_flexible = x.m_flexible;
            bridge.m_size = x.m_size;
            bridge.m_type = x.m_type;
            return bridge;
        }).ToArray();

        // One flag per motherboard type, set for each size that at least one motherboard part
        // uses.
        bool[] presentMotherboardTypes = new bool[MotherboardTypeExt.s_names.Length];

        foreach (PartDescMotherboard mb in GetAllParts().Where(x => x.m_type == PartDesc.Type.MOTHERBOARD))
        {
            presentMotherboardTypes[(int)mb.m_size] = true;
        }

        // Remove motherboard sizes that aren't present in the current game
        foreach (PartDescCase pCase in GetAllParts().Where(x => x.m_type == PartDesc.Type.CASE).Select(x => x as PartDescCase))
        {
            bool isPresentMotherboardType(MotherboardType x) { return presentMotherboardTypes[(int)x]; }
            // For example, if no motherboard has the size at index 2, that type is removed from
            // every case's m_motherboardTypes.
            pCase.m_motherboardTypes = pCase.m_motherboardTypes
                .Where(isPresentMotherboardType)
                .ToList();
        }
    }

    /// <summary>
    /// Loads an SLI bridge prefab from an asset bundle or from Resources, and returns null when
    /// neither finds it.
    /// </summary>
    private GameObject GetSLIBridgePrefab(SLIBridgeDesc desc)
    {
        GameObject prefab = null;

        if (desc.m_isInAssetBundle)
        {
            string path = desc.m_assetPath;
            // Find which battle we are grabbing from.
            int firstSlash = path.IndexOf(Path.AltDirectorySeparatorChar);
            // The path needs a '/'. For "X/Y", the bundle is ResourcesInAssetBundles joined with
            // "X", and the asset is Assets, ResourcesInAssetBundles and "X/Y.prefab" joined.
            // Without a '/', IndexOf gives -1 and Substring throws.
            string battle = path.Substring(0, firstSlash);
            AssetBundle bundle = AssetBundleManager.Instance.LoadAssetBundle(Path.Combine(s_resourcesInAssetBundlesPath, battle));
            if (bundle != null)
            {
                prefab = bundle.LoadAsset<GameObject>(Path.Combine(s_resourcesInAssetBundlesFullPath, path + ".prefab"));
            }
        }
        else
        {
            prefab = Resources.Load<GameObject>(desc.m_assetPath);
        }

        return prefab;
    }


    public static IEnumerable<OSProgramDesc> GetAllPrograms()
    {
        return s_instance.m_programs;
    }

    /// <summary>
    /// Returns the array built in Load, which holds null wherever a row's prefab was missing.
    /// </summary>
    public static MGPUBridge[] GetAllSLIBridges()
    {
        return s_instance.m_sliRigidBridgePrefab;
    }



    /// <summary>
    /// Linear search by id; returns null when no program matches.
    /// </summary>
    public static OSProgramDesc GetProgram(string id)
    {
        foreach (OSProgramDesc desc in s_instance.m_programs)
        {
            if (desc.m_id == id)
            {
                return desc;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns an empty path for a type beyond the placeholder array instead of throwing.
    /// </summary>
    public static string GetGenericPrefab(PartDesc.Type type)
    {
        if ((int)type >= s_instance.m_placeholderPrefabs.Length)
        {
            return string.Empty;
        }
        return s_instance.m_placeholderPrefabs[(int)type];
    }

    /// <summary>
    /// Indexes the colour array directly, so it depends on the 25-entry check made in Awake.
    /// </summary>
    public static Color GetColour(PartDesc.ShopCategory cat)
    {
        return s_instance.m_categoryColours[(int)cat];
    }

    public static Sprite GetSprite(PartDesc.ShopCategory cat)
    {
        return s_instance.m_categoryIcons[(int)cat];
    }

    public static Material GetEmptyPipeMaterial()
    {
        return s_instance.m_emptyPipe;
    }

    private void ImportFromHTML(TextAsset asset)
    {
        HTMLTableReader reader = new HTMLTableReader(asset);
        // Rows before the header are skipped. The header is the first row whose column 1 reads
        // "Part Type", and if the table ends first, nothing from this asset is imported.
        while (reader.GetColumn(1) != "Part Type")
        {
            if (!reader.NextRow())
            {
                Debug.LogError("Couldn't find parts in " + asset.name);
                return;
            }
        }
        // The header names are captured once and used for every later row.
        string[] columns = reader.m_columns.ToArray();
        int typeColumn = Array.IndexOf(columns, "Part Type");
        if (typeColumn == -1)
        {
            Debug.LogError("No 'Part Type' column in " + asset.name);
        }

        int inGameColumn = Array.IndexOf(columns, "In Game");
        if (inGameColumn == -1)
        {
            Debug.LogError("No 'In Game' column in " + asset.name);
        }

        while (reader.NextRow())
        {
            // A row with an empty part type counts as blank.
            if (reader.GetColumn(typeColumn) == string.Empty)
            {
                // Skip blank rows
                continue;
            }
            string inGameVal = reader.GetColumn(inGameColumn);
            // "No" leaves the row out; any value other than "Yes" or "No" is logged, but the row
            // is still imported.
            if (inGameVal == "No")
            {
                continue;
            }
            else if (inGameVal != "Yes")
            {
                Debug.LogError("In Game must be 'Yes' or 'No', not " + inGameVal + " at " + reader.Describe());
            }
            // The subclass is chosen from column 1. Describe is passed as a delegate, so the row
            // location is built only when an error is reported.
            PartDesc addingDesc = PartDesc.Create(reader.GetColumn(1), reader.Describe);
            // Column 0 is never imported. Every other header and value pair goes to ImportProp,
            // and an exception in one property is logged so the remaining columns still load.
            for (int i = 1; i < columns.Length; i++)
            {
                try
                {
                    addingDesc.ImportProp(columns[i], reader.GetColumn(i), reader.Describe);
                }
                catch( Exception e )
                {
                    Debug.LogErrorFormat("{0}: {1}", reader.Describe(), e.ToString());
                }
            }
            if (addingDesc.m_id == null)
            {
                Debug.LogError("id should not be null at " + reader.Describe());
            }
            // A duplicate id is logged, and then the later row replaces the earlier one.
            if (m_parts.ContainsKey(addingDesc.m_id))
            {
                Debug.LogError("Part Name '" + addingDesc.m_id + "' is used more than once");
            }
            m_parts[addingDesc.m_id] = addingDesc;
        }
        // The flag is set again after each table import.
        if (GogGalaxyManager.Initialized)
        {
            GogGalaxyManager.Instance.PartsDatabaseReady = true;
        }
    }

    /// <summary>
    /// An empty dictionary is treated as not yet loaded; both guards log and return false instead
    /// of throwing.
    /// </summary>
    public static bool IsKnownPart(string partName)
    {
        if (s_instance.m_parts.Count == 0)
        {
            Debug.LogError("Trying to get part " + partName + " before the database is initialised");
            return false;
        }

        if (partName == null)
        {
            Debug.LogError("null partname");
            return false;
        }

        return s_instance.m_parts.ContainsKey(partName);
    }

    /// <summary>
    /// Accepts "part" or "part/subpart". "A/B" looks up A and returns what A's CreateSubPartDesc
    /// gives for "B". For "A/B/C", the third piece is ignored.
    /// </summary>
    public static PartDesc GetDesc(string partName, GetString errorStack = null)
    {
        if (s_instance.m_parts.Count == 0)
        {
            Debug.LogError("Trying to get part " + partName + " before the database is initialised");
            return null;
        }

        if (partName == null)
        {
            Debug.LogError("null partname");
            return null;
        }

        string subPart = null;

        string[] components = partName.Split(new char[]{ '/' });
        if (components.Length > 1)
        {
            partName = components[0];
            subPart = components[1];
        }

        if (!s_instance.m_parts.ContainsKey(partName))
        {
            // errorStack is only called here, so callers can pass context that is costly to build.
            Debug.LogErrorFormat("Unknown part '{0}'{1}", partName, errorStack == null ? string.Empty : ": " + errorStack());
            return null;
        }

        PartDesc res = s_instance.m_parts[partName];

        if (subPart != null)
        {
            return res.CreateSubPartDesc(subPart);
        }

        return res;
    }

    /// <summary>
    /// Loads straight from Resources by asset path, with no bundle, DLC or placeholder fallback and
    /// no unwrapping of a MaterialSwap.
    /// </summary>
    public static GameObject GetPrefabOrSwap(PartDesc part)
    {
        return Resources.Load<GameObject>(part.m_assetPath);
    }

    /// <summary>
    /// Sources are tried in this order: nothing for platform-locked parts, then the DLC bundle if
    /// installed, a ResourcesInAssetBundles bundle, CacheResources for motherboards, and otherwise
    /// Resources. If none yields a prefab, the type's placeholder is used with a warning, and null
    /// comes back only when that fails too.
    /// </summary>
    public static GameObject GetPrefab(PartDesc part, out MaterialSwap swap)
    {
        swap = null;
        GameObject prefab = null;

        if (!part.m_isPlatformLocked)
        {
            if( part.m_isDLC )
            {
                if (part.m_isDLCInstalled)
                {
                    AssetBundle bundle = AssetBundleManager.Instance.LoadAssetBundle(part.m_DLCPath);
                    if (bundle != null)
                    {
                        prefab = bundle.LoadAsset<GameObject>(part.m_DLCAssetName);
                    }
                }
            }
            else if (part.m_isInAssetBundle )
            {
                string path = part.m_assetPath;
                // Find which battle we are grabbing from.
                int firstSlash = path.IndexOf(Path.AltDirectorySeparatorChar);
                string battle = path.Substring(0, firstSlash);
                AssetBundle bundle = AssetBundleManager.Instance.LoadAssetBundle(Path.Combine(s_resourcesInAssetBundlesPath, battle));
                if (bundle != null)
                {
                    prefab = bundle.LoadAsset<GameObject>(Path.Combine(s_resourcesInAssetBundlesFullPath, path + ".prefab"));
                }
            }
            else if (part.m_type == PartDesc.Type.MOTHERBOARD)
            {
                prefab = CacheResources.Load<GameObject>(part.m_assetPath);
            }
            else
            {
                prefab = Resources.Load<GameObject>(part.m_assetPath);
            }
        }

        if (!prefab)
        {
            if (part.m_type == PartDesc.Type.MOTHERBOARD)
            {
                prefab = CacheResources.Load<GameObject>(GetGenericPrefab(part.m_type));
            }
            else
            {
                prefab = Resources.Load<GameObject>(GetGenericPrefab(part.m_type));
            }

            if (!prefab)
            {
                if (part.m_isDLC)
                {
                    Debug.LogError("Could not find " + part.m_DLCAssetName + " and could not find generic model for part of type " + part.m_type);
                }
                else
                {
                    Debug.LogError("Could not find " + part.m_assetPath + " and could not find generic model for part of type " + part.m_type);
                }
                return null;
            }

            if (part.m_isDLC)
            {
                if (part.m_isDLCInstalled)
                {
                    Debug.LogWarning("Could not find " + part.m_DLCAssetName + ", using generic model instead");
                }
                else
                {
                    Debug.LogWarning("The user has a DLC part that is no longer installed " + part.m_DLCAssetName + ", using generic model instead");
                }
            }
            else
            {
                Debug.LogWarning("Could not find " + part.m_assetPath + ", using generic model instead");
            }
        }

        // A prefab carrying a MaterialSwap is a wrapper: the swap goes out to the caller, and the
        // model it points at becomes the prefab.
        MaterialSwap prefabSwap = prefab.GetComponent<MaterialSwap>();
        if (prefabSwap)
        {
            swap = prefabSwap;
            prefab = prefabSwap.m_prefab;
        }

        // For a sub-part, the result is the game object of the first ComponentPC whose Type equals
        // the sub-part name. Replacement objects are searched before the prefab, so a replaced
        // component is found first, and null comes back if nothing matches.
        if (part.m_subPart != null)
        {
            // Find the sub component on the prefab
            if (prefabSwap && prefabSwap.m_replaceComponentWith != null)
            {
                // Find the component sub part in a replacement component
                foreach (GameObject replacementComponent in prefabSwap.m_replaceComponentWith)
                {
                    foreach (ComponentPC component in replacementComponent.GetComponentsInChildren<ComponentPC>())
                    {
                        if (component.Type == part.m_subPart)
                        {
                            return component.gameObject;
                        }
                    }
                }
            }
            foreach (ComponentPC component in prefab.GetComponentsInChildren<ComponentPC>())
            {
                if (component.Type == part.m_subPart)
                {
                    return component.gameObject;
                }
            }
            // Couldn't find it?
            Debug.LogErrorFormat("Couldn't find component '{0}' in '{1}' ({2})", part.m_subPart, part.m_id, part.m_assetPath);
            return null;
        }

        return prefab;
    }

    public static GameObject GetPrefab(string partName)
    {
        // For an unknown name, GetDesc returns null, and that null goes on to the overload below.
        PartDesc desc = GetDesc(partName);
        return GetPrefab(desc);
    }

    public static GameObject GetPrefab(PartDesc part)
    {
        MaterialSwap swap;
        return GetPrefab(part, out swap);
    }

    public static ColourLib GetPipeColours()
    {
        return s_instance.m_pipeColours;
    }

    /// <summary>
    /// Collects the slots of the unwrapped prefab. Then, for each replaced object, pairs its slots
    /// with the replacement's slots by index and passes each pair to Replace on the result. The two
    /// swap arrays are read in parallel, and each replacement needs at least as many slots as the
    /// object it replaces.
    /// </summary>
    public static Slot[] GetSlots(PartDesc part)
    {
        MaterialSwap swap;
        GameObject prefab = GetPrefab(part, out swap);
        Slot[] res = (Slot[])prefab.GetComponentsInChildren<Slot>().Clone();
        if (swap && swap.m_replaceComponent != null)
        {
            for(int i = 0; i < swap.m_replaceComponent.Length; i++)
            {
                GameObject oldGO = swap.m_replaceComponent[i];
                GameObject newGO = swap.m_replaceComponentWith[i];
                Slot[] oldSlots = oldGO.GetComponentsInChildren<Slot>();
                Slot[] newSlots = newGO.GetComponentsInChildren<Slot>();
                for (int j = 0; j < oldSlots.Length; j++)
                {
                    res.Replace(oldSlots[j], newSlots[j]);
                }
            }
        }
        return res;
    }

    /// <summary>
    /// Programs use their OSProgramDesc icon. Sub-parts, and every part while
    /// DebugVars.s_generateAllIcons is set, get a generated preview. Otherwise the icon from
    /// GenerateIconPath is tried in its bundle or in Resources, and m_iconPath is the last fallback
    /// when that icon is missing or the asset path is empty.
    /// </summary>
    public static Sprite GetProductIcon(PartDesc desc)
    {
        if (desc.m_type == PartDesc.Type.PROGRAM)
        {
            return GetProgram(desc.m_id).m_icon;
        }
        if (desc.m_subPart != null)
        {
            // Generate a preview for subparts
            return ComponentPreview.GetPreview(desc, false);
        }
        else if( DebugVars.s_generateAllIcons )
        {
            return ComponentPreview.GetPreview(desc, false);
        }
        else if (desc.m_assetPath != string.Empty)
        {
            string path = string.Empty;
            Sprite icon = null;
            if (desc.m_isInAssetBundle)
            {
                // Find which battle we are grabbing from.
                string iconPath = desc.GenerateIconPath();
                int firstSlash = iconPath.IndexOf(Path.AltDirectorySeparatorChar);
                string battle = iconPath.Substring(0, firstSlash);
                AssetBundle bundle = AssetBundleManager.Instance.LoadAssetBundle(Path.Combine(s_resourcesInAssetBundlesPath, battle));
                if (bundle != null)
                {
                    // In a bundle, the icon is looked up by its full asset name with ".png"
                    // appended, the same layout as bundled prefabs.
                    path = Path.Combine(s_resourcesInAssetBundlesFullPath, iconPath + ".png");
                    icon = bundle.LoadAsset<Sprite>(path);
                }
            }
            else
            {
                path = desc.GenerateIconPath();
                icon = Resources.Load<Sprite>(path);
            }

            if (icon)
            {
                return icon;
            }
        }

        return Resources.Load<Sprite>(desc.m_iconPath);
    }

    /// <summary>
    /// Loads by asset path from Resources only, never from a bundle.
    /// </summary>
    public static CableVisuals GetCableVisuals(PartDesc part)
    {
        GameObject prefab = Resources.Load<GameObject>(part.m_assetPath);
        return prefab.GetComponent<CableVisuals>();
    }

    public static GameObject InstantiatePart(PartInstance part, Transform parent)
    {
        PartDesc desc = part.GetPart();

        MaterialSwap swap;
        GameObject prefab = GetPrefab(desc, out swap);
        if (prefab == null)
        {
            Debug.LogError("can't find prefab " + desc.m_assetPath);
            return null;
        }
        GameObject model = GameObject.Instantiate(prefab, parent);

        if (parent != null)
        {
            // Maintain global scale for socketed parts
            Slot parentSlot = parent.GetComponent<Slot>();
            if (parentSlot != null && part.GetPart().m_type != PartDesc.Type.CASE_PART)
            {
                // The model is detached, scaled, then reattached through Transform.parent, which
                // keeps world scale, so the scale set here becomes the world scale whatever the
                // slot's own scale. A prefab at scale 1 ends at world scale 1 with m_isScaleV2, or
                // 0.2 without it. Case parts keep normal parenting.
                model.transform.parent = null;
                if (part.GetPart().m_isScaleV2)
                {
                    model.transform.localScale = prefab.transform.localScale;
                }
                else
                {
                    model.transform.localScale = prefab.transform.localScale * 0.2f;
                }
                model.transform.parent = parent.transform;
            }
        }
        // Activated here, since the instance copies the prefab's active state.
        model.SetActive(true);
        if (swap)
        {
            // Object swaps apply only to whole parts, while material and LED swaps apply to
            // sub-parts as well.
            if (desc.m_subPart == null)
            {
                swap.ApplyObjectSwaps(model);
            }
            swap.ApplyMaterialSwaps( model );
            swap.ApplyLEDs(model);
        }
        // Once any swapping has been done by the material swapper
        // we can do any post swap operations on the component.
        ComponentPC comp = model.GetComponent<ComponentPC>();
        if (comp)
        {
            comp.PostSwap();
        }

        // Cables for a non-modular connector are created only for whole parts.
        if( desc.m_subPart == null )
        {
            NonModularConnector nmConnector = model.GetComponentInChildren<NonModularConnector>();
            if (nmConnector)
            {
                nmConnector.CreateCables();
            }
        }
        // The container is added last so it wraps the fully swapped model; the object is then
        // renamed to the part id.
        model.AddComponent<PartInstanceContainer>().Init(part);
        model.name = part.GetPart().m_id;
        return model;
    }

    /// <summary>
    /// Returns the live value collection, so it reflects later changes to the dictionary.
    /// </summary>
    public static Dictionary<string, PartDesc>.ValueCollection GetAllParts()
    {
        return s_instance.m_parts.Values;
    }

    /// <summary>
    /// Returns the first part, in enumeration order, whose asset path or DLC path equals path, or
    /// null if there is none.
    /// </summary>
    public static PartDesc GetPartFromPath(string path)
    {
        foreach(PartDesc desc in s_instance.m_parts.Values)
        {
            if (desc.m_assetPath == path || desc.m_DLCPath == path)
            {
                return desc;
            }
        }
        return null;
    }

    /// <summary>
    /// Unlike GetDesc, an unknown id gives null without logging, and "part/subpart" ids aren't
    /// split.
    /// </summary>
    public static PartDesc GetPartFromID(string _id)
    {
        if(!s_instance.m_parts.Keys.Contains(_id))
        {
            return null;
        }
        return s_instance.m_parts[_id];
    }

    public enum MarketCategory
    {
        WHOLE_PC,
        COMPONENTS,
        BRANDS
    }

    public struct MarketEntry
    {
        public string m_key;
        public string m_uiName;
        public MarketCategory m_category;
        public Color m_color;
    }

    /// <summary>
    /// Lazily yields one entry per concrete shop category, then one BRANDS entry for each distinct
    /// non-empty manufacturer among the parts in the shop.
    /// </summary>
    public static IEnumerable<MarketEntry> MarketCategories()
    {
        for (int i = 0; i < 25; i++)
        {
            PartDesc.ShopCategory cat = (PartDesc.ShopCategory)i;
            // Abstract categories get no market entry.
            if (PartDesc.s_abstractCategories.Contains(cat))
                continue;
            // "All" becomes the whole-PC entry with the PC label; every other category is a
            // component entry named by the localized "ShopApp/<category>" key.
            yield return new MarketEntry
            {
                m_key = cat.ToString(),
                m_uiName = cat == PartDesc.ShopCategory.All ? ScriptLocalization.PCBayApp.PC : StringExt.Localized("ShopApp/" + cat, true),
                m_category = (cat == PartDesc.ShopCategory.All) ? MarketCategory.WHOLE_PC : MarketCategory.COMPONENTS,
                m_color = GetColour(cat)
            };
        }
        foreach (string manufacturer in GetAllParts().Where(x => x.m_inShop).Select(x => x.m_manufacturer).Distinct().Where(x => !string.IsNullOrEmpty(x)))
        {
            yield return new MarketEntry
            {
                m_key = manufacturer,
                m_uiName = manufacturer,
                m_category = MarketCategory.BRANDS,
                m_color = Color.gray
            };
        }
    }

    /// <summary>
    /// Returns null unless both components exist and have GPU descriptions. If either GPU lacks
    /// SLI, the CrossFire bridge is used. For two SLI cards with aligned connectors and an SLI
    /// model on each, a rigid bridge matching the size and both cards' manufacturer and model wins.
    /// Failing that, the default rigid set for the first card's model, "RTX" or "RTX 3000", is
    /// searched by size, and anything else gets the flexible bridge.
    /// </summary>
    public static MGPUBridge ChooseBridge(ComponentPC fromGPU, ComponentPC toGPU)
    {
        if (fromGPU && toGPU)
        {
            PartDescGPU fromDesc = fromGPU.GetPartDesc() as PartDescGPU;
            PartDescGPU toDesc = toGPU.GetPartDesc() as PartDescGPU;
            if (fromDesc != null && toDesc != null)
            {
                if (fromDesc.m_useSLI && toDesc.m_useSLI)
                {
                    MGPUBridgeLocator fromLocator = fromGPU.m_SLIBridgeConnector;
                    MGPUBridgeLocator toLocator = toGPU.m_SLIBridgeConnector;
                    if (fromLocator && toLocator && fromLocator.IsAligned(toLocator))
                    {
                        if (!string.IsNullOrEmpty(fromDesc.m_SLIModel) && !string.IsNullOrEmpty(toDesc.m_SLIModel))
                        {
                            foreach (MGPUBridge prefab in s_instance.m_sliRigidBridgePrefab)
                            {
                                if (prefab.MatchesSize(fromLocator, toLocator) &&
                                    prefab.MatchesManufacturerAndModel(fromDesc) &&
                                    prefab.MatchesManufacturerAndModel(toDesc)
                                    )
                                {
                                    return prefab;
                                }
                            }
                            if (fromDesc.m_SLIModel == "RTX")
                            {
                                foreach (MGPUBridge prefab in s_instance.m_sliRTXDefaultRigidBridgePrefab)
                                {
                                    if (prefab.MatchesSize(fromLocator, toLocator))
                                    {
                                        return prefab;
                                    }
                                }
                            }
                            else if (fromDesc.m_SLIModel == "RTX 3000")
                            {
                                foreach (MGPUBridge prefab in s_instance.m_sliRTX3000DefaultRigidBridgePrefab)
                                {
                                    if (prefab.MatchesSize(fromLocator, toLocator))
                                    {
                                        return prefab;
                                    }
                                }
                            }
                        }
                    }
                    return s_instance.m_sliFlexibleBridgePrefab;
                }
                else
                {
                    return s_instance.m_crossFireBridgePrefab;
                }
            }
        }
        return null;
    }

    public static PartDesc GetDefaultCables()
    {
        return s_instance.m_defaultCables;
    }

    /// <summary>
    /// Two passes, so specific entries beat wildcards. The first pass needs fromId in the entry's
    /// generic id list, and toId too unless toId is empty. The second pass also accepts an end set
    /// to Any. With no match at all, the first CableDesc is returned.
    /// </summary>
    public static CableDesc ChooseCableDesc(string fromId, string toId)
    {
        foreach (CableDesc desc in s_instance.m_cableDescs)
        {
            if (Cable.genericIds[(int)desc.m_fromId].Contains(fromId))
            {
                if (string.IsNullOrEmpty(toId) || Cable.genericIds[(int)desc.m_toId].Contains(toId))
                {
                    return desc;
                }
            }
        }

        foreach (CableDesc desc in s_instance.m_cableDescs)
        {
            if (desc.m_fromId == Cable.GenericId.Any || Cable.genericIds[(int)desc.m_fromId].Contains(fromId))
            {
                if (desc.m_toId == Cable.GenericId.Any || string.IsNullOrEmpty(toId) || Cable.genericIds[(int)desc.m_toId].Contains(toId))
                {
                    return desc;
                }
            }
        }

        return GetDefault();
    }

    /// <summary>
    /// Returns the first screw set for that PSU size, or null.
    /// </summary>
    public static PSUScrewSet GetScrewSet(PSUSize size)
    {
        foreach (PSUScrewSet set in s_instance.m_PSUScrewSets)
        {
            if (size == set.m_forPSU)
            {
                return set;
            }
        }

        return null;
    }

    public static PSUScrewSet[] GetAllScrewSets()
    {
        return s_instance.m_PSUScrewSets;
    }

    /// <summary>
    /// Requires at least one entry in m_cableDescs.
    /// </summary>
    public static CableDesc GetDefault()
    {
        return s_instance.m_cableDescs[0];
    }

    public static CableDesc[] GetAllCableDescs()
    {
        return s_instance.m_cableDescs;
    }

    /// <summary>
    /// "Any" always passes; otherwise some cable part must have exactly this colour under string
    /// equality.
    /// </summary>
    public static bool IsValidCableColour(string col)
    {
        if (col == "Any")
        {
            return true;
        }
        return GetAllParts().Any(x => x.m_type == PartDesc.Type.CABLE && (x as PartDescCable).m_colour == col);
    }

    /// <summary>
    /// Same rule for cable materials: "Any" passes, otherwise a cable with exactly this material
    /// must exist.
    /// </summary>
    public static bool IsValidCableMaterial(string mat)
    {
        if (mat == "Any")
        {
            return true;
        }
        return GetAllParts().Any(x => x.m_type == PartDesc.Type.CABLE && (x as PartDescCable).m_material == mat);
    }

    public static PowerConnector GetGPURiserConnectorPrefab()
    {
        return s_instance.m_gpuRiserMBConnectorPrefab;
    }
}
