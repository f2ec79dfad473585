using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// this class attach on the GameUI > ResourcePanel
/// it will change UI text reflecting how many resources you have
/// 
/// when the button is pressed it will show the name of the resource
/// if you release the button it will display the quantity
/// </summary>
public class ResourceUI : MonoBehaviour 
{
	/// <summary>
	/// All three arrays are indexed by the Resource enum's integer value, so element i must belong
	/// to (Resource)i. OnValidate keeps each length equal to the enum count.
	/// </summary>
	public Text[] resourceQuantityDisplay = new Text[System.Enum.GetNames (typeof (Resource)).Length];
	public Text[] resourceNameDisplay = new Text[System.Enum.GetNames (typeof (Resource)).Length];
	//this is not changed. unless there's a new resource
	public GameObject[] resourceQuantity = new GameObject[System.Enum.GetNames (typeof (Resource)).Length];
	//this is a gameObject with child objects that are texts that name them display 

	private void Start()
	{
		// Shows the current counts at start instead of waiting for the first OnUpdateResource
		// event.
		UpdateResourceUI ();
	}

	/// <summary>
	/// The panel only listens while enabled, so a hidden panel is not refreshed until it is enabled
	/// and the event fires again. Removing a handler that is not attached does nothing, so the
	/// second removal in OnDestroy is harmless.
	/// </summary>
	private void OnEnable() 
	{
		ResourceManager.OnUpdateResource += UpdateResourceUI;
	}

	private void OnDisable() 
	{
		ResourceManager.OnUpdateResource -= UpdateResourceUI;
	}

	private void OnDestroy()
	{
		ResourceManager.OnUpdateResource -= UpdateResourceUI;
	}

	private void OnValidate()
	{
		if (resourceQuantityDisplay.Length != System.Enum.GetNames (typeof (Resource)).Length) //if the array contains a different length
		{
			Debug.LogWarning ("Don't resize the array size!"); 
			// Resizing keeps the existing entries and pads with nulls or cuts from the end, so the
			// Inspector slots may need reassigning.
			System.Array.Resize (ref resourceQuantityDisplay, System.Enum.GetNames (typeof (Resource)).Length); 
		}

		if (resourceNameDisplay.Length != System.Enum.GetNames (typeof (Resource)).Length) //if the array contains a different length
		{
			Debug.LogWarning ("Don't resize the array size!"); 
			System.Array.Resize (ref resourceNameDisplay, System.Enum.GetNames (typeof (Resource)).Length); 
		}


		if (resourceQuantity.Length != System.Enum.GetNames (typeof (Resource)).Length) //if the array contains a different length
		{
			Debug.LogWarning ("Don't resize the array size!"); 
			System.Array.Resize (ref resourceQuantity, System.Enum.GetNames (typeof (Resource)).Length); 
		}
	}

	//update how many of each resource we have 
	private void UpdateResourceUI()
	{
		// Only resources the manager grants access to stay visible. Hidden entries still get their
		// quantity text updated below.
		for (int i = 0; i < resourceQuantity.Length; i++) 
		{
			bool resourceAccess = ResourceManager.GetInstance ().GetResourceAccess ((Resource)i);
			resourceQuantity [i].SetActive (resourceAccess);
		}
		//set rebuild so the resource UI will resize correctly
		LayoutRebuilder.MarkLayoutForRebuild (transform as RectTransform); 

		for (int i = 0; i < resourceQuantityDisplay.Length; i++) 
		{
			//show how many resources are in resource manager 
			resourceQuantityDisplay[i].text = ResourceManager.GetInstance ().GetResourceQuantity((Resource)i).ToString ();
		}
	}

	/// <summary>
	/// if the button is pressed, show the text resource names instead of the quantity
	/// </summary>
	public void OnPress()
	{
		Debug.Log ("show resource name"); 
		//hide all quantity display 
		for (int i = 0; i < resourceQuantityDisplay.Length; i++) 
		{
			resourceQuantityDisplay [i].gameObject.SetActive (false);
		}
		//show all resource names 
		for (int i = 0; i < resourceNameDisplay.Length; i++) 
		{
			resourceNameDisplay [i].gameObject.SetActive (true);
			// Every name restarts from an empty text, so each press retypes all names.
			StartCoroutine (typewriterEffect (LocalizationController.GetInstance ().GetLocalizedResourceName ((Resource)i), resourceNameDisplay [i]));
		}
	}

	/// <summary>
	/// if the button is released return to the quantity display 
	/// </summary>
	public void OnRelease()
	{
		Debug.Log ("show resource icon"); 
		//show all quantity display 
		for (int i = 0; i < resourceQuantityDisplay.Length; i++) 
		{
			resourceQuantityDisplay [i].gameObject.SetActive (true);
		}
		//hide all resource names 
		for (int i = 0; i < resourceNameDisplay.Length; i++) 
		{
			resourceNameDisplay [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Adds one character every 0.08 seconds, so a 10-letter name takes 0.8 seconds to appear. An
	/// empty name leaves the text blank.
	/// </summary>
	IEnumerator typewriterEffect(string toShow, Text output)
	{
		string tempText = string.Empty;
		output.text = tempText;

		foreach (char c in toShow)
		{
			tempText = tempText + c;
			output.text = tempText;

			yield return new WaitForSeconds(.08f);
		}
	}
    
}
