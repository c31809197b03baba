/*
 * Renders one save file as a row in the save/load list. Instantiate clones the prefab under the
 * scroll view's content, and Init fills the name, date, mode tags, level, cash and workbench icons
 * from the file info and header. The owning menu then wires the select button through
 * SubscribeForSave or SubscribeForLoad. It may also call EnterSaveName to turn the row into an
 * inline rename field. The delete button asks for confirmation, deletes the file at the stored
 * path and makes the parent SaveLoadMenu rebuild the list.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SaveGameDisplay : MonoBehaviour
{
    public InputField enterSaveName;
    public Text saveName;
    public Text saveDate;
    public Button selectButton;
    public Image[] workbenches;
    public Text m_level;
    public Text m_cash;
    public Image m_levelprogress;
    public Button m_deleteButton;
    public GameObject m_careerInfoRoot;

    private string m_path;
    private bool m_isAuto;

    /// <summary>
    /// Called on the prefab reference, so `this` is the template. The clone is parented to the
    /// scroll rect's content so the list layout places it, and Init runs on the clone rather than
    /// on the prefab.
    /// </summary>
    public SaveGameDisplay Instantiate(System.IO.FileInfo fi, SaveGameHeader s, ScrollRect parent)
    {
        SaveGameDisplay save = Instantiate(this, parent.content.transform);
        save.Init(fi, s);
        return save;
    }

    /// <summary>
    /// Swaps the label for the input field, prefilled with the current name and focused. When
    /// editing ends, the typed text becomes the label, the field hides again and onRename receives
    /// the new name.
    /// </summary>
    public void EnterSaveName(UnityEngine.Events.UnityAction<string> onRename)
    {
        ShowInput(true);
        enterSaveName.text = saveName.text;
        enterSaveName.ActivateInputField();
        enterSaveName.onEndEdit.AddListener((string s) =>
        {
            saveName.text = s;
            ShowInput(false);
            onRename(s);
        });
    }

    public void SubscribeForSave(UnityEngine.Events.UnityAction saveAction)
    {
        // Autosave rows get a disabled select button and no listener, so they cannot be picked as
        // an overwrite target. This relies on Init having set m_isAuto first.
        selectButton.enabled = !m_isAuto;
        if (!m_isAuto)
            selectButton.onClick.AddListener(saveAction);
    }

    public void SubscribeForLoad(UnityEngine.Events.UnityAction loadAction)
    {
        selectButton.onClick.AddListener(loadAction);
    }

    private void Init(System.IO.FileInfo fi, SaveGameHeader s)
    {
        m_path = fi.FullName;
        // Autosave detection looks only at the file name prefix: a file whose name starts with
        // "auto" counts as an autosave whatever the header's save name says.
        m_isAuto = fi.Name.StartsWith("auto");
        saveName.text = s.m_saveName;
        ShowInput(false);
        saveDate.text = fi.LastWriteTime.ToString();
        if (m_isAuto)
            saveDate.text += " " + ScriptLocalization.Menu.AutoSave;
        if (s.m_hardMode)
            saveDate.text += " " + ScriptLocalization.Menu.Hard;
        // In this mode the career panel and every workbench icon are hidden, and the level, cash
        // and progress fields are left as the prefab had them.
        if (s.m_gameMode == GameMode.DLC_ESPORTS)
        {
            m_careerInfoRoot.SetActive(false);
            for (int i = 0; i < workbenches.Length; ++i)
                workbenches[i].gameObject.SetActive(false);
        }
        else
        {
            // The label shows the level one-based. The bar fills by how far kudos has moved from
            // the previous threshold (0 below the first level) toward this level's threshold,
            // capped at 1. For example, with level index 1, thresholds 100 and 250, and 175 kudos,
            // the fill is (175-100)/(250-100) = 0.5.
            int level = LevelProgression.GetZeroIndexedLevel(s.m_kudos);
            m_level.text = (level + 1).ToString();
            int previousLevel = level <= 0 ? 0 : LevelProgression.s_levelKudosThreshold[level - 1];
            m_levelprogress.fillAmount = Mathf.Min(1, (float)(s.m_kudos - previousLevel) / (LevelProgression.s_levelKudosThreshold[level] - previousLevel));
            // Cash gets group separators in the culture named by the localization entry, e.g.
            // 1234567 becomes "1,234,567" in an English culture.
            var locale = new System.Globalization.CultureInfo(ScriptLocalization.Calendar.LOCALE);
            m_cash.text = s.m_cash.ToString("N0", locale);
            for (int i = 0; i < workbenches.Length; ++i)
            {
                // A slot is shown only when the header lists a PC at that index. Slots past the
                // array's length, or all slots when the array is null, are hidden.
                bool workbenchActive = s.m_workbenchPCs != null && i < s.m_workbenchPCs.Length;
                workbenches[i].gameObject.SetActive(workbenchActive);
                if (workbenchActive)
                {
                    string pcName = s.m_workbenchPCs == null ? null : s.m_workbenchPCs[i];
                    // An empty name, or one the parts database has no description for, leaves the
                    // slot visible with its existing sprite.
                    if (!string.IsNullOrEmpty(pcName))
                    {
                        var desc = PartsDatabase.GetDesc(pcName);
                        if (desc != null)
                            workbenches[i].sprite = PartsDatabase.GetProductIcon(desc);
                    }
                }
            }
        }
        m_deleteButton.onClick.AddListener(OnDelete);
    }

    private void OnDelete()
    {
        // The file is deleted only in the accept callback. Refresh then rebuilds every row, so
        // this row is destroyed along with the rest.
        MessageBox.Show(string.Empty, string.Format(ScriptLocalization.Menu.DeleteSave, saveName.text), () =>
        {
            System.IO.File.Delete(m_path);
            GetComponentInParent<SaveLoadMenu>().Refresh();
        }, true, null, null);
    }

    /// <summary>
    /// Exactly one of the input field and the name label is visible at a time.
    /// </summary>
    private void ShowInput(bool show)
    {
        enterSaveName.gameObject.SetActive(show);
        saveName.gameObject.SetActive(!show);
    }
}
