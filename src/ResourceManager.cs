using UnityEngine;

/// <summary>
/// The settlement's stock. Counts live in the current save slot; a resource is accessible once it
/// has been held. Every change raises OnUpdateResource and floats "+n Name" or "-n Name" above the
/// given transform.
/// </summary>
public class ResourceManager : MonoBehaviour
{
	public static event System.Action OnUpdateResource;

	static ResourceManager mInstance;

	public FloatingTextManager floatingTextManager;

	bool[] mAccess = new bool[System.Enum.GetNames(typeof(Resource)).Length];

	void Awake()
	{
		mInstance = this;
		for (int i = 0; i < mAccess.Length; i++)
		{
			mAccess[i] = GetResourceQuantity((Resource)i) > 0;
		}
	}

	/// <summary>
	/// Tells the listeners the counts loaded from the save.
	/// </summary>
	void Start()
	{
		if (OnUpdateResource != null)
		{
			OnUpdateResource();
		}
	}

	public static ResourceManager GetInstance()
	{
		return mInstance;
	}

	int[] Counts()
	{
		return SaveLoadUtility.GetInstance().GetCurrentSaveSlot().resources;
	}

	public void AddResource(Resource resource, int quantity, Transform at)
	{
		Counts()[(int)resource] += quantity;
		mAccess[(int)resource] = true;
		Changed(resource, "+", quantity, at);
	}

	public void RemoveResource(Resource resource, int quantity, Transform at)
	{
		Counts()[(int)resource] -= quantity;
		Changed(resource, "-", quantity, at);
	}

	void Changed(Resource resource, string symbol, int quantity, Transform at)
	{
		floatingTextManager.ShowNewFloatingText(LocalizationController.GetInstance().GetLocalizedResourceName(resource), symbol, quantity, at);
		if (OnUpdateResource != null)
		{
			OnUpdateResource();
		}
	}

	public int GetResourceQuantity(Resource resource)
	{
		return Counts()[(int)resource];
	}

	public bool GetResourceAccess(Resource resource)
	{
		return mAccess[(int)resource];
	}
}
