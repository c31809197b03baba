/*
 * Requires every installed pipe on the computer to be one specific pipe part, given as the
 * objective's single parameter.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsInstallPipesObjective : Objective
    {
        private string m_pipeId;

        public EsportsInstallPipesObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            // Pipe type we need
            m_pipeId = desc.GetSingleParam(forJob);

            PartDesc pipeDesc = PartsDatabase.GetDesc(m_pipeId);
            // An ID that is missing from the parts database, or that is not a pipe, is only
            // logged; the objective is still built with that ID.
            if (pipeDesc == null || pipeDesc.m_type != PartDesc.Type.PIPES)
            {
                Debug.LogErrorFormat("EsportsInstallPipesObjective {0}: Part id '{1}' doesn't exist (or isn't a pipe)", forJob.GetDesc().m_id, m_pipeId);
            }
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override string GetTagContents(Job job)
        {
            // We want this specific pipe type
            PartDescPipe desc = (PartsDatabase.GetDesc(m_pipeId) as PartDescPipe);
            // The tag shows the pipe part's own UI description.
            return desc.GetUIDescription();
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            // A computer with no pipes fails, so the check cannot pass on a build without pipes.
            if (save.pipesInstalled.Length == 0)
            {
                return false;
            }
            // Iterate through installed pipes
            foreach (WaterPipeSave pipesave in save.pipesInstalled)
            {
                // A single pipe with any other part ID fails the whole objective.
                if (pipesave.m_pipeDesc != m_pipeId)
                {
                    // Not the droid you are looking for
                    return false;
                }
            }

            // All installed pipes are the required type
            return true;
        }
    }
}
