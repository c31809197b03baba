/*
 * Holds one objective row read from an HTML table through ImportProp: id, type, target range and
 * two parameter lists, each checked against the type as it is read. Generate hands it to
 * Objective.Create. Objectives then draw their target from GetTarget and a parameter from
 * GetSingleParam, which avoids params already claimed by the job's same-type objectives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjectiveDesc : HTMLTableReadable
{
	public string m_id;

	public Objective.Type m_type;

	public int m_minTarget;

	public int m_maxTarget;

	public List<string> m_params = new List<string>();

	public List<string> m_params2 = new List<string>();

	public ObjectiveDesc()
	{
	}

	public Objective Generate(Job forJob)
	{
		return Objective.Create(this, forJob);
	}

	/// <summary>
	/// Starts from all params, removes one copy of each param that same-type objectives on the job
	/// report through EliminateDupeParam, then picks one at random. E.g. params A and B with A
	/// claimed returns B; with both claimed it returns empty and sets invalid to true. A descriptor
	/// with no params returns empty and sets invalid to false.
	/// </summary>
	public string GetSingleParam(Job forJob, ref bool invalid)
	{
		List<string> candidates = new List<string>(this.m_params);
		if (forJob != null)
		{
			foreach (Objective objective in forJob.GetObjectives())
			{
				if (objective.GetType() == this.m_type)
				{
					string dupeParam = objective.EliminateDupeParam();
					if (!string.IsNullOrEmpty(dupeParam))
					{
						candidates.Remove(dupeParam);
					}
				}
			}
		}
		if (candidates.Count > 0)
		{
			return candidates.ChooseRandom<string>();
		}
		invalid = this.m_params.Count > 0;
		return string.Empty;
	}

	/// <summary>
	/// Overload for callers that don't need the invalid flag.
	/// </summary>
	public string GetSingleParam(Job forJob)
	{
		bool invalid = false;
		return this.GetSingleParam(forJob, ref invalid);
	}

	/// <summary>
	/// Unity's integer Random.Range excludes the maximum unless it equals the minimum: min 100 and
	/// max 200 give 100 to 199, while a single Target of 500 always yields 500.
	/// </summary>
	public int GetTarget()
	{
		return UnityEngine.Random.Range(this.m_minTarget, this.m_maxTarget);
	}

	/// <summary>
	/// Handles one column of a row, returning false for a null or unknown name. Param, Parts
	/// affected and the min/max checks read m_type, so the Type column must be imported before
	/// them. Empty values are validated but never stored.
	/// </summary>
	public bool ImportProp(string name, string value, GetString errorStack)
	{
		if (name == null)
		{
			return false;
		}
		switch (name)
		{
		case "Id":
			this.m_id = value;
			break;
		case "Type":
			this.m_type = (Objective.Type)HTMLTableReader.GetEnumFromString(errorStack, Enum.GetNames(typeof(Objective.Type)), value);
			break;
		case "Target":
			// A single target fixes the range, so GetTarget returns exactly this value.
			this.m_maxTarget = (this.m_minTarget = HTMLTableReader.GetIntFromString(errorStack, value));
			break;
		// Param replaces any earlier params with its one value, while ParamOpt appends, so a Param
		// read after ParamOpt would discard the optional ones.
		case "Param":
			this.ValidateParam(value, errorStack);
			if (value != string.Empty)
			{
				this.m_params.Clear();
				this.m_params.Add(value);
			}
			break;
		case "Param2":
			this.ValidateParam2(value, errorStack);
			if (value != string.Empty)
			{
				this.m_params2.Clear();
				this.m_params2.Add(value);
			}
			break;
		// For benchmark and can-play types this count becomes the objective's starting target,
		// which BenchmarkScoreObjective uses as the number of part types to upgrade.
		case "Parts affected":
			if (value != string.Empty)
			{
				if (this.m_type != Objective.Type.BENCHMARK_SCORE && this.m_type != Objective.Type.CAN_PLAY)
				{
					Debug.LogErrorFormat("{0}: 'Parts affected' should only be filled in for BENCHMARK_SCORE or CAN_PLAY", new object[]
					{
						errorStack()
					});
				}
				this.m_maxTarget = (this.m_minTarget = HTMLTableReader.GetIntFromString(errorStack, value));
			}
			else if (this.m_type == Objective.Type.BENCHMARK_SCORE || this.m_type == Objective.Type.CAN_PLAY)
			{
				Debug.LogErrorFormat("{0}: 'Parts affected' must be filled in for BENCHMARK_SCORE or CAN_PLAY", new object[]
				{
					errorStack()
				});
			}
			break;
		case "Min Target":
			if (value != string.Empty)
			{
				if (this.m_type == Objective.Type.BENCHMARK_SCORE || this.m_type == Objective.Type.CAN_PLAY)
				{
					Debug.LogErrorFormat("{0}: 'Min target' should not be filled in for BENCHMARK_SCORE or CAN_PLAY", new object[]
					{
						errorStack()
					});
				}
				this.m_minTarget = HTMLTableReader.GetIntFromString(errorStack, value);
			}
			break;
		case "Max Target":
			if (value != string.Empty)
			{
				if (this.m_type == Objective.Type.BENCHMARK_SCORE || this.m_type == Objective.Type.CAN_PLAY)
				{
					Debug.LogErrorFormat("{0}: 'Min target' should not be filled in for BENCHMARK_SCORE or CAN_PLAY or REPLACE_PART_BLIND", new object[]
					{
						errorStack()
					});
				}
				this.m_maxTarget = HTMLTableReader.GetIntFromString(errorStack, value);
			}
			break;
		case "ParamOpt":
			this.ValidateParam(value, errorStack);
			if (value != string.Empty)
			{
				this.m_params.Add(value);
			}
			break;
		case "Param2Opt":
			this.ValidateParam2(value, errorStack);
			if (value != string.Empty)
			{
				this.m_params2.Add(value);
			}
			break;
		default:
			return false;
		}
		return true;
	}

	/// <summary>
	/// Only logs problems; ImportProp keeps the value regardless, and types without a case here are
	/// not checked.
	/// </summary>
	private void ValidateParam(string param, GetString errorStack)
	{
		switch (this.m_type)
		{
		case Objective.Type.BOOT_TO_OS:
		case Objective.Type.SPEND_LESS_THAN:
		case Objective.Type.TIME_LIMIT:
		case Objective.Type.RAM:
		case Objective.Type.RUN_SCAN:
		case Objective.Type.RETURN_PC:
		case Objective.Type.STORAGE:
		case Objective.Type.ALL_NEW_PARTS:
		case Objective.Type.CLEAN:
		case Objective.Type.OPEN_CASE:
		case Objective.Type.APPLY_THERMAL_PASTE:
		case Objective.Type.RUN_BENCHMARK:
		case Objective.Type.DIAGNOSE:
		case Objective.Type.DOUBLE_GPU:
		case Objective.Type.AIO_WATER_COOLED:
		case Objective.Type.CWC_CPU:
		case Objective.Type.CWC_GPU:
		case Objective.Type.CWC_CPU_AND_GPU:
		case Objective.Type.ESPORTS_DLC_PC_ON_STAGE:
			if (param != string.Empty)
			{
				Debug.LogErrorFormat("Unexpected param '{0}' for {1} at {2}", new object[]
				{
					param,
					this.m_type,
					errorStack()
				});
			}
			break;
		// Param must be a part type name; the parsed value is discarded, so only the lookup's own
		// error handling applies.
		case Objective.Type.BENCHMARK_SCORE:
		case Objective.Type.REPLACE_PART:
		case Objective.Type.UPGRADE_PART:
			if (param != string.Empty)
			{
				HTMLTableReader.GetEnumFromString(errorStack, PartDesc.s_typeNames, param);
			}
			break;
		case Objective.Type.CAN_PLAY:
			if (param != string.Empty && CareerDesc.GetProgramRequirements(param) == null)
			{
				Debug.LogErrorFormat("Unknown program '{0}' at {1}", new object[]
				{
					param,
					errorStack()
				});
			}
			break;
		case Objective.Type.INSTALL_PART:
			if (param != string.Empty && PartsDatabase.GetDesc(param, null) == null)
			{
				Debug.LogErrorFormat("Unknown part '{0}' at {1}", new object[]
				{
					param,
					errorStack()
				});
			}
			break;
		case Objective.Type.INSTALL_LIGHTS:
			if (param != string.Empty)
			{
				// Expects three comma-separated integers from 0 to 255, e.g. "255,128,0";
				// "256,0,0" or "1,2" logs an error.
				string[] channels = param.Split(new char[] { ',' });
				if (channels.Length != 3)
				{
					Debug.LogErrorFormat("Colour param is not formatted correctly '{0}' at {1}", new object[]
					{
						param,
						errorStack()
					});
				}
				else if (channels.Count(delegate(string x)
				{
					int channelValue;
					return int.TryParse(x, out channelValue) && channelValue >= 0 && channelValue <= 255;
				}) != 3)
				{
					Debug.LogErrorFormat("Colour param is not formatted correctly '{0}' at {1}", new object[]
					{
						param,
						errorStack()
					});
				}
			}
			break;
		case Objective.Type.CABLES:
			if (param != string.Empty)
			{
				// Expects a material, a comma, then one or more colours joined by '/'; each colour
				// and the material are checked against PartsDatabase.
				string[] materialAndColours = param.Split(new char[] { ',' });
				if (materialAndColours.Length != 2)
				{
					Debug.LogErrorFormat("Cable param is not formatted correctly '{0}' at {1}", new object[]
					{
						param,
						errorStack()
					});
				}
				else
				{
					string[] colours = materialAndColours[1].Split(new char[] { '/' });
					int i = 0;
					while (i < colours.Length)
					{
						string colour = colours[i];
						if (!PartsDatabase.IsValidCableColour(colour))
						{
							Debug.LogErrorFormat("'{0}' is not a recognised colour in '{1}' at {2}", new object[]
							{
								colour,
								param,
								errorStack()
							});
						}
						i++;
					}
					if (!PartsDatabase.IsValidCableMaterial(materialAndColours[0]))
					{
						Debug.LogErrorFormat("'{0}' is not a recognised material in '{1}' at {2}", new object[]
						{
							materialAndColours[0],
							param,
							errorStack()
						});
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Same logging-only check for the second parameter.
	/// </summary>
	private void ValidateParam2(string param, GetString errorStack)
	{
		switch (this.m_type)
		{
		case Objective.Type.BOOT_TO_OS:
		case Objective.Type.BENCHMARK_SCORE:
		case Objective.Type.SPEND_LESS_THAN:
		case Objective.Type.TIME_LIMIT:
		case Objective.Type.REPLACE_PART:
		case Objective.Type.RAM:
		case Objective.Type.INSTALL_PART:
		case Objective.Type.RUN_SCAN:
		case Objective.Type.RETURN_PC:
		case Objective.Type.UPGRADE_PART:
		case Objective.Type.INSTALL_LIGHTS:
		case Objective.Type.STORAGE:
		case Objective.Type.ALL_NEW_PARTS:
		case Objective.Type.CLEAN:
		case Objective.Type.OPEN_CASE:
		case Objective.Type.APPLY_THERMAL_PASTE:
		case Objective.Type.RUN_BENCHMARK:
		case Objective.Type.DIAGNOSE:
		case Objective.Type.DOUBLE_GPU:
		case Objective.Type.AIO_WATER_COOLED:
		case Objective.Type.CABLES:
		case Objective.Type.CWC_CPU:
		case Objective.Type.CWC_GPU:
		case Objective.Type.CWC_CPU_AND_GPU:
		case Objective.Type.ESPORTS_DLC_PC_ON_STAGE:
			if (param != string.Empty)
			{
				Debug.LogErrorFormat("Unexpected param2 '{0}' for {1} at {2}", new object[]
				{
					param,
					this.m_type,
					errorStack()
				});
			}
			break;
		// For can-play, the second parameter is a part type name.
		case Objective.Type.CAN_PLAY:
			if (param != string.Empty)
			{
				HTMLTableReader.GetEnumFromString(errorStack, PartDesc.s_typeNames, param);
			}
			break;
		case Objective.Type.ESPORTS_DLC_INSTALLED_AND_PLAYABLE:
			this.ValidateParam(param, errorStack);
			break;
		}
	}
}
