/*
 * Shows one button per worker of the job chosen in WorkerUI, reusing a pool of WorkerButton clones
 * that only grows and hiding the spares. The list refreshes on enable and on every
 * WorkerManager.OnWorkerListUpdate. HudUI.OnBack is routed back to the worker types view, and both
 * subscriptions are removed on disable. For Scout, the scouts on the hunt list follow the regular
 * scouts and are shown with false. Every frame, Update rebuilds explicit left and right gamepad
 * navigation across the visible buttons in sibling order, and ChangeSelection scrolls the list to
 * the selected button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class WorkerListUI : MonoBehaviour
{
    public WorkerButton buttonPrototype;

    /// <summary>
    /// Awake makes the prototype the first pool entry, so it is used as a real button. Entries
    /// beyond the current count are deactivated, never destroyed.
    /// </summary>
    public List<WorkerButton> buttonPool;

    public Transform buttonParent;

    private static WorkerListUI mInstance;

    ScrollRect scrollRect;

	// Use this for initialization
	void Awake ()
    {
        buttonPool = new List<WorkerButton>();

        buttonPool.Add(buttonPrototype);

        mInstance = this;

        // ChangeSelection scrolls this first ScrollRect found among the children.
        scrollRect = GetComponentInChildren<ScrollRect>();
    }

    public static WorkerListUI GetInstance()
    {
        return mInstance;
    }
	
    void OnEnable()
    {
        HudUI.OnBack += Back;
        WorkerManager.OnWorkerListUpdate += UpdateUIList;
        UpdateUIList();
        // The first button is selected 0.1 s after enabling, after UpdateUIList has filled the
        // list.
        StartCoroutine(delay());
    }

    //leave it this way for playtest
    IEnumerator delay()
    {
        yield return new WaitForSeconds(.1f);
        SelectFirstButton();
    }

    void OnDisable()
    {
        HudUI.OnBack -= Back;
        WorkerManager.OnWorkerListUpdate -= UpdateUIList;
    }

    void OnDestroy()
    {
        HudUI.OnBack -= Back;
        // Removing a handler that is not subscribed does nothing in C#, so unsubscribing again
        // after OnDisable does no harm.
        WorkerManager.OnWorkerListUpdate -= UpdateUIList;
    }

    public void UpdateUIList()
    {
        List<AI> allWorkers = WorkerManager.GetInstance().GetAllWorkers();


        List<AI> huntsmans = WorkerManager.GetInstance().GetScoutsOnHuntList();


        Job currentJob = WorkerUI.GetInstance().GetCurrentJob();
        int jobWorkerCount = WorkerManager.GetInstance().GetNumberOfWorkersOfJobType(currentJob);

        // The count needed matches the two fill loops below, so index stays inside the pool. For
        // example, 3 scouts plus 2 on the hunt list need 5 buttons, so a pool of 2 gains 3 clones.
        if (currentJob == Job.Scout) jobWorkerCount += huntsmans.Count;

        //Resize buttons pool to match numebr of current jobs
        if (buttonPool.Count < jobWorkerCount)
        {
            int toCreate = jobWorkerCount - buttonPool.Count;

            for (int i = 0; i < toCreate; i++)
            {
                // Each clone goes under buttonParent and is added to the end of the pool, after
                // the existing ones.
                WorkerButton btn = Instantiate(buttonPrototype, buttonParent);
                buttonPool.Add(btn);
            }
        }

        

        int index = 0;

        //Populate
        for (int i = 0; i < allWorkers.Count; i++)
        {
            if (allWorkers[i].myType == currentJob)
            {
                buttonPool[index].gameObject.SetActive(true);
                // Regular workers are shown with true; the hunt-list scouts below are shown with
                // false.
                buttonPool[index].Show(allWorkers[i], true);
                index++;
            }
        }

        if (currentJob == Job.Scout)
        {
            for (int i = 0; i < huntsmans.Count; i++)
            {
                buttonPool[index].gameObject.SetActive(true);
                buttonPool[index].Show(huntsmans[i], false);
                index++;
            }
        }

        //Hide rest of the buttons
        while (index < buttonPool.Count)
        {
            buttonPool[index].gameObject.SetActive(false);
            index++;
        }
    }

    public void Back()
    {
        GameUI.GetInstance().PlayMenuButtonSound();
        WorkerUI.GetInstance().ShowWorkerTypes();
    }

    public void SelectFirstButton()
    {
        if (DetectGamepad.GetInstance().RespondToGamepad())
        {
            foreach (WorkerButton wb in buttonPool)
            {
                // The search runs in pool order, which is creation order and not necessarily the
                // order on screen.
                if (wb.gameObject.activeSelf && wb.myButton.enabled)
                {
                    wb.myButton.Select();
                    return;
                }
            }
        }
    }

    public void ChangeSelection(int numberOfChilder, int selectionIndex)
    {
        // p = index / (count - 1). For example, with 5 buttons, index 2 gives 0.5, halfway along.
        // A count of 0 or 1 gives 0, the left edge, without dividing by zero.
        float p = numberOfChilder > 1 ? (float)selectionIndex / (numberOfChilder - 1) : 0f;

        Debug.Log("numberOfChilder = " + numberOfChilder + " , selectionIndex = " + selectionIndex + " , p = " + p);

        scrollRect.horizontalNormalizedPosition = p;
    }

    void Update()
    {
        if (buttonPool.Count == 0) return;

        WorkerButton[] Children = new WorkerButton[buttonPool.Count];



        for (int i = 0; i < buttonPool.Count; i++)
        {
            // The minus 1 means pool buttons must start at sibling index 1 under buttonParent,
            // with one other child in front. For example, sibling index 3 fills slot 2.
            int siblingIndex = buttonPool[i].transform.GetSiblingIndex() - 1;
            Debug.Log(buttonPool[i].gameObject.name + " " + siblingIndex);
            Children[siblingIndex] = buttonPool[i];
        }

        List<Button> buttonsOnPanel = new List<Button>();

        for (int i = 0; i < Children.Length; i++)
        {
            if (Children[i] != null && Children[i].gameObject.activeSelf)
            {
                buttonsOnPanel.Add(Children[i].myButton);
            }
        }

        // This is rebuilt every frame because buttons are added and toggled. The first and last
        // buttons keep whatever left or right target they already had.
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
}
