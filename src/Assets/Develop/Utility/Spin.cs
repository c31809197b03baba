/*
 * Rotates the object by m_speed degrees per second per Euler axis, ignoring Time.timeScale.
 */
using UnityEngine;

public class Spin : MonoBehaviour
{
    public Vector3 m_speed;

    private void Update()
    {
        transform.eulerAngles += m_speed * Time.unscaledDeltaTime;
    }
}
