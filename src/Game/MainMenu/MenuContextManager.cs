/*
 * Turns on the menu context whose id matches the given career, turns off every other non-null
 * context, and passes the match to the main menu.
 */
using UnityEngine;
using PCBS;

public class MenuContextManager : MonoBehaviour 
{
	[SerializeField]
	private MainMenu	m_mainMenu;
	[SerializeField]
	private MenuContext[]	m_contexts;

	public void SetContext(CareerID id)
	{
		for (int i = 0; i < m_contexts.Length; i++)
		{
			if (m_contexts[i] != null)
			{
				if (m_contexts[i].m_id == id)
				{
					m_contexts[i].SetActive(true);
					m_mainMenu.SetContext(m_contexts[i]);
				}
				else
				{
					m_contexts[i].SetActive(false);
				}
			}
		}
	}
}
