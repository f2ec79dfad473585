/*
 * Runs the dungeon scene: the fade-in, the party's timed attacks and heals, the sequence of rooms,
 * and the loot screen that leads back to the settlement. The tests also cover game over and pause.
 * Enemy() calls Single, so each check expects exactly one live EnemyAI. Long fights are skipped by
 * applying TakeDamage directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DungeonTests
{
	static DungeonManager Dungeon => DungeonManager.GetInstance();

	static EnemyAI Enemy() => Object.FindObjectsOfType<EnemyAI>().Single();

	[Fact]
	public void APartyClearsEveryRoomAndBringsTheLootHome()
	{
		using Game game = new Game("Dungeon");
		Image dark = Game.Find<Image>("ScreenDark");
		game.Do("wait 0.1");
		// The screen starts almost black and, by the 2 s wait, has faded to fully clear.
		Assert.True(dark.color.a > 0.9f);
		string room = game.Do("wait 2\nshow");
		Assert.True(dark.color.a < 0.01f);
		Assert.Equal(5, Object.FindObjectsOfType<DungeonPointUI>().Length);
		Assert.Single(Object.FindObjectsOfType<DungeonPointUI>(), p => p.highlight.activeSelf);
		// Only lines ending in ": button" are interactable, so in the first room Pause and Attack
		// are the only usable buttons, in that order.
		Assert.Equal(new[] { "Pause", "Attack" }, room.Split('\n').Where(l => l.EndsWith(": button")).Select(l => l.Split(':')[0]));

		Assert.Contains("AttackProgress: slider 0.5", game.Do("click Attack\nwait 1\nshow"));
		game.Do("wait 1.1");
		Assert.Equal(1, Enemy().GetHealth());
		// The enemy's blows during the first exchange leave the party's combined health at 295.
		Assert.Equal(295, Dungeon.party.Sum(member => member.GetComponent<Character>().GetHealth()));
		room = game.Do("click Attack\nwait 2.7\nshow");
		Assert.Equal(1, SaveLoadUtility.GetInstance().GetCurrentSaveSlot().wolvesKilled);
		Assert.Contains("Retreat: button\n", room);
		Assert.Contains("MoveToNextArea: button\n", room);
		Assert.Contains("Heal: button not interactable", game.Do("click Heal\nshow"));

		// The rooms come in a fixed order: a pile to search or ignore, a treasure, something to
		// examine, and then the last enemy.
		Assert.Contains("IgnorePile: button", game.Do("click MoveToNextArea\nshow"));
		Assert.Contains("OpenTreasure: button", game.Do("click SearchPile\nwait 2.1\nclick MoveToNextArea\nshow"));
		Assert.Contains("Examine: button", game.Do("click OpenTreasure\nwait 2.1\nclick MoveToNextArea\nshow"));
		game.Do("click Examine\nwait 2.1\nclick MoveToNextArea");
		// The last enemy is killed outright so that Finish appears without another fight.
		Enemy().TakeDamage(100);
		Assert.Contains("Finish: button", game.Do("wait 1\nshow"));

		// Loot rows appear one at a time: wood is listed at 0.1 s, and gems only show up after a
		// further 1.6 s.
		string loot = game.Do("click Finish\nwait 0.1\nshow");
		Assert.Contains("LootName: Wood\nLootQuantity: 20", loot);
		Assert.DoesNotContain("LootName: Gems", loot);
		loot = game.Do("wait 1.6\nshow");
		Assert.Contains("LootName: Gems\nLootQuantity: 5", loot);
		Assert.Contains("LootName: Ancient Text\nLootQuantity: 1", loot);
		Assert.Contains("LootName: Shield\nLootQuantity: 1", loot);

		string world = game.Do("click ReturnToSettlement\nwait 0.1\nscene\nshow");
		Assert.Contains("scene: world", world);
		Assert.Contains("GemsQuantity: 5", world);
		// The shield ends up in slot 1's saved item counts, which shows that dungeon loot is
		// written to the save.
		Assert.Equal(1, SaveLoadUtility.GetInstance().GetSaveSlot(SaveSlots.Slot1).items[(int)Item.Shield]);
	}

	[Fact]
	public void HealNeedsALivingHealerAndARetreatWithNoLootHidesTheRow()
	{
		using Game game = new Game("Dungeon");
		// The healer is killed before the fight starts, so the Heal row is left out of the dump
		// entirely.
		Dungeon.party.Single(member => member.myType == Job.Healer).TakeDamage(1000);
		game.Do("wait 2.1");
		Enemy().TakeDamage(100);
		string room = game.Do("wait 1\nshow");
		Assert.DoesNotContain("Heal: ", room);
		Assert.Contains("Retreat: button", room);
		room = game.Do("click Retreat\nwait 0.1\nshow");
		Assert.Contains("ReturnToSettlement: button", room);
		Assert.DoesNotContain("LootName", room);
	}

	[Fact]
	public void ADeadPartyEndsTheRunAndTheScreensLeadBack()
	{
		using Game game = new Game("Dungeon");
		SaveLoadUtility.GetInstance().GetCurrentSaveSlot().gameDays = 5;
		// The day count of 5 is saved here, and after the restart the assertion expects 4.
		SaveLoadUtility.GetInstance().Save();
		Dungeon.party[0].TakeDamage(1000);
		Dungeon.party[1].TakeDamage(1000);
		// The first two members are killed and the third is left nearly dead, so the enemy's next
		// hit ends the run.
		Dungeon.party[2].TakeDamage(96);
		game.Do("wait 2.1\nclick Attack\nwait 2.1");
		Assert.NotNull(GameObject.Find("GameOverScreen"));
		Assert.Equal(0f, Time.timeScale);

		game.Do("click Restart\nwait 0.1");
		Assert.Equal(4, SaveLoadUtility.GetInstance().GetCurrentSaveSlot().gameDays);
		Assert.Contains("scene: world", game.Do("scene"));

		StandIn.Load("Dungeon");
		// Pausing right after the click freezes time, so the enemy's health is still 30 after the
		// 3 s wait.
		game.Do("wait 2.1\nclick Attack\nclick Pause\nwait 3");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(30, Enemy().GetHealth());
		Assert.Contains("scene: MainMenu", game.Do("click Quit\nwait 0.1\nscene"));
	}
}
