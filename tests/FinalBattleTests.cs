/*
 * Tests the final battle: the attack and heal buttons with their progress bars, boss damage, and
 * posting the day count as the score when the boss falls. It also checks how the leaderboard keeps
 * the best score and stores achievements. Boss() expects exactly one EnemyAI in the scene.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FinalBattleTests
{
	static EnemyAI Boss() => Object.FindObjectsOfType<EnemyAI>().Single();

	[Fact]
	public void FightersAttackAndHealUntilTheBossFallsAndTheDaysArePosted()
	{
		using Game game = new Game();
		// Slot 1 is written before the scene loads, so the battle reads 12 days from it.
		Game.WriteSlot1(new SaveData { gameDays = 12 });
		StandIn.Load("FinalBattle");
		string battle = game.Do("wait 0.1\nclick Attack\nwait 1\nshow");
		Assert.Contains("Attack: button not interactable", battle);
		Assert.Contains("AttackProgress: slider 0.5", battle);
		Assert.Contains("Attack is not interactable", game.Do("click Attack"));
		game.Do("wait 1.1");
		// After one attack finishes, the boss is at 76 health.
		Assert.Equal(76, Boss().GetHealth());

		Character fighter = Object.FindObjectsOfType<Character>().First(c => c.GetComponent<AI>() != null);
		fighter.ReduceHealth(50);
		game.Do("click Heal\nwait 2.1");
		// The fighter is healed to 80 after being reduced by 50.
		Assert.Equal(80, fighter.GetHealth());

		Boss().TakeDamage(60);
		game.Do("wait 1\nclick Attack\nwait 2.6");
		// The 12 days read from the save are posted as the "stars" score.
		Assert.Equal(12, SteamState.Scores["stars"]);
		Assert.Contains("scene: MainMenu", game.Do("scene"));
	}

	[Fact]
	public void AHiddenBarResumesAtTheElapsedShare()
	{
		using Game game = new Game("FinalBattle");
		GameObject attack = GameObject.Find("Attack");
		game.Do("wait 0.1\nclick Attack\nwait 0.5");
		attack.SetActive(false);
		game.Do("wait 1");
		attack.SetActive(true);
		// The bar was hidden 0.5 s into the attack and shown again 1 s later, so it resumes at the
		// elapsed share of 0.75.
		Assert.Equal(0.75f, attack.GetComponent<FinalBattleButton>().progressBar.value, 2);
		Assert.Contains("AttackProgress: slider 0.8", game.Do("wait 0.1\nshow"));
	}

	[Fact]
	public void TheLeaderboardKeepsTheBestScoreAndAchievementsAreStoredWithIt()
	{
		using Game game = new Game("FinalBattle");
		Assert.Contains("STEAM LEADERBOARDS: Found - 1", game.Output);
		GameCenter.GetInstance().PostAchievement("Fighter");
		Assert.Contains("Fighter", SteamState.Set);
		// The achievement is only marked as set, and it is not stored until scores are posted.
		Assert.Empty(SteamState.Stored);
		GameCenter.GetInstance().PostScores(10);
		Assert.Contains("Fighter", SteamState.Stored);
		GameCenter.GetInstance().PostScores(4);
		Assert.Contains("NewScore: 1 Score 4 HasChanged - 0", game.Do("wait 0.1"));
		// Posting a lower score of 4 is reported as unchanged, and 10 stays the best.
		Assert.Equal(10, SteamState.Scores["stars"]);
	}
}
