/*
 * On each enable, shows the localized survived-for text with the current slot's day count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowSurvivedForDays : MonoBehaviour 
{
	public Text days; 

	private void OnEnable()
	{

		string localizedDayDisplay = LocalizationController.GetInstance().GetLocalizedInterface(InterfaceElements.YourSettlementSurvivedFor);
		// Raw gameDays is used here, not plus one as in the day display.
		localizedDayDisplay = localizedDayDisplay.Replace ("...", SaveLoadUtility.GetInstance ().GetCurrentSaveSlot ().gameDays.ToString ());
		days.text = localizedDayDisplay; 
	}
}
