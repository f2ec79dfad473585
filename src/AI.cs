using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A villager: its job, name, trait, one item a slot (indexed by ItemSlot) and a selection marker.
/// Its health is its Character's. In the settlement it fights the enemies that attack it.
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
	List<GameObject> mAttackers;
	bool mFighting;
	float mHomeX;

	void Awake()
	{
		mCharacter = GetComponent<Character>();
		mHomeX = transform.position.x;
	}

	void OnEnable()
	{
		EnemyManager.OnEnemiesListUpdate += OnEnemiesListUpdate;
	}

	void OnDisable()
	{
		EnemyManager.OnEnemiesListUpdate -= OnEnemiesListUpdate;
	}

	void OnDestroy()
	{
		EnemyManager.OnEnemiesListUpdate -= OnEnemiesListUpdate;
	}

	/// <summary>
	/// The list is the manager's own, so each strike reads it as it is then.
	/// </summary>
	void OnEnemiesListUpdate(List<GameObject> attackers)
	{
		mAttackers = attackers;
		if (!mFighting && IsAlive() && FirstLiveAttacker() != null)
		{
			mFighting = true;
			StartCoroutine(fight());
		}
	}

	EnemyAI FirstLiveAttacker()
	{
		foreach (GameObject attacker in mAttackers)
		{
			EnemyAI enemy = attacker.GetComponent<EnemyAI>();
			if (attacker.activeSelf && enemy.IsAlive())
			{
				return enemy;
			}
		}
		return null;
	}

	/// <summary>
	/// Walks to the first live attacker and strikes it every attack time until none is left, then
	/// walks back to where it stood. A villager at zero health stays where it fell.
	/// </summary>
	IEnumerator fight()
	{
		EnemyAI target;
		while (IsAlive() && (target = FirstLiveAttacker()) != null)
		{
			if (transform.position.x != target.transform.position.x)
			{
				mCharacter.MoveTo(target.transform.position.x, OnIdle);
				yield return null;
			}
			else
			{
				yield return new WaitForSeconds(mCharacter.attackTime);
				if (IsAlive())
				{
					target.TakeDamage(mCharacter.GetDamage());
				}
			}
		}
		mFighting = false;
		if (IsAlive())
		{
			mCharacter.MoveTo(mHomeX, OnIdle);
		}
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
