/*
 * One button of the job-type panel. It shows the localized job name and the worker count, and a
 * click opens the workers list for that job. When it is selected under gamepad control, it shows
 * its highlight and reports its position among its active siblings to WorkerTypesUI, which scrolls
 * to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WorkerTypeButton : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public Job assignedJob;
    public Text title;
    public Text number;
    public GameObject selection;

    void OnEnable()
    {
        // Hides any highlight left over from an earlier selection.
        selection.SetActive(false);
    }

    public void Set(Job type)
    {
        assignedJob = type;
        title.text = LocalizationController.GetInstance().GetLocalizedJobName(type);
    }

    public void SetNumber(int num)
    {
        // For example, a count of 4 displays "( 4 )".
        number.text = "( " + num.ToString() + " )";
    }

    public void OnClick()
    {
        GameUI.GetInstance().PlayMenuButtonSound();
        WorkerUI.GetInstance().ShowWorkersList(assignedJob);
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (DetectGamepad.GetInstance().RespondToGamepad())
        {


            selection.SetActive(true);

            int numberOfSiblings = transform.parent.childCount;

            int siblingIndex = transform.GetSiblingIndex();
            int numberOfShowingChildren = 0;
            int selectionIndex = 0;

            // Counts the active siblings and records this button's rank among them. For example,
            // with [active, inactive, this one], the count is 2 and the index is 1.
            for (int i = 0; i < numberOfSiblings; i++)
            {
                if (transform.parent.GetChild(i).gameObject.activeSelf)
                {

                    numberOfShowingChildren++;

                    if (transform.parent.GetChild(i).GetSiblingIndex() == siblingIndex)
                    {
                        selectionIndex = numberOfShowingChildren - 1;
                    }
                    
                }



            }

            WorkerTypesUI.GetInstance().ChangeSelection(numberOfShowingChildren, selectionIndex);
        }
    }

    public void OnDeselect(BaseEventData data)
    {       

        // Deselecting hides the highlight even without a gamepad.
        selection.SetActive(false);
    }
}
