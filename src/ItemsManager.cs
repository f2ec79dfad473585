using UnityEngine;

/// <summary>
/// The settlement's items in stock, kept in the current save slot. ItemsData holds one Items an
/// Item, indexed by Item.
/// </summary>
public class ItemsManager : MonoBehaviour
{
	static ItemsManager mInstance;

	public Items[] ItemsData = new Items[System.Enum.GetNames(typeof(Item)).Length];

	void Awake()
	{
		mInstance = this;
	}

	public static ItemsManager GetInstance()
	{
		return mInstance;
	}

	int[] Counts()
	{
		return SaveLoadUtility.GetInstance().GetCurrentSaveSlot().items;
	}

	public int GetItemQuantity(Item item)
	{
		return Counts()[(int)item];
	}

	/// <summary>
	/// False, and nothing taken, when fewer than quantity are in stock.
	/// </summary>
	public bool TryRemoveItem(Item item, int quantity)
	{
		if (Counts()[(int)item] < quantity)
		{
			return false;
		}
		Counts()[(int)item] -= quantity;
		return true;
	}

	public void AddItem(Item item, int quantity)
	{
		Counts()[(int)item] += quantity;
	}
}
