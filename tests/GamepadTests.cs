/*
 * Drives the HUD, tabs, scroll panels and main menu with "joystick" and "pad" commands. It checks
 * selection, cursor locking and controller hints, and that the Gamepad preference is saved and
 * obeyed. Selected() reads the EventSystem's current selection, and Scroll() reads a panel's
 * horizontal position.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GamepadTests
{
	/// <summary>
	/// Returns null when nothing is selected.
	/// </summary>
	static string Selected() => EventSystem.current.currentSelectedGameObject?.name;

	static float Scroll(string panel) => GameObject.Find(panel).GetComponent<ScrollRect>().horizontalNormalizedPosition;

	[Fact]
	public void APadDrivesTheHudTabsAndPanels()
	{
		using Game game = new Game("world");
		GameObject hints = Object.FindObjectsOfType<ToggleControllerUI>().Single().hints;
		// The pad is detected during the 1.1 s wait, which sets the preference, shows the hints,
		// locks the cursor and selects the first task.
		game.Do("wait 0.1\nclick AddResources\njoystick Pad\nwait 1.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Gamepad"));
		Assert.True(hints.activeSelf);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.Equal("CollectWood", Selected());

		game.Do("pad RB\nwait 0.1");
		Assert.Equal("BuildFarm", Selected());
		Assert.True(GameObject.Find("BuildFarm").GetComponent<BuildButton>().selection.activeSelf);
		game.Do("pad A");
		Assert.Equal(CharacterState.ConstructBuilding, GameController.GetInstance().GetPlayerAction());

		game.Do("pad RB\nwait 0.2\npad Right\npad Right");
		Assert.Equal("TypeScout", Selected());
		// Moving to the last worker type scrolls the panel to 1, and one step left brings it to
		// 0.5.
		Assert.Equal(1f, Scroll("WorkerTypes"));
		game.Do("pad Left");
		Assert.Equal(0.5f, Scroll("WorkerTypes"));
		game.Do("pad Left\npad A\nwait 0.2");
		Assert.Equal("WorkerButton", Selected());
		game.Do("pad B\nwait 0.2");
		Assert.Equal("TypeVillager", Selected());
		// Two LB presses go back to the first tab, index 0.
		game.Do("pad LB\npad LB");
		Assert.Equal(0, Object.FindObjectsOfType<CustomToggle>().Single().currentSelection);

		game.Do("joystick none\nwait 1.1");
		Assert.False(hints.activeSelf);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);

		// Plugging the pad back in logs exactly one connection and no disconnection.
		string replugged = game.Do("joystick Pad\nwait 3.1");
		Assert.Single(Regex.Matches(replugged, "is connected"));
		Assert.DoesNotContain("disconnected", replugged);
		Assert.True(hints.activeSelf);
	}

	[Fact]
	public void ASavedNoKeepsThePadOffAndSelectionsUnmarked()
	{
		using Game game = new Game();
		// The Gamepad preference is set to 0 before the scene loads, so the pad that connects
		// later is ignored.
		PlayerPrefs.SetInt("Gamepad", 0);
		StandIn.Load("world");
		game.Do("wait 0.1\njoystick Pad\nwait 1.1\nclick WorkersTab\nwait 0.2");
		Assert.False(DetectGamepad.GetInstance().RespondToGamepad());
		Assert.Null(Selected());
		GameObject.Find("TypeVillager").GetComponent<Button>().Select();
		// Even when a button is selected directly, its selection mark stays hidden while the pad
		// is off.
		Assert.False(GameObject.Find("TypeVillager").GetComponent<WorkerTypeButton>().selection.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Gamepad"));
	}

	[Fact]
	public void OneButtonScrollsToTheStart()
	{
		using Game game = new Game("world");
		game.Do("wait 0.1\njoystick Pad\nwait 1.1\npad RB\npad RB\nwait 0.2\npad Right\npad A\nwait 0.2");
		Assert.Equal("WorkerButton", Selected());
		// Selecting the single worker button leaves the workers list scrolled to its start.
		Assert.Equal(0f, Scroll("WorkersList"));
	}

	[Fact]
	public void InTheMenuAStartsOrLoadsAndYDeletesOnlyASave()
	{
		using Game game = new Game("MainMenu");
		game.Do("wait 0.1\njoystick Pad\nwait 1.1");
		Assert.Equal("Slot1", Selected());
		// Slot 1 has no save at this point, so Y opens no delete popup.
		game.Do("pad Y");
		Assert.Null(GameObject.Find("DeletePopup"));
		game.Do("pad A");
		Assert.Equal("Normal", Selected());
		game.Do("pad A\nwait 0.1");
		Assert.Contains("scene: Cutscene", game.Do("scene"));

		StandIn.Load("MainMenu");
		// This time slot 1 holds the save made by the previous start, so Y opens the popup and A
		// deletes it.
		game.Do("wait 1.1\npad Y");
		Assert.NotNull(GameObject.Find("DeletePopup"));
		game.Do("pad A\nwait 0.1");
		Assert.Contains("scene: MainMenu", game.Do("scene"));
		Assert.Null(SaveLoadUtility.GetInstance().GetSaveSlot(SaveSlots.Slot1));
	}

	[Fact]
	public void TheMenusGamepadButtonTurnsThePadOffAndOn()
	{
		using Game game = new Game("MainMenu");
		Assert.DoesNotContain("Normal: button", game.Do("show"));
		Assert.Contains("GamepadHints: shown", game.Do("joystick Xbox\nwait 1.1\nshow"));
		string off = game.Do("click Gamepad\npad A\nwait 0.1\nshow");
		Assert.DoesNotContain("GamepadHints", off);
		Assert.DoesNotContain("Normal: button", off);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		// Turning the pad off is written to prefs.json as "Gamepad":0.
		Assert.Contains("\"Gamepad\":0", File.ReadAllText(Path.Combine(Application.persistentDataPath, "prefs.json")));
		string on = game.Do("click Gamepad\npad A\nwait 0.1\nshow");
		Assert.Contains("GamepadHints: shown", on);
		Assert.Contains("selected: Normal", on);
	}
}
