/*
 * Holds the catalogue data for one PC part. It also works out the names, shop placement and
 * searchable properties that the rest of the game reads from it. A table loader calls Create with
 * the part-type text to make the right subclass, then feeds each column through ImportProp, so
 * later columns can overwrite fields set by earlier ones. Several static arrays are indexed by the
 * numeric value of Type and must stay in the same order as that enum. The UI name and the filter
 * list are built on first use and cached on the instance, and subclasses add their own spec pairs
 * by overriding GetShopProps.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using PCBS;
using UnityEngine;

/// <summary>
/// The IFilterPropsOwner interface is served through GetFilterProps, which builds its list once per
/// instance and then returns the same list.
/// </summary>
public class PartDesc : IFilterPropsOwner
{
	/// <summary>
	/// The base class always answers FIXED from GetOrientable; the other options only come from
	/// subclasses that override it.
	/// </summary>
	public enum OrientationOption
	{
		FIXED,
		Z_180,
		Y_180,
		SLOT_SPECIFIC_Z_180,
		SLOT_SPECIFIC_Y_180
	}

	public enum ShopCategory
	{
		Case,
		PSU,
		Cooling,
		Motherboard,
		Misc,
		GPU,
		Storage,
		Memory,
		CPU,
		CaseParts,
		Cables,
		CaseCooling,
		Radiators,
		Reservoir,
		CPUBlock,
		WaterCooledGPU,
		Pipes,
		PipeConnectors,
		Coolant,
		Monitors,
		Keyboards,
		Mice,
		MousePads,
		Headsets,
		Microphones,
		All,
		None
	}

	public enum ShopID
	{
		None,
		PartsShop,
		WaterShop,
		PeripheralShop
	}

	/// <summary>
	/// The values CASE through Microphones (0 to 33) index s_typeNames, s_shopCategory and
	/// s_partConcreteTypes, which each hold 34 entries. COUNT (34) and None (35) fall outside those
	/// arrays, so only GetShopCategory accepts them.
	/// </summary>
	[Serializable]
	public enum Type
	{
		CASE,
		PSU,
		AIR_COOLER,
		MOTHERBOARD,
		LIQUID_COOLER,
		LIGHTING,
		GPU,
		HDD,
		RAM,
		CPU,
		CASE_FAN,
		SSD,
		DVDROM,
		USB_DRIVE,
		TOOL,
		CASE_PART,
		TOOL_UPGRADE,
		PROGRAM,
		CABLE,
		DECORATION,
		M2,
		RADIATOR,
		RESERVOIR,
		CPU_BLOCK,
		WATER_COOLED_GPU,
		PIPES,
		PIPE_CONNECTORS,
		PIPE_COOLANT,
		Monitors,
		Keyboards,
		Mice,
		MousePads,
		Headsets,
		Microphones,
		COUNT,
		None
	}

	public enum Class
	{
		NORMAL,
		GOOD,
		ULTRA,
		TIC,
		DUMMY
	}

	public const string ThermalPaste = "ThermalPaste";

	public const string Vacuum = "Vacuum";

	public const string AutoBuild = "AutoBuild";

	public const string ScrewUpgrade = "ScrewUpgrade";

	public const string InstallSpeedUpgrade = "InstallSpeedUpgrade";

	public const string AutoStandOffs = "AutoStandOffs";

	public const string AutoConnect = "AutoConnect";

	public const string InternalAutoConnect = "InternalAutoConnect";

	public const string QuickCable = "QuickCable";

	public const string DirtyCoolant = "WC_COOLANT_DIRTY";

	public const string Bongle = "BONGLE";

	public const string PCBay = "PCBAY";

	public const string Market = "MARKET";

	public const string DefaultPipeDesc = "WC_PIPE_FLEXIBLE_CLEAR";

	public const string DefaultCoolantDesc = "WC_COOLANT";

	public const string DefaultPipeConnectorDesc = "EKWB_WC_CONNECTOR_1";

	public const string AIOPipeDesc = "AIO_PIPE";

	public const string AIOPipeConnectorDesc = "AIO_CONNECTOR";

	public const string AddPrograms = "ADDPROGRAM";

	public const string GPUTuner = "GPUTUNER";

	public const string PartsShop = "PARTSSHOP";

	public const string WaterShop = "WATERSHOP";

	public const string PeripheralShop = "PERIPHERALSHOP";

	public const string EsportsSponge = "EsportsSponge";

	/// <summary>
	/// Built by initShopIDStrings and indexed by the numeric ShopID value. The static initialiser
	/// can run before the constants because those are compile-time literals.
	/// </summary>
	public static string[] m_shopIDStrings = initShopIDStrings();

	/// <summary>
	/// These are both the text matched when parsing the "Part Type" column and the suffix of the
	/// "PartTypes/" localisation keys. The position of each entry must equal its Type value.
	/// </summary>
	public static string[] s_typeNames = new string[34]
	{
		"Case", "PSU", "Air Cooler", "Motherboard", "Liquid Cooler", "Lighting", "GPU", "HDD", "RAM", "CPU",
		"Case Fan", "SSD", "DVDROM", "USB Drive", "Tool", "Case Part", "Tool Upgrade", "Program", "Cable", "Decoration",
		"M2", "Radiator", "Reservoir", "CPUBlock", "WaterCooledGPU", "Pipes", "PipeConnectors", "Coolant", "Monitor", "Keyboard",
		"Mouse", "Mousepad", "Headset", "Microphone"
	};

	/// <summary>
	/// DECORATION maps to All here, but m_shopCategory never reads that slot for decorations; it
	/// uses the decoration's m_forType instead.
	/// </summary>
	private static ShopCategory[] s_shopCategory = new ShopCategory[34]
	{
		ShopCategory.Case, ShopCategory.PSU, ShopCategory.Cooling, ShopCategory.Motherboard, ShopCategory.Cooling, ShopCategory.Misc, ShopCategory.GPU, ShopCategory.Storage, ShopCategory.Memory, ShopCategory.CPU,
		ShopCategory.CaseCooling, ShopCategory.Storage, ShopCategory.Storage, ShopCategory.Misc, ShopCategory.Misc, ShopCategory.CaseParts, ShopCategory.Misc, ShopCategory.Misc, ShopCategory.Cables, ShopCategory.All,
		ShopCategory.Storage, ShopCategory.Radiators, ShopCategory.Reservoir, ShopCategory.CPUBlock, ShopCategory.WaterCooledGPU, ShopCategory.Pipes, ShopCategory.PipeConnectors, ShopCategory.Coolant, ShopCategory.Monitors, ShopCategory.Keyboards,
		ShopCategory.Mice, ShopCategory.MousePads, ShopCategory.Headsets, ShopCategory.Microphones
	};

	/// <summary>
	/// Create instantiates these through Activator, so each one needs a public parameterless
	/// constructor. LIGHTING, CASE_PART and PIPE_CONNECTORS get the plain base class.
	/// </summary>
	private static System.Type[] s_partConcreteTypes = new System.Type[34]
	{
		typeof(PartDescCase), typeof(PartDescPSU), typeof(PartDescCooler), typeof(PartDescMotherboard), typeof(PartDescCooler), typeof(PartDesc), typeof(PartDescGPU), typeof(PartDescStorage), typeof(PartDescRAM), typeof(PartDescCPU),
		typeof(PartDescCooler), typeof(PartDescStorage), typeof(PartDescStorage), typeof(PartDescTool), typeof(PartDescTool), typeof(PartDesc), typeof(PartDescTool), typeof(PartDescTool), typeof(PartDescCable), typeof(PartDescDecoration),
		typeof(PartDescStorage), typeof(PartDescCooler), typeof(PartDescReservoir), typeof(PartDescCPUBlock), typeof(PartDescGPU), typeof(PartDescPipe), typeof(PartDesc), typeof(PartDescCoolant), typeof(PartDescMonitorPerif), typeof(PartDescKeyboardPerif),
		typeof(PartDescMousePerif), typeof(PartDescMousePadPerif), typeof(PartDescHeadsetPerif), typeof(PartDescMicrophonePerif)
	};

	public static Type[] s_abstractTypes = new Type[5]
	{
		Type.TOOL,
		Type.CASE_PART,
		Type.TOOL_UPGRADE,
		Type.PROGRAM,
		Type.CABLE
	};

	public static Type[] s_waterCoolingTypes = new Type[4]
	{
		Type.CPU_BLOCK,
		Type.RESERVOIR,
		Type.RADIATOR,
		Type.WATER_COOLED_GPU
	};

	public static ShopCategory[] s_abstractCategories = new ShopCategory[6]
	{
		ShopCategory.Misc,
		ShopCategory.Cables,
		ShopCategory.Coolant,
		ShopCategory.CaseParts,
		ShopCategory.Pipes,
		ShopCategory.PipeConnectors
	};

	public static Type[] s_storageTypes = new Type[3]
	{
		Type.HDD,
		Type.SSD,
		Type.M2
	};

	public static Type[] s_peripheralTypes = new Type[5]
	{
		Type.Monitors,
		Type.Keyboards,
		Type.Mice,
		Type.MousePads,
		Type.Headsets
	};

	public Type m_type;

	public string m_id;

	public Class m_class;

	public string m_manufacturer;

	public string m_partName;

	public string m_subPart;

	public bool m_isInAssetBundle;

	private string _assetPath;

	private string m_uiNameCached;

	private static string[] s_classNames = new string[5] { "Normal", "Good", "Ultra", "TIC", "Dummy" };

	public bool m_isPlatformLocked;

	public bool m_isDLCInstalled;

	public bool m_isDLC;

	public string m_DLCPath;

	public string m_DLCAssetName;

	public bool m_isScaleV2;

	public bool m_inShop;

	public bool m_inFreebuildInventory;

	public bool m_inCareerInventory;

	public bool m_useForWCJobs;

	public int m_price;

	public int m_sellPrice;

	public int m_levelUnlock;

	public int m_kudosUnlock;

	public string m_productPage;

	public string m_headline;

	public string m_variantOf;

	public List<PartDesc> m_variants;

	private string _levelUpName;

	public string m_componentLighting;

	private List<string> m_cachedFilterProps;

	/// <summary>
	/// Maps a column header to its case number in ImportProp. It is built on the first call and
	/// then shared by every instance.
	/// </summary>
	private static Dictionary<string, int> bds;

	public string m_SLIModel = string.Empty;
	public bool m_canSell = true;

	public string m_iconPath = string.Empty;

	/// <summary>
	/// Falls back to the generic prefab for the part's type when no "Asset Path" column set a
	/// value, or it was empty.
	/// </summary>
	public string m_assetPath
	{
		get
		{
			if (string.IsNullOrEmpty(_assetPath))
			{
				return PartsDatabase.GetGenericPrefab(m_type);
			}
			return _assetPath;
		}
	}

	/// <summary>
	/// Coolants and pipes use their id under a fixed folder. Every other type swaps the prefab
	/// folder for the icon folder, so "Prefabs/GPU/X" becomes "ComponentIcons/GPU/X".
	/// </summary>
	public string GenerateIconPath()
	{
		if (m_type == Type.PIPE_COOLANT)
		{
			return "ComponentIcons/Coolant/" + m_id;
		}
		if( m_type == Type.PIPES)
		{
			return "ComponentIcons/Pipes/" + m_id;
		}
		return m_assetPath.Replace("Prefabs/", "ComponentIcons/");
	}

	/// <summary>
	/// Picks the root folder from m_isInAssetBundle and adds the png extension to the path from
	/// GenerateIconPath.
	/// </summary>
	public string GenerateIconRawPath()
	{
		string rawPath = string.Empty;
		if (m_isInAssetBundle)
		{
			rawPath = "Assets/ResourcesInAssetBundles/" + GenerateIconPath() + ".png";
		}
		else
		{
			rawPath = "Assets/Resources/" + GenerateIconPath() + ".png";
		}
		return rawPath;
	}

	/// <summary>
	/// Without a "LevelUpName" column this returns the ordinary UI name; with one it localises the
	/// value under the "LevelUpName/" prefix.
	/// </summary>
	public string m_levelUpName
	{
		get
		{
			if (string.IsNullOrEmpty(_levelUpName))
			{
				return m_uiName;
			}
			return ("LevelUpName/" + _levelUpName).Localized();
		}
	}

	/// <summary>
	/// Throws for COUNT or None, because those values are past the end of s_shopCategory. A
	/// DECORATION instance must be a PartDescDecoration for the cast to succeed.
	/// </summary>
	public ShopCategory m_shopCategory
	{
		get
		{
			if (m_type == Type.DECORATION)
			{
				return s_shopCategory[(int)((PartDescDecoration)this).m_forType];
			}
			return s_shopCategory[(int)m_type];
		}
	}

	/// <summary>
	/// The bounds check turns COUNT, None or any value past the end of s_shopCategory into
	/// ShopCategory.None instead of throwing.
	/// </summary>
	public static ShopCategory GetShopCategory(Type type)
	{
		int typeIndex = (int)type;
		ShopCategory category = ShopCategory.None;
		if (typeIndex < s_shopCategory.Length)
		{
			category = s_shopCategory[typeIndex];
		}
		return category;
	}

	public string m_uiTypeName
	{
		get
		{
			return ("PartTypes/" + s_typeNames[(int)m_type]).Localized();
		}
	}

	public string m_uiTypeFunction
	{
		get
		{
			return ("PartTypes/" + s_typeNames[(int)m_type] + " Function").Localized();
		}
	}

	/// <summary>
	/// The name is computed on first read and kept until cleared; here only CreateSubPartDesc
	/// clears it. The checks run in order: sub-part, then the type-specific names, then a
	/// "PartName/" localisation entry. An empty lookup result falls through to manufacturer plus
	/// part name. RAM also gets its size and speed appended, for example maker "X", name "Y" gives
	/// "X Y" followed by the ToGB and ToHZ text.
	/// </summary>
	public string m_uiName
	{
		get
		{
			if (string.IsNullOrEmpty(m_uiNameCached))
			{
				if (m_subPart != null)
				{
					m_uiNameCached = GetSubPartName();
				}
				else if (m_type == Type.PROGRAM)
				{
					m_uiNameCached = ("OSProgramName/" + m_id).Localized();
				}
				else if (m_type == Type.CABLE)
				{
					m_uiNameCached = ((PartDescCable)this).GetUIName();
				}
				else if (m_type == Type.PIPES)
				{
					m_uiNameCached = ((PartDescPipe)this).GetUIName();
				}
				else if (m_type == Type.PIPE_COOLANT)
				{
					m_uiNameCached = ((PartDescCoolant)this).GetUIName();
				}
				else if (!string.IsNullOrEmpty(("PartName/" + m_id).Localized(false)))
				{
					m_uiNameCached = ("PartName/" + m_id).Localized(false);
				}
				else if (m_type != Type.RAM)
				{
					m_uiNameCached = m_manufacturer + " " + m_partName;
				}
				else
				{
					PartDescRAM partDescRAM = (PartDescRAM)this;
					m_uiNameCached = m_manufacturer + " " + m_partName + " " + partDescRAM.m_sizeGb.ToGB() + " " + partDescRAM.m_speedMhz.ToHZ();
				}
			}
			return m_uiNameCached;
		}
	}

	/// <summary>
	/// Needs a prefab from PartsDatabase that carries a ComponentPC. The case-part name is
	/// localised under "CasePartName/".
	/// </summary>
	private string GetSubPartName()
	{
		GameObject prefab = PartsDatabase.GetPrefab(this);
		return ("CasePartName/" + prefab.GetComponent<ComponentPC>().UIName).Localized();
	}

	/// <summary>
	/// ImportProp uses this when reading "Part Type" to set the default of m_canSell to its
	/// inverse.
	/// </summary>
	public bool IsOneTimePurchase()
	{
		Type type = m_type;
		if (type == Type.Monitors || type == Type.Keyboards || type == Type.Mice || type == Type.MousePads || type == Type.Headsets || type == Type.USB_DRIVE || type == Type.TOOL_UPGRADE || type == Type.PROGRAM || type == Type.CABLE || type == Type.PIPES || type == Type.PIPE_CONNECTORS || type == Type.PIPE_COOLANT)
		{
			return true;
		}
		return false;
	}

	public bool IsVisibleInShopBeforeUnlock()
	{
		if (m_type != Type.PROGRAM && m_type != Type.TOOL_UPGRADE)
		{
			return m_type == Type.USB_DRIVE;
		}
		return true;
	}

	public bool ImmediateDelivery()
	{
		switch (m_type)
		{
		default:
			return false;
		case Type.TOOL_UPGRADE:
		case Type.PROGRAM:
		case Type.Monitors:
		case Type.Keyboards:
		case Type.Mice:
		case Type.MousePads:
		case Type.Headsets:
			return true;
		}
	}

	public bool CanBeBroken()
	{
		switch (m_type)
		{
		default:
			return false;
		case Type.PSU:
		case Type.AIR_COOLER:
		case Type.MOTHERBOARD:
		case Type.LIQUID_COOLER:
		case Type.GPU:
		case Type.HDD:
		case Type.RAM:
		case Type.CPU:
		case Type.CASE_FAN:
		case Type.SSD:
		case Type.M2:
		case Type.RADIATOR:
		case Type.RESERVOIR:
		case Type.CPU_BLOCK:
		case Type.WATER_COOLED_GPU:
			return true;
		}
	}

	/// <summary>
	/// True for the cables, pipes, pipe connectors and coolant categories only.
	/// </summary>
	public static bool ReducedHeightInInventory(ShopCategory cat)
	{
		if (cat != ShopCategory.Cables && cat != ShopCategory.Pipes && cat != ShopCategory.PipeConnectors)
		{
			return cat == ShopCategory.Coolant;
		}
		return true;
	}

	/// <summary>
	/// GPU and water-cooled GPU count as the same kind for upgrades; any other type must match
	/// exactly.
	/// </summary>
	public bool MatchForUpgrade(Type rhsType)
	{
		if (m_type == Type.GPU || m_type == Type.WATER_COOLED_GPU)
		{
			if (rhsType != Type.GPU)
			{
				return rhsType == Type.WATER_COOLED_GPU;
			}
			return true;
		}
		return m_type == rhsType;
	}

	/// <summary>
	/// Three pairs are interchangeable: GPU with water-cooled GPU, CPU block with air cooler, and
	/// liquid cooler with radiator. Within each pair either order gives true, so the result is the
	/// same with the arguments swapped.
	/// </summary>
	public static bool MatchForSlot(Type lhsType, Type rhsType)
	{
		if (lhsType == Type.GPU || lhsType == Type.WATER_COOLED_GPU)
		{
			if (rhsType != Type.GPU)
			{
				return rhsType == Type.WATER_COOLED_GPU;
			}
			return true;
		}
		if (lhsType == Type.CPU_BLOCK || lhsType == Type.AIR_COOLER)
		{
			if (rhsType != Type.CPU_BLOCK)
			{
				return rhsType == Type.AIR_COOLER;
			}
			return true;
		}
		if (lhsType == Type.LIQUID_COOLER || lhsType == Type.RADIATOR)
		{
			if (rhsType != Type.LIQUID_COOLER)
			{
				return rhsType == Type.RADIATOR;
			}
			return true;
		}
		return lhsType == rhsType;
	}

	/// <summary>
	/// Any manufacturer other than the three listed names counts as official, including null or
	/// empty.
	/// </summary>
	public bool IsOfficialManufacturer()
	{
		return m_manufacturer != "DFL" && m_manufacturer != "Mortoni" && m_manufacturer != "Shean";
	}

	public string m_uiShopName => m_uiName;

	/// <summary>
	/// Spec props come as label, value pairs, and a list with one entry is returned unchanged.
	/// Otherwise each pair becomes a bullet line, so ["Lighting", "RGB"] gives "• Lighting: RGB"
	/// followed by a newline.
	/// </summary>
	public string m_uiLongSpec
	{
		get
		{
			List<string> specProps = new List<string>();
			GetShopProps(specProps, ShopPropsPurpose.PartSpecs);
			if (specProps.Count == 1)
			{
				return specProps[0];
			}
			string spec = string.Empty;
			for (int i = 0; i < specProps.Count; i += 2)
			{
				spec += "• ";
				spec = spec + specProps[i] + ": " + specProps[i + 1] + "\n";
			}
			return spec;
		}
	}

	/// <summary>
	/// By default the hardware-info list is the same as the shop list for the given purpose.
	/// </summary>
	public virtual void GetHWInfoProps(List<string> props, ShopPropsPurpose purpose)
	{
		GetShopProps(props, purpose);
	}

	/// <summary>
	/// Appends a label, value pair. The lighting pair is added only when "LightingType/" plus
	/// m_componentLighting has a non-empty localisation.
	/// </summary>
	public virtual void GetShopProps(List<string> props, ShopPropsPurpose purpose)
	{
		string lighting = ("LightingType/" + m_componentLighting).Localized(false);
		if (lighting != string.Empty)
		{
			props.Add(ScriptLocalization.ShopProp.Lighting);
			props.Add(lighting);
		}
	}

	/// <summary>
	/// Later changes to price or other fields do not reach the cached list.
	/// </summary>
	public List<string> GetFilterProps()
	{
		if (m_cachedFilterProps == null)
		{
			m_cachedFilterProps = GenerateFilterProps();
		}
		return m_cachedFilterProps;
	}

	/// <summary>
	/// Builds label, value pairs in a fixed order: manufacturer, GPU chipset, colours, style or
	/// pipe type, RAM size, price, then the subclass shop props for filters. The casts depend on
	/// s_partConcreteTypes mapping GPU and WATER_COOLED_GPU to PartDescGPU.
	/// </summary>
	private List<string> GenerateFilterProps()
	{
		List<string> filterProps = new List<string>();
		if (!string.IsNullOrEmpty(m_manufacturer))
		{
			filterProps.Add(ScriptLocalization.ShopProp.Manufacturer);
			filterProps.Add(m_manufacturer);
		}
		if (m_type == Type.GPU || m_type == Type.WATER_COOLED_GPU)
		{
			PartDescGPU partDescGPU = (PartDescGPU)this;
			filterProps.Add(ScriptLocalization.ShopProp.ChipsetBrand);
			filterProps.Add(partDescGPU.m_chipSetBrand);
			filterProps.Add(ScriptLocalization.ShopProp.ChipsetSeries);
			filterProps.Add(partDescGPU.m_chipSetSeries);
		}
		if (m_type == Type.CABLE || m_type == Type.PIPES)
		{
			// Cables read the colour from PartDescCable and pipes from PartDescPipe.
			string colourString = ((m_type != Type.CABLE) ? ((m_type == Type.PIPES) ? ((PartDescPipe)this).m_colour : null) : ((PartDescCable)this).m_colour);
			// A combined colour such as "Red/Black" is split and yields two separate colour pairs,
			// so each colour can be filtered on its own.
			string[] colours = colourString.Split('/');
			foreach (string colour in colours)
			{
				filterProps.Add(ScriptLocalization.Lighting.COLOUR);
				filterProps.Add(("Cables/" + colour).Localized());
			}
		}
		if (m_type == Type.CABLE)
		{
			filterProps.Add(ScriptLocalization.ShopProp.Type);
			filterProps.Add(("Cables/" + ((PartDescCable)this).m_style).Localized());
		}
		else if (m_type == Type.PIPES)
		{
			filterProps.Add(ScriptLocalization.ShopProp.Type);
			filterProps.Add(("Cables/" + ((PartDescPipe)this).m_pipeType.ToString()).Localized());
		}
		if (m_type == Type.RAM)
		{
			PartDescRAM partDescRAM = (PartDescRAM)this;
			filterProps.Add(ScriptLocalization.ShopProp.RAM_Size);
			filterProps.Add(partDescRAM.m_sizeGb.ToGB());
		}
		filterProps.Add(ScriptLocalization.ShopProp.Price);
		filterProps.Add(m_price.ToCash());
		GetShopProps(filterProps, ShopPropsPurpose.Filters);
		return filterProps;
	}

	/// <summary>
	/// Only picks and constructs the subclass from the type text. m_type stays at its default until
	/// ImportProp reads the "Part Type" column.
	/// </summary>
	public static PartDesc Create(string strType, GetString errorStack)
	{
		int enumFromString = HTMLTableReader.GetEnumFromString(errorStack, s_typeNames, strType);
		return (PartDesc)Activator.CreateInstance(s_partConcreteTypes[enumFromString]);
	}

	/// <summary>
	/// A sub-part whose id differs from the computer's case id will not fit. The reason text is
	/// written only when the caller passes a non-null string, so passing null skips the
	/// localisation work.
	/// </summary>
	public virtual Compatibility GetCompatiblity(ComputerSave computer, ref string reason)
	{
		if (m_subPart != null && computer.caseID != null && m_id != computer.caseID.GetPartId())
		{
			if (reason != null)
			{
				reason = string.Format(ScriptLocalization.Inventory.WrongCase, m_uiName, PartsDatabase.GetDesc(m_id).m_uiName);
			}
			return Compatibility.WONT_FIT;
		}
		return Compatibility.COMPATIBLE;
	}

	/// <summary>
	/// With no subclass override, price stands in as the quality score.
	/// </summary>
	public virtual float GetQuality()
	{
		return m_price;
	}

	public virtual OrientationOption GetOrientable()
	{
		return OrientationOption.FIXED;
	}

	/// <summary>
	/// Returns true when the column is handled here and false for a null or unknown header, so the
	/// caller can tell unrecognised columns apart. Several cases read fields set by other columns,
	/// so the order of columns in the table matters.
	/// </summary>
	public virtual bool ImportProp(string name, string value, GetString errorStack)
	{
		if (name != null)
		{
			Dictionary<string, int> dictionary = bds;
			if (dictionary == null)
			{
				Dictionary<string, int> obj = new Dictionary<string, int>(29)
				{
					{ "Part Type", 0 },
					{ "ID", 1 },
					{ "Class", 2 },
					{ "Manufacturer", 3 },
					{ "Variant Of", 4 },
					{ "Part Name", 5 },
					{ "Rigid SLI Bridge Model", 6 },
					{ "Price", 7 },
					{ "SellPrice", 8 },
					{ "Level", 9 },
					{ "Percent Through", 10 },
					{ "Product Page", 11 },
					{ "Is In Asset Bundle", 12 },
					{ "Asset Path", 13 },
					{ "Icon Path", 14 },
					{ "In Shop", 15 },
					{ "Start In Freebuild Inventory", 16 },
					{ "Start In Career Inventory", 17 },
					{ "Can Sell", 18 },
					{ "Headline", 19 },
					{ "LevelUpName", 20 },
					{ "Component Lighting", 21 },
					{ "Use For WC Jobs", 22 },
					{ "Is Scale V2", 23 },
					{ "Platform Lock", 24 },
					{ "Is DLC", 25 },
					{ "DLC Path", 26 },
					{ "DLC Asset Name", 27 },
					{ "DLC GOG Id", 28 }
				};
				dictionary = obj;
				bds = obj;
			}
			if (dictionary.TryGetValue(name, out var value2))
			{
				switch (value2)
				{
				case 0:
					m_type = (Type)HTMLTableReader.GetEnumFromString(errorStack, s_typeNames, value);
					// A "Can Sell" column read later overwrites this default.
					m_canSell = !IsOneTimePurchase();
					return true;
				case 1:
					m_id = value;
					return true;
				case 2:
					m_class = (Class)HTMLTableReader.GetEnumFromString(errorStack, s_classNames, value);
					return true;
				case 3:
					m_manufacturer = value;
					return true;
				case 4:
					m_variantOf = value;
					return true;
				case 5:
					m_partName = value;
					return true;
				case 6:
					m_SLIModel = value;
					return true;
				case 7:
					m_price = HTMLTableReader.GetIntFromString(errorStack, value);
					return true;
				case 8:
					m_sellPrice = HTMLTableReader.GetIntFromString(errorStack, value);
					return true;
				case 9:
					m_levelUnlock = HTMLTableReader.GetIntFromString(errorStack, value);
					return true;
				case 10:
					// Uses m_inShop and m_levelUnlock as they stand when this column is read. If
					// "In Shop" has not been read yet, m_inShop is still false and the result is
					// int.MaxValue.
					m_kudosUnlock = (m_inShop ? LevelProgression.GetPercentThroughLevel(errorStack, m_id, m_levelUnlock, value) : int.MaxValue);
					return true;
				case 11:
					m_productPage = value;
					return true;
				case 12:
					m_isInAssetBundle = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 13:
					// Backslashes are turned into forward slashes so the path works in Resources
					// and asset-bundle lookups; the icon and DLC paths are handled the same way.
					_assetPath = value.Replace("\\", "/");
					return true;
				case 14:
					m_iconPath = value.Replace("\\", "/");
					return true;
				case 15:
					// "In Shop" also sets the freebuild inventory flag; a later "Start In
					// Freebuild Inventory" column can overwrite that.
					m_inFreebuildInventory = (m_inShop = HTMLTableReader.GetBoolFromString(errorStack, value));
					return true;
				case 16:
					m_inFreebuildInventory = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 17:
					m_inCareerInventory = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 18:
					m_canSell = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 19:
					m_headline = value;
					return true;
				case 20:
					_levelUpName = value;
					return true;
				case 21:
					m_componentLighting = value;
					return true;
				case 22:
					m_useForWCJobs = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 23:
					m_isScaleV2 = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 24:
					if (value != null)
					{
						// A value not in this list leaves m_isPlatformLocked unchanged.
						switch (value)
						{
						case "PC":
							m_isPlatformLocked = false;
							break;
						case "PC_STEAM":
							m_isPlatformLocked = true;
							break;
						case "PC_WEGAME":
							m_isPlatformLocked = true;
							break;
						case "PC_GOG":
							m_isPlatformLocked = false;
							break;
						case "CONSOLE":
							m_isPlatformLocked = true;
							break;
						}
					}
					return true;
				case 25:
					m_isDLC = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 26:
					m_DLCPath = value.Replace("\\", "/");
					// Only reports an error when "Is DLC" was read earlier and was true.
					if (m_isDLC && string.IsNullOrEmpty(m_DLCPath))
					{
						Debug.LogError("Null DLC Path: " + m_partName);
					}
					return true;
				case 27:
					m_DLCAssetName = value;
					return true;
				case 28:
					// Parts not marked as DLC ignore this column. A DLC part counts as installed
					// only when both the GOG check and the asset-bundle check for m_DLCPath pass,
					// so "DLC Path" must come before this column. The column is rejected with
					// false while the GOG manager is not initialised.
					if (m_isDLC)
					{
						if (!string.IsNullOrEmpty(value))
						{
							if (!GogGalaxyManager.Initialized)
							{
								Debug.LogError("GOG Manager not initialized");
								return false;
							}
							m_isDLCInstalled = GogGalaxyManager.Instance.IsDlcInstalled((ulong)HTMLTableReader.GetIntFromString(errorStack, value)) && AssetBundleManager.Instance.IsDLCInstalled(m_DLCPath);
						}
						else
						{
							m_isDLCInstalled = false;
							Debug.LogError("Null DLC GOG Id: " + m_partName);
						}
					}
					return true;
				}
			}
		}
		return false;
	}
    /// <summary>
    /// MemberwiseClone makes a shallow copy, so the clone keeps the same m_variants list and any
    /// cached filter list as the source. The id stays the case's id, which GetCompatiblity compares
    /// with the computer's case. Clearing the cached name makes m_uiName rebuild it through
    /// GetSubPartName.
    /// </summary>
    public PartDesc CreateSubPartDesc( string subPart )
	{
		PartDesc partDesc = (PartDesc)MemberwiseClone();
		partDesc.m_subPart = subPart;
		partDesc.m_canSell = false;
		partDesc.m_sellPrice = 0;
		partDesc.m_uiNameCached = null;
		partDesc.m_type = Type.CASE_PART;
		return partDesc;
	}

    /// <summary>
    /// Splits the search on spaces, and every term must appear either in the UI name or within one
    /// single spec value; the odd indices hold those values. Repeated spaces produce empty terms,
    /// and IndexOf finds an empty string at 0, so empty terms always match.
    /// </summary>
    public bool MatchSearch( string search )
	{
		if( search == string.Empty ) return true;
		string[] terms = search.Split( ' ' );
		if( MatchSearchTerms( m_uiName, terms ) ) return true;
		List<string> specProps = new List<string>();
		GetShopProps( specProps, ShopPropsPurpose.PartSpecs );
		for( int i = 1; i < specProps.Count; i += 2 )
		{
			if( MatchSearchTerms( specProps[i], terms ) )
			{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Returns false at the first term not found, comparing case-insensitively in the current
    /// culture. An empty term list returns true.
    /// </summary>
    private bool MatchSearchTerms( string search, string[] terms )
	{
		foreach( string term in terms )
		{
			if(search.IndexOf( term, 0, StringComparison.CurrentCultureIgnoreCase ) == -1 )
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The array is sized from the ShopID enum and each slot is filled by its enum value, so None
	/// maps to an empty string.
	/// </summary>
	private static string[] initShopIDStrings()
	{
		int bucketCount = Enum.GetValues( typeof( ShopID ) ).Length;
		string[] ids = new string[bucketCount];
		ids[(int)ShopID.None] = string.Empty;
		ids[(int)ShopID.PartsShop] = PartsShop;
		ids[(int)ShopID.WaterShop] = WaterShop;
		ids[(int)ShopID.PeripheralShop] = PeripheralShop;
		return ids;
	}
}
