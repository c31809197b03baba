/*
 * Draws one job objective line, coloured by state: green when met, red when unmet, and bold orange
 * when unmet but optional, with matching status icons. In the esports DLC, a diagnose objective
 * can also fill pre-placed child rows with the objectives that diagnosis hides, and size itself to
 * fit them. Sub-rows reuse the same Init but stop after setting their status.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JobStatusObjective : MonoBehaviour
{
    public Text             m_text;
    public GameObject       m_met;
    public GameObject       m_notMet;
    public GameObject       m_notMetOptional;
    public bool             m_optional;
    public float            m_additionalHeight = 11;

    /// <summary>
    /// Child rows are placed in advance. Sub-objectives beyond their count are logged and left out.
    /// </summary>
    [SerializeField]
    private JobStatusObjective[]  m_subObjectives;
    
    [SerializeField]
    private LayoutElement   m_layoutElement;

    /// <summary>
    /// Sets text and state first. A sub-objective row returns right after that, so rows never nest
    /// more than one level.
    /// </summary>
    public void Init(Job job, Objective obj, Objective.ObjectiveVisibilty visibilty, bool _isSubObjective = false)
    {
        SetStatus(obj.GetDescription(job), obj.IsSatisified(), visibilty == Objective.ObjectiveVisibilty.ShowAsVisibleButOptional);
        
        if (_isSubObjective)
        {
            return;
        }

        // Sub-objectives currently only available for the esports DLC
        if (GameController.IsEsportsDLC() == true)
        {
            var eMainObjective = obj.GetEsportsObjective();
            // Sub-rows are shown only for a diagnose objective that has an esports objective, and
            // only when hidden objectives are allowed to show.
            if (eMainObjective != null && obj.GetType() == Objective.Type.DIAGNOSE && ElraTor.EsportsObjective.ShouldShowHiddenObjectives())
            {
                List<Objective> subObjectives = new List<Objective>();       
                foreach (var subObj in job.GetObjectives())
                {
                    if (subObj.IsObjectiveTypeHiddenByDiagnose())
                    {
                       subObjectives.Add(subObj);
                    }
                }

                if (subObjectives.Count > m_subObjectives.Length)
                {
                    Debug.LogError($"JobStatusObjective:Init:There are more sub-objectives than can be displayed. Later ones will not show. Total required: {subObjectives.Count}");
                }

                for (int i = 0; i < subObjectives.Count; ++i)
                {
                    var eSubObjective = subObjectives[i];
                    ShowSubObjective(job, i, eSubObjective);
                }

                // Fixed layout for the sub-row case: 55 plus 75 per sub-objective. For example,
                // three sub-objectives give 55 + 225 = 280. This counts every collected
                // sub-objective, including any that had no row to show in.
                m_layoutElement.preferredHeight = 55 + (subObjectives.Count * 75);
            }
        }
        else
        {
            // Height follows the wrapped text plus padding. For example, text 40 high with the
            // default 11 gives 51.
            m_layoutElement.preferredHeight = m_text.preferredHeight + m_additionalHeight;
        }
    }
    
    public static Color GetOptionalColour()
    {
        return new Color(0.992f, 0.490f, 0.0863f);
    }
    
    /// <summary>
    /// The same orange as GetOptionalColour, as an opening rich-text colour tag with no closing
    /// tag.
    /// </summary>
    public static string GetOptionalColourAsHex()
    {
        return "<color=#FD7D16>";
    }
    
    /// <summary>
    /// An optional objective is bold and uses orange instead of red while unmet. Completion always
    /// wins and turns the text green.
    /// </summary>
    public void SetStatus(string status, bool complete, bool optional = false)
    {   
        Color notMet = new Color(1,0,0);
        m_optional = optional;
        if (m_optional)
        {
            m_text.fontStyle = FontStyle.Bold;
            notMet = GetOptionalColour();
        }
        else
        {
            m_text.fontStyle = FontStyle.Normal;
        }
        m_text.text = status;
        m_text.color = complete ? new Color(0.220f, 0.690f, 0.380f) : notMet;

        m_met.SetActive(complete);
        // The plain unmet icon is for required objectives only. Optional ones use
        // m_notMetOptional, which may be left unassigned.
        m_notMet.SetActive(!complete && !m_optional);
        if (m_notMetOptional != null)
        {
            m_notMetOptional.SetActive(!complete && m_optional);
        }
    }

    /// <summary>
    /// Activates the pre-placed child row at this index and fills it as a visible, non-optional
    /// sub-objective.
    /// </summary>
    private void ShowSubObjective(Job _job, int _index, Objective _objective)
    {
        if (_index >= m_subObjectives.Length)
        {
            Debug.LogError($"JobStatusObjective:ShowSubObjective:Unable to show this objective for index: {_index}");
            return;
        }
        
        m_subObjectives[_index].gameObject.SetActive(true);
        m_subObjectives[_index].Init(_job, _objective, Objective.ObjectiveVisibilty.ShowAsVisible, true);
    }
}
