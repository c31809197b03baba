/*
 * Marks a bridge connection point with an arc size; IsAligned holds when another locator lies
 * within 0.003 of this one along that locator's forward axis.
 */
using UnityEngine;

public class MGPUBridgeLocator : MonoBehaviour
{
    public float m_arc;

    public bool IsAligned(MGPUBridgeLocator locator)
    {
        if (locator) 
        {
            Vector3 displacement = locator.transform.position - transform.position;
            Vector3 arcForward = locator.transform.forward;
            return Mathf.Abs(Vector3.Dot(arcForward, displacement)) < 0.003f;
        }
        return false;
    }
}
