/*
 * Runs a scene from text commands. Main registers the scenes, loads one, and then passes each line
 * of standard input to Do, which splits the line on spaces and dispatches on the first word. Most
 * commands act on objects from StandIn.Live, looked up by name through Find or Click. Show prints
 * the active objects with their texts, sliders, buttons and cameras, then the selected object. Do
 * catches and prints any exception a command throws, so the loop keeps reading until ReadLine
 * returns null.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The console host: loads the scene named by the first argument (MainMenu by default), then runs one
/// command a line from standard input until it ends.
/// </summary>
public static class Host
{
	public static void Main(string[] args)
	{
		// The scenes are registered before Load, so the name passed to it already has a builder.
		Scenes.Register();
		Load(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Do(line);
		}
	}

	/// <summary>
	/// Loads the scene and runs its first frame, so what is shown first is what a player sees.
	/// </summary>
	public static void Load(string scene)
	{
		StandIn.Load(scene);
		StandIn.Run(1f / 30f);
	}

	public static void Do(string line)
	{
		// Trim and RemoveEmptyEntries drop extra spaces, so "  wait   0.5 " becomes ["wait",
		// "0.5"]. A blank line gives no words and falls into the empty case.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// With a single word, arg is "". A command that needs an argument then fails in its parse,
		// and the catch below reports it.
		string arg = words.Length > 1 ? words[1] : "";
		try
		{
			switch (words.Length == 0 ? "" : words[0])
			{
				case "":
					break;
				case "wait":
					StandIn.Run(Number(arg));
					break;
				case "hold":
					// For example, "hold Space 0.5" gives KeyCode.Space and 0.5f. If the third
					// word is missing, words[2] throws, and the catch reports it.
					StandIn.Hold(Enum.Parse<KeyCode>(arg), Number(words[2]));
					break;
				case "click":
					Click(arg);
					break;
				case "press":
					// The EventTrigger's pointer handlers are called directly. This pairs with the
					// PointerDown and PointerUp entries that WorldScene.ResourcePanel adds.
					Find(arg).GetComponent<EventTrigger>().OnPointerDown(new BaseEventData());
					break;
				case "release":
					Find(arg).GetComponent<EventTrigger>().OnPointerUp(new BaseEventData());
					break;
				case "pad":
					StandIn.Press(arg);
					break;
				case "joystick":
					// "joystick none" passes null; any other word passes that name.
					StandIn.Plug(arg == "none" ? null : arg);
					break;
				case "show":
					Show();
					break;
				case "phase":
					// The argument must be a DayPhase member name, such as "phase Dusk".
					DayNightController.GetInstance().ChangePhase(Enum.Parse<DayPhase>(arg));
					break;
				case "scene":
					Console.WriteLine("scene: " + StandIn.SceneName);
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}
		catch (Exception e)
		{
			// Exception.ToString includes the type, the message and the stack trace.
			Console.WriteLine("Exception: " + e);
		}
	}

	static float Number(string text)
	{
		// InvariantCulture makes "0.5" parse with a dot whatever the machine's culture is.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		// The first active match in Live order wins. Inactive objects with the same name are
		// skipped.
		return StandIn.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy)
			?? throw new ArgumentException("no active object named " + name);
	}

	/// <summary>
	/// Clicks the active, interactable Button or Toggle on the active object of that name.
	/// </summary>
	static void Click(string name)
	{
		// Several screens reuse names such as "Restart" and "Quit", so only active objects count.
		// The first Selectable on the object must be a Button or a Toggle.
		GameObject target = StandIn.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<Selectable>() is Button or Toggle)
			?? throw new ArgumentException("no active button named " + name);
		Selectable selectable = target.GetComponent<Selectable>();
		// A disabled or non-interactable control is reported rather than thrown.
		if (!selectable.enabled || !selectable.interactable)
		{
			Console.WriteLine(name + " is not interactable");
		}
		else if (selectable is Toggle toggle)
		{
			toggle.isOn = !toggle.isOn;
		}
		else
		{
			((Button)selectable).onClick.Invoke();
		}
	}

	static void Show()
	{
		foreach (GameObject g in StandIn.Live().Where(g => g.activeInHierarchy))
		{
			// An object with a single component and no children has nothing else to print, so it
			// is still listed. For example, EnemyPoint prints "EnemyPoint: shown".
			if (g.GetComponents<Component>().Length == 1 && g.transform.childCount == 0)
			{
				Console.WriteLine(g.name + ": shown");
			}
			foreach (Component c in g.GetComponents<Component>())
			{
				switch (c)
				{
					case Text text:
						Console.WriteLine(g.name + ": " + text.text);
						break;
					case Slider slider:
						Console.WriteLine(g.name + ": slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
						break;
					case Button button:
						Console.WriteLine(g.name + ": button" + (button.interactable ? "" : " not interactable"));
						break;
					case Camera camera:
						Console.WriteLine(g.name + ": camera at " + g.transform.position + " size " + camera.orthographicSize.ToString("0.00", CultureInfo.InvariantCulture));
						break;
				}
			}
		}
		// Without an EventSystem in the scene, this prints "selected: none".
		GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
		Console.WriteLine("selected: " + (selected == null ? "none" : selected.name));
	}
}
