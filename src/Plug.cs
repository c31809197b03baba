/*
 * Tracks outline state for a cable plug and its attached cable object, and uninstalls that cable
 * on Unplug. Start gathers a disabled CustomOutline for each child mesh renderer. Selection and
 * highlight calls then go through SetOutline, which does nothing until Start has run and a cable
 * is attached.
 */
using cakeslice;
using System.Collections.Generic;
using UnityEngine;

public class Plug : MonoBehaviour, ISelectable
{
    public Transform[] m_pins;
    public Transform m_cablePoint;
    public int m_pinsInFirstRow;
    [HideInInspector]
    public GameObject m_cable;
    private CustomOutline[] m_outline;
    private bool m_outlineEnabled;
    private int m_outlineColor;
    private bool m_highlighted;

    public Plug()
    {
    }

    private void Start()
    {
        List<CustomOutline> list = new List<CustomOutline>();
        foreach (MeshRenderer meshRenderer in base.GetComponentsInChildren<MeshRenderer>())
        {
            CustomOutline customOutline = meshRenderer.GetComponent<CustomOutline>();
            if (!customOutline)
            {
                customOutline = meshRenderer.gameObject.AddComponent<CustomOutline>();
            }
            customOutline.enabled = false;
            list.Add(customOutline);
        }
        this.m_outline = list.ToArray();
    }

    public void SetSelected(bool selected, bool showBlockingState)
    {
        // The outline shows when selected or highlighted, in REMOVABLE colour while selected and
        // NOT_REMOVABLE otherwise. showBlockingState is not used.
        this.SetOutline(selected || this.m_highlighted, (!selected) ? CustomOutline.NOT_REMOVABLE : CustomOutline.REMOVABLE);
    }

    public void SetHighlighted(bool highlighted)
    {
        this.m_highlighted = highlighted;
        this.SetSelected(false, true);
    }

    public void Unplug()
    {
        // The outline is cleared before m_cable is nulled, because SetOutline returns early once
        // there is no cable.
        this.SetOutline(false, CustomOutline.REMOVABLE);
        this.m_cable.GetComponent<CableInstance>().Uninstall();
        this.m_cable = null;
    }

    public void SetOutline(bool state, int color)
    {
        if (this.m_cable == null || this.m_outline == null)
        {
            return;
        }
        // Skips repeat calls that use the same state and colour.
        if (this.m_outlineEnabled == state && this.m_outlineColor == color)
        {
            return;
        }
        this.m_outlineEnabled = state;
        this.m_outlineColor = color;
        this.SetOutline(this.m_cable, state, color);
        CustomOutline[] outline = this.m_outline;
        for (int i = 0; i < outline.Length; i++)
        {
            CustomOutline customOutline = outline[i];
            customOutline.enabled = state;
            customOutline.color = color;
        }
    }

    private void SetOutline(GameObject go, bool state, int color)
    {
        if (go == null)
        {
            return;
        }
        CustomOutline customOutline = go.GetComponent<CustomOutline>();
        if (customOutline == null)
        {
            // The cable object gets an outline component on first use if it lacks one.
            customOutline = go.AddComponent<CustomOutline>();
        }
        if (customOutline)
        {
            customOutline.enabled = state;
            customOutline.color = color;
        }
    }
}
