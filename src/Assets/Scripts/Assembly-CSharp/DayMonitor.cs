/*
 * Ties an action to the day-end callback for as long as a given GameObject lives. OnEnd attaches a
 * new monitor and subscribes the action, and the monitor's OnDestroy unsubscribes it.
 */
using System;
using UnityEngine;

public class DayMonitor : MonoBehaviour
{
	private Action m_action;

	public static void OnEnd(Component forComponent, Action action)
	{
		// Each call adds its own monitor component, so several actions can share one GameObject.
		DayMonitor dayMonitor = forComponent.gameObject.AddComponent<DayMonitor>();
		dayMonitor.m_action = action;
		CareerStatus.s_onDayEnd = (Action)Delegate.Combine(CareerStatus.s_onDayEnd, action);
	}

	private void OnDestroy()
	{
		CareerStatus.s_onDayEnd = (Action)Delegate.Remove(CareerStatus.s_onDayEnd, m_action);
	}
}
