using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Registers every scene with the engine stand-in, for the host and the tests.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		StandIn.Register("MainMenu", MainMenuScene.Build);
		StandIn.Register("Cutscene", CutsceneScene.Build);
		StandIn.Register("world", WorldScene.Build);
		StandIn.Register("Dungeon", DungeonScene.Build);
		StandIn.Register("FinalBattle", FinalBattleScene.Build);
		StandIn.Register("ExecutionTest", ExecutionTestScene.Build);
	}
}

/// <summary>
/// What the scenes share: objects and UI parts made as the scene files would hold them.
/// </summary>
static class Make
{
	public static GameObject Object(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		return Object(name, parent, active).AddComponent<T>();
	}

	public static Text Text(string name, Transform parent, string text = "", bool active = true)
	{
		Text t = Add<Text>(name, parent, active);
		t.text = text;
		return t;
	}

	public static Button Button(string name, Transform parent, UnityAction onClick)
	{
		Button button = Add<Button>(name, parent);
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// A button with a label Text under it.
	/// </summary>
	public static Button Labelled(string name, Transform parent, UnityAction onClick)
	{
		Button button = Button(name, parent, onClick);
		Text(name + "Label", button.transform);
		return button;
	}

	public static void Unique<T>(string name) where T : Component, new()
	{
		if (UnityEngine.Object.FindObjectsOfType<T>().Length == 0)
		{
			Add<T>(name);
		}
	}

	/// <summary>
	/// The event system and the gamepad detection with its input stack.
	/// </summary>
	public static void Input()
	{
		Add<EventSystem>("EventSystem");
		GameObject gamepad = Object("Gamepad");
		gamepad.AddComponent<DetectGamepad>();
		gamepad.AddComponent<InputStack>();
		ToggleControllerUI hints = Add<ToggleControllerUI>("ControllerHints");
		hints.hints = Object("GamepadHints", hints.transform, false);
	}

	public static ControllerButtonInput Controls(GameObject screen)
	{
		return screen.AddComponent<ControllerButtonInput>();
	}

	/// <summary>
	/// The save utility (only when none is kept from another scene) and localization.
	/// </summary>
	public static void Core()
	{
		Unique<SaveLoadUtility>("SaveLoadUtility");
		Add<LocalizationController>("Localization");
	}
}
