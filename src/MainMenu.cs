using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The save slots' popups: a new game (normal or hardcore) in the chosen slot, and deleting its save.
/// While a popup is open the gamepad's buttons go to popupInput, else to menuInput.
/// </summary>
public class MainMenu : MonoBehaviour
{
	public GameObject newGamePopup;
	public GameObject deletePopup;
	public SelectableSaveSlots saveSlots;
	public ControllerButtonInput menuInput;
	public ControllerButtonInput popupInput;

	SaveSlots mSlot;

	void Start()
	{
		newGamePopup.SetActive(false);
		deletePopup.SetActive(false);
		InputStack.GetInstance().Add(menuInput);
	}

	void ShowPopup(GameObject popup)
	{
		popup.SetActive(true);
		InputStack.GetInstance().Add(popupInput);
		if (DetectGamepad.GetInstance().RespondToGamepad())
		{
			popup.GetComponentInChildren<Button>().Select();
		}
	}

	public void ShowNewGamePopUp(SaveSlots slot)
	{
		mSlot = slot;
		ShowPopup(newGamePopup);
	}

	public void StartNewGame(bool hardcore)
	{
		SaveLoadUtility.GetInstance().NewGame(mSlot, hardcore);
		SceneManager.LoadScene("Cutscene");
	}

	public void DeleteSavePopup(SaveSlots slot)
	{
		mSlot = slot;
		ShowPopup(deletePopup);
	}

	public void ConfirmDelete(bool delete)
	{
		if (delete)
		{
			SaveLoadUtility.GetInstance().Delete(mSlot);
		}
		deletePopup.SetActive(false);
		InputStack.GetInstance().Add(menuInput);
		foreach (SaveSlotUI slot in saveSlots.slots)
		{
			slot.Refresh();
		}
	}

	public void LoadGame()
	{
		SceneManager.LoadScene("world");
	}
}
