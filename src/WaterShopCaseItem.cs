/*
 * Clickable case tile: Init shows the part's shop name and icon, clears the highlight and stores a
 * callback that OnPointerClick invokes. The owner toggles m_highlight to mark the selection.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WaterShopCaseItem : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	public void Init(PartDesc part, Action onClick)
	{
		this.m_part = part;
		this.m_name.text = part.m_uiShopName;
		this.m_productImage.sprite = PartsDatabase.GetProductIcon(part);
		this.m_onClick = onClick;
		this.m_highlight.SetActive(false);
	}

	public PartDesc GetPart()
	{
		return this.m_part;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		this.m_onClick();
	}

	public Text m_name;

	public Image m_productImage;

	public GameObject m_highlight;

	public PartDesc m_part;

	private Action m_onClick;
}
