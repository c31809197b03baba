/*
 * A toggle row for one tool upgrade. Init shows the part's name and icon, sets the toggle from
 * whether the career has that upgrade active, and only then starts listening. Turning the toggle
 * on adds one inventory instance of the part; turning it off removes every instance with that id.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ToggleToolUpgrade : MonoBehaviour
{
    public Image m_toolImage;
    public Text m_name;

    private PartDesc m_upgrade;
    private Toggle m_toggle;

    public void Init(PartDesc part)
    {
        m_upgrade = part;
        m_toggle = GetComponent<Toggle>();

        m_name.text = part.m_uiName;
        m_toolImage.sprite = PartsDatabase.GetProductIcon(part);

        // Setting the state before adding the listener keeps initialisation from adding or
        // removing inventory items.
        m_toggle.isOn = CareerStatus.Get().IsUpgradeActive(m_upgrade.m_id);

        m_toggle.onValueChanged.AddListener(OnToggle);
    }

    private void OnToggle(bool active)
    {
        if (active)
        {
            CareerStatus.Get().AddItemToInventory(new PartInstance(m_upgrade.m_id));
        }
        else
        {
            // Repeats the lookup after each removal until no item with the upgrade's id is left.
            while (true)
            {
                PartInstance previousToolUpgradeInstance = CareerStatus.Get().GetInventory().FirstOrDefault(x => x.GetPartId() == m_upgrade.m_id);
                if (previousToolUpgradeInstance == null)
                {
                    break;
                }

                CareerStatus.Get().RemoveItemFromInventory(previousToolUpgradeInstance);
            }
        }
    }
}
