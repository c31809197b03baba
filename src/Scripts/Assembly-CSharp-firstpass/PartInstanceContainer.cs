using System.Linq;
using UnityEngine;

/// <summary>
/// PartInstanceContainer lets each smart component have easy access to instance data.
/// </summary>
public class PartInstanceContainer : MonoBehaviour
{
    private PartInstance m_instance;

    /// <summary>
    /// Gets the part instance.
    /// </summary>
    /// <returns>The instance.</returns>
    public PartInstance GetInstance()
    {
        return m_instance;
    }

    /// <summary>
    /// Bind this smart component to a part instance.
    /// If the target is a parent, the parent is responsible for telling other components their instances.
    /// </summary>
    /// <param name="instance">Instance.</param>
    public void Init (PartInstance instance)
    {
        // On a case, each child ComponentPC without a container gets a new instance with id
        // "caseId/Type". Every child then takes the case's filth and new state.
        m_instance = instance;
        PartDesc desc = m_instance.GetPart();
        Case caseComponent = GetComponent<Case> ();
        if (caseComponent != null) {
            caseComponent.name = desc.m_uiName;
            foreach (ComponentPC component in caseComponent.GetComponentsInChildren<ComponentPC>()) {
                PartInstanceContainer container = component.GetComponent<PartInstanceContainer> ();
                PartInstance partInstance = null;
                if (container == null) {
                    partInstance = new PartInstance (desc.m_id + "/" + component.Type);
                    component.gameObject.AddComponent<PartInstanceContainer> ().Init (partInstance);
                } else {
                    partInstance = container.GetInstance ();
                }

                // Overwrites filth on children that already had a container too.
                partInstance.SetFilth (instance.GetFilth ());
                // The new flag is only ever set here, never cleared.
                if (instance.IsNew ()) {
                    partInstance.SetNew ();
                }
            }
        }
    }

    /// <summary>
    /// Updates the instance's connected, powered and water loop state.
    /// </summary>
    public void UpdateInstancePowered()
    {
        // Does nothing before Init has bound an instance.
        if (m_instance == null) {
            return;
        }
        Case caseComp = GetComponent<Case> ();
        if (caseComp) { // the instance here should have power
            PowerButton button = caseComp.GetComponentInChildren<PowerButton> ();
            // it gets power if the case is new (no button) or if the button is connected
            m_instance.SetConnected (caseComp.IsOpenBench() || (button && button.cableConnector.IsConnected ()));
            m_instance.SetOnLoop (true);
        } else { // the instance here is a ComponentPC that doesn't know it has power
            ComponentPC component = GetComponent<ComponentPC> ();
            if (component != null) {
                m_instance.SetConnected (component.IsConnected ());
                m_instance.SetPowered (component.IsPowered ());
                // On the loop when the part has no water connectors, at least two pipe
                // connections, or every connector connected.
                m_instance.SetOnLoop (component.waterConnectors.Length == 0 || component.GetConnectedByPipe ().Count >= 2 || !component.waterConnectors.Any (x => !x.IsConnected ()));
                ComponentPC decoComponent = component.GetDecoration ();
                if (decoComponent) {
                    m_instance.SetDecorationId (decoComponent.GetPartInstance ().GetPartId ());
                } else {
                    // Null clears a decoration recorded earlier.
                    m_instance.SetDecorationId (null);
                }
            }
        }
    }
}
