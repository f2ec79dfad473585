/*
 * Acts as a tab strip where one index among the options is current, shown by enabling only its
 * entry in selectedImage. OnChangeSelection plays the tab sound, stores the index, refreshes the
 * highlight and raises changeValueEvent with it. SelectPrevious and SelectNext step to the nearest
 * active option in their direction. notifications holds per-option badges, all hidden at Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class CustomToggle : MonoBehaviour
{

    public int currentSelection;
    public GameObject[] options;
    public ToggleEvent changeValueEvent;
    public GameObject[] selectedImage;
    public GameObject[] notifications;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < notifications.Length; ++i)
        {
            notifications[i].SetActive(false);
        }
        ResetSelection();
    }

    public void ResetSelection()
    {
        for (int i = 0; i < selectedImage.Length; ++i)
        {
            selectedImage[i].SetActive(false);
        }
        // Relies on currentSelection being a valid index into selectedImage.
        selectedImage[currentSelection].SetActive(true);
    }

    public void SetStartingOptions(int index)
    { }

    public void OnChangeSelection(int selectionValue)
    {
        //play sound
        GameUI.GetInstance().PlayTabButtonSound();
        currentSelection = selectionValue;
        ResetSelection();
        if (changeValueEvent != null)
        {
            changeValueEvent.Invoke(currentSelection);
        }
    }

    public void SelectPrevious()
    {
        int i = currentSelection;
        // Skips inactive options; if none before the current one is active, the selection stays
        // and no event fires, so at index 0 nothing happens.
        while(i > 0)
        {
            i--;
            if (options[i].activeSelf)
            {
                currentSelection = i;
                OnChangeSelection(currentSelection);
                break;
            }
        }
    }

    public void SelectNext()
    {
        int i = currentSelection;
        // Mirrors SelectPrevious, stopping at the last option.
        while (i < (options.Length - 1))
        {
            i++;
            if (options[i].activeSelf)
            {
                currentSelection = i;
                OnChangeSelection(currentSelection);
                break;
            }
        }
    }

    public void ShowNotification(int index)
    {
        notifications[index].SetActive(true);
    }

    public void HideNotification(int index)
    {
        notifications[index].SetActive(false);
    }
}
