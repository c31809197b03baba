/*
 * Every frame, copies the alpha of m_from's CanvasRenderer colour onto this object's Graphic,
 * keeping this object's own RGB.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyAlpha : MonoBehaviour
{
	public Graphic m_from;

	private Graphic m_dst;

	private void Awake()
	{
		m_dst = GetComponent<Graphic>();
	}

	private void Update()
	{
		m_dst.color = m_dst.color.WithAlpha(m_from.canvasRenderer.GetColor().a);
	}
}
