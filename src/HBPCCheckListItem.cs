/*
 * Shows one checklist step. The tick is visible only when complete, and only the background whose
 * index equals the state's numeric value (0, 1 or 2) stays active.
 */
using UnityEngine;
using UnityEngine.UI;
public class HBPCCheckListItem : MonoBehaviour
{
	public GameObject m_tick;
	public GameObject[] m_background;
	public Text m_step;
    public enum State
    {
        INCOMPLETE,
        CURRENT,
        COMPLETE
    }

    void Awake()
	{
        SetState(State.INCOMPLETE);
	}

    public void SetState(State state)
    {
        m_tick.SetActive( state == State.COMPLETE);
        for( int i = 0; i < m_background.Length; i ++)
        {
            m_background[i].SetActive(i == (int)state);
        }
    }
}
