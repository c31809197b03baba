/*
 * Registers the workshop UI root with the game controller and publishes its child UI panels
 * through static fields, so other code can reach each panel without holding a reference to this
 * object. On Awake it searches the whole child hierarchy for one component of each panel type,
 * then sets the starting visibility: inventory shown, job result and PC stats hidden, and the
 * difficulty menu hidden when it exists. Because the fields are static, each Awake overwrites
 * whatever an earlier instance stored.
 */
using UnityEngine;
using ElraTor;
using PCBS;

public class WorkshopUI : MonoBehaviour
{
    public static DaySummary m_daySummary;
    [HideInInspector]
    public static Inventory m_inventory;
    public static Storage m_storageUI;
    [HideInInspector]
    public static WorkingOnPC m_workingOnPC;
    [HideInInspector]
    public static PipeRouting m_pipeRouting;
    [HideInInspector]
    public static JobStatus m_jobStatus;
    [HideInInspector]
    public static JobResult m_jobResult;
    public static PCStats m_pcStats;
    [HideInInspector]
    public static Manifest m_manifest;
    [HideInInspector]
    public static RenameCompany m_renameCompany;
    [HideInInspector]
    public static FreebuildOptions m_freebuildOptions;
    public static Credits m_credits;
    [HideInInspector]
    public static ElraTor.DifficultySettingsMenu m_dlcDifficultySettings;

    private T FindUI<T>() where T : Component
    {
        // Passing true makes the search include inactive children, so hidden panels are still
        // found; the result is null when no child has the component.
        return GetComponentInChildren<T>(true);
    }

    private void Awake()
    {
        GameController.Get().AddUI(gameObject);
        m_workingOnPC = FindUI<WorkingOnPC>();
        m_jobStatus = FindUI<JobStatus>();
        m_jobResult = FindUI<JobResult>();
        m_pcStats = FindUI<PCStats>();
        m_manifest = FindUI<Manifest>();
        m_inventory = FindUI<Inventory>();
        m_daySummary = FindUI<DaySummary>();
        m_storageUI = FindUI<Storage>();
        m_pipeRouting = FindUI<PipeRouting>();
        m_renameCompany = FindUI<RenameCompany>();
        m_freebuildOptions = FindUI<FreebuildOptions>();
        m_credits = FindUI<Credits>();
        m_dlcDifficultySettings = FindUI<ElraTor.DifficultySettingsMenu>();
        // Only the difficulty menu is checked for null; these three panels are used directly, so
        // each must exist among the children.
        m_inventory.gameObject.SetActive(true);
        m_jobResult.gameObject.SetActive(false);
        m_pcStats.gameObject.SetActive(false);

        if (m_dlcDifficultySettings != null) {
            m_dlcDifficultySettings.gameObject.SetActive(false);
        }
    }
}
