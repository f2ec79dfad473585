using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the English table in Resources (one "Type.Value=text" a line). A value with no line reads as
/// its own name.
/// </summary>
public class LocalizationController : MonoBehaviour
{
	static LocalizationController mInstance;

	Dictionary<string, string> mTable;

	void Awake()
	{
		mInstance = this;
		mTable = new Dictionary<string, string>();
		foreach (string line in Resources.Load<TextAsset>("English").text.Split('\n'))
		{
			int separator = line.IndexOf('=');
			if (separator > 0)
			{
				mTable[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
			}
		}
	}

	public static LocalizationController GetInstance()
	{
		return mInstance;
	}

	string Get(System.Enum value)
	{
		string text;
		return mTable.TryGetValue(value.GetType().Name + "." + value, out text) ? text : value.ToString();
	}

	public string GetLocalizedInterface(InterfaceElements element)
	{
		return Get(element);
	}

	public string GetLocalizedJobName(Job job)
	{
		return Get(job);
	}

	public string GetLocalizedResourceName(Resource resource)
	{
		return Get(resource);
	}

	public string GetLocalizedItemName(Item item)
	{
		return Get(item);
	}

	public string GetLocalizedTraitName(CharacterTrait trait)
	{
		return Get(trait);
	}

	public string GetLocalizedCutscene(CutsceneTextParts part)
	{
		return Get(part);
	}

	public string GetLocalizedMessage(MessageNames message)
	{
		return Get(message);
	}
}
