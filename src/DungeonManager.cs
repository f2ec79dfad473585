/*
 * Runs a dungeon room by room. GoToNextRoom sets up each room, and the HUD then calls PlayerAttack
 * or a loot method, which ends in OnRoomClear or game over. A combat enemy spawns at enemyPoint
 * with this object as its manager, so its death reaches OnActorDeath. On exit the loot is added to
 * the current save before the world scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Leads the party through the rooms in order. A combat room's enemy reports back through
/// ICharacterManager; the other rooms give their loot to DungeonInventory after lootTime.
/// </summary>
public class DungeonManager : MonoBehaviour, ICharacterManager
{
	public enum RoomType { Combat, Treasure, Pile, StoneScript }

	[Serializable]
	public class Room
	{
		public RoomType type;
		public GameObject enemy;
		public Resource loot;
		public int quantity;
		public bool hasItem;
		public Item item;
	}

	static DungeonManager mInstance;

	public Room[] rooms;
	public List<AI> party = new List<AI>();
	public Transform enemyPoint;
	public float attackTime = 2f;
	public float lootTime = 2f;
	public int healAmount = 30;

	/// <summary>
	/// Starts at -1, so the first GoToNextRoom, two seconds after Start, opens room 0.
	/// </summary>
	int mRoom = -1;
	EnemyAI mEnemy;

	void Awake()
	{
		mInstance = this;
	}

	public static DungeonManager GetInstance()
	{
		return mInstance;
	}

	void Start()
	{
		DungeonHud.GetInstance().Show(rooms.Length);
		DungeonHud.GetInstance().ScreenFadeFromBlack();
		StartCoroutine(after(2f, () =>
		{
			DungeonHud.GetInstance().ShowHud();
			GoToNextRoom();
		}));
	}

	IEnumerator after(float seconds, Action then)
	{
		yield return new WaitForSeconds(seconds);
		then();
	}

	public void GoToNextRoom()
	{
		mRoom++;
		DungeonHud.GetInstance().ShowPointHighlight(mRoom);
		// mRoom must stay below rooms.Length.
		switch (rooms[mRoom].type)
		{
			case RoomType.Combat:
				mEnemy = Instantiate(rooms[mRoom].enemy, enemyPoint.position, Quaternion.identity).GetComponent<EnemyAI>();
				mEnemy.OnSpawn(this, Hunger.WellFed, true, enemyPoint.position.x, enemyPoint.position.x);
				DungeonHud.GetInstance().ShowCombatUI();
				break;
			case RoomType.Treasure:
				DungeonHud.GetInstance().ShowTreasureUI();
				break;
			case RoomType.Pile:
				DungeonHud.GetInstance().ShowPileUI();
				break;
			case RoomType.StoneScript:
				DungeonHud.GetInstance().ShowStoneScriptUI();
				break;
		}
	}

	/// <summary>
	/// Rebuilt on every call, so it reflects hits taken since the last call.
	/// </summary>
	List<AI> LivingParty()
	{
		return party.FindAll(member => member.IsAlive());
	}

	/// <summary>
	/// After attackTime the enemy takes the party's damage; if it lives, it hits a party member back.
	/// </summary>
	public void PlayerAttack()
	{
		DungeonHud.GetInstance().OnTaskStarted(CharacterState.Attack, attackTime);
		StartCoroutine(after(attackTime, () =>
		{
			// The living members' damage is summed into one hit, so three members at 10 deal 30.
			int damage = 0;
			foreach (AI member in LivingParty())
			{
				damage += member.GetComponent<Character>().GetDamage();
			}
			mEnemy.TakeDamage(damage);
			if (!mEnemy.IsAlive())
			{
				return;
			}
			List<AI> living = LivingParty();
			// A random living member takes the enemy's damage, less its armor. Integer
			// Random.Range excludes the upper bound, so the index runs from 0 to Count-1.
			living[UnityEngine.Random.Range(0, living.Count)].TakeDamage(mEnemy.GetComponent<Character>().GetDamage());
			// Counted again after the hit, to see whether it killed the last member.
			if (LivingParty().Count == 0)
			{
				DungeonHud.GetInstance().ShowGameOver();
			}
			else
			{
				DungeonHud.GetInstance().ResetButtons();
			}
		}));
	}

	void Loot(CharacterState state)
	{
		DungeonHud.GetInstance().OnTaskStarted(state, lootTime);
		// Captured now, so the loot comes from the room that was open when the task started.
		Room room = rooms[mRoom];
		StartCoroutine(after(lootTime, () =>
		{
			DungeonInventory.GetInstance().AddResource(room.loot, room.quantity);
			if (room.hasItem)
			{
				DungeonInventory.GetInstance().AddItem(room.item, 1);
			}
			OnRoomClear();
		}));
	}

	public void OpenTreasure()
	{
		Loot(CharacterState.OpenSack);
	}

	public void SearchPile()
	{
		Loot(CharacterState.SearchPile);
	}

	public void DoExamine()
	{
		Loot(CharacterState.ReadScript);
	}

	/// <summary>
	/// The last room ends in the dungeon-clear UI.
	/// </summary>
	public void OnRoomClear()
	{
		// The last room is index rooms.Length - 1.
		if (mRoom >= rooms.Length - 1)
		{
			DungeonHud.GetInstance().ShowDungeonClearUI();
		}
		else
		{
			DungeonHud.GetInstance().ShowRoomClearUI();
		}
	}

	public bool IsHealerPresent()
	{
		return LivingParty().Exists(member => member.myType == Job.Healer);
	}

	public void DoHeal()
	{
		foreach (AI member in LivingParty())
		{
			// AddHealth caps at maxHealth. Members at zero health are skipped and stay down.
			member.GetComponent<Character>().AddHealth(healAmount);
		}
	}

	public void DoRetreat()
	{
		DungeonHud.GetInstance().ShowDungeonOver();
	}

	/// <summary>
	/// The loot goes into the save, which is written before the settlement loads.
	/// </summary>
	public void DoDungeonExit()
	{
		SaveData data = SaveLoadUtility.GetInstance().GetCurrentSaveSlot();
		foreach (KeyValuePair<Resource, int> loot in DungeonInventory.GetInstance().GetResources())
		{
			// The save's arrays are indexed by enum value, so they must have an entry for every
			// Resource and Item.
			data.resources[(int)loot.Key] += loot.Value;
		}
		foreach (KeyValuePair<Item, int> loot in DungeonInventory.GetInstance().GetItems())
		{
			data.items[(int)loot.Key] += loot.Value;
		}
		SaveLoadUtility.GetInstance().Save();
		SceneManager.LoadScene("world");
	}

	public void ShowMessage(MessageNames type)
	{
		MessagesUI.GetInstance().ShowMessage(type);
	}

	public GameObject GetPlayerPosition()
	{
		return party[0].gameObject;
	}

	public void OnActorDeath(GameObject dead)
	{
		// The enemy is hidden, not destroyed, and its room counts as cleared.
		dead.SetActive(false);
		OnRoomClear();
	}

	public void TaskStarted(CharacterState action, float time, AI ai)
	{
	}
}
