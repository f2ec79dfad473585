using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a character reports to the manager that spawned it: EnemyManager in the settlement,
/// DungeonManager in the dungeon, FinalBattleController in the final battle.
/// </summary>
public interface ICharacterManager
{
	void ShowMessage(MessageNames type);
	GameObject GetPlayerPosition();
	void OnActorDeath(GameObject dead);
	void TaskStarted(CharacterState action, float time, AI ai);
}

/// <summary>
/// A character that can be spawned, hit and targeted: EnemyAI, the villagers' AI and the player.
/// </summary>
public interface AIInterface
{
	void OnSpawn(ICharacterManager manager, Hunger status, bool isInDungeon, float leftMaxX, float rightMaxX);
	bool IsAlive();
	void TakeDamage(int damage);
	void OnStateExit();
	List<GameObject> GetAllTargets();
}

/// <summary>
/// One state's behaviour. It calls ai.OnStateExit when it is done.
/// </summary>
public interface IAction
{
	void OnStart(GameObject target, Character character, CharacterItems items, CharacterResources resources, CharacterAudio audio, AIInterface ai);
	void OnExit();
}

/// <summary>
/// A bottom tab of the HUD.
/// </summary>
public interface ITabs
{
	void Show();
	void Hide();
	void SelectFirstButton();
}
