using System;

/// <summary>
/// One building's cost (up to three resource and quantity pairs), build time and the building it
/// needs first, when hasRequiredBuilding is set.
/// </summary>
[Serializable]
public class BuildingData
{
	public int numberOfResourcesRequired;
	public Resource buildingResource1;
	public int quantity1;
	public Resource buildingResource2;
	public int quantity2;
	public Resource buildingResource3;
	public int quantity3;

	public float buildTime;

	public bool hasRequiredBuilding;
	public Building requiredBuilding;
}
