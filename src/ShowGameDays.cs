using UnityEngine;
using UnityEngine.UI;

public class ShowGameDays : MonoBehaviour 
{
	public Text days; 

	private void OnEnable()
	{		

		string localizedDayDisplay = LocalizationController.GetInstance().GetLocalizedInterface(InterfaceElements.DAY);
		// gameDays is shown as stored, without the +1 used in the save slot list.
		localizedDayDisplay = localizedDayDisplay.Replace ("...", SaveLoadUtility.GetInstance ().GetCurrentSaveSlot ().gameDays.ToString ());
		days.text = localizedDayDisplay; 
	}
}
