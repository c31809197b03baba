/// <summary>
/// Adds one imported column, "Height (Unity Units)", parsed as a float into m_height. All other
/// names fall through to the base importer.
/// </summary>
public class PartDescReservoir : PartDesc
{
    public PartDescReservoir()
    {
    }

    public override bool ImportProp(string name, string value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack)) return true;

        switch (name)
        {
            case "Height (Unity Units)":
                m_height = HTMLTableReader.GetFloatFromString(errorStack, value);
                return true;
        }

        return false;
    }

    public float m_height;
}
