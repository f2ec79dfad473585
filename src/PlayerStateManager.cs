using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player: enemies attack it like a villager. Its health reaching zero ends the game.
/// </summary>
public class PlayerStateManager : MonoBehaviour, AIInterface
{
	public int maxHealth = 100;
	public int health;

	void Awake()
	{
		health = maxHealth;
	}

	public void OnSpawn(ICharacterManager manager, Hunger status, bool isInDungeon, float leftMaxX, float rightMaxX)
	{
	}

	public bool IsAlive()
	{
		return health > 0;
	}

	public void TakeDamage(int damage)
	{
		if (!IsAlive())
		{
			return;
		}
		health -= damage;
		if (!IsAlive())
		{
			GameUI.GetInstance().GameOver();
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
