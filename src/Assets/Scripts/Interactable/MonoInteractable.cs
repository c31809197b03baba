using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Extended interactable interface for use with monobehaviours.
/// </summary>
public abstract class MonoInteractable : MonoBehaviour, IInteractable
{
    public GameObject m_interactionVisuals;

    protected cakeslice.CustomOutline m_selectionOutline;
    List<cakeslice.CustomOutline> m_selectionOutlines;

    private bool m_highlighted;

    public virtual bool IsActive() { return true; }
    public virtual int GetPriority() { return 0; }
    public abstract List<WorldInteraction> GetInteractions();

    // Events which don't need to be overridden
    public virtual void SetSelected(bool selected)
    {
        // Outlines are created once, on first selection; later calls only change their state.
        if (m_selectionOutline == null && m_selectionOutlines == null)
        {
            if (m_interactionVisuals)
            {
                m_selectionOutline = m_interactionVisuals.GetComponent<cakeslice.CustomOutline>();
                if (m_selectionOutline == null)
                {
                    m_selectionOutline = m_interactionVisuals.AddComponent<cakeslice.CustomOutline>();
                }
                m_selectionOutline.color = cakeslice.CustomOutline.REMOVABLE;
            }
            else
            {
                // Without visuals, one invisible cube per BoxCollider is built to carry an
                // outline.
                m_selectionOutlines = new List<cakeslice.CustomOutline>();
                var cols = GetComponents<BoxCollider>();
                foreach (var col in cols)
                {
                    GameObject visuals = new GameObject("InteractableMesh");
                    // Placed with the collider's local centre, then moved to this object's parent;
                    // setting parent keeps the world pose.
                    visuals.transform.parent = transform;
                    visuals.transform.localPosition = col.center;
                    visuals.transform.localRotation = Quaternion.identity;
                    // Half the collider size, e.g. a size of 2 gives scale 1.
                    visuals.transform.localScale = col.size / 2f;
                    visuals.transform.parent = transform.parent;
                    var mf = visuals.AddComponent<MeshFilter>();
                    mf.sharedMesh = WorkshopController.Get().cubeMesh;
                    var mr = visuals.AddComponent<MeshRenderer>();
                    // The renderer stays off; the mesh exists only to carry the outline.
                    mr.enabled = false;
                    m_selectionOutlines.Add(visuals.AddComponent<cakeslice.CustomOutline>());
                }

            }
        }
        if (m_selectionOutline != null)
        {
            // Stays visible while highlighted even when unselected, with the not-removable colour.
            m_selectionOutline.enabled = selected || m_highlighted;
            m_selectionOutline.color = (selected ? cakeslice.CustomOutline.REMOVABLE : cakeslice.CustomOutline.NOT_REMOVABLE);
        }
        else if (m_selectionOutlines != null)
        {
            foreach (var outline in m_selectionOutlines)
            {
                outline.enabled = selected || m_highlighted;
                outline.color = (selected ? cakeslice.CustomOutline.REMOVABLE : cakeslice.CustomOutline.NOT_REMOVABLE);
            }

        }
    }

    public void SetHighlighted(bool highlighted)
    {
        m_highlighted = highlighted;
        // Reapplies the outline as unselected so a highlight change shows at once.
        SetSelected(false);
    }

    /// <summary>
    /// WhileSelected is called after new states could have been set so we check to see if we are still in that state else just drop out.
    /// It also has a return argument to say if the object has been modified in which case we exit without updating further - used for deleting when we need to exit a frame early
    /// </summary>
    public virtual bool WhileSelected() { return true; }
    public virtual void OnMouseWheel(float dir) { }
}
