/*
 * Shows a gift object whose visibility and tint come from a gift level, and which names the
 * competitor, team and event it belongs to when inspected. A caller passes display colours, a
 * level and a competitor id to SetUp. The id is resolved through the scene's esports story
 * singleton into a competitor, then that competitor's team, then that team's event. All three are
 * kept in fields that GetInteractions later reads. Awake runs SetUp with no data first, so the
 * gift starts hidden until configured.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
    public class EsportsGift : MonoInteractable
    {
        /// <summary>
        /// NONE sits at -1 so the three real levels start at 0; SetUp hides the object for NONE and
        /// shows and tints it for the others.
        /// </summary>
        public enum GiftLevel
        {
            NONE = -1,
            Low = 0,
            Medium,
            High,
        }

        [SerializeField]
        private Renderer m_renderer;

        private EsportsCompetitorDesc m_competitor;
        private EsportsTeamDesc m_team;
        private EsportsEventDesc m_event;

        public EsportsGift()
        {
        }

        private void Awake ()
        {
            // Passing no display info and NONE skips every lookup and deactivates the object, so
            // the colour switch that reads the display info never runs here.
            SetUp(null, GiftLevel.NONE, string.Empty);

            // Adds the outline component only when none exists and switches it off, so a prefab
            // that already carries one is left as is.
            if(m_renderer.gameObject.GetComponent<cakeslice.CustomOutline>() == null)
            {
                m_renderer.gameObject.AddComponent<cakeslice.CustomOutline>();
                m_renderer.gameObject.GetComponent<cakeslice.CustomOutline>().enabled = false;
            }

		}

        /// <summary>
        /// Compares the name against the three listed names ignoring case, so a lower-case spelling
        /// of one of them also returns true.
        /// </summary>
        public static bool IsSignedGift(string _name)
        {
            string[] signedGifts = new string[]
            {
                "C_3B2",
                "C_3B3",
                "C_3C2"
            };

            for(int i = 0; i < signedGifts.Length; i++)
            {
                if (_name.Equals(signedGifts[i], StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private EsportsCompetitorDesc GetCompetitor(string _id)
        {
            return SceneOnlySingleton<EsportsStoryDLC>.Instance.Competitors.GetCompetitor(_id);
        }

        private EsportsTeamDesc GetTeam(EsportsCompetitorDesc _competitor)
        {
            return SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeamFromCompetitor(_competitor);
        }

        private EsportsEventDesc GetEvent(EsportsTeamDesc _team)
        {
            return SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetEventFromTeam(_team);
        }

        public void SetUp(GiftDisplayCase _displayInfo, GiftLevel _level, string _locLookUp)
        {
            // Each lookup runs only when the previous step produced a value; without display info
            // the fields keep what they held before, and a missing competitor leaves team and
            // event untouched too.
            if(_displayInfo != null)
            {
                m_competitor = GetCompetitor(_locLookUp);
            }

            if(m_competitor != null)
            {
                m_team = GetTeam(m_competitor);
            }

            if(m_team != null)
            {
                m_event = GetEvent(m_team);
            }

            if (_level == GiftLevel.NONE)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(true);
                // Cyan is only the fallback for a level outside Low, Medium and High, which also
                // logs a warning; for example, Medium takes the display case's medium colour.
                Color colour = Color.cyan;
                switch (_level)
                {
                    case GiftLevel.Low:
                        colour = _displayInfo.m_lowColour;
                        break;
                    case GiftLevel.Medium:
                        colour = _displayInfo.m_medColour;
                        break;
                    case GiftLevel.High:
                        colour = _displayInfo.m_highColour;
                        break;
                    default:
                        Debug.LogWarning("EsportsGift:Unknown gift level:" + _level + " : " + this.name);
                        break;
                }
                // Renderer.material gives this renderer its own material instance, so the mask
                // colour changes only this gift.
                m_renderer.material.SetColor("_MaskColour", colour);
            }
        }

        // Called when the script is loaded or a value is changed in the inspector (Called in the editor only).
        public void OnValidate()
        {
            // Fills in the renderer from the children and then uses the renderer's object as the
            // interaction visuals, but only where the inspector left them empty.
            if (m_renderer == null)
            {
                m_renderer = GetComponentInChildren<Renderer>();
            }

            if(m_interactionVisuals == null && m_renderer != null)
            {
                m_interactionVisuals = m_renderer.gameObject;
            }
        }

        public override List<WorldInteraction> GetInteractions()
        {
            List<WorldInteraction> interactions = new List<WorldInteraction>();

            string teamText = "NOT FOUND";
            // All three lookups must have succeeded; otherwise the single, non-interactive entry
            // reads NOT FOUND.
            if (m_competitor != null && m_team != null && m_event != null)
            {
                teamText = string.Format("{0} - {1} ({2})",
                    m_competitor.GetLocalisedName(), m_team.GetLocalisedName(), m_event.GetLocalisedName());
            }
            interactions.Add(new WorldInteraction(teamText, WorldInteraction.Control.NONE));

            return interactions;
        }
    }
}
