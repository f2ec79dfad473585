/*
 * A task button for the final battle. Activate fills a progress bar linearly over a given duration
 * and stores the start time and duration, so that OnEnable can resume the bar at the right
 * fraction after the object has been hidden. Clicking disables the button and reports the assigned
 * task to FinalBattleController. Deactivate hides the bar and sets whether the button is
 * interactable. A selection highlight appears only while DetectGamepad says to respond to the
 * gamepad.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FinalBattleButton : MonoBehaviour, ISelectHandler, IDeselectHandler {

    public FinalBattleController.FinalBattleActions assignedTask;
    public Slider progressBar;
    public Button myButton;
    bool isActivated = false;
    float mDuration;
    float mStartTime;
    public GameObject selection;
    void OnEnable() {
        if (selection != null) {
            selection.SetActive(false);
        }
        myButton = GetComponent<Button>();

        // For example, after Activate(10) at time 100 and re-enabling at 104, timeElapsed is 4 and
        // the bar resumes at 0.4, tweening to 1 over the remaining 6 seconds. Re-enabled at 112,
        // it stays hidden. isActivated stays true after the bar finishes until Deactivate is
        // called.
        if (isActivated)
        {
            float timeElapsed = Time.time - mStartTime;
            float endTime = mStartTime + mDuration;
            float timeRemaining = mDuration - timeElapsed;
            Debug.Log("timeElapsed: " + timeElapsed + " mStartTime: " + mStartTime + " endTime: " + endTime + " timeRemaining: " + timeRemaining);
            if (timeElapsed < mDuration)
            {
                progressBar.gameObject.SetActive(true);
                progressBar.value = timeElapsed / mDuration;
                progressBar.DOValue(1f, timeRemaining).SetEase(Ease.Linear).OnComplete(() => progressBar.gameObject.SetActive(false));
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

    void OnDisable()
    {
        if (isActivated)
        {
            // Killing the tween while the object is disabled leaves OnEnable to rebuild it from
            // the stored start time and duration.
            progressBar.DOKill();
        }
    }
    void OnDestroy() {
        if (isActivated) {
            progressBar.DOKill();
        }
    }

    public void ShowEnabled(bool value) {
        myButton.interactable = value;
    }

    public void Activate(float duration) {
        mStartTime = Time.time;
        mDuration = duration;
        progressBar.gameObject.SetActive(true);
        progressBar.value = 0f;
        progressBar.DOValue(1f, mDuration).SetEase(Ease.Linear).OnComplete(() => progressBar.gameObject.SetActive(false));
        isActivated = true;
    }

    public void Deactivate(bool interactive) {
        progressBar.gameObject.SetActive(false);
        isActivated = false;
        // Deactivate may run before OnEnable has cached the button, so the button is fetched here
        // if it is missing.
        if (myButton == null)
        {
            myButton = GetComponent<Button>();
        }
        myButton.interactable = interactive;
    }

    public bool GetIsActivated() {
        return isActivated;
    }

    public void OnClick() {
        // The button is disabled at once so that repeated clicks do not report the task more than
        // once.
        myButton.interactable = false;
        FinalBattleController.GetInstance().OnTaskButtonClicked(assignedTask);
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (DetectGamepad.GetInstance().RespondToGamepad() && selection != null)
            selection.SetActive(true);
    }
    public void OnDeselect(BaseEventData data)
    {
        // Unlike OnSelect, this hides the highlight without checking the gamepad, so a highlight
        // never outlives its selection.
        if (selection != null)
            selection.SetActive(false);

    }
}
