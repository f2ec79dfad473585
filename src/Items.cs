/*
 * Serializable record for an item: a crafting recipe of up to three resource and quantity pairs,
 * its required building and base duration, its types, effectiveness, slot and icon.
 */
using UnityEngine;
using System;

[Serializable]
public class Items
{

	public int numberOfResourcesRequired;
	public Resource craftingResource1;
	public int quantity1;
	public Resource craftingResource2;
	public int quantity2;
	public Resource craftingResource3;
	public int quantity3;

	public Building requiredBuilding;
	public float craftBaseDuration;

	public ItemType myType;
	public bool hasSecondaryType;
	public ItemType mySecondaryType;
	public int effectiveness;

	public ItemSlot slotTaken;

	public Sprite iconSprite;
}
