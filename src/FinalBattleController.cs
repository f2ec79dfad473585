/*
 * Runs the final fight. Start spawns the boss at bossPoint with this object as its manager. A
 * click starts that action's button timer, and after the action's time every fighter either hits
 * the boss or heals, then every button is deactivated. The boss's death posts the saved day count
 * as a score and loads the main menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The fighters against the boss: one FinalBattleButton an action, indexed by FinalBattleActions.
/// The boss's death posts the days survived and goes back to the menu.
/// </summary>
public class FinalBattleController : MonoBehaviour, ICharacterManager
{
	public enum FinalBattleActions { Attack, Heal }

	static FinalBattleController mInstance;

	public FinalBattleButton[] buttons = new FinalBattleButton[System.Enum.GetNames(typeof(FinalBattleActions)).Length];
	/// <summary>
	/// One duration for each FinalBattleActions value, Attack first, then Heal.
	/// </summary>
	public float[] actionTimes = { 2f, 2f };
	public GameObject bossPrefab;
	public Transform bossPoint;
	public AI[] fighters;
	public int healAmount = 30;

	EnemyAI mBoss;

	void Awake()
	{
		mInstance = this;
	}

	public static FinalBattleController GetInstance()
	{
		return mInstance;
	}

	void Start()
	{
		mBoss = Instantiate(bossPrefab, bossPoint.position, Quaternion.identity).GetComponent<EnemyAI>();
		mBoss.OnSpawn(this, Hunger.WellFed, true, bossPoint.position.x, bossPoint.position.x);
	}

	public void OnTaskButtonClicked(FinalBattleActions action)
	{
		buttons[(int)action].Activate(actionTimes[(int)action]);
		StartCoroutine(finish(action));
	}

	IEnumerator finish(FinalBattleActions action)
	{
		yield return new WaitForSeconds(actionTimes[(int)action]);
		foreach (AI fighter in fighters)
		{
			if (action == FinalBattleActions.Attack)
			{
				// Each fighter lands a separate hit, so three fighters mean three TakeDamage
				// calls.
				mBoss.TakeDamage(fighter.GetComponent<Character>().GetDamage());
			}
			else
			{
				// AddHealth caps each fighter at its maxHealth.
				fighter.GetComponent<Character>().AddHealth(healAmount);
			}
		}
		foreach (FinalBattleButton button in buttons)
		{
			button.Deactivate(true);
		}
	}

	public void ShowMessage(MessageNames type)
	{
	}

	public GameObject GetPlayerPosition()
	{
		return fighters[0].gameObject;
	}

	public void OnActorDeath(GameObject dead)
	{
		GameCenter.GetInstance().PostScores(SaveLoadUtility.GetInstance().GetCurrentSaveSlot().gameDays);
		SceneManager.LoadScene("MainMenu");
	}

	public void TaskStarted(CharacterState action, float time, AI ai)
	{
	}
}
