/*
 * Shows the delivery box only while deliveries are waiting; collecting opens the manifest screen,
 * marks the deliveries collected and checks off the delivery tutorial.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class DeliveryBox : MonoInteractable
{
    Collider m_col;
    Renderer[] m_renderer;

    // Use this for initialization
    void Awake()
    {
        m_col = GetComponent<Collider>();
        m_renderer = GetComponentsInChildren<Renderer>();
    }

    void Update()
    {
        // Without a CareerStatus instance, the box counts as empty.
        bool has_deliveries = CareerStatus.Get() ? CareerStatus.Get().DeliveriesWaiting() : false;

        // Disabling the collider and renderers every frame hides the box and keeps it from being
        // targeted when empty.
        m_col.enabled = has_deliveries;
        foreach (Renderer renderer in m_renderer)
        {
            renderer.enabled = has_deliveries;
        }

        // CareerStatus is known to be non-null here, because has_deliveries can only be true when
        // it exists.
        if (has_deliveries && CareerStatus.Get().WantsTutorial(PCBS.GameTutorial.COLLECT_DELIVERY))
        {
            SetSelected(true);
        }
    }

    public override List<WorldInteraction> GetInteractions()
    {
        var interactions = new List<WorldInteraction>();
        interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.COLLECT_DELIVERY, WorldInteraction.Control.DEFAULT, () =>
        {
            var manifest = WorkshopUI.m_manifest;
            // The list is read before CollectDeliveries is called, so the manifest shows this
            // batch.
            manifest.Init(CareerStatus.Get().ListDeliveries());
            GameController.Get().SetCurrentState(new UIState(manifest.gameObject));
            CareerStatus.Get().CollectDeliveries();
            CareerStatus.Get().CheckTutorial(PCBS.GameTutorial.COLLECT_DELIVERY);
        }));
        return interactions;
    }
}
