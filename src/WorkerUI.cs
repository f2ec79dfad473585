/*
 * Drives the worker screen as a switch between five views: worker types, the workers of one job,
 * one worker's menu, the upgrade items for a slot, and the job list. Each Show method records the
 * state, activates its one panel, deactivates the other four, and updates the selection highlight
 * on the current AI. The class holds the current job, worker and item slot that other code reads
 * back, such as WorkerListUI through GetCurrentJob, so each Show method sets these before
 * activating its panel. Upgrading, unequipping and assigning a job change the current worker and
 * the inventory, then return to the worker menu or to the types view.
 */
using UnityEngine.UI;
using UnityEngine;

public class WorkerUI : MonoBehaviour, ITabs
{
    static WorkerUI mInstance = null;

    /// <summary>
    /// SelectFirstButton uses this to choose which panel to delegate to; only the Show methods
    /// change it.
    /// </summary>
    public workerUIStates currentState;
    Job mCurrentJob;
    /// <summary>
    /// Kept through Hide and ShowWorkersList; only ShowWorkerMenu and ShowJobList replace it.
    /// </summary>
    AI mCurrentSelection;
    ItemSlot currentSlot;

    public GameObject workerTypesList;
    public GameObject workersList;
    public GameObject workerMenu;
    public GameObject upgradeItems;
    public GameObject jobsList;

    public enum workerUIStates
    {
        WorkerTypes,
        WorkersList,
        WorkerMenu,
        UpgradeItems,
        JobsList
    }

	// Use this for initialization
	void Awake ()
    {
        mInstance = this;
    }

    public static WorkerUI GetInstance()
    {
        return mInstance;
    }

    /// <summary>
    /// Always opens at the worker types view, whatever state the screen was in before.
    /// </summary>
    public void Show()
    {
        ShowWorkerTypes();
    }

    public void SelectFirstButton()
    {
        // Each panel object must carry the component that matches its state.
        switch (currentState)
        {
            case workerUIStates.JobsList:
                jobsList.GetComponent<JobsUI>().SelectFirstButton();
                break;
            case workerUIStates.UpgradeItems:
                upgradeItems.GetComponent<UpgradeItemUI>().SelectFirstButton();
                break;
            case workerUIStates.WorkerMenu:
                workerMenu.GetComponent<WorkerDataDisplay>().SelectFirstButton();
                break;
            case workerUIStates.WorkersList:
                workersList.GetComponent<WorkerListUI>().SelectFirstButton();
                break;
            case workerUIStates.WorkerTypes:
                workerTypesList.GetComponent<WorkerTypesUI>().SelectFirstButton();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hide leaves currentState unchanged, so a later SelectFirstButton still targets the last
    /// panel shown.
    /// </summary>
    public void Hide()
    {
        workerTypesList.SetActive(false);
        workersList.SetActive(false);
        workerMenu.SetActive(false);
        upgradeItems.SetActive(false);
        jobsList.SetActive(false);

        if (mCurrentSelection != null)
        {
            mCurrentSelection.ShowSelection(false);
        }

    }

    public void ShowWorkerTypes()
    {
        currentState = workerUIStates.WorkerTypes;
        // This does not clear the worker highlight; OnAssignJob clears it itself before calling
        // here.
        workerTypesList.SetActive(true);
        workersList.SetActive(false);
        workerMenu.SetActive(false);
        upgradeItems.SetActive(false);
        jobsList.SetActive(false);
    }

    public void ShowWorkersList(Job type)
    {
        currentState = workerUIStates.WorkersList;
        // Set before workersList becomes active, because WorkerListUI's OnEnable calls
        // UpdateUIList, which reads GetCurrentJob.
        mCurrentJob = type;
        workerTypesList.SetActive(false);
        workersList.SetActive(true);
        workerMenu.SetActive(false);
        upgradeItems.SetActive(false);
        jobsList.SetActive(false);

        // Clears the highlight of the worker viewed before when going back to the list.
        if (mCurrentSelection != null)
        {
            mCurrentSelection.ShowSelection(false);
        }
    }

    public void ShowWorkerMenu(AI worker)
    {
        currentState = workerUIStates.WorkerMenu;
        mCurrentSelection = worker;
        workerTypesList.SetActive(false);
        workersList.SetActive(false);
        workerMenu.SetActive(true);
        upgradeItems.SetActive(false);
        jobsList.SetActive(false);

        if (mCurrentSelection != null)
        {
            mCurrentSelection.ShowSelection(true);
        }
    }

    public void ShowUpgrades(ItemSlot slot)
    {
        currentState = workerUIStates.UpgradeItems;
        // The slot is stored before upgradeItems becomes active, and OnUpgradeButton later reads
        // it back through GetCurrentSlot.
        currentSlot = slot;
        Debug.Log("currentSlot set to " + currentSlot);
        workerTypesList.SetActive(false);
        workersList.SetActive(false);
        workerMenu.SetActive(false);
        upgradeItems.SetActive(true);
        jobsList.SetActive(false);

        if (mCurrentSelection != null)
        {
            mCurrentSelection.ShowSelection(true);
        }
    }

    public void ShowJobList(AI worker)
    {
        currentState = workerUIStates.JobsList;
        mCurrentSelection = worker;
        workerTypesList.SetActive(false);
        workersList.SetActive(false);
        workerMenu.SetActive(false);
        upgradeItems.SetActive(false);
        jobsList.SetActive(true);

        if (mCurrentSelection != null)
        {
            mCurrentSelection.ShowSelection(true);
        }
    }

    public void OnUpgradeButton(Item type)
    {
        // Swaps the item in the slot: any item already there goes back to the inventory first,
        // then the worker takes the new item and one unit of it leaves the ItemsManager stock.
        ItemSlot slot = GetCurrentSlot();

        if (mCurrentSelection.HasItemInSlot(slot))
        {
            Item myItem = mCurrentSelection.GetItemInSlot(slot);
            mCurrentSelection.TransferItemToInventory(myItem, slot);
        }

        mCurrentSelection.TakeItem(type);
        ItemsManager.GetInstance().TryRemoveItem(type, 1);

        mCurrentSelection.OnIdle();

        // Returns to the menu of the same worker, which keeps the highlight on.
        ShowWorkerMenu(mCurrentSelection);
    }

    public void OnUnequipCurrentSlot()
    {
        ItemSlot slot = GetCurrentSlot();
        // Unlike OnUpgradeButton, this method does not check HasItemInSlot before taking the item.
        Item itemInSlot = mCurrentSelection.GetItemInSlot(slot);
        mCurrentSelection.TransferItemToInventory(itemInSlot, slot);

        mCurrentSelection.OnIdle();

        ShowWorkerMenu(mCurrentSelection);
    }

    public void OnAssignJob(Job type)
    {
        // The worker takes the job first, then the job's cost is paid. An item requirement moves
        // one unit from the stock to the worker; a resource requirement removes one unit, passing
        // the worker's transform along.
        mCurrentSelection.TakeOnJob(type);

        if (JobManager.GetInstance().GetIsItemRequired(type) == JobRequirement.Item)
        {
            Item itemType = JobManager.GetInstance().GetRequiredItem(type);
            ItemsManager.GetInstance().TryRemoveItem(itemType, 1);
            mCurrentSelection.TakeItem(itemType);
        }
        else if (JobManager.GetInstance().GetIsItemRequired(type) == JobRequirement.Resource)
        {
            Resource resourceType = JobManager.GetInstance().GetRequiredResource(type);
            ResourceManager.GetInstance().RemoveResource(resourceType, 1, mCurrentSelection.transform);           
        }
        

        mCurrentSelection.OnIdle();
        // Clears the highlight and goes back to the types view, whose counts change after the job
        // change.
        mCurrentSelection.ShowSelection(false);
        ShowWorkerTypes();
    }

    public AI GetCurrentAI()
    {
        return mCurrentSelection;
    }

    public ItemSlot GetCurrentSlot()
    {
        return currentSlot;
    }

    public Job GetCurrentJob()
    {
        return mCurrentJob;
    }
}
