/*
 * A Dropdown that raises events when it builds its popup list and each item in it, so outside code
 * can restyle them. The base class still does all the building, and each event fires after the
 * base call has returned the new object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomisableDropdown : Dropdown
{
	public delegate void DropdownListCreatedHandler(CustomisableDropdown dropdown, GameObject list);

	public delegate void ItemCreatedHandler(CustomisableDropdown dropdown, Toggle itemToggle, Text itemText, Image itemImage);

	public event DropdownListCreatedHandler OnDropdownListCreated;

	public event ItemCreatedHandler OnItemCreated;

	protected override GameObject CreateDropdownList(GameObject template)
	{
		GameObject gameObject = base.CreateDropdownList(template);
		// The event fires only if something has subscribed, and it receives the finished list
		// object.
		if (this.OnDropdownListCreated != null)
		{
			this.OnDropdownListCreated(this, gameObject);
		}
		return gameObject;
	}

	protected override DropdownItem CreateItem(DropdownItem itemTemplate)
	{
		DropdownItem dropdownItem = base.CreateItem(itemTemplate);
		if (this.OnItemCreated != null)
		{
			// Fires once for each option row built while the list opens, passing that row's
			// toggle, text and image.
			this.OnItemCreated(this, dropdownItem.toggle, dropdownItem.text, dropdownItem.image);
		}
		return dropdownItem;
	}
}
