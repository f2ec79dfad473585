/*
 * Tests the main menu's save slots, sound and music toggles, the intro cutscene, and the
 * leaderboard and achievement buttons.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SlotsStartLoadAndDeleteGames()
	{
		using Game game = new Game("MainMenu");
		Assert.Contains("Slot2Start: button", game.Do("wait 0.1\nshow"));
		game.Do("click Slot2Start\nclick Hardcore\nwait 0.1");
		Assert.Contains("scene: Cutscene", game.Do("scene"));
		// Choosing Hardcore for slot 2 is recorded in that slot's save.
		Assert.True(SaveLoadUtility.GetInstance().GetSaveSlot(SaveSlots.Slot2).isHardCore);

		StandIn.Load("MainMenu");
		string menu = game.Do("wait 0.1\nshow");
		Assert.Contains("Slot2Day: Continue - Day 1", menu);
		// The slot line shows the mode and the day the save was made, in yyyy-MM-dd format.
		Assert.Contains("Slot2ModeAndDate: Hardcore (" + System.DateTime.Now.ToString("yyyy-MM-dd") + ")", menu);
		Assert.Contains("Slot1Start: button", menu);

		game.Do("click Slot2Delete\nclick No");
		// Answering No leaves slot 2's save in place.
		Assert.NotNull(SaveLoadUtility.GetInstance().GetSaveSlot(SaveSlots.Slot2));
		Assert.Contains("scene: world", game.Do("click Slot2Load\nwait 0.1\nscene"));
		Assert.True(SaveLoadUtility.GetInstance().GetCurrentSaveSlot().isHardCore);

		StandIn.Load("MainMenu");
		menu = game.Do("wait 0.1\nclick Slot2Delete\nclick Yes\nshow");
		// Answering Yes removes Slot2.json, and the slot goes back to showing a Start button.
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "Slot2.json")));
		Assert.Contains("Slot2Start: button", menu);
		Assert.DoesNotContain("Slot2Day", menu);
	}

	[Fact]
	public void SoundAndMusicAreSwitchedKeptAndMuteOneShots()
	{
		using Game game = new Game("MainMenu");
		string menu = game.Do("wait 0.1\nclick Sound\nclick Music\nshow");
		Assert.Contains("SoundText: SOUND: OFF", menu);
		Assert.Contains("MusicText: MUSIC: OFF", menu);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		// With sound off, clicking a button plays no one-shot.
		Assert.DoesNotContain("PlayOneShot", game.Do("click Music"));

		// The settings are read again after the reset and are still off, so they are kept rather
		// than held only in memory.
		StandIn.Reset();
		StandIn.Load("MainMenu");
		menu = game.Do("wait 0.1\nshow");
		Assert.Contains("SoundText: SOUND: OFF", menu);
		Assert.False(Object.FindObjectsOfType<UnityEngine.UI.Toggle>()[0].isOn);
		Assert.Contains("PlayOneShot", game.Do("click Sound\nclick Music"));
		Assert.Contains("SoundText: SOUND: ON", game.Do("show"));
	}

	[Fact]
	public void CutsceneShowsTheIntroThenLoadsTheSettlement()
	{
		using Game game = new Game("Cutscene");
		Assert.Contains("CutsceneText: After the long winter, a handful of villagers reached the valley.\n\nThey lit", game.Do("show"));
		// The cutscene is still running at 7 s and has loaded the settlement by 8.1 s.
		Assert.Contains("scene: Cutscene", game.Do("wait 7\nscene"));
		Assert.Contains("scene: world", game.Do("wait 1.1\nscene"));
	}

	[Fact]
	public void LeaderboardAndAchievementPagesOpen()
	{
		using Game game = new Game("MainMenu");
		string pages = game.Do("click Leaderboards\nclick Achievements");
		Assert.Contains("OpenURL http://steamcommunity.com//stats/YOUR_APP_ID/leaderboards", pages);
		Assert.Contains("OpenURL http://steamcommunity.com//stats/YOUR_APP_ID/achievements", pages);
	}
}
