/*
 * Exposes fixed text lookups as static string properties, grouped into nested static classes
 * inside the partial ScriptLocalization class, with one nested class per key category. Every
 * getter passes a literal key of the form Category/Term to ScriptLocalization.Get and returns that
 * call's result unchanged, with no formatting, fallback or argument of its own. Nothing is cached
 * and no field is kept, so each property read makes a separate call to Get, and reads may happen
 * in any order. The nested classes share no state; their only common link is the Get method of the
 * enclosing class.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class PartName
		{
			/// <summary>
			/// Each PartName property reads a key under the PartName/ category, and here the text
			/// after the slash matches the property name character for character. The property name
			/// and the key are tied only by hand: renaming the property keeps the old key unless
			/// the literal is edited too, and editing the literal changes which term is read.
			/// PartName is declared partial, so other PartName members can live in another
			/// declaration of the same class, and a member name repeated there would stop
			/// compilation.
			/// </summary>
			public static string Ribbon_Plastic_Purple
			{
				// The key is a plain string literal, so the compiler cannot tell whether the term
				// exists in the localization data. A mistyped or removed term still compiles, and
				// what comes back then depends only on how Get treats a key it does not know.
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Purple"); }
			}
			public static string Ribbon_Plastic_Rainbow
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Rainbow"); }
			}
			public static string Ribbon_Plastic_Red
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Red"); }
			}
			/// <summary>
			/// Striped entries name two colours in both the property and the key, for example
			/// Black_Blue. The order of the two colours is part of the literal, so a Blue_Black key
			/// would be a different term. Such a term would need its own property; it is not found
			/// by swapping the colours.
			/// </summary>
			public static string Ribbon_Plastic_Striped_Black_Blue
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_Black_Blue"); }
			}
			public static string Ribbon_Plastic_Striped_Black_Green
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_Black_Green"); }
			}
			public static string Ribbon_Plastic_Striped_Black_Lime
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_Black_Lime"); }
			}
			public static string Ribbon_Plastic_Striped_Black_Orange
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_Black_Orange"); }
			}
			public static string Ribbon_Plastic_Striped_Black_Pink
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_Black_Pink"); }
			}
			public static string Ribbon_Plastic_Striped_Black_Purple
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_Black_Purple"); }
			}
			public static string Ribbon_Plastic_Striped_Black_Red
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_Black_Red"); }
			}
			public static string Ribbon_Plastic_Striped_Black_White
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_Black_White"); }
			}
			public static string Ribbon_Plastic_Striped_Black_Yellow
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_Black_Yellow"); }
			}
			/// <summary>
			/// The White striped series uses the same colour suffixes as the Black series, except
			/// that White is swapped for Black as the other colour. The two series are independent
			/// lists of properties, so adding a colour to one series does not add it to the other;
			/// each new key needs its own getter.
			/// </summary>
			public static string Ribbon_Plastic_Striped_White_Blue
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_White_Blue"); }
			}
			public static string Ribbon_Plastic_Striped_White_Green
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_White_Green"); }
			}
			public static string Ribbon_Plastic_Striped_White_Lime
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_White_Lime"); }
			}
			public static string Ribbon_Plastic_Striped_White_Orange
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_White_Orange"); }
			}
			public static string Ribbon_Plastic_Striped_White_Pink
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_White_Pink"); }
			}
			public static string Ribbon_Plastic_Striped_White_Purple
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_White_Purple"); }
			}
			public static string Ribbon_Plastic_Striped_White_Red
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_White_Red"); }
			}
			public static string Ribbon_Plastic_Striped_White_Yellow
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Striped_White_Yellow"); }
			}
			/// <summary>
			/// Plain Ribbon_Plastic colours carry a single colour word with no Striped part, so
			/// Ribbon_Plastic_White reads PartName/Ribbon_Plastic_White and is a separate term from
			/// every Striped_White key above it.
			/// </summary>
			public static string Ribbon_Plastic_White
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_White"); }
			}
			public static string Ribbon_Plastic_Yellow
			{
				get { return ScriptLocalization.Get("PartName/Ribbon_Plastic_Yellow"); }
			}
			/// <summary>
			/// ScrewUpgrade sits among the colour-suffixed entries only because the members are
			/// listed in string sort order. The order has no effect on behaviour, because every
			/// getter stands alone and calls Get with its own key.
			/// </summary>
			public static string ScrewUpgrade
			{
				get { return ScriptLocalization.Get("PartName/ScrewUpgrade"); }
			}
			/// <summary>
			/// Sleeved_Braided and Sleeved_Plastic each use the same eight colour suffixes, Black,
			/// Blue, Green, Orange, Pink, Purple, Red and White. The material word sits between the
			/// prefix and the colour in both the property name and the key, so Sleeved_Braided_Red
			/// and Sleeved_Plastic_Red are two distinct terms.
			/// </summary>
			public static string Sleeved_Braided_Black
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Braided_Black"); }
			}
			public static string Sleeved_Braided_Blue
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Braided_Blue"); }
			}
			public static string Sleeved_Braided_Green
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Braided_Green"); }
			}
			public static string Sleeved_Braided_Orange
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Braided_Orange"); }
			}
			public static string Sleeved_Braided_Pink
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Braided_Pink"); }
			}
			public static string Sleeved_Braided_Purple
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Braided_Purple"); }
			}
			public static string Sleeved_Braided_Red
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Braided_Red"); }
			}
			public static string Sleeved_Braided_White
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Braided_White"); }
			}
			public static string Sleeved_Plastic_Black
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Plastic_Black"); }
			}
			public static string Sleeved_Plastic_Blue
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Plastic_Blue"); }
			}
			public static string Sleeved_Plastic_Green
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Plastic_Green"); }
			}
			public static string Sleeved_Plastic_Orange
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Plastic_Orange"); }
			}
			public static string Sleeved_Plastic_Pink
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Plastic_Pink"); }
			}
			public static string Sleeved_Plastic_Purple
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Plastic_Purple"); }
			}
			public static string Sleeved_Plastic_Red
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Plastic_Red"); }
			}
			public static string Sleeved_Plastic_White
			{
				get { return ScriptLocalization.Get("PartName/Sleeved_Plastic_White"); }
			}
			/// <summary>
			/// ThermalPaste here is written as one word, so this key is PartName/ThermalPaste. The
			/// PartTypes class below uses a spaced form, Thermal Paste Function, so text supplied
			/// under one key is not found under the other.
			/// </summary>
			public static string ThermalPaste
			{
				get { return ScriptLocalization.Get("PartName/ThermalPaste"); }
			}
			/// <summary>
			/// Tight_Plastic uses the same eight colour suffixes as the Sleeved series. It has no
			/// Braided variant in this class, so a Tight_Braided key would need a new property
			/// written by hand.
			/// </summary>
			public static string Tight_Plastic_Black
			{
				get { return ScriptLocalization.Get("PartName/Tight_Plastic_Black"); }
			}
			public static string Tight_Plastic_Blue
			{
				get { return ScriptLocalization.Get("PartName/Tight_Plastic_Blue"); }
			}
			public static string Tight_Plastic_Green
			{
				get { return ScriptLocalization.Get("PartName/Tight_Plastic_Green"); }
			}
			public static string Tight_Plastic_Orange
			{
				get { return ScriptLocalization.Get("PartName/Tight_Plastic_Orange"); }
			}
			public static string Tight_Plastic_Pink
			{
				get { return ScriptLocalization.Get("PartName/Tight_Plastic_Pink"); }
			}
			public static string Tight_Plastic_Purple
			{
				get { return ScriptLocalization.Get("PartName/Tight_Plastic_Purple"); }
			}
			public static string Tight_Plastic_Red
			{
				get { return ScriptLocalization.Get("PartName/Tight_Plastic_Red"); }
			}
			public static string Tight_Plastic_White
			{
				get { return ScriptLocalization.Get("PartName/Tight_Plastic_White"); }
			}
			public static string USBDrive
			{
				get { return ScriptLocalization.Get("PartName/USBDrive"); }
			}
			/// <summary>
			/// USBDrive, USBDrive2 and USBDrive3 are three separate terms. The digit is part of the
			/// literal key and not an index, so none of them can be reached by building a key from
			/// a number through this class; a caller has to choose the property.
			/// </summary>
			public static string USBDrive2
			{
				get { return ScriptLocalization.Get("PartName/USBDrive2"); }
			}
			public static string USBDrive3
			{
				get { return ScriptLocalization.Get("PartName/USBDrive3"); }
			}
			public static string Vacuum
			{
				get { return ScriptLocalization.Get("PartName/Vacuum"); }
			}
		}

		/// <summary>
		/// PartTypes is not declared partial, so every member it has must be declared here. Unlike
		/// PartName, its keys often differ from the property names: each underscore in a property
		/// name stands for a space in the key, so Air_Cooler reads PartTypes/Air Cooler, because a
		/// C# identifier cannot contain a space.
		/// </summary>
		public static class PartTypes
		{
			public static string Air_Cooler
			{
				get { return ScriptLocalization.Get("PartTypes/Air Cooler"); }
			}
			/// <summary>
			/// Most part types come in pairs: a name key, and the same key with a space and the
			/// word Function after it. The two are separate terms, so supplying text for Air Cooler
			/// supplies nothing for Air Cooler Function.
			/// </summary>
			public static string Air_Cooler_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Air Cooler Function"); }
			}
			public static string Cable
			{
				get { return ScriptLocalization.Get("PartTypes/Cable"); }
			}
			/// <summary>
			/// The key PartTypes/Case needs no escaping, because only the lower-case case is a C#
			/// keyword. The property can therefore keep the key's spelling.
			/// </summary>
			public static string Case
			{
				get { return ScriptLocalization.Get("PartTypes/Case"); }
			}
			public static string Case_Fan
			{
				get { return ScriptLocalization.Get("PartTypes/Case Fan"); }
			}
			public static string Case_Fan_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Case Fan Function"); }
			}
			public static string Case_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Case Function"); }
			}
			public static string Case_Part
			{
				get { return ScriptLocalization.Get("PartTypes/Case Part"); }
			}
			public static string Case_Part_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Case Part Function"); }
			}
			public static string Coolant
			{
				get { return ScriptLocalization.Get("PartTypes/Coolant"); }
			}
			public static string Coolant_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Coolant Function"); }
			}
			public static string CPU
			{
				get { return ScriptLocalization.Get("PartTypes/CPU"); }
			}
			public static string CPU_Function
			{
				get { return ScriptLocalization.Get("PartTypes/CPU Function"); }
			}
			/// <summary>
			/// Where the part name itself has no space, only the suffix gets one. CPUBlock_Function
			/// reads PartTypes/CPUBlock Function, so the underscore-to-space rule applies to each
			/// underscore in the property name and not to the name as a whole.
			/// </summary>
			public static string CPUBlock
			{
				get { return ScriptLocalization.Get("PartTypes/CPUBlock"); }
			}
			public static string CPUBlock_Function
			{
				get { return ScriptLocalization.Get("PartTypes/CPUBlock Function"); }
			}
			public static string DVDROM
			{
				get { return ScriptLocalization.Get("PartTypes/DVDROM"); }
			}
			public static string DVDROM_Function
			{
				get { return ScriptLocalization.Get("PartTypes/DVDROM Function"); }
			}
			public static string GPU
			{
				get { return ScriptLocalization.Get("PartTypes/GPU"); }
			}
			public static string GPU_Function
			{
				get { return ScriptLocalization.Get("PartTypes/GPU Function"); }
			}
			public static string HDD
			{
				get { return ScriptLocalization.Get("PartTypes/HDD"); }
			}
			public static string HDD_Function
			{
				get { return ScriptLocalization.Get("PartTypes/HDD Function"); }
			}
			public static string Lighting
			{
				get { return ScriptLocalization.Get("PartTypes/Lighting"); }
			}
			public static string Lighting_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Lighting Function"); }
			}
			public static string Liquid_Cooler
			{
				get { return ScriptLocalization.Get("PartTypes/Liquid Cooler"); }
			}
			public static string Liquid_Cooler_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Liquid Cooler Function"); }
			}
			public static string M2
			{
				get { return ScriptLocalization.Get("PartTypes/M2"); }
			}
			public static string M2_Function
			{
				get { return ScriptLocalization.Get("PartTypes/M2 Function"); }
			}
			public static string Motherboard
			{
				get { return ScriptLocalization.Get("PartTypes/Motherboard"); }
			}
			public static string Motherboard_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Motherboard Function"); }
			}
			public static string PipeConnectors
			{
				get { return ScriptLocalization.Get("PartTypes/PipeConnectors"); }
			}
			public static string PipeConnectors_Function
			{
				get { return ScriptLocalization.Get("PartTypes/PipeConnectors Function"); }
			}
			public static string Pipes
			{
				get { return ScriptLocalization.Get("PartTypes/Pipes"); }
			}
			public static string Pipes_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Pipes Function"); }
			}
			/// <summary>
			/// Program has no Function partner in this class. Its getter reads PartTypes/Program on
			/// its own, and adding a Program_Function property would need its key written out to
			/// match the data.
			/// </summary>
			public static string Program
			{
				get { return ScriptLocalization.Get("PartTypes/Program"); }
			}
			public static string PSU
			{
				get { return ScriptLocalization.Get("PartTypes/PSU"); }
			}
			public static string PSU_Function
			{
				get { return ScriptLocalization.Get("PartTypes/PSU Function"); }
			}
			public static string Radiator
			{
				get { return ScriptLocalization.Get("PartTypes/Radiator"); }
			}
			public static string Radiator_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Radiator Function"); }
			}
			public static string RAM
			{
				get { return ScriptLocalization.Get("PartTypes/RAM"); }
			}
			public static string RAM_Function
			{
				get { return ScriptLocalization.Get("PartTypes/RAM Function"); }
			}
			public static string Reservoir
			{
				get { return ScriptLocalization.Get("PartTypes/Reservoir"); }
			}
			public static string Reservoir_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Reservoir Function"); }
			}
			public static string SSD
			{
				get { return ScriptLocalization.Get("PartTypes/SSD"); }
			}
			public static string SSD_Function
			{
				get { return ScriptLocalization.Get("PartTypes/SSD Function"); }
			}
			/// <summary>
			/// With two underscores the rule gives two spaces: Thermal_Paste_Function reads
			/// PartTypes/Thermal Paste Function. No plain Thermal_Paste property is declared beside
			/// it, so this key is the only PartTypes term for that part.
			/// </summary>
			public static string Thermal_Paste_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Thermal Paste Function"); }
			}
			public static string Tool
			{
				get { return ScriptLocalization.Get("PartTypes/Tool"); }
			}
			/// <summary>
			/// Tool_Upgrade reads PartTypes/Tool Upgrade. The space comes from the underscore, and
			/// the word after it is Upgrade rather than Function, so this key is not the Function
			/// pair of Tool.
			/// </summary>
			public static string Tool_Upgrade
			{
				get { return ScriptLocalization.Get("PartTypes/Tool Upgrade"); }
			}
			public static string USB_Drive
			{
				get { return ScriptLocalization.Get("PartTypes/USB Drive"); }
			}
			public static string USB_Drive_Function
			{
				get { return ScriptLocalization.Get("PartTypes/USB Drive Function"); }
			}
			public static string Vacuum_Function
			{
				get { return ScriptLocalization.Get("PartTypes/Vacuum Function"); }
			}
			public static string WaterCooledGPU
			{
				get { return ScriptLocalization.Get("PartTypes/WaterCooledGPU"); }
			}
			public static string WaterCooledGPU_Function
			{
				get { return ScriptLocalization.Get("PartTypes/WaterCooledGPU Function"); }
			}
		}

		/// <summary>
		/// PCBayApp keys copy the property name exactly, upper-case names such as BUY, SELL and
		/// ITEM_DELIVERY included. Underscores stay underscores in these keys, so the space rule of
		/// PartTypes must not be carried over when adding members here.
		/// </summary>
		public static class PCBayApp
		{
			public static string AuctionFinished
			{
				get { return ScriptLocalization.Get("PCBayApp/AuctionFinished"); }
			}
			public static string BUY
			{
				get { return ScriptLocalization.Get("PCBayApp/BUY"); }
			}
			public static string Collect
			{
				get { return ScriptLocalization.Get("PCBayApp/Collect"); }
			}
			public static string CurrentBid
			{
				get { return ScriptLocalization.Get("PCBayApp/CurrentBid"); }
			}
			/// <summary>
			/// The current and final bid counts are separate terms. Which one is shown is decided
			/// by the caller; the getter only returns the text that Get gives for its key.
			/// </summary>
			public static string CurrentNumberBids
			{
				get { return ScriptLocalization.Get("PCBayApp/CurrentNumberBids"); }
			}
			public static string FinalBid
			{
				get { return ScriptLocalization.Get("PCBayApp/FinalBid"); }
			}
			public static string FinalNumberBids
			{
				get { return ScriptLocalization.Get("PCBayApp/FinalNumberBids"); }
			}
			public static string ITEM_DELIVERY
			{
				get { return ScriptLocalization.Get("PCBayApp/ITEM_DELIVERY"); }
			}
			public static string NothingForSale
			{
				get { return ScriptLocalization.Get("PCBayApp/NothingForSale"); }
			}
			public static string Offer
			{
				get { return ScriptLocalization.Get("PCBayApp/Offer"); }
			}
			public static string OnPCBay
			{
				get { return ScriptLocalization.Get("PCBayApp/OnPCBay"); }
			}
			public static string PC
			{
				get { return ScriptLocalization.Get("PCBayApp/PC"); }
			}
			public static string PC_BAY_TAG
			{
				get { return ScriptLocalization.Get("PCBayApp/PC_BAY_TAG"); }
			}
			/// <summary>
			/// The getter takes no arguments, so any number of days shown with this text is put in
			/// by the caller after the lookup. Nothing here fills in or checks a value.
			/// </summary>
			public static string RemainingDays
			{
				get { return ScriptLocalization.Get("PCBayApp/RemainingDays"); }
			}
			public static string Remove
			{
				get { return ScriptLocalization.Get("PCBayApp/Remove"); }
			}
			public static string SELL
			{
				get { return ScriptLocalization.Get("PCBayApp/SELL"); }
			}
		}

		/// <summary>
		/// PCBayEmail holds numbered variants under each prefix. Falling, HighMarket, LowMarket,
		/// Mixed, Recovering, Rising and Stable each run from 1 to 5, Subject runs from 1 to 11,
		/// and Body and From have only 1. The number is part of each literal key, so nothing here
		/// maps an integer to a variant; a caller that picks one by number must choose among the
		/// properties itself.
		/// </summary>
		public static class PCBayEmail
		{
			public static string Body_1
			{
				get { return ScriptLocalization.Get("PCBayEmail/Body_1"); }
			}
			public static string Falling_1
			{
				get { return ScriptLocalization.Get("PCBayEmail/Falling_1"); }
			}
			public static string Falling_2
			{
				get { return ScriptLocalization.Get("PCBayEmail/Falling_2"); }
			}
			public static string Falling_3
			{
				get { return ScriptLocalization.Get("PCBayEmail/Falling_3"); }
			}
			public static string Falling_4
			{
				get { return ScriptLocalization.Get("PCBayEmail/Falling_4"); }
			}
			public static string Falling_5
			{
				get { return ScriptLocalization.Get("PCBayEmail/Falling_5"); }
			}
			public static string From_1
			{
				get { return ScriptLocalization.Get("PCBayEmail/From_1"); }
			}
			public static string HighMarket_1
			{
				get { return ScriptLocalization.Get("PCBayEmail/HighMarket_1"); }
			}
			public static string HighMarket_2
			{
				get { return ScriptLocalization.Get("PCBayEmail/HighMarket_2"); }
			}
			public static string HighMarket_3
			{
				get { return ScriptLocalization.Get("PCBayEmail/HighMarket_3"); }
			}
			public static string HighMarket_4
			{
				get { return ScriptLocalization.Get("PCBayEmail/HighMarket_4"); }
			}
			public static string HighMarket_5
			{
				get { return ScriptLocalization.Get("PCBayEmail/HighMarket_5"); }
			}
			public static string LowMarket_1
			{
				get { return ScriptLocalization.Get("PCBayEmail/LowMarket_1"); }
			}
			public static string LowMarket_2
			{
				get { return ScriptLocalization.Get("PCBayEmail/LowMarket_2"); }
			}
			public static string LowMarket_3
			{
				get { return ScriptLocalization.Get("PCBayEmail/LowMarket_3"); }
			}
			public static string LowMarket_4
			{
				get { return ScriptLocalization.Get("PCBayEmail/LowMarket_4"); }
			}
			public static string LowMarket_5
			{
				get { return ScriptLocalization.Get("PCBayEmail/LowMarket_5"); }
			}
			public static string Mixed_1
			{
				get { return ScriptLocalization.Get("PCBayEmail/Mixed_1"); }
			}
			public static string Mixed_2
			{
				get { return ScriptLocalization.Get("PCBayEmail/Mixed_2"); }
			}
			public static string Mixed_3
			{
				get { return ScriptLocalization.Get("PCBayEmail/Mixed_3"); }
			}
			public static string Mixed_4
			{
				get { return ScriptLocalization.Get("PCBayEmail/Mixed_4"); }
			}
			public static string Mixed_5
			{
				get { return ScriptLocalization.Get("PCBayEmail/Mixed_5"); }
			}
			public static string Recovering_1
			{
				get { return ScriptLocalization.Get("PCBayEmail/Recovering_1"); }
			}
			public static string Recovering_2
			{
				get { return ScriptLocalization.Get("PCBayEmail/Recovering_2"); }
			}
			public static string Recovering_3
			{
				get { return ScriptLocalization.Get("PCBayEmail/Recovering_3"); }
			}
			public static string Recovering_4
			{
				get { return ScriptLocalization.Get("PCBayEmail/Recovering_4"); }
			}
			public static string Recovering_5
			{
				get { return ScriptLocalization.Get("PCBayEmail/Recovering_5"); }
			}
			public static string Rising_1
			{
				get { return ScriptLocalization.Get("PCBayEmail/Rising_1"); }
			}
			public static string Rising_2
			{
				get { return ScriptLocalization.Get("PCBayEmail/Rising_2"); }
			}
			public static string Rising_3
			{
				get { return ScriptLocalization.Get("PCBayEmail/Rising_3"); }
			}
			public static string Rising_4
			{
				get { return ScriptLocalization.Get("PCBayEmail/Rising_4"); }
			}
			public static string Rising_5
			{
				get { return ScriptLocalization.Get("PCBayEmail/Rising_5"); }
			}
			public static string Stable_1
			{
				get { return ScriptLocalization.Get("PCBayEmail/Stable_1"); }
			}
			public static string Stable_2
			{
				get { return ScriptLocalization.Get("PCBayEmail/Stable_2"); }
			}
			public static string Stable_3
			{
				get { return ScriptLocalization.Get("PCBayEmail/Stable_3"); }
			}
			public static string Stable_4
			{
				get { return ScriptLocalization.Get("PCBayEmail/Stable_4"); }
			}
			public static string Stable_5
			{
				get { return ScriptLocalization.Get("PCBayEmail/Stable_5"); }
			}
			public static string Subject_1
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_1"); }
			}
			/// <summary>
			/// Subject_10 and Subject_11 come before Subject_2 because the members follow string
			/// order, in which 10 sorts ahead of 2. The order is only cosmetic: each getter reads
			/// its own key, so Subject_10 still reads PCBayEmail/Subject_10.
			/// </summary>
			public static string Subject_10
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_10"); }
			}
			public static string Subject_11
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_11"); }
			}
			public static string Subject_2
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_2"); }
			}
			public static string Subject_3
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_3"); }
			}
			public static string Subject_4
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_4"); }
			}
			public static string Subject_5
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_5"); }
			}
			public static string Subject_6
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_6"); }
			}
			public static string Subject_7
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_7"); }
			}
			public static string Subject_8
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_8"); }
			}
			public static string Subject_9
			{
				get { return ScriptLocalization.Get("PCBayEmail/Subject_9"); }
			}
		}

		/// <summary>
		/// PCStats keys match the property names exactly, for example NOT_BENCHMARKED reads
		/// PCStats/NOT_BENCHMARKED. The class has no other members, so each read is one call to
		/// Get.
		/// </summary>
		public static class PCStats
		{
			public static string BENCHMARK
			{
				get { return ScriptLocalization.Get("PCStats/BENCHMARK"); }
			}
			public static string COMPONENTS
			{
				get { return ScriptLocalization.Get("PCStats/COMPONENTS"); }
			}
			public static string INVOICE
			{
				get { return ScriptLocalization.Get("PCStats/INVOICE"); }
			}
			public static string JOB_BUILD
			{
				get { return ScriptLocalization.Get("PCStats/JOB_BUILD"); }
			}
			public static string NEW_BUILD
			{
				get { return ScriptLocalization.Get("PCStats/NEW_BUILD"); }
			}
			public static string NOT_BENCHMARKED
			{
				get { return ScriptLocalization.Get("PCStats/NOT_BENCHMARKED"); }
			}
			public static string RESALE
			{
				get { return ScriptLocalization.Get("PCStats/RESALE"); }
			}
			public static string STATUS
			{
				get { return ScriptLocalization.Get("PCStats/STATUS"); }
			}
		}

		/// <summary>
		/// PCStatus keys also copy the property names verbatim, underscores included. For example,
		/// NOT_PLUGGED_IN reads PCStatus/NOT_PLUGGED_IN and is not turned into a spaced key.
		/// </summary>
		public static class PCStatus
		{
			public static string ADD_CASE
			{
				get { return ScriptLocalization.Get("PCStatus/ADD_CASE"); }
			}
			public static string BROKEN_PART
			{
				get { return ScriptLocalization.Get("PCStatus/BROKEN_PART"); }
			}
			public static string COLLECT_FROM_EMAIL
			{
				get { return ScriptLocalization.Get("PCStatus/COLLECT_FROM_EMAIL"); }
			}
			public static string DIAGNOSE
			{
				get { return ScriptLocalization.Get("PCStatus/DIAGNOSE"); }
			}
			public static string EMPTY_LOOP
			{
				get { return ScriptLocalization.Get("PCStatus/EMPTY_LOOP"); }
			}
			public static string INCOMPLETE_CASE
			{
				get { return ScriptLocalization.Get("PCStatus/INCOMPLETE_CASE"); }
			}
			public static string INCOMPLETE_LOOP
			{
				get { return ScriptLocalization.Get("PCStatus/INCOMPLETE_LOOP"); }
			}
			public static string INFERIOR_PART
			{
				get { return ScriptLocalization.Get("PCStatus/INFERIOR_PART"); }
			}
			/// <summary>
			/// INFERIOR_PART_2 is its own term, not a second argument to INFERIOR_PART. Here the
			/// trailing _2 stays in the key as PCStatus/INFERIOR_PART_2, so the two can hold
			/// entirely different text.
			/// </summary>
			public static string INFERIOR_PART_2
			{
				get { return ScriptLocalization.Get("PCStatus/INFERIOR_PART_2"); }
			}
			public static string INSTALL_OS
			{
				get { return ScriptLocalization.Get("PCStatus/INSTALL_OS"); }
			}
			public static string LOADING
			{
				get { return ScriptLocalization.Get("PCStatus/LOADING"); }
			}
			public static string MISSING_CABLE
			{
				get { return ScriptLocalization.Get("PCStatus/MISSING_CABLE"); }
			}
			public static string MISSING_PART
			{
				get { return ScriptLocalization.Get("PCStatus/MISSING_PART"); }
			}
			public static string MISSING_PIPE
			{
				get { return ScriptLocalization.Get("PCStatus/MISSING_PIPE"); }
			}
			public static string NOT_PLUGGED_IN
			{
				get { return ScriptLocalization.Get("PCStatus/NOT_PLUGGED_IN"); }
			}
			public static string OBJECTIVES
			{
				get { return ScriptLocalization.Get("PCStatus/OBJECTIVES"); }
			}
			public static string PC_STATUS
			{
				get { return ScriptLocalization.Get("PCStatus/PC_STATUS"); }
			}
			public static string READY
			{
				get { return ScriptLocalization.Get("PCStatus/READY"); }
			}
			public static string REPLACE_CUSTOMER
			{
				get { return ScriptLocalization.Get("PCStatus/REPLACE_CUSTOMER"); }
			}
			public static string REWARDS
			{
				get { return ScriptLocalization.Get("PCStatus/REWARDS"); }
			}
			public static string SELECT_CASE
			{
				get { return ScriptLocalization.Get("PCStatus/SELECT_CASE"); }
			}
			public static string THERMAL_PASTE
			{
				get { return ScriptLocalization.Get("PCStatus/THERMAL_PASTE"); }
			}
		}

		/// <summary>
		/// PinName keys use the same single-word form as the property names, for example
		/// PinName/DriveBayLock. That key is a separate term from PinName/DriveBay, even though one
		/// name starts with the other.
		/// </summary>
		public static class PinName
		{
			public static string AirFlow
			{
				get { return ScriptLocalization.Get("PinName/AirFlow"); }
			}
			public static string CableCover
			{
				get { return ScriptLocalization.Get("PinName/CableCover"); }
			}
			public static string CPUHandle
			{
				get { return ScriptLocalization.Get("PinName/CPUHandle"); }
			}
			public static string CPUShield
			{
				get { return ScriptLocalization.Get("PinName/CPUShield"); }
			}
			public static string DriveBay
			{
				get { return ScriptLocalization.Get("PinName/DriveBay"); }
			}
			public static string DriveBayLock
			{
				get { return ScriptLocalization.Get("PinName/DriveBayLock"); }
			}
			public static string MemoryClip
			{
				get { return ScriptLocalization.Get("PinName/MemoryClip"); }
			}
			public static string Panel
			{
				get { return ScriptLocalization.Get("PinName/Panel"); }
			}
		}

		/// <summary>
		/// PipeRouting holds only two terms, Accept and Undo. Each is read under its own category,
		/// so they do not share text with same-named keys in any other category.
		/// </summary>
		public static class PipeRouting
		{
			public static string Accept
			{
				get { return ScriptLocalization.Get("PipeRouting/Accept"); }
			}
			public static string Undo
			{
				get { return ScriptLocalization.Get("PipeRouting/Undo"); }
			}
		}

		/// <summary>
		/// Some PowerConnector keys start with a digit, and a C# identifier cannot, so their
		/// properties get a leading underscore. The underscore is left out of the key, so _007
		/// reads PowerConnector/007; renaming the property to match the key exactly would not
		/// compile.
		/// </summary>
		public static class PowerConnector
		{
			public static string _007
			{
				get { return ScriptLocalization.Get("PowerConnector/007"); }
			}
			/// <summary>
			/// Here the Function suffix is joined with an underscore, so _007_Function reads
			/// PowerConnector/007_Function. PartTypes joins it with a space instead, so one
			/// name-to-key rule cannot be used for both categories, and each key has to be copied
			/// as written.
			/// </summary>
			public static string _007_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/007_Function"); }
			}
			public static string _012
			{
				get { return ScriptLocalization.Get("PowerConnector/012"); }
			}
			public static string _012_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/012_Function"); }
			}
			public static string _026
			{
				get { return ScriptLocalization.Get("PowerConnector/026"); }
			}
			public static string _026_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/026_Function"); }
			}
			public static string _033
			{
				get { return ScriptLocalization.Get("PowerConnector/033"); }
			}
			public static string _033_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/033_Function"); }
			}
			public static string _114
			{
				get { return ScriptLocalization.Get("PowerConnector/114"); }
			}
			public static string _114_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/114_Function"); }
			}
			/// <summary>
			/// The CASEFAN keys, CASEFAN_CHAIN, CASEFAN_END and CASEFAN_MB, each have an
			/// underscore-joined Function partner. All six are distinct literals and each is read
			/// separately through Get.
			/// </summary>
			public static string CASEFAN_CHAIN
			{
				get { return ScriptLocalization.Get("PowerConnector/CASEFAN_CHAIN"); }
			}
			public static string CASEFAN_CHAIN_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/CASEFAN_CHAIN_Function"); }
			}
			public static string CASEFAN_END
			{
				get { return ScriptLocalization.Get("PowerConnector/CASEFAN_END"); }
			}
			public static string CASEFAN_END_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/CASEFAN_END_Function"); }
			}
			public static string CASEFAN_MB
			{
				get { return ScriptLocalization.Get("PowerConnector/CASEFAN_MB"); }
			}
			public static string CASEFAN_MB_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/CASEFAN_MB_Function"); }
			}
			public static string HDMI
			{
				get { return ScriptLocalization.Get("PowerConnector/HDMI"); }
			}
			public static string HDMI_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/HDMI_Function"); }
			}
			public static string KEYBOARD
			{
				get { return ScriptLocalization.Get("PowerConnector/KEYBOARD"); }
			}
			public static string KEYBOARD_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/KEYBOARD_Function"); }
			}
			public static string MOUSE
			{
				get { return ScriptLocalization.Get("PowerConnector/MOUSE"); }
			}
			public static string MOUSE_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/MOUSE_Function"); }
			}
			public static string POWER
			{
				get { return ScriptLocalization.Get("PowerConnector/POWER"); }
			}
			public static string POWER_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/POWER_Function"); }
			}
			/// <summary>
			/// XXX and XXX_Function follow the same pattern as the other connectors. The key is
			/// taken exactly as written after the slash, so these properties read
			/// PowerConnector/XXX and PowerConnector/XXX_Function.
			/// </summary>
			public static string XXX
			{
				get { return ScriptLocalization.Get("PowerConnector/XXX"); }
			}
			public static string XXX_Function
			{
				get { return ScriptLocalization.Get("PowerConnector/XXX_Function"); }
			}
		}

		public static partial class Radios
		{
			/// <summary>
			/// Radios is declared partial, like PartName, so other members of this class can be
			/// declared in another part of it. The three-digit suffix is part of each literal, so
			/// RADIO_001 reads Radios/RADIO_001, and a property for a new number must be added by
			/// hand.
			/// </summary>
			public static string RADIO_001
			{
				get { return ScriptLocalization.Get("Radios/RADIO_001"); }
			}
			public static string RADIO_002
			{
				get { return ScriptLocalization.Get("Radios/RADIO_002"); }
			}
			public static string RADIO_003
			{
				get { return ScriptLocalization.Get("Radios/RADIO_003"); }
			}
			public static string RADIO_004
			{
				get { return ScriptLocalization.Get("Radios/RADIO_004"); }
			}
		}
	}
}
