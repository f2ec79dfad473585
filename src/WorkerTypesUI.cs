/*
 * Panel of job-type buttons with one array slot per Job value, indexed by the enum's number. Awake
 * labels each assigned button with its job. UpdateJobButtons runs on enable and on each
 * WorkerManager.OnWorkerListUpdate; it sets the counts and hides jobs that have no workers. A
 * tenth of a second after enabling, SelectFirstButton clears the EventSystem selection and, under
 * gamepad control, selects the first visible job in enum order. Update rebuilds explicit left and
 * right navigation every frame, and ChangeSelection, called by WorkerTypeButton, scrolls
 * horizontally to the selected button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using UnityEngine.SceneManagement;

public class WorkerTypesUI : MonoBehaviour
{
    static WorkerTypesUI mInstance = null;

    ScrollRect scrollRect;

    /// <summary>
    /// Slot i stands for (Job)i, so the Job values must run from 0 up to one less than the number
    /// of names.
    /// </summary>
    public WorkerTypeButton[] JobButtons = new WorkerTypeButton[Enum.GetNames(typeof(Job)).Length];
        
	// Use this for initialization
	void Awake ()
    {
        mInstance = this;

        scrollRect = GetComponentInChildren<ScrollRect>();

        for (int i = 0; i < JobButtons.Length; i++)
        {
            if (JobButtons[i] != null)
            {
                // For example, slot 2 is labelled with the name of (Job)2.
                JobButtons[i].Set((Job)i);
            }
        }
    }

    public static WorkerTypesUI GetInstance()
    {
        return mInstance;
    }
	
    void OnEnable()
    {
        UpdateJobButtons();
        WorkerManager.OnWorkerListUpdate += UpdateJobButtons;
        StartCoroutine(delay());
    }

    IEnumerator delay()
    {

        yield return new WaitForSeconds(.1f);

        SelectFirstButton();
    }

    void OnDisable()
    {
        WorkerManager.OnWorkerListUpdate -= UpdateJobButtons;
    }

    void OnDestroy()
    {
        WorkerManager.OnWorkerListUpdate -= UpdateJobButtons;
    }

    public void SelectFirstButton()
    {

        // Needs a GameObject named "EventSystem" that carries an EventSystem component. Clearing
        // the selection first stops an old selection from staying current.
        GameObject es = GameObject.Find("EventSystem");
        es.GetComponent<EventSystem>().SetSelectedGameObject(null);

        foreach (WorkerTypeButton wtb in JobButtons)
        {
            if(wtb == null)
            {
                continue;
            }

            if (wtb.GetComponent<Button>() == null)
            {
                continue;
            }

            if (wtb.GetComponent<Button>().enabled)
            {
                // Turning each enabled Button off and on again makes it go through its disable and
                // enable handling, which resets its transition state.
                wtb.GetComponent<Button>().enabled = false;
                wtb.GetComponent<Button>().enabled = true;
            }
        }

        //leave it this way for playtest
        if (DetectGamepad.GetInstance().RespondToGamepad())
        {

            foreach (WorkerTypeButton wtb in JobButtons)
            {
                if (wtb == null)
                {
                    continue;
                }

                if (wtb.GetComponent<Button>() == null)
                {
                    continue;
                }

                // Takes the first active, enabled button in enum order.
                if (wtb.gameObject.activeSelf && wtb.GetComponent<Button>().enabled)
                {
                    wtb.GetComponent<Button>().Select();
                    return;
                }
            }
        }
    }

    public void ChangeSelection(int numberOfChilder, int selectionIndex)
    {
        // For example, with 4 visible buttons, selection index 3 gives 1, the right end.
        float p = numberOfChilder > 1 ? (float)selectionIndex / (numberOfChilder - 1) : 0f;

        Debug.Log("numberOfChilder = " + numberOfChilder + " , selectionIndex = " + selectionIndex + " , p = " + p);

        scrollRect.horizontalNormalizedPosition = p;


    }

    void Update()
    {

        // By default GetComponentsInChildren skips inactive objects, so hidden job buttons are not
        // collected.
        Button[] Children = GetComponentsInChildren<Button>();

        if (Children.Length == 0)
        {
            return;
        }

        Button[] reorderedButtons = new Button[JobButtons.Length];

        for (int i = 0; i < Children.Length; i++)
        {
            int siblingIndex = Children[i].transform.GetSiblingIndex();
            Debug.Log(Children[i].gameObject.name + " " + siblingIndex);
            // The sibling index is used directly as the array slot, so every collected Button's
            // sibling index must be below the number of Job values.
            reorderedButtons[siblingIndex] = Children[i];
        }

        List<Button> buttonsOnPanel = new List<Button>();

        for (int i = 0; i < reorderedButtons.Length; i++)
        {
            if (reorderedButtons[i] != null && reorderedButtons[i].gameObject.activeSelf)
            {
                buttonsOnPanel.Add(reorderedButtons[i]);
            }
        }

        // The first and last buttons keep whatever left or right target they already had.
        for (int i = 0; i < buttonsOnPanel.Count; i++)
        {
            Navigation nav = buttonsOnPanel[i].navigation;

            nav.mode = Navigation.Mode.Explicit;


            if (i - 1 >= 0)
            {
                nav.selectOnLeft = buttonsOnPanel[i - 1];
            }

            if (i + 1 <= buttonsOnPanel.Count - 1)
            {
                nav.selectOnRight = buttonsOnPanel[i + 1];
            }

            buttonsOnPanel[i].navigation = nav;
        }

    }

    void OnValidate()
    {
        if (JobButtons.Length != Enum.GetNames(typeof(Job)).Length)
        {
            Debug.LogWarning("Don't resize the array size!");
            // In the editor, Array.Resize keeps the existing entries and then either drops the
            // extra slots or adds null slots to get back to one per Job value.
            Array.Resize(ref JobButtons, Enum.GetNames(typeof(Job)).Length);
        }
    }

    void UpdateJobButtons()
    {
        for (int i = 0; i < Enum.GetNames(typeof(Job)).Length; i++)
        {
            if (JobButtons[i] != null)
            {
                int num = WorkerManager.GetInstance().GetNumberOfWorkersOfJobType((Job)i);

                // For Scout, the scouts on the hunt list are added to the count.
                if ((Job)i == Job.Scout) num += WorkerManager.GetInstance().GetScoutsOnHuntList().Count;

                // A count of 0 hides the button, which removes it from navigation and from
                // first-button selection.
                JobButtons[i].gameObject.SetActive(num > 0);
                JobButtons[i].SetNumber(num);

            }
        }
    }
}
