/*
 * Turns a progress marker's connector line and highlight objects on or off.
 */
using UnityEngine;

public class DungeonPointUI : MonoBehaviour
{
    public GameObject line;
    public GameObject highlight;
    public void SetLine(bool toShow)
    {
        line.SetActive(toShow);
    }
    public void SetHighlight(bool toShow)
    {
        highlight.SetActive(toShow);
    }
}
