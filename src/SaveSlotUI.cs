using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// this will attach to every save slot
/// </summary>
public class SaveSlotUI : MonoBehaviour, ISelectHandler
{
	//which slot this ui belongs to 
	public SaveSlots mSlot;

	public GameObject newGame;
	public GameObject loadGame;

	public Text gameday;
	public Text gameModeAndDate;

	public MainMenu menu;

	public bool containsSaveData;
	public SelectableSaveSlots manager;

	private void OnEnable()
	{
		// Refreshes on every enable so the slot matches saves created or deleted since it was last
		// shown.
		Refresh ();
	}

	// Whenever this object is selected 
	public void OnSelect(BaseEventData eventData)
	{
		// The slot's enum value is used as the index into SelectableSaveSlots.slots, so that array
		// must be ordered by SaveSlots value.
		manager.ChangeSelection ((int)mSlot);
	}

	//refresh this save slot with the save data available 
	public void Refresh()
	{
		//get the save data stored in this slot
		SaveData newData = SaveLoadUtility.GetInstance ().GetSaveSlot (mSlot);

		//if there's no save data
		if (newData == null)
		{
			// containsSaveData decides whether the gamepad A button loads this slot or starts a
			// new game.
			containsSaveData = false;
			newGame.SetActive (true); 
			loadGame.SetActive (false); 
		}
		else
		{
			containsSaveData = true;
			newGame.SetActive (false); 
			loadGame.SetActive (true); 

			string localizedDayDisplay = LocalizationController.GetInstance().GetLocalizedInterface(InterfaceElements.DAY);
			// "..." in the localized text is the placeholder. gameDays is shown plus one here, so
			// a save with gameDays 0 reads as day 1.
			localizedDayDisplay = localizedDayDisplay.Replace ("...", (newData.gameDays + 1).ToString ());
			gameday.text = LocalizationController.GetInstance ().GetLocalizedInterface (InterfaceElements.CONTINUE) + " - " + localizedDayDisplay; 

			gameModeAndDate.text = (newData.isHardCore ? LocalizationController.GetInstance().GetLocalizedInterface(InterfaceElements.HardcoreMode) : LocalizationController.GetInstance().GetLocalizedInterface(InterfaceElements.NormalMode))+ " (" + newData.lastPlayed + ")";
		}
	}

	public void OnClickStartNewGame()
	{
		menu.ShowNewGamePopUp (mSlot); 
	}

	public void OnClickDeleteSave()
	{
		menu.DeleteSavePopup (mSlot);
	}

	public void OnClickLoadSave()
	{
		//tell the save load utility which slot we're trying to save / or load the game on
		SaveLoadUtility.GetInstance().SetCurrentSlot(mSlot); 
		menu.LoadGame (); 
	}
}
