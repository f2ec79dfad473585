/*
 * Drives a dungeon task button whose progress bar is tweened by DOTween. Activate records the
 * start time and duration and fills the bar linearly from 0 to 1. Disabling kills the tween, and
 * OnEnable rebuilds it from the elapsed time so the bar resumes at the right point. Clicking
 * disables the button and reports its assigned task to DungeonHud, and the selection outline
 * appears only while a gamepad is in use.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class DungeonButton : MonoBehaviour, ISelectHandler, IDeselectHandler {

    private DungeonHud.DungeonTasks assignedTask;
    public Slider progressBar;
    public Button myButton;

    public GameObject selection;

    private bool isActivated;
    private float mDuration;
    private float mStartTime;

    private void OnEnable()
    {
        selection.SetActive(false);

        myButton = GetComponent<Button>();

        if (isActivated)
        {
            // Rebuilds progress from the clock: with a 10 s duration started 4 s ago, the bar
            // starts at 0.4 and tweens to 1 over the remaining 6 s.
            float timeElapsed = Time.time - mStartTime;
            float endTime = mStartTime + mDuration;
            float timeRemaining = (mDuration - timeElapsed);
            Debug.Log("timeElapsed: " + timeElapsed + " mStartTime: " + mStartTime + " endTime: " + endTime + " timeRemaining: " + timeRemaining);

            // If the duration already ran out while disabled, the bar stays hidden; isActivated is
            // left set here.
            if (timeElapsed < mDuration)
            {
                progressBar.gameObject.SetActive(true);
                progressBar.value = timeElapsed / mDuration;
                progressBar.DOValue(1f, (timeRemaining)).SetEase(Ease.Linear).OnComplete(() => {
                    progressBar.gameObject.SetActive(false);
                });
            }
            else
            {
                progressBar.gameObject.SetActive(false);
            }
        }
        else
        {
            progressBar.gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        if (isActivated)
        {
            // Stops the running fill tween while hidden; OnEnable recreates it from the stored
            // start time.
            progressBar.DOKill();
        }
    }

    private void OnDestroy()
    {
        if (isActivated)
        {
            progressBar.DOKill();
        }
    }

    public void Set(DungeonHud.DungeonTasks argTask)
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

        progressBar.gameObject.SetActive(true);
        progressBar.value = 0f;
        progressBar.DOValue(1.0f, mDuration).SetEase(Ease.Linear).OnComplete(() =>
        {
            progressBar.gameObject.SetActive(false);
        });
        isActivated = true;
    }

    public void Deactivate(bool interactive)
    {
        progressBar.gameObject.SetActive(false);
        isActivated = false;
        // Fetches the Button here, since this may be called before OnEnable has assigned it.
        if (myButton == null)
        {
            myButton = GetComponent<Button>();
        }
        myButton.interactable = interactive;
    }

    public bool GetIsActivated()
    {
        return isActivated;
    }

    public void OnClick()
    {
        // Made non-interactable at once, so it stays unclickable until ShowEnabled or Deactivate
        // turns it back on.
        myButton.interactable = false;
        DungeonHud.GetInstance().OnTaskButtonClicked(assignedTask);
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (DetectGamepad.GetInstance().RespondToGamepad())
        {
            selection.SetActive(true);
        }
    }

    public void OnDeselect(BaseEventData data)
    {
        selection.SetActive(false);
    }
}
