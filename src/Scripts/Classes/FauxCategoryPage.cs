/*
 * Abstract base for a category page with a localized name and image; subclasses decide the new
 * badge and what activation does.
 */
using UnityEngine;
using I2.Loc;

public abstract class FauxCategoryPage : MonoBehaviour
{
	public LocalizedString Name;
	public Sprite Image;
	
	public abstract bool ShowNewBadge();
	public abstract void OnActivated();
}
