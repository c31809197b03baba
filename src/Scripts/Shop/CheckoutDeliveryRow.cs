/*
 * Sets up the three delivery option rows from the career constants and marks the chosen one
 * selected. In the esports DLC mode, some rows are hidden before they are initialized.
 */
using ElraTor;
using UnityEngine;

public class CheckoutDeliveryRow : MonoBehaviour
{
    public DeliveryOptionRow[] m_delivery;

    void Start()
    {
        // In the esports DLC, the first option is always hidden; in the arena scene the second is
        // hidden as well, which leaves only the third.
        if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
        {
            if (EsportsStoryDLC.Instance.IsCurrentSceneTheArena())
			{
                m_delivery[0].gameObject.SetActive(false);
                m_delivery[1].gameObject.SetActive(false);
            }
			else
			{
                m_delivery[0].gameObject.SetActive(false);
            }
        }
        
        // Hidden rows are still initialized, so SetDeliveryOption can index all three rows
        // whatever the mode.
        m_delivery[0].Init(CareerConstants.s_delivery1);
        m_delivery[1].Init(CareerConstants.s_delivery2);
        m_delivery[2].Init(CareerConstants.s_delivery3);
    }
    
    public void SetDeliveryOption(DeliveryOption option)
    {
        // Each row is compared with its own constant, so a value that matches none of them
        // deselects every row.
        m_delivery[0].SetSelected(option == CareerConstants.s_delivery1);
        m_delivery[1].SetSelected(option == CareerConstants.s_delivery2);
        m_delivery[2].SetSelected(option == CareerConstants.s_delivery3);
    }
}
