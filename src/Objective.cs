/*
 * Abstract base for job objectives. Create maps an ObjectiveDesc's type to a concrete subclass
 * through a parallel type table and constructs it with the descriptor and job. Subclasses supply
 * the satisfaction test and the tag text for the localized description. They also say how a
 * randomly generated finished computer is conditioned, and may override hooks for targets,
 * validity, latching and part unlocking. A serialized objective keeps only the descriptor id and
 * rebuilds the descriptor on deserialization, while UI visibility combines the hidden flag,
 * diagnose rules, debug switches and esports DLC state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public abstract class Objective : IDeserializationCallback
{
	public Objective(ObjectiveDesc desc)
	{
		this.m_type = desc.m_type;
		this.m_desc = desc;
		this.m_descId = desc.m_id;
	}

	public abstract void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish);

	public abstract string GetTagContents(Job job);

	public abstract bool TestSatisifiedBy(Job job, ComputerSave save);

	/// <summary>
	/// The type's name is looked up in the enum's name list, whose index equals the enum value
	/// because members run from zero without gaps; that index picks the class from
	/// s_objectiveConcreteTypes. E.g. CAN_RUN sits at index 19 and builds a CanPlayObjective. Each
	/// listed class needs a public (ObjectiveDesc, Job) constructor or Activator.CreateInstance
	/// throws.
	/// </summary>
	public static Objective Create(ObjectiveDesc desc, Job forJob)
	{
		// Made once and cached; it supplies an empty context string for lookup errors.
		if (Objective.s_emptyErrorStack == null)
		{
			Objective.s_emptyErrorStack = new GetString(delegate()
			{
				return string.Empty;
			});
		}
		int typeIndex = HTMLTableReader.GetEnumFromString(Objective.s_emptyErrorStack, Enum.GetNames(typeof(Objective.Type)), desc.m_type.ToString());
		return (Objective)Activator.CreateInstance(Objective.s_objectiveConcreteTypes[typeIndex], new object[]
		{
			desc,
			forJob
		});
	}

	public Objective.Type GetObjectiveType()
	{
		return this.m_type;
	}

	public ElraTor.EsportsObjective GetEsportsObjective()
	{
		return this.m_esportsObjective;
	}

	/// <summary>
	/// Hides object.GetType with the objective enum; through an Objective reference this member is
	/// chosen, which ObjectiveDesc.GetSingleParam relies on when comparing types.
	/// </summary>
	public Objective.Type GetType()
	{
		return this.m_type;
	}

	public bool IsSatisified()
	{
		return this.m_satisfied;
	}

	/// <summary>
	/// True if flagged invalid or the subclass test reports invalid, e.g. a BenchmarkScoreObjective
	/// whose target is zero or less.
	/// </summary>
	public bool IsInvalid()
	{
		return this.m_invalid || this.TestInvalid();
	}

	public bool IsObjectiveTypeHiddenByDiagnose()
	{
		Objective.Type type = this.m_type;
		return type == Objective.Type.REPLACE_PART || type == Objective.Type.RUN_SCAN || type == Objective.Type.CLEAN || type == Objective.Type.APPLY_THERMAL_PASTE;
	}

	/// <summary>
	/// Diagnose-hidden types are revealed by the debug switch or, in the esports DLC, by the reveal
	/// cheat or easy-mode setting; otherwise the fixed type list decides.
	/// </summary>
	public bool IsHiddenByDiagnose()
	{
		if (DebugVars.s_showDiagnoseObjectives)
		{
			return false;
		}
		if (GameController.IsEsportsDLC())
		{
			ElraTor.EsportsStoryDLC instance = ElraTor.SceneOnlySingleton<ElraTor.EsportsStoryDLC>.Instance;
			if (instance.DebugSceneConfig.ForceActiveRevealHiddenObjectivesCheat || instance.Progression.EasyModeData.ShowHiddenObjectives)
			{
				return false;
			}
		}
		return this.IsObjectiveTypeHiddenByDiagnose();
	}

	/// <summary>
	/// Hidden objectives are exempt; of the rest, only all-new-parts, spend-less-than and
	/// time-limit may already be satisfied at the start.
	/// </summary>
	public bool MustStartIncomplete()
	{
		if (this.m_hidden)
		{
			return false;
		}
		Objective.Type type = this.m_type;
		return type != Objective.Type.ALL_NEW_PARTS && type != Objective.Type.SPEND_LESS_THAN && type != Objective.Type.TIME_LIMIT;
	}

	public void SetHidden()
	{
		this.m_hidden = true;
	}

	public void ClearHidden()
	{
		this.m_hidden = false;
	}

	/// <summary>
	/// In the esports DLC with an esports objective present, only diagnose and esports rules
	/// decide; m_hidden and the hidden-objectives debug switch are not consulted there. Otherwise
	/// both hiding rules apply unless that switch is on.
	/// </summary>
	public Objective.ObjectiveVisibilty GetObjectUIVisibility(Job job)
	{
		if (GameController.IsEsportsDLC() && this.m_esportsObjective != null)
		{
			Objective.ObjectiveVisibilty visibility = Objective.ObjectiveVisibilty.ShowAsVisible;
			if (job.HasDiagnoseObjective() && this.IsObjectiveTypeHiddenByDiagnose())
			{
				if (ElraTor.EsportsObjective.ShouldShowHiddenObjectives())
				{
					visibility = Objective.ObjectiveVisibilty.DiagnoseSubObjectiveVisible;
				}
				else
				{
					visibility = Objective.ObjectiveVisibilty.DiagnoseSubObjectiveHidden;
				}
			}
			else if (this.m_esportsObjective.IsHiddenObjectiveType())
			{
				if (this.m_esportsObjective.ShouldBeHiddenOnUI())
				{
					visibility = Objective.ObjectiveVisibilty.DoNotShow;
				}
				else
				{
					visibility = Objective.ObjectiveVisibilty.ShowAsVisibleButOptional;
				}
			}
			return visibility;
		}
		if (!DebugVars.s_showHiddenObjectives)
		{
			if (job.HasDiagnoseObjective() && this.IsHiddenByDiagnose())
			{
				return Objective.ObjectiveVisibilty.DoNotShow;
			}
			if (this.IsHidden())
			{
				return Objective.ObjectiveVisibilty.DoNotShow;
			}
		}
		return Objective.ObjectiveVisibilty.ShowAsVisible;
	}

	public bool IsHidden()
	{
		return this.m_hidden;
	}

	/// <summary>
	/// m_desc is not serialized, so it is looked up again by the saved id, which must still exist
	/// in CareerDesc.
	/// </summary>
	public void OnDeserialization(object sender)
	{
		this.m_desc = CareerDesc.GetObjective(this.m_descId);
	}

	/// <summary>
	/// When a subclass latches, a first success sticks and the test is skipped afterward; otherwise
	/// the test reruns each call, so a met objective can become unmet again.
	/// </summary>
	public bool UpdateSatisifiedBy(Job job, ComputerSave computer)
	{
		if (this.LatchSatisfied() && this.m_satisfied)
		{
			return this.m_satisfied;
		}
		this.m_satisfied = this.TestSatisifiedBy(job, computer);
		return this.m_satisfied;
	}

	/// <summary>
	/// The localized text under "Objectives/" plus the type name is a format string whose {0} gets
	/// the tag contents, e.g. "5000" for a benchmark target of 5000; post text is appended after.
	/// </summary>
	public virtual string GetDescription(Job job)
	{
		string format = StringExt.Localized("Objectives/" + this.m_type.ToString(), true);
		return string.Format(format, this.GetTagContents(job)) + this.GetObjectivePostText(job);
	}

	public virtual bool TestInvalid()
	{
		return false;
	}

	public virtual string GetObjectivePostText(Job job)
	{
		return string.Empty;
	}

	public virtual bool LatchSatisfied()
	{
		return false;
	}

	/// <summary>
	/// PartDesc.Type.COUNT is the "no part" result for objectives that don't check for inferior
	/// parts.
	/// </summary>
	public virtual PartDesc.Type InstalledInferiorPart(ComputerSave save, Job job)
	{
		return PartDesc.Type.COUNT;
	}

	public virtual void OnAccept(Job job)
	{
	}

	public virtual void DeriveRandomTarget(ComputerSave finish)
	{
	}

	public virtual void ConditionComputer(ComputerSave save)
	{
	}

	public virtual string EliminateDupeParam()
	{
		return null;
	}

	public virtual string GetObjParam()
	{
		return string.Empty;
	}

	public virtual bool StartWaterCooled()
	{
		return false;
	}

	public virtual void UnlockReplaceableParts(ComputerSave save)
	{
	}

	public virtual void FixForVersion(int version)
	{
	}

	public virtual void FinaliseObjective()
	{
	}

	public virtual void Tick()
	{
	}

	/// <summary>
	/// Unlocks every part whose type is listed. CPU also unlocks the air cooler, liquid cooler and
	/// motherboard returned by save.GetPart, GPU also unlocks every water-cooled GPU, and CPU or
	/// GPU unlocks the PSU. E.g. the benchmark set CPU, GPU, RAM reaches all of these.
	/// </summary>
	protected void UnlockReplaceableParts(ComputerSave save, params PartDesc.Type[] types)
	{
		foreach (PartInstance partInstance in save.GetAllParts())
		{
			if (types.Contains(partInstance.GetPart().m_type))
			{
				partInstance.UnlockJob();
			}
		}
		if (types.Contains(PartDesc.Type.CPU))
		{
			PartInstance part = save.GetPart(PartDesc.Type.AIR_COOLER);
			if (part != null)
			{
				part.UnlockJob();
			}
			part = save.GetPart(PartDesc.Type.LIQUID_COOLER);
			if (part != null)
			{
				part.UnlockJob();
			}
			part = save.GetPart(PartDesc.Type.MOTHERBOARD);
			if (part != null)
			{
				part.UnlockJob();
			}
		}
		if (types.Contains(PartDesc.Type.GPU))
		{
			foreach (PartInstance partInstance in save.GetAllParts())
			{
				if (partInstance.GetPart().m_type == PartDesc.Type.WATER_COOLED_GPU)
				{
					partInstance.UnlockJob();
				}
			}
		}
		if (types.Contains(PartDesc.Type.CPU) || types.Contains(PartDesc.Type.GPU))
		{
			PartInstance psu = save.GetPart(PartDesc.Type.PSU);
			if (psu != null)
			{
				psu.UnlockJob();
			}
		}
	}

	/// <summary>
	/// Drops random entries until at most number remain, keeping the order of the rest; a number at
	/// or above the count returns all, zero or less returns an empty list.
	/// </summary>
	protected List<PartDesc.Type> ChooseRandomTypes(int number, params PartDesc.Type[] types)
	{
		List<PartDesc.Type> chosenTypes = new List<PartDesc.Type>(types);
		while (chosenTypes.Count > number)
		{
			chosenTypes.RemoveAt(UnityEngine.Random.Range(0, chosenTypes.Count));
		}
		return chosenTypes;
	}

	/// <summary>
	/// Part-type names are parsed with a cached delegate that passes no error stack.
	/// </summary>
	protected List<PartDesc.Type> ChooseRandomTypes(int number, List<string> types)
	{
		if (Objective.s_parseTypeName == null)
		{
			Objective.s_parseTypeName = new Func<string, PartDesc.Type>(delegate(string x)
			{
				return (PartDesc.Type)HTMLTableReader.GetEnumFromString(null, PartDesc.s_typeNames, x);
			});
		}
		return this.ChooseRandomTypes(number, types.Select(Objective.s_parseTypeName).ToArray<PartDesc.Type>());
	}

	public string GetDescID()
	{
		return this.m_descId;
	}

	/// <summary>
	/// Indexed by Objective.Type value, so its order must track the enum exactly; several enum
	/// values share a class, e.g. CWC_CPU, CWC_GPU and CWC_CPU_AND_GPU all map to
	/// CustomWaterCooledCPUObjective.
	/// </summary>
	public static System.Type[] s_objectiveConcreteTypes = new System.Type[]
	{
		typeof(BootToOSObjective),
		typeof(BenchmarkScoreObjective),
		typeof(CanPlayObjective),
		typeof(SpendLessThanObjective),
		typeof(TimeLimitObjective),
		typeof(ReplacePartObjective),
		typeof(RamObjective),
		typeof(InstallPartObjective),
		typeof(RunScanObjective),
		typeof(ReturnPCObjective),
		typeof(UpgradePartObjective),
		typeof(InstallLightsObjective),
		typeof(StorageObjective),
		typeof(AllNewPartsObjective),
		typeof(CleanObjective),
		typeof(OpenCaseObjective),
		typeof(ApplyThermalPasteObjective),
		typeof(RunBenchmarkObjective),
		typeof(DiagnoseObjective),
		typeof(CanPlayObjective),
		typeof(DoubleGPUObjective),
		typeof(AIOWaterCooledObjective),
		typeof(CablesObjective),
		typeof(UseBrandObjective),
		typeof(StableObjective),
		typeof(CaseTempObjective),
		typeof(NoThermalThrottleObjective),
		typeof(CustomWaterCooledCPUObjective),
		typeof(CustomWaterCooledCPUObjective),
		typeof(CustomWaterCooledCPUObjective),
		typeof(LoopColourObjective),
		typeof(ReplaceCoolantObjective),
		typeof(OverclockObjective),
		typeof(OverclockObjective),
		typeof(MeetBudgetObjective),
		typeof(ElraTor.EsportsPCOnStageObjective),
		typeof(ElraTor.EsportsCleanLiquidObjective),
		typeof(ElraTor.EsportsInstalledAndPlayableObjective),
		typeof(ElraTor.EsportsNoLightsObjective),
		typeof(ElraTor.EsportsLightEffectObjective),
		typeof(ElraTor.EsportsReplacePeripheralObjective),
		typeof(ElraTor.EsportsAtLeastXBrandPartsObjective),
		typeof(ElraTor.EsportsPartMustBeBrandObjective),
		typeof(ElraTor.EsportsHasSpecificPeripheralObjective),
		typeof(ElraTor.EsportsReplaceMissingPartObjective),
		typeof(ElraTor.EsportsInstallSpecificPartObjective),
		typeof(ElraTor.EsportsCompetitorMustBeSatObjective),
		typeof(ElraTor.EsportsCompetitorSitNextToObjective),
		typeof(ElraTor.EsportsObjectiveChangeLights),
		typeof(ElraTor.EsportsSpendMoreThanObjective),
		typeof(ElraTor.EsportsObjectiveOverclockPercentMaximum),
		typeof(ElraTor.EsportsObjectiveOverclockPercentMaximum),
		typeof(ElraTor.EsportsRunOCCTWithoutThrottle),
		typeof(ElraTor.EsportsCoolantColourObjective),
		typeof(ElraTor.EsportsInstallPipesObjective),
		typeof(ElraTor.EsportsAtLeastOneColouredCable),
		typeof(ElraTor.ITSupportWallpaperObjective)
	};

	/// <summary>
	/// Rebuilt from m_descId in OnDeserialization rather than saved.
	/// </summary>
	[NonSerialized]
	protected ObjectiveDesc m_desc;

	protected ElraTor.EsportsObjective m_esportsObjective = new ElraTor.EsportsObjective();

	protected Objective.Type m_type;

	protected bool m_invalid;

	private bool m_satisfied;

	protected bool m_hidden;

	private string m_descId;

	private static GetString s_emptyErrorStack;

	private static Func<string, PartDesc.Type> s_parseTypeName;

	public enum ObjectiveVisibilty
	{
		ShowAsVisible,
		DoNotShow,
		ShowAsVisibleButOptional,
		DiagnoseSubObjectiveHidden,
		DiagnoseSubObjectiveVisible
	}

	/// <summary>
	/// Names double as the Type values parsed in ObjectiveDesc and as localization key suffixes;
	/// members must be added in step with s_objectiveConcreteTypes.
	/// </summary>
	public enum Type
	{
		BOOT_TO_OS,
		BENCHMARK_SCORE,
		CAN_PLAY,
		SPEND_LESS_THAN,
		TIME_LIMIT,
		REPLACE_PART,
		RAM,
		INSTALL_PART,
		RUN_SCAN,
		RETURN_PC,
		UPGRADE_PART,
		INSTALL_LIGHTS,
		STORAGE,
		ALL_NEW_PARTS,
		CLEAN,
		OPEN_CASE,
		APPLY_THERMAL_PASTE,
		RUN_BENCHMARK,
		DIAGNOSE,
		CAN_RUN,
		DOUBLE_GPU,
		AIO_WATER_COOLED,
		CABLES,
		USE_BRAND,
		STABLE,
		CASE_TEMP,
		NO_THERMAL_THROTTLE,
		CWC_CPU,
		CWC_GPU,
		CWC_CPU_AND_GPU,
		LOOP_COLOUR,
		REPLACE_COOLANT,
		OVERCLOCK_CPU,
		OVERCLOCK_GPU,
		MEET_BUDGET,
		ESPORTS_DLC_PC_ON_STAGE,
		ESPORTS_DLC_CLEAN_LIQUID,
		ESPORTS_DLC_INSTALLED_AND_PLAYABLE,
		ESPORTS_DLC_NO_LIGHTS,
		ESPORTS_DLC_LIGHTING_EFFECT,
		ESPORTS_DLC_REPLACE_PERIPHERAL,
		ESPORTS_DLC_X_BRAND_PARTS,
		ESPORTS_DLC_PART_MUST_BE_BRAND,
		ESPORTS_DLC_HAS_SPECIFIC_PERIPHERAL,
		ESPORTS_DLC_REPLACE_MISSING_PART,
		ESPORTS_DLC_INSTALL_SPECIFIC_PART,
		ESPORTS_DLC_MUST_BE_SAT,
		ESPORTS_DLC_SIT_NEXT_TO,
		ESPORTS_DLC_CHANGE_LIGHTS,
		ESPORTS_DLC_SPEND_MORE_THAN,
		ESPORTS_DLC_OVERCLOCK_CPU_MAX_PERCENT,
		ESPORTS_DLC_OVERCLOCK_GPU_MAX_PERCENT,
		ESPORTS_RUN_OCCT_WITHOUT_THROTTLE,
		ESPORTS_COOLANT_COLOUR,
		ESPORTS_INSTALL_PIPES,
		ESPORTS_AT_LEAST_ONE_COLOURED_CABLE,
		ITSUPPORT_INSTALL_WALLPAPER
	}
}
