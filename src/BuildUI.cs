/*
 * Shows one build button per Building enum value and keeps each button's visibility,
 * interactability and cost display in step with unlock state and resources. UpdateBuildUI runs on
 * resource changes, completed buildings and area unlocks while the object is enabled, and raises a
 * tab notification when the count of affordable buildings changes. Each frame, Update rewires
 * left/right gamepad navigation across the active buttons in layout order, and ChangeSelection
 * scrolls the list to follow the selection. Show moves gamepad focus to the first usable button,
 * and StartBuilding starts progress on the matching button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BuildUI : MonoBehaviour, ITabs
{
    /// <summary>
    /// Assigned in Awake, so GetInstance returns null until this component has awoken, and the last
    /// instance to wake replaces any earlier one.
    /// </summary>
    private static BuildUI mInstance = null;

    /// <summary>
    /// Indexed by the Building value cast to int, so slot i belongs to building i; sized to the
    /// enum's member count.
    /// </summary>
    public BuildButton[] BuildButtons = new BuildButton[System.Enum.GetNames(typeof(Building)).Length];

    public GameObject contentParent;
    private ScrollRect scrollRect;

    /// <summary>
    /// Count of affordable unlocked buildings at the last refresh; it starts at 0, so the first
    /// refresh with any affordable building triggers a notification.
    /// </summary>
    private int mPreviousBuildingsCount;

    private void Awake()
    {
        mInstance = this;
        scrollRect = GetComponentInChildren<ScrollRect>();
    }

    public static BuildUI GetInstance()
    {
        return mInstance;
    }

    void Start()
    {
        
    }

    private void OnEnable()
    {
        ResourceManager.OnUpdateResource += UpdateBuildUI;
        BuildingsManager.OnBuildingComplete += UpdateBuildUI;
        GameAreas.OnAreaUnlock += UpdateBuildUI;
    }

    private void OnDisable()
    {
        ResourceManager.OnUpdateResource -= UpdateBuildUI;
        BuildingsManager.OnBuildingComplete -= UpdateBuildUI;
        GameAreas.OnAreaUnlock -= UpdateBuildUI;
    }

    private void OnDestroy()
    {
        // Unsubscribes again in case destruction happens without a matching disable; removing a
        // handler that is not subscribed has no effect.
        ResourceManager.OnUpdateResource -= UpdateBuildUI;
        BuildingsManager.OnBuildingComplete -= UpdateBuildUI;
        GameAreas.OnAreaUnlock -= UpdateBuildUI;
    }

    private void OnValidate()
    {
        // Restores the inspector array length to the enum count so lookups by building index stay
        // aligned.
        if (BuildButtons.Length != System.Enum.GetNames(typeof(Building)).Length)
        {
            Debug.LogWarning("Don't resize the array size!");
            System.Array.Resize(ref BuildButtons, System.Enum.GetNames(typeof(Building)).Length);
        }
    }

    private void UpdateBuildUI()
    {
        Debug.Log("updating build ui");

        // An unassigned first slot is taken to mean the buttons are not wired yet, so the whole
        // refresh is skipped.
        if(BuildButtons[0] == null)
        {
            return;
        }

        int numberOfBuildingsEnabled = 0;

        for (int i = 0; i < BuildingsManager.GetInstance().BuildingsData.Length; i++)
        {
            if(BuildButtons[i] == null)
            {
                continue;
            }

            if (BuildingsManager.GetInstance().IsConstructionUnlocked((Building)i))
            {
                BuildButtons[i].gameObject.SetActive(true);
                bool isValid = BuildingsManager.GetInstance().HaveEnoughResourcesToBuild((Building)i);
                if(isValid)
                {
                    numberOfBuildingsEnabled++;
                }
                // The building the player is currently constructing is shown disabled even when it
                // is affordable.
                bool isBusy = GameController.GetInstance().GetPlayerAction() == CharacterState.ConstructBuilding && (int)GameController.GetInstance().GetCurrentBuilding() == i;
                // Passes each of the three cost slots with its required quantity and the player's
                // current stock, so the button can display cost against holdings.
                BuildButtons[i].ShowEnabled(isValid && !isBusy,
                                            BuildingsManager.GetInstance().BuildingsData[i].numberOfResourcesRequired,

                                            BuildingsManager.GetInstance().BuildingsData[i].buildingResource1,
                                            BuildingsManager.GetInstance().BuildingsData[i].quantity1,
                                            ResourceManager.GetInstance().GetResourceQuantity(BuildingsManager.GetInstance().BuildingsData[i].buildingResource1),

                                            BuildingsManager.GetInstance().BuildingsData[i].buildingResource2,
                                            BuildingsManager.GetInstance().BuildingsData[i].quantity2,
                                            ResourceManager.GetInstance().GetResourceQuantity(BuildingsManager.GetInstance().BuildingsData[i].buildingResource2),

                                            BuildingsManager.GetInstance().BuildingsData[i].buildingResource3,
                                            BuildingsManager.GetInstance().BuildingsData[i].quantity3,
                                            ResourceManager.GetInstance().GetResourceQuantity(BuildingsManager.GetInstance().BuildingsData[i].buildingResource3));

            }
            else
            {
                BuildButtons[i].gameObject.SetActive(false);
            }
        }

        // Fires only on a change in count: going from 2 affordable to 3, or from 3 to 2, both
        // notify, while staying at 3 does not.
        if(numberOfBuildingsEnabled != mPreviousBuildingsCount)
        {
            HudUI.GetInstance().ShowTabsNotification(BottomUIState.Build);
            mPreviousBuildingsCount = numberOfBuildingsEnabled;
        }
    }

    public void SelectFirstButton()
    {
        if (DetectGamepad.GetInstance().RespondToGamepad())
        {
            foreach (BuildButton buildButton in BuildButtons)
            {
                // Picks the first button in enum order that is active and whose Button component
                // is enabled.
                if (buildButton != null && buildButton.gameObject.activeSelf && buildButton.GetComponent<Button>().enabled)
                {
                    buildButton.GetComponent<Button>().Select();
                    break;
                }
            }
        }
    }

    public void ChangeSelection(int numberOfChilder, int selectionIndex)
    {
        // Maps the index to a 0..1 scroll position: with 5 children, index 2 gives 2/4 = 0.5; a
        // single child gives 0, avoiding division by zero.
        float p = numberOfChilder > 1 ? (float)selectionIndex / (numberOfChilder - 1) : 0f;
        Debug.Log("numberOfChilder = " + numberOfChilder + " , selectionIndex = " + selectionIndex + " , p = " + p);
        scrollRect.horizontalNormalizedPosition = p;
    }

    private void Update()
    {
        Button[] buttons = contentParent.GetComponentsInChildren<Button>();
        if (buttons.Length == 0)
        {
            return;
        }
        Button[] buttonArray = new Button[BuildButtons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            // Buttons are placed by sibling index so navigation follows the layout order rather
            // than the order GetComponentsInChildren returns.
            int siblingIndex = buttons[i].transform.GetSiblingIndex();
            Debug.Log(buttons[i].gameObject.name + " " + siblingIndex);
            buttonArray[siblingIndex] = buttons[i];
        }


        List<Button> buttonList = new List<Button>();
        for (int i = 0; i < buttonArray.Length; i++)
        {
            // Hidden buttons are dropped so navigation jumps straight over them.
            if (buttonArray[i] != null && buttonArray[i].gameObject.activeSelf)
            {
                buttonList.Add(buttonArray[i]);
            }
        }
        for (int i = 0; i < buttonList.Count; i++)
        {
            Navigation newNavigation = buttonList[i].navigation;
            newNavigation.mode = Navigation.Mode.Explicit;
            // Only neighbours inside the list are assigned, so the first button keeps its existing
            // left target and the last keeps its existing right target.
            if (i - 1 >= 0)
            {
                newNavigation.selectOnLeft = buttonList[i - 1];
            }

            if (i + 1 < buttonList.Count)
            {
                newNavigation.selectOnRight = buttonList[i + 1];
            }
            buttonList[i].navigation = newNavigation;
        }
    }

    public void Show()
    {
        contentParent.SetActive(true);
        // Selection happens after the content is activated so the chosen button sits in an active
        // hierarchy.
        SelectFirstButton();
    }

    public void Hide()
    {
        contentParent.SetActive(false);
    }

    public void StartBuilding(Building type, float duration)
    {
        // The building's int value picks its button, whose progress then runs for the given
        // duration.
        BuildButtons[(int)type].Activate(duration);
    }
}
