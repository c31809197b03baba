/*
 * A watch prop that stores a text through SetUp and shows it as its only, non-interactive entry
 * when inspected; OnValidate makes the whole object its interaction visuals.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
    public class EsportsGiftWatch : MonoInteractable
    {
        private string m_infoString;

        public EsportsGiftWatch()
        {
        }

        public void OnValidate()
        {
            m_interactionVisuals = this.gameObject;
        }

        public void SetUp(string _infoString)
        {
            m_infoString = _infoString;
        }

        public override List<WorldInteraction> GetInteractions()
        {
            List<WorldInteraction> interactions = new List<WorldInteraction>();

            // Before SetUp runs, the stored text is null.
            interactions.Add(new WorldInteraction(m_infoString, WorldInteraction.Control.NONE));

            return interactions;
        }
    }
}
