using System;
using System.Collections.Generic;
using System.Linq;

namespace ElraTor
{
    /// <summary>
    /// Objective met when the second '/'-separated part of the save's wallpaper name is one of the
    /// comma-separated keys taken from the job parameter.
    /// </summary>
    [Serializable]
    public class ITSupportWallpaperObjective : Objective
    {
        private bool m_loaded; // private variable to determine if computer save is fully loaded when checking for wallpaper
        private ComputerSave m_computerSave; // private variable to access later
        private string m_objective = "err"; // private variable to access objective
        private string m_wallpaperSetKey = "err"; // private variable to access wallpaper set ID
        List<string> wallpaperSet = new List<string>();

        public ITSupportWallpaperObjective (ObjectiveDesc desc, Job forJob) : base (desc)
        {
            m_objective = desc.m_id; // set the objective

            // GetSingleParam may mark the objective invalid through the ref argument.
            m_wallpaperSetKey = desc.GetSingleParam(forJob, ref m_invalid); // set the wallpaper set ID

            // An empty key returns before the split, so wallpaperSet stays empty and
            // TestSatisifiedBy can never return true.
            if (string.IsNullOrEmpty(m_wallpaperSetKey))
            {
                UnityEngine.Debug.LogError("ITSupportWallpaperObjective: empty wallpaper parameter name");
                return;
            }

            if (m_objective == "err") // if there is an error with the objective, show an error log
            {
                UnityEngine.Debug.LogError("ITSupportWallpaperObjective : Invalid objective ID provided");
            }
            // we need to split the objectives where there is a , 
            // eg. if objective is MossFront,SmogMod then those will be two separate objectives
            wallpaperSet = m_wallpaperSetKey.Split(',').ToList();

        }

        public override void Tick()
        {
            base.Tick(); // call the base class' method 
            // m_loaded is only refreshed once TestSatisifiedBy has cached a save, so a check
            // before the next Tick after that still returns false.
            if (m_computerSave != null)
            {
                if (m_computerSave.m_software == null) // if there is no software (wallpaper) within the save
                {
                    m_loaded = false; // computer save is not fully loaded
                }
                else // if there is software (wallpaper) within the save
                {
                    m_loaded = true; // we know the computer save is loaded
                }
            }
        }

        public override void FinaliseObjective()
        {
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override string GetTagContents(Job job)
        {
            // The tag uses the whole raw key, including any commas, as the localisation term.
            return string.Format("WallpaperType/{0}", m_wallpaperSetKey).Localized(true);
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            if (save != null) // if there is a computer save
            {
                // A null save keeps the previously cached one for Tick.
                m_computerSave = save; // assign the class here to make it easier to deal with elsewhere 
            }

            // m_loaded describes the save cached at the last Tick, which need not be the save
            // passed in now.
            if (m_loaded) // if the computer save is loaded
            {
                if (save == null) // explicit null save check
                {
                    UnityEngine.Debug.LogError("ITSupportWallpaperObjective: ComputerSave object is null");
                    return false;
                }
                if (save.m_software == null) // explicit null software check 
                {
                    UnityEngine.Debug.LogError("ITSupportWallpaperObjective: ComputerSave software is null");
                    return false;
                }
                if (save.m_software.m_wallpaper == null) // explicit null wallpaper check 
                {
                    UnityEngine.Debug.LogError("ITSupportWallpaperObjective: Wallpaper object is null");
                    return false;
                }
                // decipher wallpaper exact name ...
                string[] objParts = save.m_software.m_wallpaper.Split('/');
                // A name such as "A/MossFront" gives "MossFront"; with no '/' there is nothing to
                // match, and parts after the second are ignored.
                if (objParts.Length < 2)
                {
                    return false;
                }
                string testObj = objParts[1];

                // Exact, case-sensitive match; spaces around commas in the key stay in the
                // entries.
                if (wallpaperSet.Contains(testObj))
                {
                    return true;
                }
                return false;
            }
            return false; // we cannot get assets of the wallpaper unless the computer save has been loaded to see/read the wallpaper data/name/exact
        }
    }
}
