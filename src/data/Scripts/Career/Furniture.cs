/// <summary>
/// Imports one furniture row: Cost and Min Level parse as integers, Id is accepted but not stored,
/// and any other column returns false.
/// </summary>
public class Furniture : HTMLTableReadable
{
    public int m_cost;
    public int m_minLevel;

    public bool ImportProp(string name, string value, GetString errorStack)
    {
        switch (name)
        {
            case "Id":
                break;
            case "Cost":
                m_cost = HTMLTableReader.GetIntFromString(errorStack, value);
                break;
            case "Min Level":
                m_minLevel = HTMLTableReader.GetIntFromString(errorStack, value);
                break;
            default:
                return false;
        }
        return true;
    }
}
