/*
 * Offers a single interaction that puts the game into a looking-at-monitor state with the given
 * camera, whose local rotation is zeroed on Start.
 */
using I2.Loc;

using UnityEngine;
using System.Collections.Generic;

public class CalendarInteraction : MonoInteractable
{

    public GameObject m_camera;

    void Start()
    {
        m_camera.transform.localEulerAngles = new Vector3(0,0,0);
    }

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> opts = new List<WorldInteraction>();
        opts.Add(new WorldInteraction(ScriptLocalization.InWorldActions.CALENDAR, WorldInteraction.Control.DEFAULT, delegate ()
        {
            GameController.Get().SetCurrentState(new LookingAtMonitorState(m_camera));
        }));
        return opts;
    }
}
