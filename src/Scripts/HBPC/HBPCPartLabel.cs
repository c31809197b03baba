using UnityEngine;

using I2.Loc;

/// <summary>
/// Designates "name" object as a part label for PartInspection state
/// </summary>
public class HBPCPartLabel : MonoBehaviour
{
    /// <summary>
    /// Localized text shown as this part's label.
    /// </summary>
    public LocalizedString m_label;
}
