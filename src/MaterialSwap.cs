/*
 * Applies a visual variant to an instance of m_prefab by swapping child objects, materials and LED
 * settings. Objects listed in m_replaceComponent and m_LEDsToActivate belong to the prefab, and
 * GameObjectRelativePath maps them onto the instance. m_source/m_dest and
 * m_replaceComponent/m_replaceComponentWith are parallel arrays matched by index, so the second
 * array of each pair must be at least as long as the first.
 */
using UnityEngine;

public class MaterialSwap : MonoBehaviour {
    public GameObject m_prefab;
    public Material[] m_source;
    public Material[] m_dest;

    public GameObject[] m_replaceComponent;
    public GameObject[] m_replaceComponentWith;

    public bool m_recolourLEDs;
    public Color m_colour;

    [SerializeField] public LED[] m_LEDsToActivate;
    public void ApplyObjectSwaps(GameObject obj)
    {
        if (m_replaceComponent != null)
        {
            for (int replacement = 0; replacement < m_replaceComponent.Length; ++replacement)
            {
                GameObjectRelativePath relative = new GameObjectRelativePath(m_replaceComponent[replacement], m_prefab);
                GameObject toBeReplaced = relative.GetFor(obj);
                Transform originalParent = toBeReplaced.transform.parent;
                // The parent and sibling index are captured so the replacement takes the old
                // object's place in the hierarchy order.
                int originalSibling = toBeReplaced.transform.GetSiblingIndex();

                GameObject newGO = Instantiate(m_replaceComponentWith[replacement], originalParent);
                newGO.transform.SetSiblingIndex(originalSibling);
                Slot originalSlot = toBeReplaced.GetComponent<Slot>();
                Slot newSlot = newGO.GetComponent<Slot>();
                if (newSlot && originalSlot)
                {
                    // bring old properties across
                    newSlot.blockedBy = originalSlot.blockedBy;
                    newSlot.closePins = originalSlot.closePins;
                    newSlot.fillSlots = originalSlot.fillSlots;
                }

                // GetComponentsInChildren includes the object's own Slot. Old and new blockers are
                // paired by their position in these arrays, so both hierarchies must list their
                // slots in the same order.
                Slot[] originalSlotBlockers = toBeReplaced.GetComponentsInChildren<Slot>();
                Slot[] newSlotBlockers = newGO.GetComponentsInChildren<Slot>();

                // On a count mismatch the error is logged and blockers are not rewired, but the
                // old object is still destroyed below.
                if (originalSlotBlockers.Length != newSlotBlockers.Length)
                {
                    Debug.LogErrorFormat("Mismatched slots in replacement {0}({1}) vs {2}({3})", toBeReplaced, originalSlotBlockers.Length, newGO.name, newSlotBlockers.Length);
                }
                else
                {
                    for (int slotReplacement = 0; slotReplacement < newSlotBlockers.Length; ++slotReplacement)
                    {
                        // Every Slot and CPin under the whole instance is rescanned for each pair,
                        // so any reference to an old blocker anywhere is moved to its new
                        // counterpart.
                        Slot[] existingSlots = obj.GetComponentsInChildren<Slot>();
                        foreach (var slot in existingSlots)
                        {
                            // unblock/reblock any slots here to point to the new blockers
                            slot.ReplaceBlocker(originalSlotBlockers[slotReplacement], newSlotBlockers[slotReplacement]);
                        }
                        CPin[] existingPins = obj.GetComponentsInChildren<CPin>();
                        foreach (var pin in existingPins)
                        {
                            // unblock/reblock any slots here to point to the new blockers
                            pin.ReplaceBlocker(originalSlotBlockers[slotReplacement], newSlotBlockers[slotReplacement]);
                        }
                    }
                }
                // DestroyImmediate removes the old object at once, so later path lookups, scans
                // and RefreshSlots no longer see it.
                DestroyImmediate(toBeReplaced);
            }

            // RefreshSlots runs once after all replacements, and only when a replacement list
            // exists.
            Case pcCase = obj.GetComponent<Case>();
            if (pcCase)
            {
                pcCase.RefreshSlots();
            }
        }
    }

    public void ApplyMaterialSwaps(GameObject obj)
    {
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        foreach (var nextRenderer in renderers)
        {
            Material[] sharedMaterials = nextRenderer.sharedMaterials;
            bool changedM = false;
            for (int index = 0; index < sharedMaterials.Length; ++index)
            {
                for (int i = 0; i < m_source.Length; ++i)
                {
                    // Prefix matching means a source named "Metal" matches "Metal (Instance)" and
                    // also "MetalDark"; the first matching source wins.
                    if (sharedMaterials[index] && m_source[i] && sharedMaterials[index].name.StartsWith(m_source[i].name))
                    {
                        sharedMaterials[index] = m_dest[i];
                        changedM = true;
                        break;
                    }
                }
            }
            // A renderer is reassigned only when something changed, because sharedMaterials hands
            // back a copied array.
            if (changedM)
            {
                nextRenderer.sharedMaterials = sharedMaterials;
            }
        }

        // Replace refs in all LEDs 
        LED[] leds = obj.GetComponentsInChildren<LED>();
        foreach (var led in leds)
        {
            if (m_recolourLEDs)
            {
                // The colour is only stored here; it shows on the LED's next TurnLEDOn or
                // SetColour.
                led.m_lightColor = m_colour;
            }
            for (int index = 0; index < led.m_onlyAffectMaterials.Length; ++index)
            {
                for (int i = 0; i < m_source.Length; ++i)
                {
                    // Filter entries are compared by exact name, unlike the prefix match used for
                    // renderers. After a swap the LED is switched off, which disables emission on
                    // materials that match the new filter.
                    if (led.m_onlyAffectMaterials[index] && m_source[i] && led.m_onlyAffectMaterials[index].name == m_source[i].name)
                    {
                        led.m_onlyAffectMaterials[index] = m_dest[i];
                        led.TurnLEDOff();
                    }
                }
            }
        }
    }

    public void ApplyLEDs(GameObject obj)
    {
        if (m_LEDsToActivate != null)
        {
            for (int i = 0; i < m_LEDsToActivate.Length; ++i)
            {
                // The LED reference points into the prefab, so it is mapped to the same path under
                // obj before it is enabled.
                GameObjectRelativePath relative = new GameObjectRelativePath(m_LEDsToActivate[i].gameObject, m_prefab);
                GameObject ledToMod = relative.GetFor(obj);
                var led = ledToMod.GetComponent<LED>();
                led.m_enabled = true;
            }
        }
    }
}
