/*
 * Gathers a workstation's power connectors and cables from its children during Awake. It picks out
 * the keyboard, mouse, mousepad, monitor and mains connectors by their id strings, then
 * initialises the non-null peripheral slots. GetPeripheralSlot only returns slots for types listed
 * in PartDesc.s_peripheralTypes. GetMotherboard prefers the case sitting in the bench slot.
 * OnConfigChange raises m_configChange for listeners.
 */
using UnityEngine;
using PCBS;
using System;

public class WorkStation : MonoBehaviour 
{
    public event Action m_configChange;
    
    public PerifBenchID m_benchID;
    public BenchSlot m_slot;
    public Transform m_rotator;
    public PowerConnector m_keyboard;
    public PowerConnector m_mouse;
    public PowerConnector m_mousePad;
    public PowerConnector m_monitor;
    public PowerConnector m_mains;
    public PowerConnector[] m_connectors;
    public Cable[] m_cables;
    public PeripheralSlot[] m_peripheralSlots;
    
    void Awake()
    {
        // includeInactive defaults to false, so only active children are gathered.
        m_connectors = GetComponentsInChildren<PowerConnector>();
        m_cables = GetComponentsInChildren<Cable>();

        foreach (PowerConnector conn in m_connectors)
        {
            // Connectors with other ids stay only in m_connectors. If two connectors share an id,
            // the later one wins.
            if (conn.id == "KEYBOARD")
            {
                m_keyboard = conn;
            }
            else if (conn.id == "MOUSE")
            {
                m_mouse = conn;
            }
            else if (conn.id == "MOUSEPAD")
            {
                m_mousePad = conn;
            }
            else if (conn.id == "HDMI")
            {
                m_monitor = conn;
            }
            else if (conn.id == "POWER")
            {
                m_mains = conn;
            }
        }

        InitPeripheralSlots();
    }

    private void InitPeripheralSlots()
    {
        if (m_benchID == PerifBenchID.None)
        {
            // Only logs; initialisation still continues.
            Debug.LogError("Bench ID not set in " + gameObject.name + ". PLEASE SET BENCH ID OR ELSE GAME WILL BREAK. THANKS :-)");
        }

        for (int i = 0; i < m_peripheralSlots.Length; ++i)
        {
            if (m_peripheralSlots[i] != null)
            {
                m_peripheralSlots[i].Init();
            }
        }
    }

    /// <summary>
    /// Types outside PartDesc.s_peripheralTypes return null, even if a slot of that type exists.
    /// </summary>
    public PeripheralSlot GetPeripheralSlot(PartDesc.Type type)
    {
        for (int i = 0; i < PartDesc.s_peripheralTypes.Length; ++i)
        {
            if (type == PartDesc.s_peripheralTypes[i])
            {
                return GetPerifSlot(type);
            }
        }

        return null;
    }

    PeripheralSlot GetPerifSlot(PartDesc.Type type)
    {
        for (int i = 0; i < m_peripheralSlots.Length; ++i)
        {
            if (m_peripheralSlots[i] != null && m_peripheralSlots[i].Type == type)
            {
                return m_peripheralSlots[i];
            }
        }

        return null;
    }

    void Start()
    {
        // An unset rotator defaults to the bench slot's transform.
        if (!m_rotator && m_slot)
        {
            m_rotator = m_slot.transform;
        }
    }

    public Motherboard GetMotherboard()
    {
        if (m_slot)
        {
            // With a bench slot present but empty, this returns null rather than searching the
            // children.
            return m_slot.GetCaseInSlot() ? m_slot.GetCaseInSlot().GetMotherboard() : null;
        }

        return GetComponentInChildren<Motherboard>();
    }

    public virtual void OnConfigChange()
    {
        if (m_configChange != null)
        {
            m_configChange.Invoke();
        }
    }
}
