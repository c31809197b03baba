using System;
using UnityEngine;

public class ColourLib : MonoBehaviour
{
    [Serializable]
    public class NamedColour
    {
        public string m_name;
        public Color[] m_colours;
    }

    public string m_name;
    public NamedColour[] m_colours = new NamedColour[0];

    // The colours stored under a name, or null when the library has none by that name.
    public Color[] Get(string name)
    {
        if (m_colours != null)
        {
            foreach (NamedColour colour in m_colours)
            {
                if (colour != null && colour.m_name == name)
                {
                    return colour.m_colours;
                }
            }
        }
        return null;
    }
}
