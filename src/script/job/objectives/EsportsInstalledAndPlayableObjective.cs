/*
 * Requires a given game to be installed on one of the computer's storage drives, and the computer
 * to meet a set of program requirements. The game ID comes from the first parameter and the
 * requirements ID from the second parameter list. Both descriptors are looked up lazily and cached
 * in non-serialised fields, so after a save is loaded they are resolved again on first use. The
 * test checks for the game first and only then assesses the requirements.
 */
using System;
using System.Linq;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsInstalledAndPlayableObjective : Objective
    {
        private string                  m_gameID;
        [NonSerialized] EsportsGameDesc m_game;

        private string                          m_requirementsID;
        [NonSerialized] ProgramRequirementsDesc m_requirements;

        public EsportsInstalledAndPlayableObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            m_gameID = m_desc.m_params[0];
            m_requirementsID = m_desc.m_params2[0];
        }
        private EsportsGameDesc Game
        {
            get
            {
                // The lookup repeats on each access for as long as it keeps returning null,
                // logging a warning each time.
                if (m_game == null)
                {
                    m_game = SceneOnlySingleton<EsportsStoryDLC>.Instance.Games.GetGame(m_gameID);
                    if (m_game == null)
                    {
                        Debug.LogWarning("EsportsInstalledAndPlayableObjective:Can't match game:" + m_gameID);
                    }
                }
                return m_game;
            }
        }
        private ProgramRequirementsDesc Requirements
        {
            get
            {
                if (m_requirements == null)
                {
                    // Ask the CareerDesc for matching requirements
                    m_requirements = CareerDesc.GetProgramRequirements(m_requirementsID);
                    if (m_requirements == null)
                    {
                        // Logs the raw second parameter, which is the same value held in
                        // m_requirementsID.
                        Debug.LogWarning("EsportsInstalledAndPlayableObjective:Can't match requirements:" + m_desc.m_params2[0]);
                    }
                }
                return m_requirements;
            }
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override void UnlockReplaceableParts(ComputerSave save)
        {
            // Only parts of these types are handed to the base overload to be unlocked for
            // replacement.
            PartDesc.Type[] relevantPartTypes = new PartDesc.Type[]
            {
                PartDesc.Type.CPU,
                PartDesc.Type.GPU,
                PartDesc.Type.RAM,
                PartDesc.Type.HDD,
                PartDesc.Type.SSD,
                PartDesc.Type.M2,
                PartDesc.Type.LIGHTING,
                PartDesc.Type.CASE_FAN
            };
            UnlockReplaceableParts(save, relevantPartTypes);
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override string GetDescription(Job job)
        {
            const string MAINFRAME_TOOLTIP_KEY = "Objectives/ESPORTS_DLC_INSTALLED_AND_PLAYABLE";
            const string ARENA_TOOLTIP_KEY = "Objectives/ESPORTS_DLC_INSTALLED_AND_PLAYABLE_ARENA";

            string toolTipKey = MAINFRAME_TOOLTIP_KEY;
            // The arena scene uses its own wording; every other scene falls back to the mainframe
            // key.
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.IsCurrentSceneTheArena())
            {
                toolTipKey = ARENA_TOOLTIP_KEY;
            }

            string localTip = toolTipKey.Localized();
            return string.Format(localTip, Game.GetLocalisedName());
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            bool computerHasGame = false;
            // Empty slots, and drives without software or a program list, are skipped. The scan
            // stops at the first drive whose programs include the game's ID.
            foreach (PartInstance part in save.allStorageSlots)
            {
                if (part == null)
                {
                    continue;
                }

                if (part.m_software == null || part.m_software.m_programs == null)
                {
                    continue;
                }

                computerHasGame = part.m_software.m_programs.Contains(Game.ID);

                // We already found our game, why continue?
                if (computerHasGame)
                {
                    break;
                }
            }

            // Bail on missing game
            if (!computerHasGame)
            {
                // When the game is absent, the requirements are never assessed.
                return false;
            }

            // Assess requirements based on our info we can find
            bool assessMet = Requirements.Assess(save);
            // Once the game is found, the result of Assess on the saved computer alone decides the
            // outcome.
            return assessMet;
        }
    }
}
