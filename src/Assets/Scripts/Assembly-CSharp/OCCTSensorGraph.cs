/*
 * A line graph copy that samples one sensor once a second for as long as the object lives, keeping
 * a rolling window of its latest points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OCCTSensorGraph : LineGraph
{
	public OCCTSensorGraph Instantiate(UnityEngine.Transform parent, float scaleX, float maxValue, UnityEngine.Color color, Func<float> valueFn)
	{
		OCCTSensorGraph occtsensorGraph = UnityEngine.Object.Instantiate<OCCTSensorGraph>(this, parent);
		occtsensorGraph.Init(scaleX, 0f, maxValue);
		// The coroutine is started on the copy, so sampling ends when that copy is destroyed.
		occtsensorGraph.StartCoroutine(occtsensorGraph.Monitor(color, valueFn));
		return occtsensorGraph;
	}

	private IEnumerator Monitor(UnityEngine.Color color, Func<float> valueFn)
	{
		this.SetColor(color);
		float timeStep = 1f;
		for (;;)
		{
			this.m_xOffset += timeStep;
			this.m_values.Add(new UnityEngine.Vector3(this.m_xOffset, valueFn(), 0f));
			// Caps the history at 600 points, about ten minutes at one sample per second, by
			// dropping the oldest points.
			if (this.m_values.Count > 600)
			{
				this.m_values.RemoveRange(0, this.m_values.Count - 600);
			}
			this.RegenerateMesh();
			yield return new UnityEngine.WaitForSeconds(timeStep);
		}
	}
}
