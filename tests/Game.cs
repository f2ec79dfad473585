using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine stand-in with its own data folder, driven by the host's commands. Disposing it
/// checks that nothing threw.
/// </summary>
public sealed class Game : IDisposable
{
	readonly string mData = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	readonly TextWriter mConsole = Console.Out;
	readonly StringWriter mOutput = new StringWriter();

	public Game(string scene = null)
	{
		Directory.CreateDirectory(mData);
		Environment.SetEnvironmentVariable("GAME_DATA", mData);
		StandIn.Reset();
		UnityEngine.Random.InitState(1);
		Scenes.Register();
		Console.SetOut(mOutput);
		if (scene != null)
		{
			Host.Load(scene);
		}
	}

	/// <summary>
	/// Runs host commands, one a line, and returns what they printed.
	/// </summary>
	public string Do(string commands)
	{
		int start = mOutput.GetStringBuilder().Length;
		foreach (string line in commands.Split('\n'))
		{
			Host.Do(line);
		}
		return mOutput.ToString().Substring(start);
	}

	/// <summary>
	/// Writes Slot1's file as an earlier session would have left it.
	/// </summary>
	public static void WriteSlot1(SaveData data)
	{
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "Slot1.json"), JsonUtility.ToJson(data));
	}

	/// <summary>
	/// All that was printed since the game was made.
	/// </summary>
	public string Output => mOutput.ToString();

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public void Dispose()
	{
		Console.SetOut(mConsole);
		string log = mOutput.ToString();
		StandIn.Reset();
		Directory.Delete(mData, true);
		Assert.False(log.Contains("Exception:"), log.Substring(System.Math.Max(0, log.IndexOf("Exception:"))));
	}
}
