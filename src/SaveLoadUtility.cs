using System.IO;
using UnityEngine;

/// <summary>
/// Kept across scenes. Each slot is one JSON file under persistentDataPath; the current slot's data
/// stays in memory until Save writes it or Reload reads it back.
/// </summary>
public class SaveLoadUtility : MonoBehaviour
{
	static SaveLoadUtility mInstance;

	SaveSlots currentSlot;
	SaveData currentData;

	void Awake()
	{
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	public static SaveLoadUtility GetInstance()
	{
		return mInstance;
	}

	string SlotFile(SaveSlots slot)
	{
		return Path.Combine(Application.persistentDataPath, slot + ".json");
	}

	/// <summary>
	/// Null when the slot holds no save.
	/// </summary>
	public SaveData GetSaveSlot(SaveSlots slot)
	{
		if (!File.Exists(SlotFile(slot)))
		{
			return null;
		}
		return JsonUtility.FromJson<SaveData>(File.ReadAllText(SlotFile(slot)));
	}

	public void SetCurrentSlot(SaveSlots slot)
	{
		currentSlot = slot;
		currentData = GetSaveSlot(slot);
	}

	/// <summary>
	/// Reads the current slot's file when no data is loaded yet, and starts a normal game there only
	/// when the slot holds none.
	/// </summary>
	public SaveData GetCurrentSaveSlot()
	{
		if (currentData == null)
		{
			currentData = GetSaveSlot(currentSlot);
		}
		if (currentData == null)
		{
			NewGame(currentSlot, false);
		}
		return currentData;
	}

	/// <summary>
	/// Discards what was not saved by reading the current slot back from its file.
	/// </summary>
	public void Reload()
	{
		currentData = GetSaveSlot(currentSlot);
	}

	public void NewGame(SaveSlots slot, bool hardcore)
	{
		currentSlot = slot;
		currentData = new SaveData();
		currentData.isHardCore = hardcore;
		Save();
	}

	public void Delete(SaveSlots slot)
	{
		File.Delete(SlotFile(slot));
		if (slot == currentSlot)
		{
			currentData = null;
		}
	}

	public void Save()
	{
		SaveData data = GetCurrentSaveSlot();
		data.lastPlayed = System.DateTime.Now.ToString("yyyy-MM-dd");
		File.WriteAllText(SlotFile(currentSlot), JsonUtility.ToJson(data));
	}
}
