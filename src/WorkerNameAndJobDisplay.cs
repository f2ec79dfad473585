/*
 * Each time the object is enabled, writes WorkerUI's current worker into the Text as its name, a
 * comma, and then its localized trait and job names.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkerNameAndJobDisplay : MonoBehaviour
{
    public Text output;

    void OnEnable()
    {
        AI selectedWorker = WorkerUI.GetInstance().GetCurrentAI();

        output.text = selectedWorker.mName + ", " + LocalizationController.GetInstance().GetLocalizedTraitName(selectedWorker.characterTrait) + " " + LocalizationController.GetInstance().GetLocalizedJobName(selectedWorker.myType);
    }
}
