using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The worker's menu: what each slot holds (indexed by ItemSlot), with buttons to change a slot's
/// item and to change job.
/// </summary>
public class WorkerDataDisplay : MonoBehaviour
{
	public Text[] slotTexts = new Text[System.Enum.GetNames(typeof(ItemSlot)).Length];
	public Button changeJobButton;

	void OnEnable()
	{
		AI worker = WorkerUI.GetInstance().GetCurrentAI();
		for (int i = 0; i < slotTexts.Length; i++)
		{
			slotTexts[i].text = worker.HasItemInSlot((ItemSlot)i) ? LocalizationController.GetInstance().GetLocalizedItemName(worker.GetItemInSlot((ItemSlot)i)) : "-";
		}
	}

	public void ShowUpgrades(ItemSlot slot)
	{
		GameUI.GetInstance().PlayMenuButtonSound();
		WorkerUI.GetInstance().ShowUpgrades(slot);
	}

	public void ShowJobList()
	{
		GameUI.GetInstance().PlayMenuButtonSound();
		WorkerUI.GetInstance().ShowJobList(WorkerUI.GetInstance().GetCurrentAI());
	}

	public void SelectFirstButton()
	{
		if (DetectGamepad.GetInstance().RespondToGamepad())
		{
			changeJobButton.Select();
		}
	}
}
