/*
 * A single row on a storage card. It shows either a part with its icon, bold type name and
 * category, or a job's sender and subject with the category hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoredComponent : MonoBehaviour
{
	public Text m_text;
	public Image m_image;
	public ShopCategoryIcon m_category;

	public void Init( PartDesc part )
	{
		m_image.sprite = PartsDatabase.GetProductIcon( part );
		m_text.text = "<b>" + part.m_uiTypeName + ":</b> " + part.m_uiName;
		m_category.SetCategory( part.m_shopCategory );
	}

	public void Init( Job job )
	{
		m_text.text = "<b>" + job.GetFrom() + "</b>\n" + job.GetSubject();
		m_category.gameObject.SetActive( false );
	}
}
