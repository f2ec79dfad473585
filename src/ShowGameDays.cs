using UnityEngine;
using UnityEngine.UI;

public class ShowGameDays : MonoBehaviour 
{
	public Text days; 

	private void OnEnable()
	{		

		string localizedDayDisplay = LocalizationController.GetInstance().GetLocalizedInterface(InterfaceElements.DAY);
		// gameDays is shown plus one, as in the save slot list.
		localizedDayDisplay = localizedDayDisplay.Replace ("...", (SaveLoadUtility.GetInstance ().GetCurrentSaveSlot ().gameDays + 1).ToString ());
		days.text = localizedDayDisplay; 
	}
}
