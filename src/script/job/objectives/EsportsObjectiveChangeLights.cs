/*
 * Reuses InstallLightsObjective unchanged, adding only a constructor that forwards the description
 * and job.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsObjectiveChangeLights : InstallLightsObjective
    {

        public EsportsObjectiveChangeLights(ObjectiveDesc desc, Job forJob) : base(desc, forJob)
        {
        }
    }
}
