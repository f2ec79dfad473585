using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Tasks tab: one TaskButton a task, indexed by Tasks. A running task keeps its button locked
/// until it is done; SkinBeast is enabled only while there is a corpse to skin.
/// </summary>
public class TasksUI : MonoBehaviour, ITabs
{
	public enum Tasks { CollectWood, SkinBeast }

	static TasksUI mInstance;

	public TaskButton[] taskButtons = new TaskButton[System.Enum.GetNames(typeof(Tasks)).Length];
	public GameObject contentParent;

	ScrollRect scrollRect;

	void Awake()
	{
		mInstance = this;
		scrollRect = GetComponentInChildren<ScrollRect>();
	}

	public static TasksUI GetInstance()
	{
		return mInstance;
	}

	void Start()
	{
		for (int i = 0; i < taskButtons.Length; i++)
		{
			taskButtons[i].Set((Tasks)i);
		}
	}

	void Update()
	{
		for (int i = 0; i < taskButtons.Length; i++)
		{
			if (!taskButtons[i].GetIsActivated())
			{
				taskButtons[i].ShowEnabled((Tasks)i != Tasks.SkinBeast || EnemyManager.GetInstance().CanSkinBeast());
			}
		}
	}

	public void OnTaskButtonClicked(Tasks task)
	{
		float duration = GameController.GetInstance().DoTask(task);
		taskButtons[(int)task].Activate(duration);
		StartCoroutine(finish(task, duration));
	}

	IEnumerator finish(Tasks task, float duration)
	{
		yield return new WaitForSeconds(duration);
		taskButtons[(int)task].Deactivate(true);
	}

	public void ChangeSelection(int numberOfChilder, int selectionIndex)
	{
		scrollRect.horizontalNormalizedPosition = numberOfChilder > 1 ? (float)selectionIndex / (numberOfChilder - 1) : 0f;
	}

	public void Show()
	{
		contentParent.SetActive(true);
		SelectFirstButton();
	}

	public void Hide()
	{
		contentParent.SetActive(false);
	}

	public void SelectFirstButton()
	{
		if (DetectGamepad.GetInstance().RespondToGamepad())
		{
			foreach (TaskButton taskButton in taskButtons)
			{
				if (taskButton.gameObject.activeSelf && taskButton.myButton.interactable)
				{
					taskButton.myButton.Select();
					break;
				}
			}
		}
	}
}
