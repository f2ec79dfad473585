/*
 * Holds each building's cost data and scene object, and answers whether a building can be started
 * and whether the stored resources cover its cost. CompleteBuilding marks a building done by
 * activating its object and raising OnBuildingComplete. A building counts as built only while that
 * object is active, so both arrays need an entry for every Building value.
 */
using UnityEngine;

/// <summary>
/// BuildingsData and buildings are indexed by Building. A building stands while its scene object is
/// active; the bonfire stands from the start.
/// </summary>
public class BuildingsManager : MonoBehaviour
{
	public static event System.Action OnBuildingComplete;

	static BuildingsManager mInstance;

	public BuildingData[] BuildingsData = new BuildingData[System.Enum.GetNames(typeof(Building)).Length];
	public Transform[] buildings = new Transform[System.Enum.GetNames(typeof(Building)).Length];

	void Awake()
	{
		mInstance = this;
	}

	public static BuildingsManager GetInstance()
	{
		return mInstance;
	}

	public Transform GetBuilding(Building building)
	{
		return buildings[(int)building];
	}

	bool IsBuilt(Building building)
	{
		return buildings[(int)building].gameObject.activeSelf;
	}

	public bool IsConstructionUnlocked(Building building)
	{
		BuildingData data = BuildingsData[(int)building];
		// A built building is locked. An unbuilt one opens when it has no prerequisite, or when
		// its prerequisite's object is active.
		return !IsBuilt(building) && (!data.hasRequiredBuilding || IsBuilt(data.requiredBuilding));
	}

	public bool HaveEnoughResourcesToBuild(Building building)
	{
		BuildingData data = BuildingsData[(int)building];
		Resource[] resources = { data.buildingResource1, data.buildingResource2, data.buildingResource3 };
		int[] quantities = { data.quantity1, data.quantity2, data.quantity3 };
		// Only the first numberOfResourcesRequired pairs are checked, so a count of zero makes any
		// building affordable.
		for (int i = 0; i < data.numberOfResourcesRequired; i++)
		{
			if (ResourceManager.GetInstance().GetResourceQuantity(resources[i]) < quantities[i])
			{
				return false;
			}
		}
		return true;
	}

	public void CompleteBuilding(Building building)
	{
		buildings[(int)building].gameObject.SetActive(true);
		if (OnBuildingComplete != null)
		{
			OnBuildingComplete();
		}
	}
}
