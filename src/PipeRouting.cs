/*
 * Holds inspector references to the pipe-routing buttons and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class PipeRouting : MonoBehaviour
{
    public Button m_accept;
    public Button m_undo;
    public WorkingOnPCButton m_bend;
    public WorkingOnPCButton m_removeCorner;
}
