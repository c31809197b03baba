/*
 * Forwards a pointer-down on this spot to its page indicator as a press on its configured page
 * index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ElraTor
{
    public class MobilePhoneAppPageSpot : MonoBehaviour, IPointerDownHandler
    {
        [SerializeField]
        private MobilePhoneAppPageIndicator m_pageIndicator;

        /// <summary>
        /// The default -1 equals the indicator's "no press" value, which pollers ignore.
        /// </summary>
        [SerializeField]
        private int m_pageIndex = -1;

        public void OnPointerDown(PointerEventData eventData)
        {
            m_pageIndicator.SetSpotPressed(m_pageIndex);
        }
    }
}
