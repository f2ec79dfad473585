using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A villager: its job, name, trait, one item a slot (indexed by ItemSlot) and a selection marker.
/// Its health is its Character's.
/// </summary>
public class AI : MonoBehaviour, AIInterface
{
	public Job myType;
	public string mName;
	public CharacterTrait characterTrait;
	public GameObject selection;

	public bool[] hasItem = new bool[System.Enum.GetNames(typeof(ItemSlot)).Length];
	public Item[] items = new Item[System.Enum.GetNames(typeof(ItemSlot)).Length];

	Character mCharacter;

	void Awake()
	{
		mCharacter = GetComponent<Character>();
	}

	public void ShowSelection(bool show)
	{
		selection.SetActive(show);
	}

	public bool HasItemInSlot(ItemSlot slot)
	{
		return hasItem[(int)slot];
	}

	public Item GetItemInSlot(ItemSlot slot)
	{
		return items[(int)slot];
	}

	/// <summary>
	/// The item goes into the slot its Items data names.
	/// </summary>
	public void TakeItem(Item item)
	{
		int slot = (int)ItemsManager.GetInstance().ItemsData[(int)item].slotTaken;
		items[slot] = item;
		hasItem[slot] = true;
	}

	public void TransferItemToInventory(Item item, ItemSlot slot)
	{
		hasItem[(int)slot] = false;
		ItemsManager.GetInstance().AddItem(item, 1);
	}

	public void TakeOnJob(Job job)
	{
		myType = job;
		WorkerManager.GetInstance().OnWorkerJobChanged();
	}

	public void OnIdle()
	{
	}

	public void OnSpawn(ICharacterManager manager, Hunger status, bool isInDungeon, float leftMaxX, float rightMaxX)
	{
		mCharacter.ResetHealth();
	}

	public bool IsAlive()
	{
		return mCharacter.GetHealth() > 0;
	}

	/// <summary>
	/// Armor is taken off the damage, which never goes below zero.
	/// </summary>
	public void TakeDamage(int damage)
	{
		if (IsAlive())
		{
			mCharacter.ReduceHealth(Mathf.Max(damage - mCharacter.GetBaseArmor(), 0));
		}
	}

	public void OnStateExit()
	{
	}

	public List<GameObject> GetAllTargets()
	{
		return new List<GameObject>();
	}
}
