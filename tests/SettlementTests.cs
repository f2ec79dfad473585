/*
 * Tests how the settlement handles saving and days, the pause and game-over screens, starting a
 * scene directly from slot 1, hardcore mode, the resource panel and floating text. Save() returns
 * the current slot each time it is called, so it follows restarts and new games.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class SettlementTests
{
	static SaveData Save() => SaveLoadUtility.GetInstance().GetCurrentSaveSlot();

	[Fact]
	public void DawnCountsADaySavesAndShowsTheSavingImage()
	{
		using Game game = new Game("world");
		Image saving = Game.Find<Image>("SavingImage");
		game.Do("wait 0.1\nphase Dawn\nwait 0.9");
		// Dawn adds a day and writes slot 1 straight away.
		Assert.Equal(1, SaveLoadUtility.GetInstance().GetSaveSlot(SaveSlots.Slot1).gameDays);
		Assert.Equal(0f, saving.color.a, 2);
		game.Do("wait 1.1");
		// The saving image has faded in by 2 s after dawn and faded out again about 3 s after
		// that.
		Assert.Equal(1f, saving.color.a, 2);
		game.Do("wait 3.1");
		Assert.Equal(0f, saving.color.a, 2);
		// One day counted is shown as "Day 2", so the screen shows the saved count plus one.
		Assert.Contains("GameDaysText: Day 2", game.Do("click Pause\nshow"));
	}

	[Fact]
	public void PauseResumeRestartQuitAndGameOver()
	{
		using Game game = new Game("world");
		BlurOptimized blur = Object.FindObjectsOfType<BlurOptimized>()[0];
		game.Do("wait 0.1\nclick Pause");
		Assert.True(Time.timeScale == 0f && blur.enabled && GameObject.Find("PauseScreen") != null);
		game.Do("click Resume");
		Assert.True(Time.timeScale == 1f && !blur.enabled && GameObject.Find("PauseScreen") == null);

		game.Do("click AddResources");
		// AddResources grants 1000 wood and 100 meteor shards.
		Assert.Equal(1000, Save().resources[(int)Resource.Wood]);
		Assert.Equal(100, Save().resources[(int)Resource.MeteorShards]);
		game.Do("click Pause\nclick Restart\nwait 0.1");
		// Restarting reloads the save, in which wood is 0.
		Assert.Equal(0, Save().resources[(int)Resource.Wood]);
		Assert.Contains("scene: world", game.Do("scene"));

		Save().gameDays = 4;
		Object.FindObjectsOfType<PlayerStateManager>()[0].TakeDamage(100);
		string screen = game.Do("show");
		// Killing the player opens the game-over screen, which reports the current slot's 4 days.
		Assert.Contains("SurvivedForText: Your settlement survived for 4 days", screen);
		Assert.Contains("Restart: button", screen);
		Assert.Contains("scene: MainMenu", game.Do("click Quit\nwait 0.1\nscene"));
	}

	[Fact]
	public void QuittingAPausedGameLeavesTheNextGameRunning()
	{
		using Game game = new Game("world");
		// After quitting while paused, the loaded game must run at normal time, or the 3 s wood
		// collection would not finish.
		game.Do("wait 0.1\nclick Pause\nclick Quit\nwait 0.1\nclick Slot1Load\nwait 0.1\nclick CollectWood\nwait 3.1");
		Assert.Equal(10, Save().resources[(int)Resource.Wood]);
		StandIn.Load("Dungeon");
		// A new game in slot 3 plays the 7 to 8 s cutscene and then lands in the settlement within
		// 12 s.
		Assert.Contains("scene: world", game.Do("wait 3\nclick Pause\nclick Quit\nwait 0.1\nclick Slot3Start\nclick Normal\nwait 12\nscene"));
	}

	[Fact]
	public void ASceneStartedDirectlyContinuesSlot1()
	{
		using Game game = new Game();
		SaveData slot1 = new SaveData { gameDays = 3 };
		slot1.resources[(int)Resource.Wood] = 7;
		Game.WriteSlot1(slot1);
		StandIn.Load("world");
		string screen = game.Do("wait 0.1\nclick Pause\nshow");
		// Slot 1's 3 days are shown as Day 4, and dawn saves 4.
		Assert.Contains("GameDaysText: Day 4", screen);
		Assert.Contains("WoodQuantity: 7", screen);
		Assert.Contains("GameDaysText: Day 5", game.Do("click Resume\nphase Dawn\nclick Pause\nshow"));
		Assert.Equal(4, SaveLoadUtility.GetInstance().GetSaveSlot(SaveSlots.Slot1).gameDays);
	}

	[Fact]
	public void HardcoreGameOverHasNoReload()
	{
		using Game game = new Game("world");
		// Slot 2 is made the current slot with hardcore turned on before the player dies.
		SaveLoadUtility.GetInstance().NewGame(SaveSlots.Slot2, true);
		game.Do("wait 0.1");
		Object.FindObjectsOfType<PlayerStateManager>()[0].TakeDamage(100);
		string screen = game.Do("show");
		Assert.Contains("NoReload:", screen);
		Assert.DoesNotContain("Restart: button", screen);
	}

	[Fact]
	public void ResourcePanelShowsHeldCountsAndTypesNamesWhilePressed()
	{
		using Game game = new Game("world");
		game.Do("wait 0.1");
		ResourceManager.GetInstance().AddResource(Resource.Herbs, 7, GameObject.Find("Player").transform);
		string panel = game.Do("show");
		Assert.Contains("HerbsQuantity: 7", panel);
		Assert.DoesNotContain("WoodQuantity", panel);
		// While the panel is pressed, names replace the counts and are typed out one letter at a
		// time, so 0.05 s shows only "H".
		Assert.Contains("HerbsName: H", game.Do("press ResourcePanel\nwait 0.05\nshow"));
		panel = game.Do("wait 1\nshow");
		Assert.Contains("HerbsName: Herbs", panel);
		Assert.DoesNotContain("HerbsQuantity", panel);
		panel = game.Do("release ResourcePanel\nshow");
		Assert.Contains("HerbsQuantity: 7", panel);
		Assert.DoesNotContain("HerbsName", panel);
	}

	[Fact]
	public void ChangesFloatAboveTheTransformAndTheTextIsReused()
	{
		using Game game = new Game("world");
		Transform at = GameObject.Find("Player").transform;
		ResourceManager.GetInstance().AddResource(Resource.Wood, 5, at);
		FloatingText text = Object.FindObjectsOfType<FloatingText>()[0];
		// The text appears 1 unit above the transform.
		Assert.Equal(at.position.y + 1f, text.transform.position.y, 3);
		Assert.Contains("FloatingText(Clone): +5 Wood", game.Do("wait 1.5\nshow"));
		Assert.InRange(text.txt.color.a, 0.05f, 0.95f);
		// By 1.5 s the text is partly faded and has risen between 0.1 and 0.9 units.
		Assert.InRange(text.transform.position.y, at.position.y + 1.1f, at.position.y + 1.9f);
		game.Do("wait 1.6");
		Assert.False(text.gameObject.activeSelf);
		ResourceManager.GetInstance().RemoveResource(Resource.Wood, 2, at);
		// The hidden text object is reused for the next change, so only one FloatingText exists.
		Assert.Equal("-2 Wood", text.txt.text);
		Assert.Single(Object.FindObjectsOfType<FloatingText>());
	}
}
