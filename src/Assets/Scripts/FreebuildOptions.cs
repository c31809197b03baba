/*
 * Fills a scrolling list with one toggle per tool-upgrade part each time the panel is enabled. In
 * career mode or the Elrator DLC, only upgrades the career status has ever held are listed, and a
 * no-tools message stays visible until a row is added. Otherwise every tool upgrade is listed,
 * followed by a reset button whose confirmed action rebuilds the workshop through a new persistent
 * LevelLoadPersistency.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FreebuildOptions : MonoBehaviour {
    public ToggleToolUpgrade m_toolPrefab;
    public Text m_title;
    public Button m_resetPrefab;
    public ScrollRect m_list;
    public GameObject m_noToolsMessage;

    private void OnEnable() {
        // Old rows are cleared first so that enabling the panel again does not duplicate entries.
        foreach (Transform child in m_list.content) {
            Destroy(child.gameObject);
        }

        if (GameController.Get().m_gameMode == GameMode.CAREER || GameController.IsElratorDLC()) {
            m_noToolsMessage.SetActive(true);
            foreach (PartDesc partDesc in PartsDatabase.GetAllParts().Where(x => x.m_type == PartDesc.Type.TOOL_UPGRADE && CareerStatus.Get().EverHad(x.m_id)))
            {
                Instantiate(m_toolPrefab, m_list.content).Init(partDesc);
                // Hiding the message inside the loop leaves it visible only when no part matched
                // the filter.
                m_noToolsMessage.SetActive(false);
            }
        } else {
            m_noToolsMessage.SetActive(false);
            foreach (PartDesc partDesc in PartsDatabase.GetAllParts().Where(x => x.m_type == PartDesc.Type.TOOL_UPGRADE)) {
                Instantiate(m_toolPrefab, m_list.content).Init(partDesc);
            }
            
            Button resetButton = Instantiate(m_resetPrefab, m_list.content);
            resetButton.onClick.AddListener(OnReset);
        }
    }

    void OnReset() {
        MessageBox.Show(I2.Loc.ScriptLocalization.OptionsMenu.ResetWorkshop, I2.Loc.ScriptLocalization.OptionsMenu.ResetWorkshopWarning, () => {
            PCBSInput.m_isInputEnabled = false;
            // Input is switched off and every existing LevelLoadPersistency is removed at once, so
            // only the new one remains; DontDestroyOnLoad keeps that one alive across scene loads.
            foreach (var saveAndLoad in FindObjectsOfType<LevelLoadPersistency>()) {
                DestroyImmediate(saveAndLoad);
            }
            var go = new GameObject();
            DontDestroyOnLoad(go);
            var saveLoad = go.AddComponent<LevelLoadPersistency>();
            saveLoad.ResetFreebuild();
        });
    }
}
