/*
 * Holds one team read from a row of the team table. ImportProp fills raw fields column by column
 * as the table is read. Initialise, called afterwards with the row key, sets the id, resolves
 * competitor ids into competitor descriptions and loads the logo, banner, poster and flag textures
 * by name. Later calls only read that state: per-round values that fall back to the last entry,
 * and localisation keys built from the franchise or team id. Sponsors must be loaded when the row
 * is read, and competitors when Initialise runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace ElraTor
{
    public class EsportsTeamDesc : HTMLTableReadable
    {
        /// <summary>
        /// Set only in Initialise from the table key, not by ImportProp; several lookup keys are
        /// built from it.
        /// </summary>
        private string m_id;
        /// <summary>
        /// Set from the Franchise column and used to build asset names, localisation keys and the
        /// manager letter.
        /// </summary>
        private string m_franchise;

        /// <summary>
        /// Raw ids from the Competitors column. Initialise trims them in place and resolves them
        /// into m_competitors at the same indices.
        /// </summary>
        private string[] m_competitorIDs;

        private string m_workshopScene;

        /// <summary>
        /// Same length and order as m_competitorIDs; each slot holds whatever the competitor
        /// registry returned for that id.
        /// </summary>
        private EsportsCompetitorDesc[] m_competitors;

        private EsportsSponsorDesc m_initialSponsor;

        private Texture2D m_logoSmall;

        private Texture2D m_banner;

        private Texture2D m_poster;

        private Texture2D m_countryFlag;

        private string m_countryFlagName;

        private float m_ability;

        /// <summary>
        /// The index is the round number. The capacity of 4 is only an initial allocation, not a
        /// limit, and values are appended in column order.
        /// </summary>
        private List<int> m_perRoundBudgets = new List<int>(4);

        private List<int> m_perRoundEasyBudgets = new List<int>(4);

        private int m_budgetRating;

        private int m_likesToJoin;

        private List<int> m_perRoundPunishmentLikes = new List<int>(4);

        private Color m_brandEmissiveColour = Color.black;

        private int m_previousEndWeekLookUpIndex = -1;
        
        public string ID
        {
            get { return m_id; }
        }

        public string Franchise
        {
            get { return m_franchise; }
        }
        
        public Texture2D LogoSmall
        {
            get { return m_logoSmall; }
        }
        
        public Texture2D Banner
        {
            get { return m_banner; }
        }
        
        public Texture2D Poster
        {
            get { return m_poster; }
        }
        
        public Texture2D Flag
        {
            get { return m_countryFlag; }
        }

        public string WorkshopScene
        {
            get { return m_workshopScene; }
        }
        
        public ReadOnlyCollection<EsportsCompetitorDesc> Competitors
        {
            get
            {
                // Wraps the array without copying it, so callers can read entries but not replace
                // them.
                return Array.AsReadOnly(m_competitors);
            }
        }
        public EsportsSponsorDesc InitialSponsor
        {
            get { return m_initialSponsor; }
        }
        
        public float Ability
        {
            get { return m_ability; }
        }

        public int BudgetRating
        {
            get { return m_budgetRating; }
        }

        /// <summary>
        /// Falls back to the last known budget when the round is past the end of the list. E.g.
        /// with budgets [100, 200, 300], round 1 gives 200, while round 5 logs a warning and gives
        /// 300; an empty list gives 0.
        /// </summary>
        public int GetBudget(int _round)
        {
            if (_round >= m_perRoundBudgets.Count)
            {
                Debug.LogWarningFormat("EsportsTeamDesc:GetBudget:Team [{0}] do not have a budget for this round [{1}], check spreadsheet ",
                    m_id, _round);
                if (m_perRoundBudgets.Count == 0)
                {
                    return 0;
                }
                
                return m_perRoundBudgets[m_perRoundBudgets.Count - 1];
            }
            return m_perRoundBudgets[_round];
        }

        /// <summary>
        /// Uses the same fallback as GetBudget, but over the easy-budget list, which is filled
        /// separately and may differ in length.
        /// </summary>
        public int GetEasyBudget(int _round)
        {
            if (_round >= m_perRoundEasyBudgets.Count)
            {
                Debug.LogWarningFormat("EsportsTeamDesc:GetEasyBudget:Team [{0}] do not have a budget for this round [{1}], check spreadsheet ",
                    m_id, _round);
                if (m_perRoundEasyBudgets.Count == 0)
                {
                    return 0;
                }
                
                return m_perRoundEasyBudgets[m_perRoundEasyBudgets.Count - 1];
            }
            return m_perRoundEasyBudgets[_round];
        }

        public Color BrandEmissiveColour
        {
            get { return m_brandEmissiveColour; }
        }

        public int LikesRequiredToJoin
        {
            get { return m_likesToJoin; }
        }
        /// <summary>
        /// Uses the same last-entry fallback. An empty list, as left by a blank punishment cell,
        /// logs the warning and returns 0 for any round.
        /// </summary>
        public int GetPunishmentLikesForRound(int _round)
        {
            if (m_perRoundPunishmentLikes == null)
            {
                return 0;
            }
            
            if (_round >= m_perRoundPunishmentLikes.Count)
            {
                Debug.LogWarningFormat("EsportsTeamDesc:GetBudget:Team [{0}] do not have a punishment likes for this round [{1}], check spreadsheet ",
                    m_id, _round);
                if (m_perRoundPunishmentLikes.Count == 0)
                {
                    return 0;
                }
                return m_perRoundPunishmentLikes[m_perRoundPunishmentLikes.Count - 1];
            }
            return m_perRoundPunishmentLikes[_round];
        }
        /// <summary>
        /// Returns true when the column name is handled, including Comment, which is accepted and
        /// ignored. Returns false for a null or unknown name. There is no Id case, because the id
        /// comes from Initialise.
        /// </summary>
        public bool ImportProp(string name, string value, GetString errorStack)
        {
            if (name != null)
            {
                switch (name)
                {
                    case "Franchise":
                        m_franchise = value;
                        return true;
                    case "Competitors":
                    {
                        // Splits on commas and drops empty pieces, e.g. "A, B,,C" gives "A", " B"
                        // and "C". Leading spaces remain until Initialise trims them.
                        string[] separators = new string[1]
                        {
                            ","
                        };
                        m_competitorIDs = value.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        return true;
                    }
                    case "Workshop":

                        m_workshopScene = value;
                        return true;

                    case "Comment":
                        return true;

                    case "Initial Sponsor":

                        // Resolved at read time from the sponsor registry, so sponsors must
                        // already be loaded when this table is read.
                        m_initialSponsor = SceneOnlySingleton<EsportsStoryDLC>.Instance.Sponsors.GetSponsor(value);
                        return true;

                    case "Ability":

                        m_ability = HTMLTableReader.GetFloatFromString(errorStack, value);
                        return true;

                    case "New Budget":
                    // Both columns share this parser, and the column name picks the target list.
                    // Values are appended, so a repeated column extends the list rather than
                    // replacing it.
                    case "New Easy Budget":
                    {
                        string[] separators = new string[1]
                        {
                            ","
                        };
                        string[] budgetEntries = value.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string entry in budgetEntries)
                        {
                            string trimmedEntry = entry.Trim();
                            // An unparsable entry is skipped with a warning, which shifts later
                            // rounds down. E.g. "100, x, 300" stores [100, 300], so round 1 reads
                            // 300.
                            if (int.TryParse(trimmedEntry, out var budget))
                            {
                                if (name == "New Easy Budget")
                                {
                                    m_perRoundEasyBudgets.Add(budget);
                                }
                                else
                                {
                                    m_perRoundBudgets.Add(budget);
                                }
                            }
                            else
                            {
                                Debug.LogWarningFormat(
                                    "EsportsTeamDesc:Unable to parse [{0}] budgets properly [{1}], wrong values will be used. This is an issue with a team in Franchise: [{2}]. Try opening the 'DLC1 - EsportsTeams.html file' in Chrome to see if anything looks wrong ",
                                    name, value, m_franchise);
                            }
                        }

                        return true;
                    }
                    case "Budget Rating":

                        m_budgetRating = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;

                    case "Flag Name":

                        m_countryFlagName = value;
                        return true;

                    case "Brand Emissive Colour":

                        m_brandEmissiveColour = HTMLTableReader.GetColorFromString(errorStack, value);
                        return true;

                    case "Likes To Join":

                        m_likesToJoin = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;

                    case "Punishment Likes Per Week":
                    {
                        // A blank cell leaves the list empty, which GetPunishmentLikesForRound
                        // treats as 0 for every round.
                        if (String.IsNullOrEmpty(value))
                        {
                            return true;
                        }
                        
                        string[] separators = new string[1]
                        {
                            ","
                        };
                        string[] likesEntries = value.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string entry in likesEntries)
                        {
                            string trimmedEntry = entry.Trim();
                            if (int.TryParse(trimmedEntry, out var punishmentLikes))
                            {
                                m_perRoundPunishmentLikes.Add(punishmentLikes);
                            }
                            else
                            {
                                Debug.LogWarningFormat(
                                    "EsportsTeamDesc:Unable to parse punishment likes properly [{0}], wrong values will be used. This is an issue with a team in Franchise: [{1}]. Try opening the 'DLC1 - EsportsTeams.html file' in Chrome to see if anything looks wrong ",
                                    value, m_franchise);
                            }
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Must run after ImportProp has filled the row and after the competitor registry is ready.
        /// Competitors keep their column order, so indices from GetIndexForCompetitor match the
        /// spreadsheet order.
        /// </summary>
        public void Initialise(string _id)
        {
            m_id = _id;
            // With no ids, the array is left unassigned and only a warning is logged.
            if (m_competitorIDs.Length > 0)
            {
                m_competitors = new EsportsCompetitorDesc[m_competitorIDs.Length];
            }
            else
            {
                Debug.LogWarning("EsportsTeamDesc:Initialise:No teams set up");
            }
            
            for (int i = 0; i < m_competitorIDs.Length; i++)
            {
                // Trimming here removes the spaces that follow commas in the sheet before the id
                // is looked up.
                m_competitorIDs[i] = m_competitorIDs[i].Trim();
                m_competitors[i] = SceneOnlySingleton<EsportsStoryDLC>.Instance.Competitors.GetCompetitor(m_competitorIDs[i]);
            }

            // Each texture lookup is skipped when its directory is absent, which leaves that
            // texture null. The asset name is the franchise plus a suffix, e.g. franchise
            // COMPANY_A gives COMPANY_A_Logo_Small. The as cast also yields null when the asset is
            // not a Texture2D.
            GenericAssetWrangler.AssetDirectory directory = SceneOnlySingleton<GenericAssetWrangler>.Instance.GetDirectory("Team_Logos");
            if (directory != null)
            {
                string id;
                id = m_franchise + "_Logo_Small";
                UnityEngine.Object asset = directory.RetrieveAsset(id, true);
                m_logoSmall = asset as Texture2D;
            }
            
            directory = SceneOnlySingleton<GenericAssetWrangler>.Instance.GetDirectory("Team_Banners");
            if (directory != null)
            {
                string id;
                id = m_franchise + "_Banner";
                UnityEngine.Object asset = directory.RetrieveAsset(id, true);
                m_banner = asset as Texture2D;
            }
            
            directory = SceneOnlySingleton<GenericAssetWrangler>.Instance.GetDirectory("Team_Posters");
            if (directory != null)
            {
                string id;
                id = m_franchise + "_Poster";
                UnityEngine.Object asset = directory.RetrieveAsset(id, true);
                m_poster = asset as Texture2D;
            }
            
            // The flag uses the Flag Name column as its asset name instead of the franchise.
            directory = SceneOnlySingleton<GenericAssetWrangler>.Instance.GetDirectory("Flags");
            if (directory != null)
            {
                string id = m_countryFlagName;
                UnityEngine.Object asset = directory.RetrieveAsset(id, true);
                m_countryFlag = asset as Texture2D;
            }
        }

        public string GetLocalisedName()
        {
            // The key is built from the franchise, e.g. COMPANY_A gives Team/COMPANY_A_NAME before
            // localisation.
            string lookup = "Team/" + m_franchise + "_NAME";
            return lookup.Localized();
        }
        
        public string GetLocalisedDescription()
        {
            string lookup = "Team/" + m_franchise + "_DESCRIPTION";
            return lookup.Localized();
        }

        /// <summary>
        /// Keyed by team id, unlike GetCEOEmailAddressLookUp, which uses the franchise. E.g. team
        /// id TEAM_A_1 gives Team/TEAM_A_1_EMAIL, while franchise COMPANY_A gives
        /// Team/COMPANY_A_EMAIL.
        /// </summary>
        public string GetEmailAddressLookUp()
        {
            return "Team/" + ID + "_EMAIL";
        }
        
        public string GetLocalisedEmailAddress()
        {
            return GetEmailAddressLookUp().Localized();
        }
        
        public string GetCEOEmailAddressLookUp()
        {
            return "Team/" + Franchise + "_EMAIL";
        }
        
        public string GetLocalisedCEOEmailAddress()
        {
            return GetCEOEmailAddressLookUp().Localized();
        }

        /// <summary>
        /// Returns the unlocalised key; GetLocalisedPleaseJoinMessageShort localises it.
        /// </summary>
        public string GetPleaseJoinShortLookUp()
        {
            string lookup = "Team/" + ID + "_PLEASE_JOIN_SHORT";
            return lookup;
        }

        public string GetLocalisedPleaseJoinMessageShort()
        {
            string lookup = GetPleaseJoinShortLookUp();
            return lookup.Localized();
        } 

        /// <summary>
        /// Returns the raw key Team/&lt;id&gt;_PLEASE_JOIN_LONG; GetLocalisedPleaseJoinMessageLong
        /// localises it.
        /// </summary>
        public string GetLocalisedPleaseJoinLongLookUp()
        {
            string lookup = "Team/" + ID + "_PLEASE_JOIN_LONG";
            return lookup;
        }
                
        public string GetLocalisedPleaseJoinMessageLong()
        {
            string lookup = GetLocalisedPleaseJoinLongLookUp();
            return lookup.Localized();
        }

        /// <summary>
        /// Joins localised member names with ", " and writes MISSING for a slot the registry could
        /// not resolve. E.g. three slots with a null middle one give "&lt;name1&gt;, MISSING,
        /// &lt;name3&gt;". No separator follows the last entry.
        /// </summary>
        public string GetLocalisedTeamMembersAsSingleString()
        {
            string memberList = string.Empty;
            for (int i = 0; i < m_competitors.Length; ++i)
            {
                if (m_competitors[i] == null)
                {
                    memberList += "MISSING";
                }
                else
                {
                    memberList += m_competitors[i].GetLocalisedName();
                }
                if (i != m_competitors.Length -1 )
                {
                    memberList += ", ";
                }
            }
            return memberList;
        }
        
        /// <summary>
        /// Matches competitor IDs case-insensitively and returns the first matching slot, or -1
        /// with a warning when none matches.
        /// </summary>
        public int GetIndexForCompetitor(string _id)
        {
            for (int i = 0; i < m_competitors.Length; ++i)
            {
                if (String.Equals(m_competitors[i].ID, _id, StringComparison.InvariantCultureIgnoreCase))
                {
                    return i;
                } 
            }
            
            Debug.LogWarning("EsportsTeamDesc:GetCompetitorIndex:Unable to find Competitor Index for: " + _id);
                   
            return -1;
        }
        
        /// <summary>
        /// Returns null for an index at or past the end of the competitor array.
        /// </summary>
        public EsportsCompetitorDesc GetCompetitorByIndex(int _index)
        {
            if (_index < m_competitors.Length)
            {
                return m_competitors[_index];
            }

            return null;
        }
        
        /// <summary>
        /// The key is Team/ followed by the team id, the happiness postfix, an underscore and the
        /// round number. E.g. team TEAM_A_1, round 2 and postfix P give Team/TEAM_A_1P_2 for the
        /// body and Team/TEAM_A_1P_2_SUBJECT for the subject.
        /// </summary>
        public void GetTeamManagerMondayMessage(EsportsPlayerScoring.HappinessLevel _managerHappiness, int _messagesAreForRound, out string _bodyLookUp, out string _subjectLookUp)
        {
            string postFixForHappiness = EsportsPlayerScoring.GetHappinessPostFix(_managerHappiness);
            string lookupTemplate = "Team/" + ID + postFixForHappiness + "_" + _messagesAreForRound;

            _bodyLookUp = lookupTemplate;
            _subjectLookUp = lookupTemplate + "_SUBJECT";
        }
        
        /// <summary>
        /// Builds Email/BETA_MANAGER_BUDGET_&lt;id&gt;_BODY from the team id;
        /// GetTeamManagerBudgetMessageLookUp returns the same string.
        /// </summary>
        public string GetTeamManagerBudgetLookUpFromIndex()
        {
            string result = "Email/BETA_MANAGER_BUDGET_" + m_id + "_BODY";

            return result;
        }

        public string GetTeamManagerBudgetMessageLookUp()
        {
            string lookup = GetTeamManagerBudgetLookUpFromIndex();
            return lookup;
        }

        /// <summary>
        /// Picks a suffix by gift level and prefixes it with the character at index 8 of the
        /// franchise. E.g. COMPANY_A at High gives Team/A_WATCH_GOLD. An unknown level logs a
        /// warning and yields Team/A with no suffix. The franchise must be at least nine characters
        /// long, or Substring throws.
        /// </summary>
        public string GetManagerGiftLookUp(EsportsGift.GiftLevel giftLevel)
        {
            string gift = string.Empty;
            switch (giftLevel)
            {
                case EsportsGift.GiftLevel.Low:
                    gift = "_WATCH_BRONZE";
                    break;
                case EsportsGift.GiftLevel.Medium:
                    gift = "_WATCH_SILVER";
                    break;
                case EsportsGift.GiftLevel.High:
                    gift = "_WATCH_GOLD";
                    break;
                default:
                    Debug.LogWarning("GiveManagerGifts:Unknown Gift Level: " + giftLevel);
                    break;
            }

            string manager = Franchise.Substring(8, 1);
            string giftLookUp = "Team/" + manager + gift;
            
            return giftLookUp;
        }
        


        
        /// <summary>
        /// Uses the same index-8 character. E.g. COMPANY_A with a lost league gives
        /// Email/A_LG4_CEO_LOSE_SUBJECT and Email/A_LG4_CEO_LOSE_BODY.
        /// </summary>
        public void GetCEOFinalMondayEmailInfo(bool _wonLeague, out string _subject, out string _body)
        {
            string manager = Franchise.Substring(8, 1);
            string BaseLookup = string.Format("Email/{0}_LG4_CEO_", manager);

            string win_lose = "WIN_";
            if (!_wonLeague)
            {
                win_lose = "LOSE_";
            }

            _subject = BaseLookup + win_lose + "SUBJECT";
            _body = BaseLookup + win_lose + "BODY";

        }
        /// <summary>
        /// Maps three known franchises to fixed team ids; any other franchise returns the literal
        /// NO FAKE ID.
        /// </summary>
        public string IDForTextMessages()
        {
            string result = "NO FAKE ID";
            switch (m_franchise)
            {
                case "COMPANY_A":
                    result = "TEAM_A_1";
                    break;
                case "COMPANY_B":
                    result = "TEAM_B_2";
                    break;
                case "COMPANY_C":
                    result = "TEAM_C_3";
                    break;
            }

            return result;
        }
    }

}
