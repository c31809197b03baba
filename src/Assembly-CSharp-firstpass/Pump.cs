/*
 * Marks a pump's water inlet and outlet transforms; Radiator adds water connectors to both.
 */
using UnityEngine;

public class Pump : MonoBehaviour
{
	public Transform m_waterIn;
	public Transform m_waterOut;
}
