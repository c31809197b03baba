/*
 * Lists parts using a pool of row widgets that is filled in Awake, grows when more parts are
 * needed, and never shrinks. Both Init overloads reuse the existing rows, add rows for extra parts
 * and deactivate the leftovers. With a pool of 20, 23 parts add 3 rows, and a later list of 5
 * parts deactivates 18.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class JobStatusPartsPane : MonoBehaviour
{
    /// <summary>
    /// Holds every row this pane has created, both active and inactive.
    /// </summary>
    private List<JobStatusPart> JobStatusPartList = new List<JobStatusPart>();

    public Transform            m_container;
    public JobStatusPart        m_partPrefab;
    public int                  m_numOfInstances = 20;

    #region Public Methods
    private void Awake()
    {
        for (int i = 0; i < m_numOfInstances; i++)
        {
            JobStatusPart listItem = Instantiate(m_partPrefab, m_container);
            if (listItem)
            {
                JobStatusPartList.Add(listItem);
                listItem.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Normally lists the job's new parts at invoice prices. For an esports job that isn't a side
    /// job, it lists every part of the computer assigned to the job and hides prices.
    /// </summary>
    public void Init(Job job)
    {
        PartInstance[] parts    = job.GetNewParts().ToArray();
        bool showPartPrices = true;

        if (GameController.IsEsportsDLC())
        {
            var eJob = job as ElraTor.EsportsJob;
            if (!eJob.IsASideJob())
            {
                ComputerSave computer = WorkshopController.Get().slsys.GetComputerForJob(job);
                parts = computer.GetAllParts().ToArray();
                showPartPrices = false;
            }
        }

        // First use what's already instanced and reuse them for the new parts.
        for (int i = 0; i < JobStatusPartList.Count && i < parts.Length; i++)
        {
            JobStatusPartList[i].gameObject.SetActive(true);
            JobStatusPartList[i].Init(parts[i], JobStatusPart.PriceMode.Invoice, showPartPrices);
        }

        // Instance any extra parts needed.
        for(int i = JobStatusPartList.Count; i < parts.Length; i++)
        {
            JobStatusPart listItem = Instantiate(m_partPrefab, m_container);
            JobStatusPartList.Add(listItem);
            listItem.Init(parts[i], JobStatusPart.PriceMode.Invoice, showPartPrices);
        }

        // Disable the unneeded instances.
        for (int i = parts.Length; i < JobStatusPartList.Count; i++)
        {
            JobStatusPartList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// No price flag is passed here, so every row shows its price in the given mode.
    /// </summary>
    public void Init(ComputerSave pc, JobStatusPart.PriceMode priceMode)
    {
        PartInstance[] parts = pc.GetAllParts().ToArray();

        // First use what's already instanced and reuse them for the new parts.
        for (int i = 0; i < JobStatusPartList.Count && i < parts.Length; i++)
        {
            JobStatusPartList[i].gameObject.SetActive(true);
            JobStatusPartList[i].Init(parts[i], priceMode);
        }

        // Instance any extra parts needed.
        for (int i = JobStatusPartList.Count; i < parts.Length; i++)
        {
            JobStatusPart listItem = Instantiate(m_partPrefab, m_container);
            JobStatusPartList.Add(listItem);
            listItem.Init(parts[i], priceMode);
        }

        // Disable the unneeded instances.
        for (int i = parts.Length; i < JobStatusPartList.Count; i++)
        {
            JobStatusPartList[i].gameObject.SetActive(false);
        }
    }
    #endregion
}
