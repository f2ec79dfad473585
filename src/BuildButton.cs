using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One building's button in the build menu: its cost texts, a progress bar while it is built and a
/// marker shown while a gamepad selects it.
/// </summary>
public class BuildButton : MonoBehaviour, ISelectHandler, IDeselectHandler
{
	public Building building;
	public Button myButton;
	public Slider progressBar;
	public Text[] costTexts = new Text[3];
	public GameObject selection;

	/// <summary>
	/// Each required resource reads "have/need Name"; the unused cost texts are hidden.
	/// </summary>
	public void ShowEnabled(bool enabled, int numberOfResources,
		Resource resource1, int need1, int have1,
		Resource resource2, int need2, int have2,
		Resource resource3, int need3, int have3)
	{
		myButton.interactable = enabled;
		ShowCost(0, numberOfResources, resource1, need1, have1);
		ShowCost(1, numberOfResources, resource2, need2, have2);
		ShowCost(2, numberOfResources, resource3, need3, have3);
	}

	void ShowCost(int index, int numberOfResources, Resource resource, int need, int have)
	{
		costTexts[index].gameObject.SetActive(index < numberOfResources);
		costTexts[index].text = have + "/" + need + " " + LocalizationController.GetInstance().GetLocalizedResourceName(resource);
	}

	public void Activate(float duration)
	{
		progressBar.gameObject.SetActive(true);
		progressBar.value = 0f;
		progressBar.DOValue(1f, duration).SetEase(Ease.Linear).OnComplete(() => progressBar.gameObject.SetActive(false));
	}

	public void OnClick()
	{
		GameUI.GetInstance().PlayMenuButtonSound();
		GameController.GetInstance().ConstructBuilding(building);
	}

	public void OnSelect(BaseEventData eventData)
	{
		if (DetectGamepad.GetInstance().RespondToGamepad())
		{
			selection.SetActive(true);
			int total = 0;
			int index = 0;
			for (int i = 0; i < transform.parent.childCount; i++)
			{
				if (transform.parent.GetChild(i).gameObject.activeSelf)
				{
					if (transform.parent.GetChild(i) == transform)
					{
						index = total;
					}
					total++;
				}
			}
			BuildUI.GetInstance().ChangeSelection(total, index);
		}
	}

	public void OnDeselect(BaseEventData eventData)
	{
		selection.SetActive(false);
	}
}
