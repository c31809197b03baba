/*
 * Describes CPU coolers, fans and radiators for the shop and for build compatibility.
 * SocketRequirement holds the sockets a part supports and is used by both PartDescCPUBlock and
 * PartDescCooler. Both fill it from the same "CPU Socket List" cell and ask it whether the
 * installed motherboard's socket is supported. PartDescCooler also checks its height against the
 * installed case and derives cooling factors from airflow using HeatConstants. Case fans and
 * radiators skip every socket and height check.
 */
using System;
using System.Collections.Generic;

internal class SocketRequirement
{
    /// <summary>
    /// Empty until ImportProp runs. With no sockets listed, any installed motherboard fails the
    /// check.
    /// </summary>
    public List<CpuSocket> m_socket = new List<CpuSocket>();

    /// <summary>
    /// Passes when no motherboard is installed or when its socket is in the list. The message is
    /// written only when the caller passes a non-null reason, so passing null asks for the verdict
    /// alone.
    /// </summary>
    public bool GetCompatiblity(ComputerSave computer, String uiName, ref String reason)
    {
        if (computer.motherboardID != null)
        {
            // The motherboard slot is taken to hold a PartDescMotherboard, and the cast throws
            // otherwise.
            PartDescMotherboard mobo = (PartDescMotherboard)computer.motherboardID.GetPart();
            if (!this.m_socket.Contains(mobo.m_socket))
            {
                if(reason != null)
                {
                    reason = String.Format(I2.Loc.ScriptLocalization.Inventory.Incompatible_Socket_Fan, uiName, mobo.m_socket.GetUIName());
                }
                return false;
            }
        }
        return true;
    }

    public void ImportProp(String value, GetString errorStack)
    {
        // Entries are trimmed, blank ones are skipped and duplicates are kept. Repeated calls
        // append to the list rather than replace it.
        foreach (String split in value.Split(','))
        {
            String socket = split.Trim();
            if (socket.Length > 0)
            {
                m_socket.Add((CpuSocket)HTMLTableReader.GetEnumFromString(errorStack, CpuSocketExt.s_names, socket));
            }
        }
    }

    public String GetCombinedShopPropString()
    {
        return CpuSocketExt.BuildListString(m_socket);
    }

    public String[] GetIndividualShopPropStrings()
    {
        // Returns one localized socket name per entry, in list order, for the Filters view, which
        // needs a separate pair per socket.
        String[] result = new String[m_socket.Count];
        int i = 0;
        foreach (CpuSocket s in m_socket)
        {
            result[i] = s.GetUIName();
            i++;
        }

        return result;
    }
}

internal class PartDescCPUBlock : PartDesc
{
    SocketRequirement m_socket = new SocketRequirement();

    public override Compatibility GetCompatiblity(ComputerSave computer, ref String reason)
    {
        // Case fans and radiators short-circuit past the socket check and always come back
        // COMPATIBLE.
        if (m_type != Type.CASE_FAN && m_type != Type.RADIATOR && !m_socket.GetCompatiblity(computer, m_uiName, ref reason))
        {
            return Compatibility.INCOMPATIBLE;
        }
        return Compatibility.COMPATIBLE;
    }

    public override Boolean ImportProp(String name, String value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack))
        {
            return true;
        }
        switch (name)
        {
            case "CPU Socket List":
                m_socket.ImportProp(value, errorStack);
                return true;
        }
        return false;
    }

    public override void GetShopProps(List<String> props, ShopPropsPurpose purpose)
    {
        base.GetShopProps(props, purpose);

        // Purposes other than Filters and Complete add nothing beyond the base entries.
        switch (purpose)
        {
            case ShopPropsPurpose.Filters:
                String[] sockets = m_socket.GetIndividualShopPropStrings();
                foreach(String socket in sockets)
                {
                    props.Add(I2.Loc.ScriptLocalization.ShopProp.Fan_Socket);
                    props.Add(socket);
                }
                    break;
            case ShopPropsPurpose.Complete:
                props.Add(I2.Loc.ScriptLocalization.ShopProp.Fan_Socket);
                props.Add(m_socket.GetCombinedShopPropString());
                break;
        }
    }
}

internal class PartDescCooler : PartDesc
{
    public SocketRequirement m_socket = new SocketRequirement();

    public int m_height;

    public int m_size;

    public Single m_thickness;

    /// <summary>
    /// Defaults to 1, and ImportProp resets it to 1 for a blank cell, because it multiplies the
    /// displayed fan size.
    /// </summary>
    public int m_slots = 1;

    public Single m_airflow;

    public Single m_airPressure;

    public Boolean m_noFan;

    public override Compatibility GetCompatiblity(ComputerSave computer, ref String reason)
    {
        // Only types other than case fans and radiators are checked; those two fall through to
        // COMPATIBLE.
        if (m_type != Type.CASE_FAN && m_type != Type.RADIATOR)
        {
            // The socket check runs first, so a socket mismatch returns INCOMPATIBLE even when the
            // height would also fail.
            if (!m_socket.GetCompatiblity(computer, m_uiName, ref reason))
            {
                return Compatibility.INCOMPATIBLE;
            }
            if (computer.caseID != null)
            {
                PartDescCase @case = (PartDescCase)computer.caseID.GetPart();
                // A cooler exactly at the case maximum fits. Height 160 against a 158 limit gives
                // WONT_FIT.
                if (m_height > @case.m_maxCPUFanHeight)
                {
                    if(reason != null)
                    {
                        reason = String.Format(I2.Loc.ScriptLocalization.Inventory.Too_Large, m_uiName, m_height, @case.m_maxCPUFanHeight);
                    }
                    return Compatibility.WONT_FIT;
                }
            }
        }
        return Compatibility.COMPATIBLE;
    }

    public Single GetCPUCoolingFactor()
    {
        // Applies the shared airflow formula and scales it by the water-cooling bonus for liquid
        // coolers only; every other type multiplies by 1.
        return GetCPUCoolingFactor(m_airflow) * (m_type != Type.LIQUID_COOLER ? 1f : HeatConstants.s_waterCoolingBonus);
    }

    public static float GetCPUCoolingFactor(Single airflow)
    {
        // Linear in airflow with a base term, so even zero airflow yields s_fanBaseCooling.
        return HeatConstants.s_fanBaseCooling + airflow * HeatConstants.s_fanAirFlowToCPUCoolingFactor;
    }

    public static float GetGPUCoolingFactor(Single airflow)
    {
        // Uses the same base term and airflow factor as GetCPUCoolingFactor, so both return the
        // same value for a given airflow.
        return HeatConstants.s_fanBaseCooling + airflow * HeatConstants.s_fanAirFlowToCPUCoolingFactor;
    }

    public Single GetCaseCoolingFactor()
    {
        // Has no base term, so a part with zero airflow contributes nothing to case cooling.
        return m_airflow * HeatConstants.s_fanAirFlowToCaseCoolingFactor;
    }

    public override OrientationOption GetOrientable()
    {
        if (m_type == Type.CASE_FAN)
        {
            return OrientationOption.SLOT_SPECIFIC_Y_180;
        }
        if (m_type == Type.AIR_COOLER)
        {
            return OrientationOption.Y_180;
        }
        return OrientationOption.FIXED;
    }

    public override Boolean ImportProp(String name, String value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack))
        {
            return true;
        }
        switch (name)
        {
            case "CPU Socket List":
                m_socket.ImportProp(value, errorStack);
                return true;
            case "Height":
                m_height = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Size":
                // "Mixed" is stored as 11, which GetShopProps displays as a 140 mm fan size.
                m_size = value == "Mixed" ? 11 : HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Thickness":
                // A blank thickness becomes 0 without going to the parser.
                m_thickness = value != String.Empty ? HTMLTableReader.GetFloatFromString(errorStack, value) : .0f;
                return true;
            case "Slots":
                m_slots = value != String.Empty ? HTMLTableReader.GetIntFromString(errorStack, value) : 1;
                return true;
            case "Air Flow":
                m_airflow = HTMLTableReader.GetFloatFromString(errorStack, value);
                return true;
            case "Air Pressure":
                m_airPressure = HTMLTableReader.GetFloatFromString(errorStack, value);
                return true;
            case "No Fan":
                m_noFan = HTMLTableReader.GetBoolFromString(errorStack, value);
                return true;
        }
        return false;
    }

    public override void GetShopProps(List<String> props, ShopPropsPurpose purpose)
    {
        base.GetShopProps(props, purpose);
        if (m_type != Type.RADIATOR && m_type != Type.CASE_FAN)
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.Type);
            props.Add(m_uiTypeName);
        }
        // For fanless parts only the label changes; the value is still m_airflow.
        if (m_noFan)
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.EffectiveAirflow);
        }
        else
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.AirFlow);
        }
        props.Add(m_airflow.ToCFM());
        if (m_type == Type.CASE_FAN || m_type == Type.LIQUID_COOLER || m_type == Type.RADIATOR)
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.Fan_Size);
            // Shows the per-fan size times the slot count. A size of 120 with 3 slots shows 360,
            // and Mixed with 2 slots shows 280.
            props.Add(((m_size != 11 ? m_size : 140) * m_slots).ToMM());
        }
        else
        {
            // Air coolers and any other types show sockets and height instead of fan size.
            switch (purpose)
            {
                case ShopPropsPurpose.Filters:
                    String[] sockets = m_socket.GetIndividualShopPropStrings();
                    foreach (String socket in sockets)
                    {
                        props.Add(I2.Loc.ScriptLocalization.ShopProp.Fan_Socket);
                        props.Add(socket);
                    }
                    break;
                case ShopPropsPurpose.Complete:
                    props.Add(I2.Loc.ScriptLocalization.ShopProp.Fan_Socket);
                    props.Add(m_socket.GetCombinedShopPropString());
                    break;
            }
            props.Add(I2.Loc.ScriptLocalization.ShopProp.Height);
            props.Add(m_height.ToMM());
        }
    }
}
