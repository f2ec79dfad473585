/*
 * Builds the main menu: the GameCenter buttons, the MainMenu with its new-game and delete popups,
 * three save slots, and the sound, music and gamepad buttons. Two ControllerButtonInput components
 * are made. The one on the menu is popupInput, and the one on the slot strip is menuInput, whose A
 * and Y go to SelectableSaveSlots. Each slot holds a new-game part and a load part, and explicit
 * navigation links the slots left to right.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu: three save slots with their popups, sound and music, and the leaderboard pages.
/// </summary>
public static class MainMenuScene
{
	public static void Build()
	{
		Make.Core();
		Make.Input();
		Make.Add<SoundController>("SoundController");

		GameCenter gameCenter = Make.Add<GameCenter>("GameCenter");
		Make.Button("Leaderboards", gameCenter.transform, gameCenter.ShowLeaderBoards);
		Make.Button("Achievements", gameCenter.transform, gameCenter.ShowAchievements);

		MainMenu menu = Make.Add<MainMenu>("Menu");
		menu.newGamePopup = Make.Object("NewGamePopup", menu.transform);
		Make.Button("Normal", menu.newGamePopup.transform, () => menu.StartNewGame(false));
		Make.Button("Hardcore", menu.newGamePopup.transform, () => menu.StartNewGame(true));
		menu.deletePopup = Make.Object("DeletePopup", menu.transform);
		Make.Button("Yes", menu.deletePopup.transform, () => menu.ConfirmDelete(true));
		Make.Button("No", menu.deletePopup.transform, () => menu.ConfirmDelete(false));
		menu.popupInput = Make.Controls(menu.gameObject);

		SelectableSaveSlots slots = Make.Add<SelectableSaveSlots>("SaveSlots");
		menu.saveSlots = slots;
		menu.menuInput = Make.Controls(slots.gameObject);
		menu.menuInput.onA.AddListener(slots.OnA);
		menu.menuInput.onY.AddListener(slots.OnY);
		// There are three slots, indexed 0 to 2, and each index is cast to SaveSlots for its name
		// and mSlot.
		slots.slots = new SaveSlotUI[3];
		for (int i = 0; i < slots.slots.Length; i++)
		{
			string name = ((SaveSlots)i).ToString();
			Selectable selectable = Make.Add<Selectable>(name, slots.transform);
			SaveSlotUI slot = selectable.gameObject.AddComponent<SaveSlotUI>();
			slot.mSlot = (SaveSlots)i;
			slot.menu = menu;
			slot.manager = slots;
			// Every child name starts with the slot's name, so each of the three slots gets its
			// own name + "Start" button for Host to find.
			slot.newGame = Make.Object(name + "NewGame", slot.transform);
			Make.Button(name + "Start", slot.newGame.transform, slot.OnClickStartNewGame);
			slot.loadGame = Make.Object(name + "LoadGame", slot.transform);
			Make.Button(name + "Load", slot.loadGame.transform, slot.OnClickLoadSave);
			Make.Button(name + "Delete", slot.loadGame.transform, slot.OnClickDeleteSave);
			slot.gameday = Make.Text(name + "Day", slot.loadGame.transform);
			slot.gameModeAndDate = Make.Text(name + "ModeAndDate", slot.loadGame.transform);
			slots.slots[i] = slot;
		}
		for (int i = 0; i < slots.slots.Length; i++)
		{
			Navigation navigation = new Navigation { mode = Navigation.Mode.Explicit };
			// The ends clamp to themselves rather than wrapping: slot 0's left is slot 0 and slot
			// 2's right is slot 2. For i = 1, left is 0 and right is 2.
			navigation.selectOnLeft = slots.slots[i == 0 ? 0 : i - 1].GetComponent<Selectable>();
			navigation.selectOnRight = slots.slots[i == slots.slots.Length - 1 ? i : i + 1].GetComponent<Selectable>();
			slots.slots[i].GetComponent<Selectable>().navigation = navigation;
		}
		// When a gamepad connects, the first slot takes the selection.
		menu.menuInput.onGamepadConnected.AddListener(() => slots.slots[0].GetComponent<Selectable>().Select());

		SoundAndMusicOnOff sound = Make.Add<SoundAndMusicOnOff>("SoundAndMusic");
		sound.buttonClick = "event:/SFX/UI/ButtonClick";
		sound.sound = Make.Add<Toggle>("SoundToggle", sound.transform);
		sound.music = Make.Add<Toggle>("MusicToggle", sound.transform);
		sound.soundText = Make.Text("SoundText", sound.transform);
		sound.musicText = Make.Text("MusicText", sound.transform);
		Make.Button("Sound", sound.transform, sound.ToggleSound);
		Make.Button("Music", sound.transform, sound.ToggleMusic);
		// The Gamepad button writes back the negation of what DetectGamepad currently reports.
		Make.Button("Gamepad", sound.transform, () => DetectGamepad.GetInstance().SetGamepadStatus(!DetectGamepad.GetInstance().GamepadEnabled()));
	}
}
