using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One worker in the worker list. Clicking it opens the worker's menu.
/// </summary>
public class WorkerButton : MonoBehaviour, ISelectHandler, IDeselectHandler
{
	public Button myButton;
	public Text nameText;
	public GameObject selection;

	AI mWorker;

	void OnEnable()
	{
		selection.SetActive(false);
	}

	public void Show(AI worker, bool isWorker)
	{
		mWorker = worker;
		nameText.text = worker.mName;
	}

	public void OnClick()
	{
		GameUI.GetInstance().PlayMenuButtonSound();
		WorkerUI.GetInstance().ShowWorkerMenu(mWorker);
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
				if (transform.parent.GetChild(i).gameObject.activeSelf && transform.parent.GetChild(i).GetComponent<WorkerButton>() != null)
				{
					if (transform.parent.GetChild(i) == transform)
					{
						index = total;
					}
					total++;
				}
			}
			WorkerListUI.GetInstance().ChangeSelection(total, index);
		}
	}

	public void OnDeselect(BaseEventData eventData)
	{
		selection.SetActive(false);
	}
}
