using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The jobs the current worker can change to: one button a Job, indexed by Job. A job is listed when
/// it upgrades from the worker's job and its building stands, and enabled when what it needs is in
/// stock.
/// </summary>
public class JobsUI : MonoBehaviour
{
	public Button[] jobButtons = new Button[System.Enum.GetNames(typeof(Job)).Length];

	void OnEnable()
	{
		AI worker = WorkerUI.GetInstance().GetCurrentAI();
		for (int i = 0; i < jobButtons.Length; i++)
		{
			JobData data = JobManager.GetInstance().JobsData[i];
			jobButtons[i].gameObject.SetActive((Job)i != worker.myType && data.upgradeFrom == worker.myType
				&& BuildingsManager.GetInstance().GetBuilding(data.requiredBuilding).gameObject.activeSelf);
			if (jobButtons[i].gameObject.activeSelf)
			{
				jobButtons[i].GetComponentInChildren<Text>().text = LocalizationController.GetInstance().GetLocalizedJobName((Job)i);
			}
			jobButtons[i].interactable = data.requiresItem == JobRequirement.None
				|| (data.requiresItem == JobRequirement.Item && ItemsManager.GetInstance().GetItemQuantity(data.requiredItem) > 0)
				|| (data.requiresItem == JobRequirement.Resource && ResourceManager.GetInstance().GetResourceQuantity(data.requiredResource) > 0);
		}
	}

	public void SelectFirstButton()
	{
		if (DetectGamepad.GetInstance().RespondToGamepad())
		{
			foreach (Button button in jobButtons)
			{
				if (button.gameObject.activeSelf && button.interactable)
				{
					button.Select();
					break;
				}
			}
		}
	}
}
