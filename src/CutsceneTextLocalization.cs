/*
 * Fills the Text by joining each listed cutscene part's localized string with a blank line between
 * parts, rebuilding it on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CutsceneTextLocalization : MonoBehaviour
{

    public CutsceneTextParts[] myType;

    private Text myText;

    private void OnEnable()
    {
        string result = string.Empty;
        for (int i = 0; i < myType.Length; i++)
        {
            if (i != 0)
            {
                result += "\n\n";
            }
            result += LocalizationController.GetInstance().GetLocalizedCutscene(myType[i]);
        }
        GetComponent<Text>().text = result;
    }
}
