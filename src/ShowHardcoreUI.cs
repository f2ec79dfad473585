/*
 * On each enable, swaps the reload button for the no-reload object when the current save slot is
 * hardcore.
 */
using UnityEngine;

public class ShowHardcoreUI : MonoBehaviour 
{
	public GameObject reloadButton;
	public GameObject noReload;

	void OnEnable()
	{
		if (SaveLoadUtility.GetInstance ().GetCurrentSaveSlot ().isHardCore) 
		{
			noReload.SetActive (true);
			reloadButton.SetActive (false);
		}
		else
		{
			noReload.SetActive (false);
			reloadButton.SetActive (true); 
		}
	}
}
