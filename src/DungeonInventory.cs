/*
 * Counts the resources and items gained in one dungeon run, starting empty. The getters return the
 * live dictionaries, which DungeonManager adds into the save on exit.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loot of one dungeon run.
/// </summary>
public class DungeonInventory : MonoBehaviour
{
	static DungeonInventory mInstance;

	Dictionary<Resource, int> mResources = new Dictionary<Resource, int>();
	Dictionary<Item, int> mItems = new Dictionary<Item, int>();

	void Awake()
	{
		mInstance = this;
	}

	public static DungeonInventory GetInstance()
	{
		return mInstance;
	}

	public Dictionary<Resource, int> GetResources()
	{
		return mResources;
	}

	public Dictionary<Item, int> GetItems()
	{
		return mItems;
	}

	public void AddResource(Resource resource, int quantity)
	{
		int held;
		// For a new key TryGetValue leaves held at zero, so the first add stores just the
		// quantity.
		mResources.TryGetValue(resource, out held);
		mResources[resource] = held + quantity;
	}

	public void AddItem(Item item, int quantity)
	{
		int held;
		mItems.TryGetValue(item, out held);
		mItems[item] = held + quantity;
	}
}
