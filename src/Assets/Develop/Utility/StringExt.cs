using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public static class StringExt
{
    private const string nbsp = "\u00A0";

    public static string Localized(this string str, bool _doMissingCheck = true)
    {
        string translation = ScriptLocalization.Get(str);
#if UNITY_EDITOR
        if(_doMissingCheck && string.IsNullOrEmpty(translation))
            Debug.LogWarningFormat("Missing loc for '{0}'", str);
#endif
        return translation;
    }

    public static string ToCash(this int value)
    {
        return "$" + (value == 0 ? "0" : value.ToString("#,###"));
    }

    public static string ToGB(this int value)
    {
        if (value >= 1000 && value % 500 == 0)
            return (value / 1000f).ToString() + nbsp + ScriptLocalization.ShopProp.Terabytes_Unit;
        return value + nbsp + ScriptLocalization.ShopProp.Gigabytes_Unit;
    }

    public static string ToGB(this float value)
    {
        return ((int)value).ToGB();
    }

    public static string ToMBs(this float value)
    {
        return value + nbsp + ScriptLocalization.ShopProp.Gigabytes_Second_Unit;
    }

    public static string ToHZ(this int value)
    {
        return value + nbsp + ScriptLocalization.ShopProp.Frequency_Unit;
    }

    public static string ToMM(this int value)
    {
        return value + nbsp + ScriptLocalization.ShopProp.Length_Unit;
    }

    public static string ToCFM(this float value)
    {
        return value + nbsp + ScriptLocalization.ShopProp.Air_Flow_Unit;
    }

    public static string ToMMH20(this float value)
    {
        return value.ToString("N2") + nbsp + ScriptLocalization.ShopProp.Air_Pressure_Unit;
    }

    public static string ToVoltage(this float value)
    {
        return value.ToString("N2") + nbsp + ScriptLocalization.ShopProp.Voltage_Unit;
    }

    public static string ToCelsius(this float value)
    {
        return value.ToString("N2") + ScriptLocalization.ShopProp.Celsius_Unit;
    }

    public static string ToCelsius(this int value)
    {
        return value + ScriptLocalization.ShopProp.Celsius_Unit;
    }

    public static string ToWattage(this int value)
    {
        return value + nbsp + ScriptLocalization.ShopProp.Wattage_Unit;
    }

    public static string ToPercentage(this int value)
    {
        return value + nbsp + "%";
    }

    public static string ToBulletPoints(this IEnumerable<string> list)
    {
        string ret = string.Empty;
        foreach (string str in list)
            ret += "• " + str + "\n";

        return ret;
    }

    public static string InBold(this string str)
    {
        return "<b>" + str + "</b>";
    }
    
    public static string InColour(this string str, Color col)
    {
        uint colour = (uint)(col.r * 255) << 16 | (uint)(col.g * 255) << 8 | (uint)(col.b * 255);
        return string.Format("<color=#{1}>{0}</color>", str, colour.ToString("X6"));
    }
    
    public static string AtSize(this string str, int size)
    {
        return string.Format("<size={0}>{1}</size>", size, str);
    }

    public static string Wrap(this string str, int chars)
    {
        if (str.Length < chars)
            return str;

        int i = chars - 1;
        for (; i > 0 && str[i] != ' '; --i) ;

        if (i == 0)
            return str;

        return str.Substring(0, i) + "\n" + str.Substring(i + 1);
    }
}
