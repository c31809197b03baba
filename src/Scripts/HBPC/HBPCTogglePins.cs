/*
 * Tutorial step in which the player toggles each listed pin with a short press. On entry every pin
 * is queued in the direction it will move: open pins wait to close and closed pins wait to open.
 * Each tick, at most one pin per queue whose animation has settled in the new position is dequeued
 * and ticks off an OpenPin checklist entry. m_canExit stays false until both queues are empty, so
 * the base leaves only after the last animation has finished, not right after the last click.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using I2.Loc;

using PCBS;

public class HBPCTogglePins : HBPCStateBase
{
    private List<IPin> m_pins;

    private List<IPin> m_waitingToClose = new List<IPin>();
    private List<IPin> m_waitingToOpen = new List<IPin>();
    
    public HBPCTogglePins(Case caseC, Camera camera, List<IPin> toggle) : base(caseC, camera, HBPCCheckList.ItemType.None)
    {
        m_pins = toggle;
        m_shortPress = true;
        m_canExit = false;
    }

    public override GameState GetState()
    {
        return GameState.HBPCTogglePins;
    }

    public override void Tick()
    {
        base.Tick();

        // Hack for pin animation which is half in animation half not
        foreach(IPin pin in m_waitingToClose)
        {
            if(!pin.IsOpen() && !pin.IsAnimating())
            {
                // Breaking right after the removal stops the foreach from going on over a changed
                // list; remaining pins are checked on later ticks.
                m_waitingToClose.Remove(pin);
                HBPCCheckList.MarkDone(HBPCCheckList.ItemType.OpenPin);
                break;
            }
        }
        foreach(IPin pin in m_waitingToOpen)
        {
            if(pin.IsOpen() && !pin.IsAnimating())
            {
                m_waitingToOpen.Remove(pin);
                HBPCCheckList.MarkDone(HBPCCheckList.ItemType.OpenPin);
                break;
            }
        }

        // Set after base.Tick, so the exit happens on the tick after both queues empty.
        m_canExit = m_waitingToOpen.Count == 0 && m_waitingToClose.Count == 0;
    }

    protected override void SetToolTip(ISelectable selectable)
    {
        var pin = (selectable as IPin);

        ToolTips.Set(string.Format(pin.IsOpen() ? ScriptLocalization.WorkingOnPC.Close : ScriptLocalization.WorkingOnPC.Open, 
            pin.GetUIName()), m_case);
    }

    public override void HandleClick(ISelectable selected)
    {
        var pin = (selected as CPin);
        pin.TogglePin();
    }

    public override string GetInteractionName(ISelectable selected)
    {
        var pin = (selected as CPin);
        return string.Format(pin.IsOpen() ? ScriptLocalization.InWorldActions.CLOSE_PIN : ScriptLocalization.InWorldActions.OPEN_PIN, pin.GetUIName());
    }

    public override void OnStateEnter()
    {
        m_candidates = (from x in m_pins 
                        select x as ISelectable).ToList<ISelectable>();

        foreach (IPin pin in m_pins)
        {
            if (pin.IsOpen())
            {
                m_waitingToClose.Add(pin);
            }
            else
            {
                m_waitingToOpen.Add(pin);
            }
        }

        base.OnStateEnter();
    }
}
