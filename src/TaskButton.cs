/*
 * Activate starts a linear progress-bar tween and records its start time. OnEnable rebuilds the
 * bar from Time.time, so it resumes at the point it would have reached while the object was
 * hidden. Deactivate hides the bar and sets whether the button can be pressed. OnClick disables
 * the button and reports its task to TasksUI. With a gamepad, selecting the button reports its
 * position among the active siblings.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TaskButton : MonoBehaviour, ISelectHandler, IDeselectHandler
{
	TasksUI.Tasks assignedTask;
	public Slider progressBar;
	public Button myButton;
	public GameObject selection;
	bool isActivated;
	float mDuration;

	private float mStartTime;

	void OnEnable()
	{
		selection.SetActive (false);
		myButton = GetComponent<Button>();

		if (isActivated)
		{
			float timeElapsed = Time.time - mStartTime; 
			float endTime = mStartTime + mDuration;
			float timeRemaining = mDuration - timeElapsed;
			Debug.Log ("timeElapsed: " + timeElapsed + " mStartTime: " + mStartTime + " endTime: " + endTime + " timeRemaining: " + timeRemaining);

			// Example: a task started at 10 s with duration 5 and enabled again at 13 s gives
			// elapsed 3, so the bar is set to 0.6 and tweens to 1 over the remaining 2 s.
			if (timeElapsed < mDuration)
			{
				progressBar.gameObject.SetActive (true);
				progressBar.value = timeElapsed / mDuration;			
				progressBar.DOValue (1f, timeRemaining).SetEase (Ease.Linear).OnComplete (() => 
				{
					progressBar.gameObject.SetActive (false);
				});
			}
			else
			{
				progressBar.gameObject.SetActive (false);
			}
		}
		else
		{
			progressBar.gameObject.SetActive (false);
		}
	}

	void OnDisable()
	{
		if (isActivated) 
		{
			// Kills tweens on the bar; OnEnable restarts them from the stored start time.
			progressBar.DOKill (); 
		}
	}

	void OnDestroy()
	{
		if (isActivated) 
		{
			progressBar.DOKill (); 
		}
	}

	public void Set(TasksUI.Tasks argTask)
	{
		assignedTask = argTask;
	}

	public void ShowEnabled(bool value)
	{
		myButton.interactable = value;
	}

	public void Activate(float duration)
	{
		mStartTime = Time.time; 
		mDuration = duration;
		progressBar.gameObject.SetActive (true);
		progressBar.value = 0f;
		progressBar.DOValue (1f, mDuration).SetEase (Ease.Linear).OnComplete (() => 
		{
			progressBar.gameObject.SetActive (false);
		});
		isActivated = true;
	}

	public void Deactivate(bool interactive)
	{
		progressBar.gameObject.SetActive (false);
		isActivated = false;

		// myButton is otherwise only fetched in OnEnable, so it may still be null here.
		if (myButton == null)
		{
			myButton = GetComponent<Button> ();
		}

		myButton.interactable = interactive;
	}

	public bool GetIsActivated()
	{
		return isActivated; 
	}

	public void OnClick()
	{
		GameUI.GetInstance ().PlayMenuButtonSound ();
		myButton.interactable = false;
		TasksUI.GetInstance ().OnTaskButtonClicked (assignedTask);
	}

	public void OnSelect (BaseEventData eventData)
	{
		if (DetectGamepad.GetInstance().RespondToGamepad ())
		{
			selection.SetActive (true);
			//gets the button's sibling index
			int childCount = transform.parent.childCount;
			// Counts the active siblings and finds this button's zero-based rank among them; for
			// example, siblings active, inactive, this give a total of 2 and a rank of 1.
			int myIndex = transform.GetSiblingIndex ();
			int totalActiveChildren = 0;
			int myIndexInActiveChildren = 0;
			for (int i = 0; i < childCount; i++) 
			{
				if (transform.parent.GetChild (i).gameObject.activeSelf) 
				{
					totalActiveChildren++;
					if (transform.parent.GetChild (i).GetSiblingIndex () == myIndex) 
					{
						myIndexInActiveChildren = totalActiveChildren - 1; 
					}
				}
			}

			TasksUI.GetInstance ().ChangeSelection (totalActiveChildren, myIndexInActiveChildren);
		}
	}

	public void OnDeselect(BaseEventData data)
	{
		selection.SetActive (false);
	}
}
