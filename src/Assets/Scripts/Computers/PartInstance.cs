/*
 * Tracks the state of one owned hardware part: its part id, its condition (broken, new, filth),
 * its connection and power flags, a job lock, a decoration, a silicon-lottery factor and attached
 * software. The part description comes from PartsDatabase on first use and is then cached. The new
 * value and the inventory filter strings are cached the same way. None of these caches is
 * serialized, so they are rebuilt after loading, and OnDeserialization resets the new-value
 * marker. Prices are derived from the description and CareerConstants percentages. FixForVersion
 * upgrades data from older save versions and returns false for parts that should be dropped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using I2.Loc;
using LocalisationStringUtil = I2.Loc.ScriptLocalization;
using UnityEngine;

[Serializable]
public class PartInstance : IFilterPropsOwner, IDeserializationCallback
{
    #region Properties

    #endregion

    #region Public methods and functions

    /// <summary>
    /// A fresh instance is connected, powered and on the loop, and rolls a silicon-lottery factor
    /// in [1, 1 + pct/100]. With a lottery percentage of 10, the factor lands between 1.0 and 1.1.
    /// </summary>
    public PartInstance(string id)
    {
        m_partId = id;
        m_connected = true;
        m_powered = true;
        m_onLoop = true;
        m_siliconLottery = UnityEngine.Random.Range(1f, 1f + CareerConstants.s_siliconLotteryPercentage / 100f);
    }

    /// <summary>
    /// The proxy carries the same part id but points back at the original. This makes IsActive
    /// false for it, and GetPart logs an error if called on it.
    /// </summary>
    public static PartInstance CreateProxy(PartInstance pi)
    {
        var newInstance = new PartInstance(pi.m_partId);
        newInstance.m_proxyFor = pi;
        return newInstance;
    }

    /// <summary>
    /// An instance whose part id is null is treated as absent, so the caller's reference is
    /// replaced with null.
    /// </summary>
    public static void NullIfNull(ref PartInstance part)
    {
        if (part != null && part.m_partId == null)
        {
            part = null;
        }
    }

    /// <summary>
    /// Elements are replaced in place. The array itself must not be null.
    /// </summary>
    public static void NullIfNull(PartInstance[] parts)
    {
        for (int i = 0; i < parts.Length; i++)
        {
            NullIfNull(ref parts[i]);
        }
    }

    /// <summary>
    /// The description is looked up once and cached. The cache is cleared whenever FixForVersion
    /// changes the id and is empty after loading, so the next call looks it up again.
    /// </summary>
    public PartDesc GetPart()
    {
        if (IsProxy())
        {
            Debug.LogErrorFormat("Shouldn't be getting part for a proxy ({0})", m_partId);
        }

        if (m_partDesc == null)
            m_partDesc = PartsDatabase.GetDesc(m_partId);
        return m_partDesc;
    }

    public string GetPartId()
    {
        return m_partId;
    }

    public bool IsProxy()
    {
        return (m_proxyFor != null);
    }

    /// <summary>
    /// Reads the raw broken flag rather than IsBroken, so a broken flag makes the part inactive
    /// whatever its type. Disconnected parts and proxies are inactive as well.
    /// </summary>
    public bool IsActive()
    {
        if (m_broken)
            return false;
        if (!m_connected)
            return false;
        if (m_proxyFor != null)
            return false;
        return true;
    }

    public bool IsPowered()
    {
        return m_powered;
    }

    /// <summary>
    /// The broken flag only counts for part types that CanBeBroken allows.
    /// </summary>
    public bool IsBroken()
    {
        return GetPart().CanBeBroken() && m_broken;
    }

    /// <summary>
    /// Breaking also cuts power and releases any job lock. It clears the filter cache because the
    /// condition string changes from New or Used to Broken.
    /// </summary>
    public void SetBroken()
    {
        if (GetPart().CanBeBroken())
        {
            m_broken = true;
            m_powered = false;
            m_jobId = 0;

            DestroyCachedFilterProps();
        }
    }

    public bool IsFlipped()
    {
        return m_flipped;
    }

    public void SetFlipped(bool flipped)
    {
        m_flipped = flipped;
    }

    public float GetSiliconLottery()
    {
        return m_siliconLottery;
    }

    public void SetConnected(bool connected)
    {
        m_connected = connected;
    }

    public void SetPowered(bool powered)
    {
        m_powered = powered;
    }

    public bool IsOnLoop()
    {
        return m_onLoop;
    }

    public void SetOnLoop(bool onLoop)
    {
        m_onLoop = onLoop;
    }

    public string GetDecorationId()
    {
        return m_decorationId;
    }

    public void SetDecorationId(string decorationId)
    {
        m_decorationId = decorationId;
    }

    public bool IsConnected()
    {
        return m_connected;
    }

    /// <summary>
    /// Reads the component from the part's prefab, not from any instance placed in a scene.
    /// </summary>
    public T GetComponent<T>()
    {
        return PartsDatabase.GetPrefab(this.GetPart()).GetComponent<T>();
    }

    public int GetJobId()
    {
        return m_jobId;
    }

    /// <summary>
    /// A job id of 0 means unlocked. CanSell refuses any other value.
    /// </summary>
    public void LockToJob(int id)
    {
        m_jobId = id;
    }

    public void UnlockJob()
    {
        m_jobId = 0;
    }

    /// <summary>
    /// Clears the filth and the filter cache so that the New condition shows in inventory filters.
    /// </summary>
    public void SetNew()
    {
        m_isNew = true;
        m_filth = 0;
        DestroyCachedFilterProps();
    }

    /// <summary>
    /// One-time-purchase parts always count as new, whatever the stored flag says.
    /// </summary>
    public bool IsNew()
    {
        var partDesc = GetPart();
        if (partDesc.IsOneTimePurchase())
            return true;
        return m_isNew;
    }

    public float GetFilth()
    {
        return m_filth;
    }

    public void SetFilth(float filth)
    {
        // make sure cpus and rams dont get filthy
        if (GetPart().m_type != PartDesc.Type.CPU && GetPart().m_type != PartDesc.Type.RAM)
            m_filth = filth;
    }

    public bool CanSell()
    {
        return m_jobId == 0 && GetPart().m_canSell;
    }

    /// <summary>
    /// Used parts are valued at a percentage of resale, using integer arithmetic. A resale of 155
    /// at 33 percent gives 155*33/100 = 51.
    /// </summary>
    public int GetBudgetValue()
    {
        return m_isNew ? GetNewValue() : (GetResaleValue()
            * CareerConstants.s_invoiceUsedValue / 100);
    }

    public int GetResaleValue()
    {
        int price = GetPart().m_sellPrice;
        // A sell price of 200 with a 25 percent broken discount gives 150, truncated to an int.
        if (IsBroken())
            price = (int)(price * (1.0f - CareerConstants.s_brokenDiscount / 100.0f));
        return price;
    }

    public int GetNewValue()
    {
        // A value of -1 marks the cache as not yet computed. The field initializer and
        // OnDeserialization set it, so the price is computed at most once per load.
        if (m_newValue < 0)
        {
            m_newValue = GetPart().m_price;
            if (GetPart().m_type == PartDesc.Type.CASE)
            {
                // subtract any auto-instantiate parts from the value
                var slots = PartsDatabase.GetSlots(GetPart());
                foreach (var slot in slots)
                {
                    if (string.IsNullOrEmpty(slot.m_autoInstantiatePartID) == false)
                    {
                        var partDesc = PartsDatabase.GetDesc(slot.m_autoInstantiatePartID);
                        m_newValue -= partDesc.m_price;
                    }
                    if (string.IsNullOrEmpty(slot.m_autoInstantiateDecorationID) == false)
                    {
                        var decDesc = PartsDatabase.GetDesc(slot.m_autoInstantiateDecorationID);
                        m_newValue -= decDesc.m_price;
                    }
                }
            }
        }
        return m_newValue;
    }

    /// <summary>
    /// Uses the CPU or RAM maximum voltage, and 0 for any other part type.
    /// </summary>
    public float GetMaxVoltage()
    {
        var cpu = GetPart() as PartDescCPU;
        float voltage = 0.0f;
        if (cpu != null)
        {
            voltage = cpu.m_maxVoltage;
        }
        var ram = GetPart() as PartDescRAM;
        if (ram != null)
        {
            voltage = ram.m_maxVoltage;
        }
        // The voltage is raised by the brick percentage and then scaled by the lottery factor. For
        // example, 1.4 V with 10 percent gives 1.54, and a lottery of 1.05 makes it 1.617.
        return voltage
            * (100f + OverclockConstants.s_brickVoltagePercentage) / 100.0f
            * GetSiliconLottery();
    }

    /// <summary>
    /// The version argument is the save version. A false result tells the caller this part should
    /// not be kept.
    /// </summary>
    public bool FixForVersion(int version)
    {
        // Saves from before version 6 get a freshly rolled lottery factor.
        if (version < 6)
        {
            m_siliconLottery = UnityEngine.Random.Range(1f, 1f + CareerConstants.s_siliconLotteryPercentage / 100f);
        }

        if (version < 3)
        {
            // The checks read the old description before the id is rewritten.
            if (this.GetPart().m_subPart == "S340_PCIC")
            {
                m_partId = m_partId.Replace("S340_PCIC", "PCI Cover");
                // Clearing the cached description makes the next GetPart resolve the renamed id.
                m_partDesc = null;
            }
            else if (this.GetPart().m_subPart == "paean_pcicover")
            {
                m_partId = m_partId.Replace("paean_pcicover", "paean_pcisupport");
                m_partDesc = null;
            }
        }
        if (m_partId == "Case_Cooler_Master_1/Front_Lid")
        {
            m_partId = "Case_Cooler_Master_1/Front_cover";
            m_partDesc = null;
        }
        else if (m_partId == "Case_Cooler_Master_2/Beauty_Panels")
        {
            // This id is dropped rather than renamed.
            return false;
        }
        // decommission PCBAY in freebuild
        if (GameController.Get().m_gameMode == GameMode.FREEBUILD && m_partId == "PCBAY")
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Non-serialized fields skip their initializers when deserialized, so without this reset
    /// m_newValue would read 0 and be taken as an already computed price.
    /// </summary>
    public void OnDeserialization(object sender)
    {
        m_newValue = -1;
    }

    /// <summary>
    /// The cache is rebuilt lazily. SetBroken and SetNew clear it when the condition changes.
    /// </summary>
    public List<string> GetFilterProps()
    {
        if (m_cachedFilterProps == null)
            m_cachedFilterProps = GenerateFilterProps();

        return m_cachedFilterProps;
    }

    public void DestroyCachedFilterProps()
    {
        m_cachedFilterProps = null;
    }
    #endregion
    #region Private methods and functions

    // returns a list of strings for this part that should be used for filtering in the inventory
    private List<string> GenerateFilterProps()
    {
        List<string> props = new List<string>();
        var iPart = GetPart();
        // Condition entries are only added for parts that are neither one-time purchases nor
        // tools.
        bool canBeBroken = (!iPart.IsOneTimePurchase() && iPart.m_type != PartDesc.Type.TOOL);
        string strCondition;
        if (canBeBroken)
        {
            if (IsBroken())
                strCondition = LocalisationStringUtil.Inventory.Broken_FirstLetterUppercase;
            else if (IsNew())
                strCondition = LocalisationStringUtil.Inventory.New_FirstLetterUppercase;
            else
                strCondition = LocalisationStringUtil.Inventory.Used_FirstLetterUppercase;

            props.Add(I2.Loc.ScriptLocalization.Inventory.Condition);  // prop is dependent on localisation
            props.Add(strCondition);
        }

        // add the IFilterProps contribution
        var iFilterProps = GetPart().GetFilterProps();
        // The description's own filter strings follow the condition pair, if there is one.
        props.AddRange(iFilterProps);

        return props;
    }

    #endregion

    #region Fields

    private string m_partId;
    private string m_decorationId;
    [NonSerialized]
    private PartDesc m_partDesc;
    private bool m_broken;
    /// <summary>
    /// A value of 0 means the part is not locked to any job.
    /// </summary>
    private int m_jobId;
    private float m_filth = 0.0f;
    private bool m_connected;
    private bool m_powered;
    private bool m_onLoop;
    /// <summary>
    /// Non-null only on proxies created by CreateProxy.
    /// </summary>
    private PartInstance m_proxyFor;
    private float m_siliconLottery;
    public ComputerSoftware m_software;
    private bool m_flipped;
    private bool m_isNew;
    [NonSerialized]
    private int m_newValue = -1;
    [NonSerialized]
    private List<string> m_cachedFilterProps = null;

    #endregion
}
