using UnityEngine;

/// <summary>
/// JobsData holds one JobData a Job, indexed by Job.
/// </summary>
public class JobManager : MonoBehaviour
{
	static JobManager mInstance;

	public JobData[] JobsData = new JobData[System.Enum.GetNames(typeof(Job)).Length];

	void Awake()
	{
		mInstance = this;
	}

	public static JobManager GetInstance()
	{
		return mInstance;
	}

	public JobRequirement GetIsItemRequired(Job job)
	{
		return JobsData[(int)job].requiresItem;
	}

	public Item GetRequiredItem(Job job)
	{
		return JobsData[(int)job].requiredItem;
	}

	public Resource GetRequiredResource(Job job)
	{
		return JobsData[(int)job].requiredResource;
	}
}
