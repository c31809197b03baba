/*
 * Holds one competitor's description, filled column by column from an HTML table row through
 * ImportProp and then completed by Initialise, which stores the id and loads the face texture from
 * the scene's GenericAssetWrangler directory "Competitor_Faces". ImportProp must run before
 * Initialise, because Initialise reads the face name the table supplied. The getter methods build
 * lookup keys from the id and fall back to id-based defaults when a table column was left empty.
 */
using UnityEngine;

namespace ElraTor
{
    public class EsportsCompetitorDesc : HTMLTableReadable
    {
        private string m_id;

        private string m_faceName;

        private Texture2D m_face;

        private string m_gamePC;

        private string m_persistentPCID;

        private string m_finalMondayConversationID;

        public string ID
        {
            get { return m_id; }
        }

        public Texture2D Face
        {
            get { return m_face; }
        }

        public string GamePC
        {
            get { return m_gamePC; }
        }

        /// <summary>
        /// Returns true for every column it recognises and false otherwise, including when name is
        /// null; "Comment" is accepted but its value is dropped.
        /// </summary>
        public bool ImportProp(string name, string value, GetString errorStack)
        {
            if (name != null)
            {
                switch (name)
                {
                    case "Face":
                        m_faceName = value;
                        return true;

                    case "Game PC":
                        m_gamePC = value;
                        return true;

                    case "Persistent PC":
                        m_persistentPCID = value;
                        return true;

                    case "Final Monday Conversation":
                        m_finalMondayConversationID = value;
                        return true;

                    case "Comment":
                        return true;
                }
            }

            return false;
        }

        public void Initialise(string _id)
        {
            m_id = _id;

            GenericAssetWrangler.AssetDirectory directory = SceneOnlySingleton<GenericAssetWrangler>.Instance.GetDirectory("Competitor_Faces");
            if (directory != null)
            {
                // Without a Face column the asset name comes from the id, e.g. id "ABC" looks up
                // "ABC_Face".
                string id = string.IsNullOrEmpty(m_faceName) ? m_id + "_Face" : m_faceName;
                // A missing asset logs a warning and leaves m_face null, and an asset of another
                // type also ends up null through the as cast.
                m_face = directory.RetrieveAsset(id, true) as Texture2D;
            }
        }

        public string GetPersistentPCID()
        {
            // Falls back to the Game PC value, so the result is null or empty only when neither
            // column was set.
            if (string.IsNullOrEmpty(m_persistentPCID))
            {
                return m_gamePC;
            }

            return m_persistentPCID;
        }

        public string GetNameLookUp()
        {
            return "Competitor/" + m_id + "_NAME";
        }

        public string GetLocalisedName()
        {
            return GetNameLookUp().Localized();
        }

        public string GetEmailAddressLookUp()
        {
            return "Competitor/" + m_id + "_EMAIL";
        }

        public string GetLocalisedEmailAddress()
        {
            return GetEmailAddressLookUp().Localized();
        }

        public string GetFinalMondayMessageConversationID()
        {
            // Default key when the column is empty, e.g. id "ABC" gives "ABC_FINAL_MONDAY".
            if (string.IsNullOrEmpty(m_finalMondayConversationID))
            {
                return m_id + "_FINAL_MONDAY";
            }

            return m_finalMondayConversationID;
        }
    }
}
