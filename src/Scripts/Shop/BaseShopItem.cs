/*
 * Fills a shop item's name, short description, optional long description and icon from either a
 * part description or a saved computer. The computer version takes its icon from the part that its
 * case ID resolves to.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseShopItem : MonoBehaviour
{
    public Text m_name;
    public Image m_productImage;
    public Text m_desc;
    public Text m_longDesc;

    public void Init(PartDesc part)
    {
        m_name.text = part.m_uiShopName;
        m_desc.text = part.m_uiLongSpec;
        // The long description field is optional in the prefab, so it is filled only when
        // assigned.
        if(m_longDesc)
        {
            // The long text is looked up by the key "PartDesc/" plus the part ID, not taken from
            // the PartDesc fields.
            m_longDesc.text = ("PartDesc/" + part.m_id).Localized(true);
        }
        m_productImage.sprite = PartsDatabase.GetProductIcon(part);
    }

    public void Init(ComputerSave save)
    {
        m_name.text = save.GetUIName();
        m_desc.text = save.GetUIDesc();
        if(m_longDesc)
        {
            m_longDesc.text = save.GetUILongDesc();
        }
        m_productImage.sprite = PartsDatabase.GetProductIcon(save.caseID.GetPart());
    }
}
