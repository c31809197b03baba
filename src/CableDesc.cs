/*
 * Holds per-connection cable settings: the generic id groups it joins, a plug prefab for each end,
 * rigidity, radii and the color (MaterialUse) of each pin on both ends. GeneratePinOut pairs start
 * pins with end pins by matching colors, and Validate checks those pin arrays against the pin
 * counts of the plug prefabs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

public class CableDesc : MonoBehaviour
{
    public Cable.GenericId m_fromId;
    public Cable.GenericId m_toId;
    public Plug m_start;
    public Plug m_end;
    public CableVisuals.MaterialUse[] m_pinOutFrom = new CableVisuals.MaterialUse[0];
    public CableVisuals.MaterialUse[] m_pinOutTo = new CableVisuals.MaterialUse[0];
    [FormerlySerializedAs("m_rigidity")]
    public float m_startRigidity = 0.25f;
    /// <summary>
    /// A stored end rigidity of zero means the start value is reused; 0 with the default start of
    /// 0.25 yields 0.25, while 0.4 yields 0.4.
    /// </summary>
    public float m_endRigidity => m_endRigidityOrZeroToUseStart != 0 ? m_endRigidityOrZeroToUseStart : m_startRigidity;
    public float m_pinRadius;
    public float m_looseRadius;
    public float m_sleeveRadius;
    public float m_sleeveWidth;
    public float m_endRigidityOrZeroToUseStart;
    public bool m_alwaysSleeved;
    public bool m_alwaysUseDefaulVisuals;
    [Tooltip(
        "Ignore player interactions with this cable. Sets the CableMesh GameObject layer to IgnoreRaycast"
    )]
    public bool m_nonInteractive;

    /// <summary>
    /// Returns (from index, to index) pairs. In the first pass, each connected from pin takes the
    /// first unused to pin of the same color, or its own index when m_pinOutTo is empty. In the
    /// second pass, each to pin still without a pair takes the first same-color from pin not yet
    /// used in that pass, even if that pin was paired in the first pass. Example with from [A, B]
    /// and to [B, A, A]: the first pass gives (0,1) and (1,0), the second gives (0,2).
    /// </summary>
    public KeyValuePair<int, int>[] GeneratePinOut()
    {
        List<KeyValuePair<int, int>> res = new List<KeyValuePair<int, int>>();
        var mapped = new bool[m_pinOutTo.Length];

        //original pins are connected to color-based to pins
        for (int i = 0; i < m_pinOutFrom.Length; i++)
        {
            if (m_pinOutFrom[i] == CableVisuals.MaterialUse.NotConnected)
                continue;

            if (m_pinOutTo.Length == 0)
            {
                res.Add(new KeyValuePair<int, int>(i, i));
                continue;
            }

            for (int j = 0; j < m_pinOutTo.Length; j++)
            {
                if (m_pinOutTo[j] != m_pinOutFrom[i] || mapped[j])
                {
                    continue;
                }

                mapped[j] = true;
                res.Add(new KeyValuePair<int, int>(i, j));
                break;
            }
        }


        if (mapped.Any(x => !x))
        {
            var mappedOrigin = new bool[m_pinOutFrom.Length];
            for (int i = 0; i < m_pinOutTo.Length; i++)
            {
                //color-based to pin didn't have pair
                if (mapped[i])
                    continue;

                //find pair for it
                for (int j = 0; j < m_pinOutFrom.Length; j++)
                {
                    if (m_pinOutTo[i] != m_pinOutFrom[j] || mappedOrigin[j])
                        continue;

                    mappedOrigin[j] = true;
                    res.Add(new KeyValuePair<int, int>(j, i));
                    break;
                }
            }

        }

        return res.ToArray();
    }

    /// <summary>
    /// Appends one message for each side whose pin-out array length differs from its plug prefab's
    /// pin count; both plugs must be assigned.
    /// </summary>
    public void Validate(List<string> errors)
    {
        if (m_pinOutFrom.Length != m_start.m_pins.Length)
        {
            errors.Add(string.Format("Mismatched pins: m_pinOutFrom has {0} but start plug has {1}", m_pinOutFrom.Length, m_start.m_pins.Length));
        }
        if (m_pinOutTo.Length != m_end.m_pins.Length)
        {
            errors.Add(string.Format("Mismatched pins: m_pinOutTo has {0} but end plug has {1}", m_pinOutTo.Length, m_end.m_pins.Length));
        }
    }
}
