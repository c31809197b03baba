/*
 * A per-program description of id, icon, panel prefab, window sizes, memory use and install rules,
 * read by the desktop, start menu, task bar and icons.
 */
using UnityEngine;

public class OSProgramDesc : MonoBehaviour
{
    public string m_id;
    /// <summary>
    /// Ids without a slash are looked up under "OSProgramName/", while ids that already contain a
    /// path, such as user-file names, are localized as they are.
    /// </summary>
    public string m_uiName{
        get{
            return m_id.IndexOf('/') < 0 ? ("OSProgramName/" + m_id).Localized() : m_id.Localized();
        }
    }
    public Sprite m_icon;
    public GameObject m_panel;
    public string m_minSpecs;
    public float m_minWidth = 100;
    public float m_minHeight = 100;
    public float m_initWidth = 100;
    public float m_initHeight = 100;
	public float m_gbMem = 0.1f;
	public bool m_canBeUninstalled = true;
    public int m_installTime = 60;
    public int m_removeTime = 30;
    public bool m_resizable = true;
    public bool m_canBeInstalled = true;
    public float m_autoCloseTime = -1;
}
