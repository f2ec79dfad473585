using System.Linq;
using System.Text.RegularExpressions;
using Steamworks;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static EnemyManager Enemies => EnemyManager.GetInstance();

	static SaveData Save() => SaveLoadUtility.GetInstance().GetCurrentSaveSlot();

	/// <summary>
	/// An enemy standing still at x, as in the dungeon, reporting to the settlement's EnemyManager.
	/// </summary>
	static EnemyAI Spawn(GameObject prefab, float x)
	{
		EnemyAI enemy = Object.Instantiate(prefab, new Vector3(x, 0f, 0f), Quaternion.identity).GetComponent<EnemyAI>();
		enemy.OnSpawn(Enemies, Hunger.WellFed, true, x, x);
		return enemy;
	}

	[Fact]
	public void NightsSendWavesByDayAndDawnLeavesBonesAndPools()
	{
		using Game game = new Game("world");
		Assert.Contains("PlayOneShot event:/SFX/Battle/SpiderAnnouncement", game.Do("wait 0.1\nphase Dusk"));
		game.Do("wait 1.6");
		Assert.Equal(EnemyType.Spider, Assert.Single(Enemies.liveActorsList).GetComponent<EnemyAI>().myType);
		game.Do("phase Dawn\nwait 12");
		Assert.Empty(Enemies.liveActorsList);
		Assert.Single(Enemies.bonesList);

		bool sawChupacabras = false;
		for (int seed = 1; seed <= 12; seed++)
		{
			Save().gameDays = seed % 2 == 0 ? 3 : 14;
			Random.InitState(seed);
			Match wave = Regex.Match(game.Do("phase Dusk\nphase Dawn"), "spawning (\\d+) (\\w+)");
			int count = int.Parse(wave.Groups[1].Value);
			sawChupacabras |= wave.Groups[2].Value == "Chupacabra";
			Assert.True(wave.Groups[2].Value == "Wolf" ? count >= 1 && count <= (seed % 2 == 0 ? 3 : 5) : count >= 1 && count <= 2, wave.Value);
		}
		Assert.True(sawChupacabras);
		Assert.Empty(Enemies.bonesList);
	}

	[Fact]
	public void AWolfWalksInGuardsAttacksDiesAndIsPooledAndReused()
	{
		using Game game = new Game("world");
		Save().gameDays = 1;
		PlayerStateManager player = Object.FindObjectsOfType<PlayerStateManager>()[0];
		game.Do("wait 0.1\nphase Dusk\nwait 8");
		EnemyAI wolf = Enemies.liveActorsList.Single().GetComponent<EnemyAI>();
		Assert.Contains(wolf.gameObject, Enemies.attackingEnemies);
		Assert.Equal(CharacterState.GotoPoint, wolf.currentState);
		game.Do("wait 4.5");
		Assert.Equal(CharacterState.Guard, wolf.currentState);
		Assert.True(wolf.transform.position.x < 0f);
		game.Do("wait 5");
		Assert.Equal(CharacterState.Attack, wolf.currentState);
		Assert.True(player.health < 100 && (100 - player.health) % 5 == 0);

		wolf.TakeDamage(100);
		string death = game.Do("wait 1\nshow");
		Assert.Contains("Message: A monster was killed!", death);
		Assert.Equal(1, Save().wolvesKilled);
		Assert.True(Enemies.CanSkinBeast());
		Assert.Contains("PlayOneShot event:/SFX/Battle/Victory", death);

		game.Do("phase Dawn\nphase Dusk\nwait 1.6");
		Assert.Same(wolf.gameObject, Enemies.liveActorsList.Single());
		Assert.True(wolf.IsAlive() && wolf.gameObject.activeSelf);
		game.Do("wait 8\nphase Dawn\nwait 12");
		Assert.False(wolf.gameObject.activeSelf);
		Assert.Equal(20f, wolf.transform.position.x);
		Assert.Contains(wolf.gameObject, Enemies.recycledWolfStack);
	}

	[Fact]
	public void ArmorStaggerAndTheAreaAttackOncePerLife()
	{
		using Game game = new Game("world");
		EnemyAI chupacabra = Spawn(Enemies.chupacabra, -8f);
		game.Do("wait 0.1");
		Assert.Equal(CharacterState.Attack, chupacabra.currentState);
		chupacabra.TakeDamage(1);
		Assert.Equal(60, chupacabra.GetHealth());
		Assert.Equal(CharacterState.TakeDamage, chupacabra.currentState);
		chupacabra.TakeDamage(33);
		Assert.Equal(29, chupacabra.GetHealth());
		string log = game.Do("wait 2.5");
		Assert.Single(Regex.Matches(log, "change state to AreaAttack"));
		Assert.Contains("change state to Attack", log.Substring(log.IndexOf("AreaAttack")));

		EnemyAI wolf = Spawn(Enemies.wolf, 30f);
		wolf.CanBeKnockedBack = false;
		wolf.TakeDamage(5);
		Assert.Equal(26, wolf.GetHealth());
		Assert.Equal(CharacterState.Idle, wolf.currentState);
	}

	[Fact]
	public void ASpiderKillSetsTheFighterAchievement()
	{
		using Game game = new Game("world");
		Spawn(Enemies.spider, 30f).TakeDamage(100);
		game.Do("wait 1");
		Assert.Equal(1, Save().spidersKilled);
		Assert.Contains("Fighter", SteamState.Set);
		Assert.DoesNotContain("Fighter", SteamState.Stored);
	}

	[Fact]
	public void VictorySoundsOnlyWhenTheLastAttackerFallsOrLeaves()
	{
		using Game game = new Game("world");
		EnemyAI first = Spawn(Enemies.wolf, 3f);
		EnemyAI second = Spawn(Enemies.wolf, 5f);
		game.Do("wait 0.1");
		Assert.Equal(new[] { first.gameObject, second.gameObject }, Enemies.attackingEnemies);
		first.TakeDamage(100);
		Assert.DoesNotContain("Victory", game.Do("wait 1"));
		second.transform.position = new Vector3(30f, 0f, 0f);
		Assert.Contains("Victory", game.Do("wait 0.1"));
		Assert.Empty(Enemies.attackingEnemies);
	}

	[Fact]
	public void LootIsCommonAboutSixTimesInTen()
	{
		using Game game = new Game("world");
		EnemyAI wolf = Spawn(Enemies.wolf, 30f);
		int common = Enumerable.Range(0, 2000).Count(i => wolf.GetLoot() == Resource.Skin);
		Assert.InRange(common, 1080, 1280);
	}
}
