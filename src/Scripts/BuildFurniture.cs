/*
 * Stands in for furniture not yet built: once the player's level from kudos reaches the
 * furniture's minimum and the cost is paid, a held interaction swaps this object for the target.
 * Awake hides the target, marks a contained workbench slot as unbuilt and adds disabled outlines.
 * DoBuild reverses this and asks the save/load system to refresh its slots.
 */
using I2.Loc;

using UnityEngine;
using System.Collections.Generic;
using cakeslice;
public class BuildFurniture : MonoInteractable
{

    public string m_furnitureId;
    public GameObject m_visuals;
    public GameObject m_unbuiltVisuals;
    public GameObject m_target;

    /// <summary>
    /// Looked up in Start; for an unknown id it stays null, and GetInteractions then logs an error
    /// and offers nothing.
    /// </summary>
    private Furniture m_furniture;
    private CustomOutline[] m_outlines;

    private BenchSlot m_benchslot;

    private void Awake()
    {
        m_target.SetActive(false);
        // includeInactive is needed because the target was just deactivated; only workbench slots
        // are tracked, since BenchSlot marks other types as built itself.
        BenchSlot benchSlot = m_target.GetComponentInChildren<BenchSlot>(true);
        if (benchSlot && benchSlot.m_type == BenchSlot.Type.WORKBENCH)
        {
            m_benchslot = benchSlot;
            m_benchslot.IsBuilt = false;
        }
        // These outlines are kept so SetSelected can toggle them; without interaction visuals,
        // selection falls back to the base highlight.
        if (m_interactionVisuals)
        {
            var mrs = m_interactionVisuals.GetComponentsInChildren<MeshRenderer>();
            m_outlines = new CustomOutline[mrs.Length];
            for (int i = 0; i < mrs.Length; i++)
            {
                m_outlines[i] = mrs[i].gameObject.AddComponent<CustomOutline>();
                m_outlines[i].enabled = false;
            }
        }
        // The built visuals are hidden renderer by renderer and get disabled outlines; DoBuild
        // re-enables these renderers.
        if (m_visuals)
        {
            var mrs = m_visuals.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < mrs.Length; i++)
            {
                var outline = mrs[i].gameObject.AddComponent<CustomOutline>();
                outline.enabled = false;
                mrs[i].enabled = false;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        m_furniture = CareerDesc.GetFurniture(m_furnitureId);
    }

    public void DoBuild()
    {
        m_target.SetActive(true);
        gameObject.SetActive(false);
        if (m_benchslot)
        {
            m_benchslot.IsBuilt = true;
        }
        foreach (var mr in m_visuals.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = true;
        }
        if (m_unbuiltVisuals)
        {
            m_unbuiltVisuals.SetActive(false);
        }
        WorkshopController.Get().slsys.RefreshSlots();
    }

    /// <summary>
    /// Built means this placeholder has been deactivated, which DoBuild does.
    /// </summary>
    public bool IsBuilt()
    {
        return !gameObject.activeSelf;
    }

    public override void SetSelected(bool selected)
    {
        if (m_outlines != null)
        {
            foreach (var outline in m_outlines)
            {
                outline.enabled = selected;
            }
        }
        else
        {
            base.SetSelected(selected);
        }
    }

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> opts = new List<WorldInteraction>();
        if (m_furniture == null)
        {
            Debug.LogError("m_furniture is null");
            return opts;
        }

        // Below the required level, only an info line with no action is listed.
        if (LevelProgression.GetLevel(CareerStatus.Get().GetKudos()) < m_furniture.m_minLevel)
        {
            opts.Add(new WorldInteraction(string.Format(ScriptLocalization.InWorldActions.CANT_BUILD_FURNITURE, m_furniture.m_minLevel, ("Furniture/" + m_furnitureId).Localized()), WorldInteraction.Control.NONE, null));
        }
        else
        {
            opts.Add(new WorldInteraction(string.Format(ScriptLocalization.InWorldActions.BUILD_FURNITURE, ("Furniture/" + m_furnitureId).Localized(), m_furniture.m_cost.ToCash()), WorldInteraction.Control.HOLD_DEFAULT, delegate ()
            {
                // If SpendCash refuses, nothing happens; the sound, achievement and build follow
                // only a successful payment.
                if (CareerStatus.Get().SpendCash(m_furniture.m_cost))
                {
                    SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_buildFurnitureSound, m_visuals.transform);
                    Achievements.OnBuild(m_furnitureId);
                    DoBuild();
                }
            }));
        }
        return opts;
    }
}
