/*
 * Builds sponsor descriptions from a serialized table, keyed by id. Each description then
 * initialises itself from that key: it loads textures from named asset directories and builds
 * localisation keys from the id. Initialise on the owning component must run before any lookup or
 * AllSponsors, because the dictionary is null until then.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
    public class EsportsSponsorDesc : HTMLTableReadable
    {
        private System.String m_id;
        private Texture2D m_logo = null;
        private Texture2D m_poster = null;
        private Texture2D m_chatLogo = null;

        public Texture2D Logo
        {
            get
            {
                return m_logo;
            }
        }

        public Texture2D Poster
        {
            get
            {
                return m_poster;
            }
        }

        public Texture2D ChatLogo
        {
            get
            {
                return m_chatLogo;
            }
        }

        public string ID
        {
            get
            {
                return m_id;
            }
        }

        /// <summary>
        /// Only a "Comment" column is accepted, and its value is discarded; any other column name
        /// returns false.
        /// </summary>
        public bool ImportProp(string name, string value, GetString errorStack)
        {
            switch (name)
            {
                case "Comment":
                    {
                        return true;
                    }
            }

            return false;
        }

        public void Initialise(string _id)
        {
            m_id = _id;

            // If a directory is absent, its textures stay null. A retrieved asset that is not a
            // Texture2D also becomes null through the "as" cast.
            GenericAssetWrangler.AssetDirectory assetDir = SceneOnlySingleton<GenericAssetWrangler>.Instance.GetDirectory("Sponsor");
            if (assetDir != null)
            {
                string logoPath = m_id + "_Logo";
                m_logo = assetDir.RetrieveAsset(logoPath) as Texture2D;

                string posterPath = m_id + "_Poster";
                m_poster = assetDir.RetrieveAsset(posterPath) as Texture2D;
            }

            // The chat logo uses the same "_Logo" name as the main logo but comes from a separate
            // directory.
            assetDir = SceneOnlySingleton<GenericAssetWrangler>.Instance.GetDirectory("Sponsor_ChatLogos");
            if (assetDir != null)
            {
                string logoPath = m_id + "_Logo";
                m_chatLogo = assetDir.RetrieveAsset(logoPath) as Texture2D;
            }
        }

        /// <summary>
        /// Both lookups follow the pattern "Sponsor/" + id + suffix; id "X" gives "Sponsor/X_NAME".
        /// </summary>
        public string GetNameLookUp()
        {
            return "Sponsor/" + m_id + "_NAME";
        }

        public string GetLocalisedName()
        {
            string lookUp = GetNameLookUp();
            return lookUp.Localized();
        }

        public string GetEmailAddressLookUp()
        {
            return "Sponsor/" + m_id + "_EMAIL";
        }

        public string GetLocalisedEmailAddress()
        {
            return GetEmailAddressLookUp().Localized();
        }

        /// <summary>
        /// For id "X", week 0 and happiness postfix P, the body key is "Sponsor/XP_WEEK_1" and the
        /// subject key is "Sponsor/XP_SUBJECT_WEEK_1".
        /// </summary>
        public void GetSponsorMondayMessage(EsportsPlayerScoring.HappinessLevel _sponsorHappiness, int _messagesAreForWeek, out string _bodyLookUp, out string _subjectLookUp)
        {
            string ending = EsportsPlayerScoring.GetHappinessPostFix(_sponsorHappiness);

            // Shifts the week to a one-based number in the keys. Because the int is passed by
            // value, the caller's variable is unchanged.
            _messagesAreForWeek += 1;

            _bodyLookUp = "Sponsor/" + ID + ending + "_WEEK_" + _messagesAreForWeek;
            _subjectLookUp = "Sponsor/" + ID + ending + "_SUBJECT_WEEK_" + _messagesAreForWeek;

        }

    }

    public class EsportsSponsors : MonoBehaviour
    {
        [SerializeField]
        private TextAsset m_sponsorData;

        private Dictionary<string, EsportsSponsorDesc> m_sponsors;

        /// <summary>
        /// Each call allocates a new list. Adding or removing items in it leaves the dictionary
        /// untouched, but the items are the same description objects.
        /// </summary>
        public List<EsportsSponsorDesc> AllSponsors
        {
            get
            {
                return new List<EsportsSponsorDesc>(m_sponsors.Values);
            }
        }

        public void Initialise()
        {
            m_sponsors = HTMLTableReader.GetContents<EsportsSponsorDesc>(m_sponsorData);

            foreach (var kvp in m_sponsors)
            {
                kvp.Value.Initialise(kvp.Key);
            }
        }

        public EsportsSponsorDesc GetSponsor(string _id, bool _showError = true)
        {
            if (!m_sponsors.ContainsKey(_id))
            {
                // Lets callers probe for optional sponsors without logging; the result is null
                // either way.
                if(_showError)
				    UnityEngine.Debug.LogWarning("EsportsSponsors:GetGetSponsorUnable to find Sponsor for: " + _id);
                return null;
            }
            return m_sponsors[_id];
        }
    }
}
