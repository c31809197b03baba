/*
 * A Selectable that passes directional input on to its explicit navigation neighbour. When no
 * neighbour is set in that direction, it turns the move into a scroll on the nearest scroll
 * handler, searched from this object upward.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NavigateScroll : Selectable
{
#pragma warning disable 0649
    private IScrollHandler m_scrollHandler;
#pragma warning restore 0649

    /// <summary>
    /// Base Awake is not called here; the scroll handler is looked up once, possibly on this object
    /// itself.
    /// </summary>
    protected override void Awake()
    {
        m_scrollHandler = GetComponentInParent<IScrollHandler>();
    }

	public override void OnMove(AxisEventData eventData)
	{
		if (eventData.moveDir == MoveDirection.Left && navigation.selectOnLeft != null)
		{
			EventSystem.current.SetSelectedGameObject(navigation.selectOnLeft.gameObject);
		}
		else if (eventData.moveDir == MoveDirection.Right && navigation.selectOnRight != null)
		{
			EventSystem.current.SetSelectedGameObject(navigation.selectOnRight.gameObject);
		}
		else if (eventData.moveDir == MoveDirection.Up && navigation.selectOnUp != null)
		{
			EventSystem.current.SetSelectedGameObject(navigation.selectOnUp.gameObject);
		}
		else if (eventData.moveDir == MoveDirection.Down && navigation.selectOnDown != null)
		{
			EventSystem.current.SetSelectedGameObject(navigation.selectOnDown.gameObject);
		}
		else if (m_scrollHandler != null)
		{
            // The move vector is passed as the scroll delta, so its sign and size set the scroll
            // direction.
            m_scrollHandler.OnScroll(new PointerEventData(EventSystem.current) { scrollDelta = eventData.moveVector });
		}
	}
}
