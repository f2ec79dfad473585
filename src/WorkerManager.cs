using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The settlement's villagers. Scouts on the hunt list are away and counted apart.
/// </summary>
public class WorkerManager : MonoBehaviour
{
	public static event System.Action OnWorkerListUpdate;

	static WorkerManager mInstance;

	public List<AI> workers = new List<AI>();

	List<AI> mScoutsOnHunt = new List<AI>();

	void Awake()
	{
		mInstance = this;
	}

	public static WorkerManager GetInstance()
	{
		return mInstance;
	}

	public List<AI> GetAllWorkers()
	{
		return workers;
	}

	public int GetNumberOfWorkersOfJobType(Job job)
	{
		return workers.FindAll(worker => worker.myType == job).Count;
	}

	public List<AI> GetScoutsOnHuntList()
	{
		return mScoutsOnHunt;
	}

	public void OnWorkerJobChanged()
	{
		if (OnWorkerListUpdate != null)
		{
			OnWorkerListUpdate();
		}
	}
}
