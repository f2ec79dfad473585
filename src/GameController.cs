using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the player's timed actions: the resources are taken at the start, the result comes at the
/// end, then the player is idle again.
/// </summary>
public class GameController : MonoBehaviour
{
	static GameController mInstance;

	public PlayerStateManager player;
	public float collectWoodTime = 3f;
	public int woodPerCollection = 10;
	public float skinBeastTime = 3f;

	CharacterState mPlayerAction = CharacterState.Idle;
	Building mCurrentBuilding;

	void Awake()
	{
		mInstance = this;
	}

	public static GameController GetInstance()
	{
		return mInstance;
	}

	public GameObject GetPlayerPosition()
	{
		return player.gameObject;
	}

	public CharacterState GetPlayerAction()
	{
		return mPlayerAction;
	}

	public Building GetCurrentBuilding()
	{
		return mCurrentBuilding;
	}

	public void ConstructBuilding(Building building)
	{
		BuildingData data = BuildingsManager.GetInstance().BuildingsData[(int)building];
		mPlayerAction = CharacterState.ConstructBuilding;
		mCurrentBuilding = building;
		Resource[] resources = { data.buildingResource1, data.buildingResource2, data.buildingResource3 };
		int[] quantities = { data.quantity1, data.quantity2, data.quantity3 };
		for (int i = 0; i < data.numberOfResourcesRequired; i++)
		{
			ResourceManager.GetInstance().RemoveResource(resources[i], quantities[i], player.transform);
		}
		BuildUI.GetInstance().StartBuilding(building, data.buildTime);
		StartCoroutine(finish(data.buildTime, () => BuildingsManager.GetInstance().CompleteBuilding(building)));
	}

	/// <summary>
	/// Returns how long the task takes. SkinBeast takes the oldest corpse now and gives its loot at
	/// the end.
	/// </summary>
	public float DoTask(TasksUI.Tasks task)
	{
		if (task == TasksUI.Tasks.CollectWood)
		{
			mPlayerAction = CharacterState.CollectWood;
			StartCoroutine(finish(collectWoodTime, () => ResourceManager.GetInstance().AddResource(Resource.Wood, woodPerCollection, player.transform)));
			return collectWoodTime;
		}
		GameObject beast = EnemyManager.GetInstance().RemoveAndGetOldestBeastToSkin();
		StartCoroutine(finish(skinBeastTime, () =>
		{
			ResourceManager.GetInstance().AddResource(beast.GetComponent<EnemyAI>().GetLoot(), 1, player.transform);
			EnemyManager.GetInstance().RecycleActor(beast);
		}));
		return skinBeastTime;
	}

	IEnumerator finish(float duration, System.Action result)
	{
		yield return new WaitForSeconds(duration);
		mPlayerAction = CharacterState.Idle;
		result();
	}
}
