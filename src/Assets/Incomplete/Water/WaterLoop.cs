/*
 * Models one coolant loop as an ordered list of case parts, found by following water connectors
 * from part to part starting at the reservoir. The walk also adds up the loop's volume from part
 * and pipe WaterComponents, records whether the loop closed back on itself, and sets each part's
 * m_loop back-reference. Coolant, fill volume, drain height and pump speed are then pushed to the
 * WaterComponents of the parts and their connecting pipes in loop order. CheckValid re-walks the
 * loop to detect changes, Update ramps the pump speed each frame, and Save and Load round-trip the
 * loop through WaterLoopSave.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterLoop
{	
	/// <summary>
	/// Seconds for the pump speed to ramp between 0 and 1.
	/// </summary>
	public const float WARMUP_DURATION = 0.5f;
	
    private bool m_complete;
    /// <summary>
    /// Net flow sign set by UpdateFlowDirection; a negative value makes SetFull walk the loop
    /// backwards from the reservoir.
    /// </summary>
    private int dir;
	private List<ComponentPC> m_components = new List<ComponentPC>();
    private bool m_full;
    private PartDesc m_coolant;
    private float m_speed;
    private bool m_running;
    private bool m_animating;

	/// <summary>
	/// Used by Load, which fills the component list directly instead of walking connectors.
	/// </summary>
	private WaterLoop(){}
    public WaterLoop(ComponentPC start)
    {
        AddComponent(start,m_components, null);
        if (m_complete)
        {
            UpdateFlowDirection();
        }
    }
	
	public float m_capacity { get; private set; }
	
	public void SetAnimating(bool animating)
	{
		m_animating = animating;
	}
	
	public bool IsAnimating()
	{
		return m_animating;
	}
    
	/// <summary>
	/// Returns true only if walking again from pc yields the same parts in the same order and the
	/// loop closes. Otherwise it clears back-references on the stored parts and empties the
	/// coolant; m_components itself is left as it was. A null pc returns false after clearing
	/// back-references and zeroing capacity, with the coolant untouched.
	/// </summary>
	public bool CheckValid(ComponentPC pc)
	{
        // reset connectivity
        m_complete = false;
		foreach (var comp in m_components)
		{
			if (comp)
			{
				comp.m_loop = null;
			}
		}

        // rebuild connectivity from given pc, intended to be won't change
        List<ComponentPC> comps = new List<ComponentPC>();
		m_capacity = 0;
		if(pc == null)
			return false;

		AddComponent(pc, comps, null);

        // compare previous and current connectivity to detect changes
        if (comps.SequenceEqual(m_components) && m_complete)
        {
            return true;
        }
        else
        {
			foreach (var comp in m_components)
			{
				if (comp)
				{
					comp.m_loop = null;
				}
			}
			SetCoolant(null);
            UpdateFlowDirection();
            return false;
        }
    }

    public ComponentPC GetReservoir()
    {
        return m_components.Count > 0 ? m_components[0] : null;
    }

    /// <summary>
    /// Depth-first walk that follows a single outgoing connection per part and recurses, so the
    /// recursion is as deep as the loop is long. Reaching a part already in the list marks the loop
    /// complete. A part with no usable connection ends the walk and leaves m_complete unchanged.
    /// </summary>
    private void AddComponent(ComponentPC comp, List<ComponentPC> list, WaterPipe arrivalPipe)
    {
        if (list.Contains(comp))
        {
            m_complete = true;
            return;
        }

        WaterComponent wc = comp.GetComponent<WaterComponent>();
        if (wc)
        {
            m_capacity += wc.m_capacity;
        }

        list.Add(comp);
		comp.m_loop = this;

        // Pass 0 forbids stepping back to the previous part, and pass 1 allows it. Pass 1 closes a
        // two-part loop joined by two pipes: from the second part, the other pipe leads back to
        // the first, which is already listed.
        for (int i = 0; i < 2; i++)
        {
            ComponentPC prevComp = i == 0 && list.Count >= 2 ? list[list.Count - 2] : null;
            
            foreach (WaterConnector wconn in comp.waterConnectors)
            {
                // dont use arrival pipe for next part
                // case inlet and return
                if (wconn.GetPipe() == arrivalPipe)
                {
                    continue;
                }
                ComponentPC next = wconn.GetConnected();
                if (next && next != comp && next != prevComp)
                {
                    // A two-connector part counts only the pipe it takes. Other parts count every
                    // parallel pipe that reaches the same next part.
                    if (comp.waterConnectors.Length == 2)
                    {
                        m_capacity += wconn.GetPipe().GetComponent<WaterComponent>().m_capacity;
                    }
                    else
                    {
                        foreach (var otherConn in comp.waterConnectors)
                        {
                            if (otherConn.GetConnected() == next)
                            {
                                m_capacity += otherConn.GetPipe().GetComponent<WaterComponent>().m_capacity;
                            }
                        }
                    }
                    AddComponent(next, list, wconn.GetPipe());
                    // Only the first usable connection is followed.
                    return;
                }
            }
        }
        return;
    }

    public bool IsComplete()
    {
        return m_complete;
    }

    public void TurnOn()
    {
        m_running = true;
    }

    public void TurnOff()
    {
        m_running = false;
    }

    /// <summary>
    /// Each reservoir adds 1 when its connector 0 leads to the part after it in list order, and
    /// subtracts 1 otherwise. With no connected reservoir, dir stays 0, which SetFull treats as
    /// forward.
    /// </summary>
    private void UpdateFlowDirection()
    {
        dir = 0;
        // look at all comps, find any reservoirs, and find the next part the coolant flows into, and compare to other neighbours to determine flow direction.
        for (int i = 0; i < m_components.Count; i++)
        {
            ComponentPC comp = m_components[i];
            if (comp != null && comp.GetPartInstance().GetPart().m_type == PartDesc.Type.RESERVOIR)
            {
                ComponentPC next = comp.waterConnectors[0].GetConnected();
                if (next)
                {
                    if (next == m_components[(i + 1) % m_components.Count])
                    {
                        dir++;
                    }
                    else
                    {
                        dir--;
                    }
                }
            }
        }
    }

    public bool IsFull()
    {
        return m_full;
    }

    public bool Contains(ComponentPC comp)
    {
        return m_components.Contains(comp);
    }

    /// <summary>
    /// Filling needs a closed loop that holds no coolant yet.
    /// </summary>
    public bool CanFill()
    {
        return m_complete && !m_full;
    }

    /// <summary>
    /// A null desc empties the loop. The pipe on every connector of each part is updated, not only
    /// the pipes between loop neighbours.
    /// </summary>
    public void SetCoolant(PartDesc coolantDesc)
    {
        // coolant desc is the type of coolant to fill the loop with
        m_full = coolantDesc != null;
        m_coolant = coolantDesc;
        foreach (ComponentPC comp in m_components)
        {
            if (comp != null)
            {
                WaterComponent wc = comp.GetComponent<WaterComponent>();
                if (wc)
                {
                    wc.SetCoolant(coolantDesc as PartDescCoolant);
                }
                foreach (WaterConnector wconn in comp.waterConnectors)
                {
                    WaterPipe pipe = wconn.GetPipe();
                    if (pipe)
                    {
                        wconn.GetPipe().GetComponent<WaterComponent>().SetCoolant(coolantDesc as PartDescCoolant);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spreads volume val along the loop in flow order. Each part takes up to its own capacity,
    /// then the pipes to the next part share up to their combined capacity in proportion, and the
    /// walk stops as soon as val runs out. excludeComp keeps its own level untouched but still
    /// feeds its outgoing pipes.
    /// </summary>
    public void SetFull(ComponentPC excludeComp, float val)
    {
        // Reversing keeps the reservoir first and runs the remaining parts backwards.
        IEnumerable<ComponentPC> loopCounterClockwiseFromReservoir = dir < 0 ?
            m_components.Take(1).Concat(m_components.Skip(1).Reverse()) :
            m_components;

        int count = loopCounterClockwiseFromReservoir.Count();
        WaterPipe lastPipe = null;
        for (int i = 0; i < count; i++)
        {
            ComponentPC comp = loopCounterClockwiseFromReservoir.ElementAt(i);
            if (comp != null && excludeComp != comp)
            {
                WaterComponent wc = comp.GetComponent<WaterComponent>();
                if (wc)
                {
                    float write = Mathf.Min(val, wc.m_capacity); //min not needed if all parts are full on capacity
                    
					wc.SetFull(0, write, true);
					
					val -= write;
                }
                if (val <= 0)
                {
                    return;
                }
            }

            ComponentPC nextComp = loopCounterClockwiseFromReservoir.ElementAt((i + 1) % count);
            float total = 0; //capacity of all pipes connecting this part to the next
            if (comp != null && comp.waterConnectors != null)
            {
                
                int splitCount = 0;
                foreach (WaterConnector wconn in comp.waterConnectors)
                {
                    // For a two-connector part only the first matching pipe counts. lastPipe skips
                    // the pipe just used, which in a two-part loop also leads to the next part.
                    if (wconn.GetPipe() != null && lastPipe != wconn.GetPipe() && wconn.GetConnected() == nextComp)
                    {
                        WaterComponent wpc = wconn.GetPipe().GetComponent<WaterComponent>();
                        if (wpc != null)
                        {
                            splitCount++;
                            total += wpc.m_capacity;
                            if (comp.waterConnectors.Length == 2)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            if (comp != null)
            {
                float write = Mathf.Min(val, total); //min not needed if all parts are full on capacity
                val -= write;
                // write becomes a fraction of the pipes' combined capacity. With val 30 and
                // parallel pipes of 10 and 30, write is 30, the fraction is 0.75, the pipes get
                // 7.5 and 22.5, and val drops to 0.
                write /= total;
                foreach (WaterConnector wconn in comp.waterConnectors)
                {
                    if (lastPipe != wconn.GetPipe() && wconn.GetConnected() == nextComp)
                    {
                        WaterPipe pipe = wconn.GetPipe();
                        if (pipe != null)
                        {
                            WaterComponent wc = pipe.GetComponent<WaterComponent>();
                            pipe.SetFull(comp, 0, write * wc.m_capacity);
                            if (comp.waterConnectors.Length == 2)
                            {
                                lastPipe = wconn.GetPipe();
                                break;
                            }
                        }
                    }
                }
            }
            if (val <= 0)
            {
                return;
            }
        }
    }

    public void SetDrain(float drain)
    {
        foreach (WaterComponent wc in WaterComponents())
        {
            wc.SetDrain(drain);
        }
    }

    /// <summary>
    /// Lazy iterator that yields each part's WaterComponent, then the pipe components leading to
    /// the next part, using the same one-pipe and lastPipe rules as SetFull. It runs again on every
    /// enumeration.
    /// </summary>
    public IEnumerable<WaterComponent> WaterComponents()
    {
        WaterPipe lastPipe = null;

        for( int i = 0; i < m_components.Count; i++)
        {
            ComponentPC comp = m_components[i];
            WaterComponent wc = comp.GetComponent<WaterComponent>();
            if (wc)
            {
                yield return wc;
            }
            ComponentPC nextComp = m_components.ElementAt((i + 1) % m_components.Count);
            foreach (WaterConnector wconn in comp.waterConnectors)
            {
                if (lastPipe != wconn.GetPipe() && wconn.GetConnected() == nextComp)
                {
                    WaterPipe pipe = wconn.GetPipe();
                    wc = pipe.GetComponent<WaterComponent>();
                    yield return wc;
                    if (comp.waterConnectors.Length == 2)
                    {
                        lastPipe = wconn.GetPipe();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds a loop from saved part instances. When connections are requested, each consecutive
    /// pair, including last to first, is joined by a default pipe, and that pipe's path is blocked
    /// out before the next pipe is routed.
    /// </summary>
    public static WaterLoop Load(Case caseC, ComputerSave computer, WaterLoopSave save)
    {
        WaterLoop loop = new WaterLoop();
        loop.m_components = save.m_components.Select(x => caseC.GetComponent(x)).ToList();
        if (save.m_createConnections)
        {
            caseC.m_pipePathing.UpdateBlocking(caseC);
            PartDesc pipeDesc = PartsDatabase.GetDesc(computer.defaultPipeId, null);
            PartDesc connectorDesc = PartsDatabase.GetDesc(computer.defaultPipeConnectorId, null);
            for (int i = 0; i < loop.m_components.Count; i++)
            {
                ComponentPC from = loop.m_components[i];
                ComponentPC to = loop.m_components[(i + 1)%loop.m_components.Count];
                if (from != null && to != null && from.waterConnectors != null && to.waterConnectors != null)
                {
                    WaterPipe pipe = WaterPipe.Connect(from, to, pipeDesc, connectorDesc);
                    caseC.m_pipePathing.BlockOutPipe(pipe);
                }
                else
                {
                    Debug.LogError(String.Format("Null components detected while trying to connect water pipes in Case: {0} ComponentPC from: {1} ComponentPC to: {2}", caseC, from, to));
                }
            }
        }
		// CheckValid sets capacity, completion and back-references. Coolant is applied after it
		// because a failed check clears the coolant, and the loop is then filled to its full
		// capacity.
		loop.CheckValid(loop.m_components[0]);
        if (!string.IsNullOrEmpty(save.m_coolant))
        {
            loop.m_full = true;
            loop.SetCoolant(PartsDatabase.GetDesc(save.m_coolant, null));
            loop.SetFull(null, loop.m_capacity);
        }
        return loop;
    }

    public WaterLoopSave Save(Case caseC)
    {
        WaterLoopSave save = new WaterLoopSave();
        List<PartInstance> components = new List<PartInstance>();
        foreach (ComponentPC comp in m_components)
        {
            if (comp != null)
            {
                components.Add(comp.GetPartInstance());
            }
        }
        save.m_components = components.ToArray();
        save.m_coolant = m_coolant == null ? string.Empty : m_coolant.m_id;
        IEnumerable<PartDesc.Type> types = components.Select(x => x.GetPart().m_type);
        // The saved complete flag needs more than a closed loop: the parts must also include a
        // radiator and either a CPU block or a water-cooled GPU.
        save.m_complete = m_complete && types.Any(x => x == PartDesc.Type.RADIATOR) && types.Any(x => x == PartDesc.Type.CPU_BLOCK || x == PartDesc.Type.WATER_COOLED_GPU);
        return save;
    }

    public void SetRunning(bool run)
    {
        m_running = run;
    }
    
	public void Update()
    {
        float lastSpeed = m_speed;
        if (m_running)
        {
            // Speed moves by deltaTime / 0.5 each frame, so at 60 fps a full ramp takes about 30
            // frames.
            m_speed = Mathf.Min(1, m_speed + Time.deltaTime / WARMUP_DURATION);
        }
        else
        {
            m_speed = Mathf.Max(0, m_speed - Time.deltaTime / WARMUP_DURATION);
        }
		// Components are updated only while the speed is changing, so a settled loop does no
		// per-component work each frame.
		if (lastSpeed!=m_speed)
		{
            foreach (WaterComponent wc in WaterComponents())
		    {
			    wc.SetSpeed(m_speed);
		    }
        }
    }
}
