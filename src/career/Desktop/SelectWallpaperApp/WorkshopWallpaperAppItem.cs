/*
 * Adds nothing to SelectWallpaperAppItem, so it keeps that class's no-op click and its sprite
 * handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkshopWallpaperAppItem : SelectWallpaperAppItem
{
	
}
