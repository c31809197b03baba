/*
 * Rebuilds the list of objective rows for a job, then moves every optional row to the end while
 * keeping their relative order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JobStatusObjectivePane : MonoBehaviour
{
    public Transform                m_contents;
    public JobStatusObjective       m_objectivePrefab;

    /// <summary>
    /// In hidden mode, only objectives that are both hidden and satisfied are listed. Objectives
    /// whose visibility is "do not show", or that are diagnose sub-objectives, are always skipped;
    /// their parent diagnose row draws the sub-objectives itself.
    /// </summary>
    public void Init(Job job, bool hidden = false)
    {
        List<Objective> objs   = job.GetObjectives();
        UnityExt.DestroyAllChildren(m_contents);
        for (int i = 0; i < objs.Count; i++)
        {
            if(hidden && (!objs[i].IsHidden() || !objs[i].IsSatisified()))
            {
                continue;
            }

            Objective.ObjectiveVisibilty visibility = objs[i].GetObjectUIVisibility(job);
            if (visibility == Objective.ObjectiveVisibilty.DoNotShow)
            {
                continue;
            }

            if (visibility == Objective.ObjectiveVisibilty.DiagnoseSubObjectiveHidden || visibility == Objective.ObjectiveVisibilty.DiagnoseSubObjectiveVisible)
            {
                continue;
            }

            var objWidget = Instantiate(m_objectivePrefab, m_contents);
            objWidget.Init(job, objs[i], visibility);
        }

        // Each optional row is moved to the end in turn, so optional rows keep their original
        // order after the required ones.
        var objectives = m_contents.GetComponentsInChildren<JobStatusObjective>();
        foreach (var obj in objectives)
        {
            if (obj.m_optional)
            {
                obj.transform.SetAsLastSibling();
            }
        }
    }
}
