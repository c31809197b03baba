/*
 * Called on the heading prefab: makes a copy under the given parent and sets its title text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RankAppHeading : MonoBehaviour
{
	public UnityEngine.UI.Text m_title;

	public RankAppHeading Instantiate(UnityEngine.Transform parent, string title)
	{
		RankAppHeading rankAppHeading = UnityEngine.Object.Instantiate<RankAppHeading>(this, parent);
		rankAppHeading.m_title.text = title;
		return rankAppHeading;
	}
}
