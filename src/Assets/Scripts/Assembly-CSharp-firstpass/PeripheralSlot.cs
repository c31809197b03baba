/*
 * Holds one peripheral model on a workstation, loads it from a prefab path or swaps in a chosen
 * part instance, and fits the slot's box collider to it. Awake finds the parent workstation and
 * the collider, marks the slot as a shop-computer slot when the workstation's bench slot has that
 * type, and then calls Init. Start loads the configured path, or the type's generic prefab, unless
 * a peripheral is already present. A peripheral is powered only when it is connected and the case
 * is running. An on-request made before any peripheral exists is stored and applied once one
 * loads.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using PCBS;
using UnityEngine;
public abstract class PeripheralSlot : MonoInteractable
{
	[SerializeField]
	[Tooltip("If empty the default peripheral for this slot type will be spawned")]
	protected string m_peripheralToSpawnPath;

	protected Peripheral m_peripheral;

	protected GameObject m_peripheralGO;

	protected WorkStation m_workStation;

	protected BoxCollider m_boxCollider;

	private bool m_isShopComputerSlot;

	private bool m_isPerifOn;

	private bool m_perifSetOnLoadRequest;

	/// <summary>
	/// Static, so one value is shared by every slot; -1 means not read yet. It holds the unlock
	/// level shown in the locked swap message.
	/// </summary>
	private static int m_minLevel = -1;

	/// <summary>
	/// Height given to the collider in SetColliderForPeripheral, so the collider is a thin plate.
	/// </summary>
	private const float ColliderSizeY = 0.004f;

	protected PowerConnector WorkBenchCable { get; set; }

	public PartDesc.Type Type { get; set; }

	/// <summary>
	/// Used whenever no path is configured or an empty path is passed.
	/// </summary>
	private string DefaultPrefabPath => PartsDatabase.GetGenericPrefab(Type);

	protected virtual float ColliderCenter => 0f;

	public PartDesc.ShopCategory ShopCategory => PartDesc.GetShopCategory(Type);

	public virtual void Init()
	{
		// Registers this slot on the cable's remote connector; nothing happens when the cable or
		// its connector is missing.
		if (WorkBenchCable && WorkBenchCable.remoteConnector)
		{
			WorkBenchCable.remoteConnector.ForBenchPerifSlot = this;
		}
	}

	private void Awake()
	{
		m_workStation = GetComponentInParent<WorkStation>();
		m_boxCollider = GetComponent<BoxCollider>();
		if (m_workStation)
		{
			BenchSlot benchSlot = m_workStation.GetComponentInChildren<BenchSlot>();
			if (benchSlot && benchSlot.m_type == BenchSlot.Type.SHOP_COMPUTER)
			{
				m_isShopComputerSlot = true;
			}
		}
		Init();
	}

	private void Start()
	{
		// Only the first slot to start reads the level, and only if the PERIPHERALSHOP program
		// exists; otherwise the value stays -1.
		if (m_minLevel == -1 && PartsDatabase.GetProgram("PERIPHERALSHOP"))
		{
			m_minLevel = PartsDatabase.GetDesc("PERIPHERALSHOP", null).m_levelUnlock;
		}
		// A peripheral that was already loaded, for instance by LoadPeripheral, is kept rather
		// than replaced by the default.
		if (m_peripheralGO == null)
		{
			LoadPerifFromPath(m_peripheralToSpawnPath);
		}
	}

	public void LoadPeripheral(PerifSaveData data)
	{
		LoadPerifFromPath(data.m_perifPath);
		// The saved LED config is applied only when the load produced a Peripheral component.
		if (m_peripheral)
		{
			m_peripheral.m_LEDConfig = data.m_LEDConfig;
		}
	}

	/// <summary>
	/// Returns true only when a part of this slot's Type was instantiated; every fallback path
	/// returns false, even when the fallback load succeeds.
	/// </summary>
	private bool LoadPerifFromPath(string perifPath = null)
	{
		if (string.IsNullOrEmpty(perifPath))
		{
			perifPath = DefaultPrefabPath;
		}
		if (!string.IsNullOrEmpty(perifPath))
		{
			if (m_peripheralGO != null)
			{
				// The old model is removed at once, so its meshes cannot leak into the new
				// collider bounds.
				Object.DestroyImmediate(m_peripheralGO);
			}
			PartDesc partFromPath = PartsDatabase.GetPartFromPath(perifPath);
			if (partFromPath != null)
			{
				// A DLC part that is not installed falls back to the configured path. When that
				// path is the one just tried, it falls back to the default prefab instead (empty
				// argument).
				if (partFromPath.m_isDLC && !partFromPath.m_isDLCInstalled)
				{
					if (perifPath == m_peripheralToSpawnPath)
					{
						LoadPerifFromPath();
					}
					else
					{
						LoadPerifFromPath(m_peripheralToSpawnPath);
					}
					return false;
				}
				if (partFromPath.m_type == Type)
				{
					string partId = partFromPath.m_id;
					// Builds a fresh instance from the part id only, unlike Swap, which keeps the
					// given instance.
					m_peripheralGO = PartsDatabase.InstantiatePart(new PartInstance(partId), base.transform);
					m_peripheral = m_peripheralGO.GetComponent<Peripheral>();
					if (m_peripheral != null)
					{
						m_peripheral.Instance = m_peripheralGO.GetComponent<PartInstanceContainer>().GetInstance();
						SetPeripheralCollider();
						// Applies a power request that SetPerifOn stored while no peripheral
						// existed, then clears it.
						if (m_perifSetOnLoadRequest)
						{
							SetPerifOn(m_perifSetOnLoadRequest);
							m_perifSetOnLoadRequest = false;
						}
					}
					return true;
				}
				Debug.LogWarningFormat("Couldn't load peripheral {0} of type {1} in slot of type {2}", perifPath, partFromPath.m_type.ToString(), Type.ToString());
				// On a type mismatch the configured path is loaded instead.
				LoadPerifFromPath(m_peripheralToSpawnPath);
			}
			else
			{
				Debug.LogWarningFormat("Couldn't load peripheral {0}", perifPath);
			}
		}
		else
		{
			Debug.LogWarning("Tried to load the default peripheral prefab but the given path was null");
		}
		return false;
	}

	public virtual void SwapPerif(PartInstance selectedPerif)
	{
		Swap(selectedPerif);
	}

	private void Swap(PartInstance newPerifPI)
	{
		if (newPerifPI != null)
		{
			PartDesc part = newPerifPI.GetPart();
			if (part != null)
			{
				// Accepts only peripheral types equal to this slot's Type; a null instance or part
				// is ignored without a message.
				if (PartDesc.s_peripheralTypes.Contains(part.m_type) && part.m_type == Type)
				{
					if (m_peripheralGO != null)
					{
						Object.DestroyImmediate(m_peripheralGO);
					}
					m_peripheralGO = PartsDatabase.InstantiatePart(newPerifPI, base.transform);
					m_peripheral = m_peripheralGO.GetComponent<Peripheral>();
					if (m_peripheral != null)
					{
						m_peripheral.Instance = m_peripheralGO.GetComponent<PartInstanceContainer>().GetInstance();
					}
					SetPeripheralCollider();
					// The power state is recomputed from the real case and cable state before the
					// workstation is told the configuration changed.
					SetPerifOn(IsComputerRunning() && IsPerifConnected());
					m_workStation.OnConfigChange();
				}
				else
				{
					Debug.LogWarningFormat("Couldn't swap peripheral {0} of type {1} in slot of type {2}", part.m_assetPath, part.m_type.ToString(), Type.ToString());
					LoadPerifFromPath(m_peripheralToSpawnPath);
				}
			}
		}
	}

	private void SetPeripheralCollider()
	{
		// Without a collider or any child meshes, the collider is left unchanged.
		if (!(m_boxCollider != null))
		{
			return;
		}
		MeshFilter[] meshFilters = m_peripheralGO.GetComponentsInChildren<MeshFilter>();
		if (meshFilters.Length <= 0)
		{
			return;
		}
		Bounds bounds = meshFilters[0].sharedMesh.bounds;
		// The bounds start at the first mesh's centre with zero size. Each mesh's min and max
		// corners are then moved into this slot's local space and added.
		Bounds combinedBounds = new Bounds(bounds.center, Vector3.zero);
		foreach (MeshFilter meshFilter in meshFilters)
		{
			combinedBounds.Encapsulate(base.transform.InverseTransformPoint(meshFilter.transform.TransformPoint(meshFilter.sharedMesh.bounds.min)));
			combinedBounds.Encapsulate(base.transform.InverseTransformPoint(meshFilter.transform.TransformPoint(meshFilter.sharedMesh.bounds.max)));
		}
		SetColliderForPeripheral(combinedBounds);
	}

	protected virtual void SetColliderForPeripheral(Bounds bounds)
	{
		Vector3 center = bounds.center;
		// Keeps the peripheral's footprint but fixes the height. For example, bounds of size (0.4,
		// 0.03, 0.15) give a collider of (0.4, 0.004, 0.15), centred at ColliderCenter on Y.
		center.y = ColliderCenter;
		m_boxCollider.center = center;
		center = bounds.size;
		center.y = 0.004f;
		m_boxCollider.size = center;
	}

	private void TurnOffComputer()
	{
		// Reaches the case through the parent workstation's slot; nothing happens when there is no
		// case or no motherboard.
		Case caseInSlot = GetComponentInParent<WorkStation>().m_slot.GetCaseInSlot();
		if (caseInSlot)
		{
			Motherboard motherboard = caseInSlot.GetMotherboard();
			if (motherboard)
			{
				motherboard.TurnOff();
			}
		}
	}

	/// <summary>
	/// The base slot accepts every part; subclasses can narrow this.
	/// </summary>
	public virtual bool IsCompatible(PartInstance part)
	{
		return true;
	}

	public override List<WorldInteraction> GetInteractions()
	{
		// Outside swap mode the slot offers no interactions.
		if (!WorkshopManager.IsSwapActive)
		{
			return new List<WorldInteraction>();
		}
		List<WorldInteraction> interactions = new List<WorldInteraction>();
		if (CareerStatus.IsInventoryTabUnlocked(PartDesc.ShopID.PeripheralShop))
		{
			interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.SWAP_PERIPHERAL, WorldInteraction.Control.ALTERNATIVE, delegate
			{
				GameController.Get().SetCurrentState(new SwapPeripheralState(this));
			}));
		}
		else
		{
			// A locked entry has no control and no action, and it shows m_minLevel, which is -1 if
			// the level was never read.
			interactions.Add(new WorldInteraction(string.Format(ScriptLocalization.InWorldActions.SWAP_PERIPHERAL_LOCKED, m_minLevel), WorldInteraction.Control.NONE, null));
		}
		return interactions;
	}

	public override void SetSelected(bool selected)
	{
		if (m_peripheral != null)
		{
			bool shopUnlocked = CareerStatus.IsInventoryTabUnlocked(PartDesc.ShopID.PeripheralShop);
			// The outline shows as not removable until the peripheral shop tab is unlocked.
			int color = ((!shopUnlocked) ? cakeslice.CustomOutline.NOT_REMOVABLE : cakeslice.CustomOutline.REMOVABLE);
			m_peripheral.SetOutline(selected, color);
		}
		else
		{
			// An empty slot falls back to the base selection behaviour.
			base.SetSelected(selected);
		}
	}

	private bool IsComputerRunning()
	{
		bool isRunning = false;
		if (m_workStation && m_workStation.m_slot)
		{
			Case caseInSlot = m_workStation.m_slot.GetCaseInSlot();
			if (caseInSlot)
			{
				isRunning = caseInSlot.IsRunning();
			}
		}
		return isRunning;
	}

	public virtual bool IsPerifConnected()
	{
		bool isConnected = false;
		// Shop-computer slots always count as connected; other slots depend on the cable, and with
		// no cable they count as disconnected.
		if (m_isShopComputerSlot)
		{
			isConnected = true;
		}
		else if (WorkBenchCable)
		{
			isConnected = WorkBenchCable.IsConnected();
		}
		return isConnected;
	}

	public void TurnPerifOn()
	{
		if (!m_isPerifOn && IsPerifConnected() && IsComputerRunning())
		{
			SetPerifOn(on: true);
		}
	}

	public void TurnPerifOff()
	{
		if (m_isPerifOn)
		{
			SetPerifOn(on: false);
		}
	}

	public void SetPerifOn(bool on)
	{
		if (m_peripheral)
		{
			m_peripheral.SetOn(on);
			m_isPerifOn = on;
		}
		else
		{
			// Only the request is stored; m_isPerifOn stays unchanged until LoadPerifFromPath
			// applies it.
			m_perifSetOnLoadRequest = on;
		}
	}

	public Peripheral GetPeripheral()
	{
		return m_peripheral;
	}
}
