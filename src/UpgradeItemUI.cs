using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The items in stock for the current slot (one button an Item, indexed by Item), and a button that
/// takes the slot's item off.
/// </summary>
public class UpgradeItemUI : MonoBehaviour
{
	public Button[] itemButtons = new Button[System.Enum.GetNames(typeof(Item)).Length];
	public Button unequipButton;

	void OnEnable()
	{
		ItemSlot slot = WorkerUI.GetInstance().GetCurrentSlot();
		for (int i = 0; i < itemButtons.Length; i++)
		{
			int quantity = ItemsManager.GetInstance().GetItemQuantity((Item)i);
			itemButtons[i].gameObject.SetActive(ItemsManager.GetInstance().ItemsData[i].slotTaken == slot && quantity > 0);
			if (itemButtons[i].gameObject.activeSelf)
			{
				itemButtons[i].GetComponentInChildren<Text>().text = LocalizationController.GetInstance().GetLocalizedItemName((Item)i) + " ( " + quantity + " )";
			}
		}
		unequipButton.gameObject.SetActive(WorkerUI.GetInstance().GetCurrentAI().HasItemInSlot(slot));
	}

	public void SelectFirstButton()
	{
		if (DetectGamepad.GetInstance().RespondToGamepad())
		{
			foreach (Button button in itemButtons)
			{
				if (button.gameObject.activeSelf)
				{
					button.Select();
					return;
				}
			}
			unequipButton.Select();
		}
	}
}
