/*
 * Keeps one WaterLoop per reservoir slot of the parent Case, stored at the same index as
 * m_case.reservoirSlots. UpdateLoops revalidates and creates loops, and Update advances each
 * loop's pump speed. Filling and emptying run as coroutines that mark the loop as animating until
 * they end. Save and Load write and restore the loops through ComputerSave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterLoopController : MonoBehaviour
{
    private Case m_case;

    private WaterLoop[] m_loops;

    private void Awake()
    {
        m_case = GetComponentInParent<Case>();
        m_loops = new WaterLoop[m_case.reservoirSlots.Length];
    }

    public bool FillLoop(ComponentPC comp, PartDesc coolant)
    {
        WaterLoop loop = GetLoopForComponent(comp);
        if (loop != null)
        {
            // The coroutine runs on the part's own MonoBehaviour, so it stops if that part's
            // object is destroyed or deactivated.
            comp.StartCoroutine(FillLoop(comp, loop, coolant));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Coolant is set before the animation, so the loop already counts as full. The reservoir is
    /// topped up first; then the loop fill grows at 24 units a second while the reservoir drains at
    /// 6. Whenever the reservoir drops below half, the pump stops for WARMUP_DURATION and the
    /// reservoir refills. With capacity 10, each pause comes about 0.83 seconds into a stretch.
    /// </summary>
    private IEnumerator FillLoop(ComponentPC comp, WaterLoop loop, PartDesc coolant)
	{
		loop.SetAnimating(true);
		WaterComponent wc = comp.GetComponent<WaterComponent>();
		loop.SetCoolant(coolant);
		float reservoirLevel = 0f;
		yield return FillReservoir(wc, reservoirLevel);
		reservoirLevel = wc.m_capacity;
		// The reservoir is passed to SetFull as excluded and its level is driven here instead,
		// which is why its capacity is left out of the bound.
		for (float fill = 0; fill < loop.m_capacity-wc.m_capacity; fill += Time.deltaTime * 24)
		{
            loop.SetRunning(true);

			loop.SetFull(comp, fill);

            // if reservoir is pretty empty, fill and pause animation
            reservoirLevel -= Time.deltaTime * 6;
			wc.SetFull(0,reservoirLevel,true);
            if (reservoirLevel < wc.m_capacity/2f)
            {
                loop.SetRunning(false);
                yield return new WaitForSeconds( WaterLoop.WARMUP_DURATION);
                yield return FillReservoir(wc, reservoirLevel);
                reservoirLevel = wc.m_capacity;
            }
			yield return new WaitForEndOfFrame();
		}
		loop.SetRunning(false);
        yield return FillReservoir(wc, reservoirLevel);
        loop.SetAnimating(false);
	}
	
	/// <summary>
	/// The level rises by one capacity per second, so a fill from empty takes about one second. It
	/// ends with an exact write of full capacity because the last step can overshoot.
	/// </summary>
	private IEnumerator FillReservoir(WaterComponent wc, float startLevel)
	{
	    for (float fill = startLevel; fill < wc.m_capacity;)
	    {
	        wc.SetFull(0, fill, true);
	        yield return new WaitForEndOfFrame();
	        fill += Time.deltaTime * wc.m_capacity;
	    }
	    wc.SetFull(0, wc.m_capacity, true);
	}

    public void EmptyLoop(ComponentPC comp)
    {
        WaterLoop loop = GetLoopForComponent(comp);
        if (loop != null)
        {
            comp.StartCoroutine(EmptyLoop(loop));
        }
    }

	private IEnumerator EmptyLoop(WaterLoop loop)
	{
		loop.SetAnimating(true);
		Case caseC = loop.GetReservoir().GetComponentInParent<Case>();
		BoxCollider bc = caseC.GetComponent<BoxCollider>();
		foreach (WaterComponent wc in loop.WaterComponents())
		{
			WaterPipe pipe = wc.GetComponent<WaterPipe>();
			if (pipe)
			{
				// Pipes pass whether their from end sits lower than their to end; other parts pass
				// false.
				wc.SetFull(0, wc.m_capacity, pipe.m_from.transform.position.y<pipe.m_to.transform.position.y);
			}
			else
			{
				wc.SetFull(0, wc.m_capacity, false);
			}
		}
        loop.SetRunning(true);
		// The drain height sweeps from the top of the case's box collider down to the case origin
		// at 2 units a second; a height of 0.5 takes 0.25 seconds.
		for (float drain = bc.size.y; drain >= 0; drain -= Time.deltaTime*2f)
		{
            loop.SetDrain(drain + caseC.transform.position.y);
			yield return new WaitForEndOfFrame();
		}
        loop.SetCoolant(null);
        loop.SetRunning(false);
        loop.SetAnimating(false);
		caseC.OnChangePart(null);
	}

    public void Save(Case caseC, ComputerSave save)
    {
        if (save.m_loops == null)
        {
            save.m_loops = new List<WaterLoopSave>();
        }
        // Only non-null loops are written, in slot order.
        save.m_loops.Clear();
		foreach(WaterLoop loop in m_loops)
		{
			if(loop!= null)
			{
                save.m_loops.Add(loop.Save(caseC));
            }
		}
    }

    public void Load(Case caseC, ComputerSave save)
    {
        if (save.m_loops != null)
        {
            m_loops = new WaterLoop[caseC.reservoirSlots.Length];
            foreach (WaterLoopSave ls in save.m_loops)
            {
                WaterLoop loop = WaterLoop.Load(caseC, save, ls);
                ComponentPC pc = loop.GetReservoir();
                if(pc)
				{
					// Each loaded loop goes to the slot that holds its reservoir; a loop with no
					// reservoir part is dropped.
					var added = Array.IndexOf(m_case.reservoirSlots, pc.GetComponentInParent<Slot>());
					m_loops[added] = loop;
				}
			}
        }
    }

    public void UpdateLoops()
    {
		
	    // Invalid loops are cleared first, so the second pass can rebuild them from the slot's
	    // current part.
	    for (int i = 0; i < m_case.reservoirSlots.Length; i++)
	    {
		    if (m_loops[i] != null && !m_loops[i].CheckValid(m_case.reservoirSlots[i].GetComponent()))
		    {
			    m_loops[i] = null;
		    }
	    }
	    for (int i = 0; i < m_case.reservoirSlots.Length; i++)
	    {
		    if (m_loops[i] != null)
		    {
			    continue;
		    }
		    ComponentPC pc = m_case.reservoirSlots[i].GetComponent();
		    if (pc)
		    {
			    // A reservoir that already carries a loop back-reference reuses that loop instead
			    // of walking again.
			    if (pc.m_loop == null)
			    {
				    m_loops[i] = new WaterLoop(pc);
			    }
			    else
			    {
				    m_loops[i] = pc.m_loop;
			    }
		    }
	    }
    }
		
    private WaterLoop GetLoopForComponent(ComponentPC comp)
    {
        // Returns the first loop, in slot order, that lists the part.
        foreach (WaterLoop loop in m_loops)
        {
            if (loop != null && loop.Contains(comp))
            {
                return loop;
            }
        }
        return null;
    }

    private void Update()
    {
        foreach (WaterLoop loop in m_loops)
        {
            if(loop != null)
            {
                loop.Update();
            }
        }
    }

    public bool IsAnimating()
    {
        foreach (WaterLoop loop in m_loops)
        {
            if (loop != null && loop.IsAnimating())
            {
                return true;
            }
        }
        return false;
    }
}
