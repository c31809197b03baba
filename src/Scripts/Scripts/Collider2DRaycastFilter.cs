/*
 * Restricts UI raycast hits on this RectTransform to the shape of its 2D collider.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform), typeof(Collider2D))]
public class Collider2DRaycastFilter : MonoBehaviour, ICanvasRaycastFilter
{
    private Collider2D m_collider;
    private RectTransform m_rectTransform;

    private void Awake()
    {
        m_collider = GetComponent<Collider2D>();
        m_rectTransform = GetComponent<RectTransform>();
    }
    
    public bool IsRaycastLocationValid(Vector2 screenPos, Camera eventCamera)
    {
        Vector3 globalMousePos = Vector3.zero;
        // Projects the screen point onto the rect's plane. Only a point that lands there is then
        // tested against the collider.
        bool inRect = RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rectTransform, screenPos, eventCamera, out globalMousePos);
        if (inRect)
        {
            inRect = m_collider.OverlapPoint(globalMousePos);
        }
        return inRect;
    }
}
