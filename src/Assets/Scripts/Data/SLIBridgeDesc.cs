/// <summary>
/// Holds one row of the SLI bridge table. ImportProp matches each column name against known
/// headers, ignoring case under the invariant culture, stores the value, and returns false for any
/// unknown column. Flexible is true only when the value reads "yes" in any case, and the
/// asset-bundle flag is parsed by HTMLTableReader.GetBoolFromString. PartsDatabase.Load uses the
/// path and bundle flag to find the prefab, then copies the remaining fields onto it.
/// </summary>
public class SLIBridgeDesc : HTMLTableReadable
{
    public string m_assetPath = string.Empty;
    public bool m_isInAssetBundle;
    public string m_manufacturer = string.Empty;
    public string m_model = string.Empty;
    public bool m_flexible = false;
    public string m_size = string.Empty;
    public string m_type = string.Empty;

    public bool ImportProp(string name, string value, GetString errorStack)
    {
        if (IsSameString(name, "AssetPath"))
        {
            m_assetPath = value;
            return true;
        }
        else if (IsSameString(name, "Manufacturer"))
        {
            m_manufacturer = value;
            return true;
        }
        else if (IsSameString(name, "Model"))
        {
            m_model = value;
            return true;
        }
        else if (IsSameString(name, "Flexible"))
        {
            m_flexible = IsSameString(value, "yes");
            return true;
        }
        else if (IsSameString(name, "Size"))
        {
            m_size = value;
            return true;
        }
        else if (IsSameString(name, "Part Type"))
        {
            m_type = value;
            return true;
        }
        else if( IsSameString(name, "Is In Asset Bundle") )
        {
            m_isInAssetBundle = HTMLTableReader.GetBoolFromString(errorStack, value);
            return true;
        }
        else
        {
            return false;
        }
    }

    private bool IsSameString(string toCheck, string value)
    {
        return toCheck.Equals(value, System.StringComparison.InvariantCultureIgnoreCase);
    }
}
