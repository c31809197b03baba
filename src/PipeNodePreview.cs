/*
 * Shows one of three preview markers, for selecting, adding or removing a pipe node, according to
 * the mode passed to SetMode.
 */
using UnityEngine;

public class PipeNodePreview : MonoBehaviour
{
	public enum Mode
	{
		SELECT,
		NEW,
		REMOVE,
	}

    public GameObject m_select;
    public GameObject m_new;
    public GameObject m_remove;

    public void SetMode(Mode mode)
    {
        m_select.SetActive(mode == Mode.SELECT);
        m_new.SetActive(mode == Mode.NEW);
        m_remove.SetActive(mode == Mode.REMOVE);
    }
}
