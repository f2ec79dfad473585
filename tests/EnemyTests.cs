/*
 * Drives the settlement's nights with "phase Dusk" and "phase Dawn" commands plus waits, and
 * checks spider and wolf waves, the villagers' fights and corpses turning into bones. It also
 * checks that enemies are pooled and reused, along with armor, stagger and loot odds. Setting save
 * fields such as gameDays picks which wave comes, and fixed Random.InitState seeds make wave sizes
 * and targets repeatable. Spawn places a single enemy directly under the EnemyManager.
 */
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
		// Passing x as both bounds to OnSpawn pins the enemy to one spot.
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
			// Even seeds set day 3 and odd seeds set day 14. For example, seed 4 gives day 3, so a
			// wolf wave there must have 1 to 3 wolves.
			Save().gameDays = seed % 2 == 0 ? 3 : 14;
			Random.InitState(seed);
			Match wave = Regex.Match(game.Do("phase Dusk\nphase Dawn"), "spawning (\\d+) (\\w+)");
			int count = int.Parse(wave.Groups[1].Value);
			sawChupacabras |= wave.Groups[2].Value == "Chupacabra";
			// Wolf waves are capped at 3 on day 3 and 5 on day 14, and any other kind comes in
			// groups of 1 to 2.
			Assert.True(wave.Groups[2].Value == "Wolf" ? count >= 1 && count <= (seed % 2 == 0 ? 3 : 5) : count >= 1 && count <= 2, wave.Value);
		}
		// Across the twelve seeds, at least one wave has to be chupacabras.
		Assert.True(sawChupacabras);
		Assert.Empty(Enemies.bonesList);
	}

	[Fact]
	public void OnDayZeroTheVillagersKillTheSpiderWhoseCorpseTurnsToBonesAtDawn()
	{
		using Game game = new Game("world");
		string night = game.Do("wait 0.1\nphase Dusk\nwait 40\nshow");
		// The spider uses its area attack exactly once during the night.
		Assert.Single(Regex.Matches(night, "change state to AreaAttack"));
		Assert.Contains("Message: A monster was killed!", night);
		Assert.Contains("Posting achievement Fighter", night);
		Assert.Contains("Fighter", SteamState.Set);
		Assert.DoesNotContain("SurvivedForText", night);
		Assert.True(Enemies.CanSkinBeast());

		game.Do("phase Dawn");
		Assert.Equal(1, SaveLoadUtility.GetInstance().GetSaveSlot(SaveSlots.Slot1).spidersKilled);
		GameObject bones = Enemies.bonesList.Single();
		// Dawn turns the corpse into bones, which stay visible at x below 15 until the next dusk
		// hides them.
		Assert.True(bones.activeSelf && bones.transform.position.x < 15f);
		game.Do("phase Dusk");
		Assert.False(bones.activeSelf);
	}

	[Fact]
	public void OnDayThreeTheVillagersKillTheWolvesTheHornSoundsAfterTheLastAndTheyArePooled()
	{
		using Game game = new Game("world");
		Save().gameDays = 3;
		string night = game.Do("wait 0.1\nphase Dusk\nwait 40");
		int wolves = int.Parse(Regex.Match(night, "spawning (\\d+) Wolf").Groups[1].Value);
		Assert.Equal(wolves, Save().wolvesKilled);
		Assert.Single(Regex.Matches(night, "Victory"));
		// Victory plays only once, after the last kill message.
		Assert.True(night.IndexOf("Victory") > night.LastIndexOf("monster killed"));

		// The corpses are recorded before dawn so the test can show that the next wave's first
		// wolf is a pooled corpse brought back to life.
		GameObject[] corpses = Enemies.deadActorsList.ToArray();
		game.Do("phase Dawn\nphase Dusk\nwait 1.6");
		Assert.Contains(Enemies.liveActorsList[0], corpses);
		Assert.True(Enemies.liveActorsList[0].GetComponent<EnemyAI>().IsAlive());
	}

	[Fact]
	public void VillagersStrikeTheFirstLiveAttackerThenTheNextThenGoBackAndTheDeadStayStill()
	{
		using Game game = new Game("world");
		Save().gameDays = 3;
		AI[] villagers = WorkerManager.GetInstance().GetAllWorkers().ToArray();
		// The first villager is wounded before the wolves arrive.
		villagers[0].GetComponent<Character>().ReduceHealth(100);
		Random.InitState(5);
		game.Do("phase Dusk\nwait 6");
		EnemyAI[] wolves = Enemies.attackingEnemies.Select(wolf => wolf.GetComponent<EnemyAI>()).ToArray();
		Assert.True(wolves.Length > 1);
		// The loop runs for at most 300 steps of 0.1 s, about 30 s. It checks that the other
		// wolves stay untouched while the first one lives, and that the wounded villager stays at
		// x -10.
		for (int i = 0; i < 300 && wolves[0].IsAlive(); i++)
		{
			Assert.All(wolves.Skip(1), wolf => Assert.Equal(wolf.GetMaxHealth(), wolf.GetHealth()));
			Assert.Equal(-10f, villagers[0].transform.position.x);
			game.Do("wait 0.1");
		}
		game.Do("wait 30");
		Assert.All(wolves, wolf => Assert.False(wolf.IsAlive()));
		// Once every wolf is dead, the villagers are back in a line at x -10 to -13.
		Assert.Equal(new[] { -10f, -11f, -12f, -13f }, villagers.Select(villager => villager.transform.position.x));
	}

	[Fact]
	public void VillagersKeepTheirWoundsSoALongSiegeEndsTheGame()
	{
		using Game game = new Game("world");
		Save().gameDays = 6;
		Character[] villagers = WorkerManager.GetInstance().GetAllWorkers().Select(villager => villager.GetComponent<Character>()).ToArray();
		game.Do("wait 0.1");
		// The loop stops after 30 nights, or sooner when game over sets timeScale to 0.
		for (int night = 0; night < 30 && Time.timeScale > 0f; night++)
		{
			int[] health = villagers.Select(villager => villager.GetHealth()).ToArray();
			game.Do("phase Dusk\nwait 40\nphase Dawn\nwait 12");
			// No villager heals between nights, so a long siege has to end the game.
			Assert.All(villagers, (villager, i) => Assert.True(villager.GetHealth() <= health[i]));
		}
		Assert.Contains("SurvivedForText", game.Do("show"));
	}

	[Fact]
	public void StruckWolvesStillLeaveAtDawnAndVictorySoundsWhenTheLastLeaves()
	{
		using Game game = new Game("world");
		Save().gameDays = 3;
		Random.InitState(5);
		game.Do("phase Dusk\nwait 11");
		Assert.True(Enemies.attackingEnemies.Count > 1);
		string dawn = game.Do("phase Dawn");
		string escape = "";
		// The test steps in 0.1 s ticks until no wolf is attacking, and Victory must not play
		// before then.
		for (int i = 0; i < 100 && Enemies.attackingEnemies.Count > 0; i++)
		{
			Assert.DoesNotContain("Victory", dawn);
			dawn = game.Do("wait 0.1");
			escape += dawn;
		}
		Assert.Contains("Victory", dawn);
		Assert.Contains("event:/SFX/Enemy/Hit", escape);
		// The wolves were hit but none died, so the kill count stays 0.
		Assert.Equal(0, Save().wolvesKilled);
	}

	[Fact]
	public void ArmorStaggerAndTheAreaAttackOncePerLife()
	{
		using Game game = new Game("world");
		GameObject.Find("Player").transform.position = new Vector3(-30f, 0f, 0f);
		EnemyAI chupacabra = Spawn(Enemies.chupacabra, -30f);
		game.Do("wait 0.1");
		Assert.Equal(CharacterState.Attack, chupacabra.currentState);
		chupacabra.TakeDamage(1);
		// A 1-point hit leaves the chupacabra at 60 health and staggers it into TakeDamage.
		Assert.Equal(60, chupacabra.GetHealth());
		Assert.Equal(CharacterState.TakeDamage, chupacabra.currentState);
		chupacabra.TakeDamage(33);
		// A 33-point hit then takes it from 60 down to 29, a drop of 31.
		Assert.Equal(29, chupacabra.GetHealth());
		string log = game.Do("wait 2.5");
		Assert.Single(Regex.Matches(log, "change state to AreaAttack"));
		Assert.Contains("change state to Attack", log.Substring(log.IndexOf("AreaAttack")));

		EnemyAI wolf = Spawn(Enemies.wolf, 30f);
		// With knock-back turned off, the wolf takes the damage but stays Idle.
		wolf.CanBeKnockedBack = false;
		wolf.TakeDamage(5);
		Assert.Equal(26, wolf.GetHealth());
		Assert.Equal(CharacterState.Idle, wolf.currentState);
	}

	[Fact]
	public void LootIsCommonAboutSixTimesInTen()
	{
		using Game game = new Game("world");
		EnemyAI wolf = Spawn(Enemies.wolf, 30f);
		int common = Enumerable.Range(0, 2000).Count(i => wolf.GetLoot() == Resource.Skin);
		// The range 1080 to 1280 out of 2000 draws means skin must drop between 54% and 64% of the
		// time.
		Assert.InRange(common, 1080, 1280);
	}
}
