/*
 * Drives the dungeon scene's on-screen controls: a row of progress markers, one task button per
 * DungeonTasks value, and four panels (hud, pause, game over, dungeon over) that the Show methods
 * switch so that only one is active. Awake stores the instance that GetInstance returns, so
 * callers get null before Awake has run. Each Show...UI method hides every task button and then
 * shows only the ones that room state offers, links them for directional input and selects a
 * default. Clicks come back through OnTaskButtonClicked, which forwards most tasks to
 * DungeonManager. Panel switches also set Time.timeScale, and the end panel reveals loot with
 * real-time waits so it still runs while time is frozen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Concrete subclass of the generic UnityEvent, so that an event carrying an int can be serialized
/// and wired up in the Inspector.
/// </summary>
[Serializable]
public class ToggleEvent : UnityEvent<int> { }

public class DungeonHud : MonoBehaviour
{
    // singleton
    private static DungeonHud mInstance = null;
    /// <summary>
    /// Order matters: each value's position is its slot in taskButtons.
    /// </summary>
    public enum DungeonTasks
    {
        Attack, MoveToNextArea, Finish, Retreat, OpenTreasure, SearchPile, IgnorePile, Heal, Examine
    };

    // dungeon point
    public Transform pointsParent;
    public DungeonPointUI pointPrototype;
    /// <summary>
    /// Filled by Show and then reversed, so the prototype marker ends up at the last index;
    /// ShowPointHighlight indexes into this list.
    /// </summary>
    List<DungeonPointUI> pointsList;

    // task buttons sound
    public DungeonButtonClickSound buttonClick;

    // screen UI
    public Image screenDark;
    public GameObject hud;
    public GameObject pause;
    public GameObject gameOver;
    public GameObject dungeonOver;

    // reward
    public ResourceQuantity rqPrototype;
    public Transform lootParent;

    /// <summary>
    /// Sized to the enum's member count so that every DungeonTasks value owns exactly one slot;
    /// OnValidate keeps it that way.
    /// </summary>
    public DungeonButton[] taskButtons = new DungeonButton[Enum.GetNames(typeof(DungeonTasks)).Length];

    // singleton
    private void Awake()
    {
        mInstance = this;
    }

    public static DungeonHud GetInstance()
    {
        return mInstance;
    }

    void Start()
    {
        ShowHud();

        for (int i = 0; i < taskButtons.Length; i++)
        {
            // Each button learns the task of its own slot, which it later passes back to
            // OnTaskButtonClicked.
            taskButtons[i].Set((DungeonTasks)i);
        }
    }

    private void OnValidate()
    {
        // Runs in the editor when Inspector values change; Array.Resize drops extra slots or pads
        // missing ones with null, restoring one slot per enum value.
        if (taskButtons.Length != Enum.GetNames(typeof(DungeonTasks)).Length)
        {
            Debug.LogWarning("Don't resize the array size!");
            Array.Resize(ref taskButtons, Enum.GetNames(typeof(DungeonTasks)).Length);
        }
    }

    /// <summary>
    /// Reuses the prototype as the first marker and clones total-1 more under pointsParent; with
    /// total of 1 or less only the prototype is used.
    /// </summary>
    public void Show(int total)
    {
        pointsList = new List<DungeonPointUI>();

        pointsList.Add(pointPrototype);
        for (int i = 1; i < total; i++)
        {
            DungeonPointUI newPoint = Instantiate(pointPrototype, pointsParent);
            pointsList.Add(newPoint);
        }
        // Only the prototype hides its line. Example, total=3: the list is [proto, c1, c2], proto
        // loses its line, and after reversal the order is [c2, c1, proto].
        pointsList[0].SetLine(false);
        for(int i=0;i<total;i++)
            pointsList[i].SetHighlight(false);

        pointsList.Reverse();
    }

    /// <summary>
    /// Show must have built pointsList first, and index must lie in 0..Count-1; every marker is
    /// cleared, so exactly one ends highlighted.
    /// </summary>
    public void ShowPointHighlight(int index)
    {
        for(int i=0;i< pointsList.Count;i++)
            pointsList[i].SetHighlight(false);
        pointsList[index].SetHighlight(true);
    }

    /// <summary>
    /// Plays the click sound, then routes the task: Finish opens the end panel here, IgnorePile
    /// counts as clearing the room, and the rest call DungeonManager.
    /// </summary>
    public void OnTaskButtonClicked(DungeonTasks task)
    {
        Debug.Log("task recieved " + task);
        buttonClick.PlaySound();

        switch (task)
        {
            case DungeonTasks.Attack:
                DungeonManager.GetInstance().PlayerAttack();
                break;
            case DungeonTasks.Heal:
                // The Heal button is disabled before the heal starts, so it cannot be triggered a
                // second time.
                taskButtons[(int)DungeonTasks.Heal].ShowEnabled(false);
                DungeonManager.GetInstance().DoHeal();
                break;
            case DungeonTasks.MoveToNextArea:
                DungeonManager.GetInstance().GoToNextRoom();
                break;
            case DungeonTasks.Finish:
                ShowDungeonOver();
                break;
            case DungeonTasks.OpenTreasure:
                DungeonManager.GetInstance().OpenTreasure();
                break;
            case DungeonTasks.SearchPile:
                DungeonManager.GetInstance().SearchPile();
                break;
            case DungeonTasks.Examine:
                DungeonManager.GetInstance().DoExamine();
                break;
            case DungeonTasks.IgnorePile:
                DungeonManager.GetInstance().OnRoomClear();
                break;
            case DungeonTasks.Retreat:
                DungeonManager.GetInstance().DoRetreat();
                break;
        }
    }

    public void HideAllButtons()
    {
        for (int i = 0; i < taskButtons.Length; i++)
            taskButtons[i].gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows Attack as the only button, sets its navigation to None so directional input cannot
    /// move the selection off it, and selects it so a submit press triggers it.
    /// </summary>
    public void ShowCombatUI()
    {
        for (int i = 0; i < taskButtons.Length; i++)
            taskButtons[i].gameObject.SetActive(false);
        taskButtons[(int)DungeonTasks.Attack].gameObject.SetActive(true);
        taskButtons[(int)DungeonTasks.Attack].ShowEnabled(true);
        Navigation newNavigation = taskButtons[(int)DungeonTasks.Attack].myButton.navigation;
        newNavigation.mode = Navigation.Mode.None;
        taskButtons[(int)DungeonTasks.Attack].myButton.navigation = newNavigation;
        taskButtons[(int)DungeonTasks.Attack].myButton.Select();
    }
    /// <summary>
    /// Same single-button pattern as ShowCombatUI, for OpenTreasure.
    /// </summary>
    public void ShowTreasureUI()
    {
        for (int i = 0; i < taskButtons.Length; i++)
            taskButtons[i].gameObject.SetActive(false);
        taskButtons[(int)DungeonTasks.OpenTreasure].gameObject.SetActive(true);
        taskButtons[(int)DungeonTasks.OpenTreasure].ShowEnabled(true);
        Navigation newNavigation = taskButtons[(int)DungeonTasks.OpenTreasure].myButton.navigation;
        newNavigation.mode = Navigation.Mode.None;
        taskButtons[(int)DungeonTasks.OpenTreasure].myButton.navigation = newNavigation;
        taskButtons[(int)DungeonTasks.OpenTreasure].myButton.Select();
    }
    /// <summary>
    /// Same single-button pattern as ShowCombatUI, for Examine.
    /// </summary>
    public void ShowStoneScriptUI()
    {
        for (int i = 0; i < taskButtons.Length; i++)
            taskButtons[i].gameObject.SetActive(false);
        taskButtons[(int)DungeonTasks.Examine].gameObject.SetActive(true);
        taskButtons[(int)DungeonTasks.Examine].ShowEnabled(true);
        Navigation newNavigation = taskButtons[(int)DungeonTasks.Examine].myButton.navigation;
        newNavigation.mode = Navigation.Mode.None;
        taskButtons[(int)DungeonTasks.Examine].myButton.navigation = newNavigation;
        taskButtons[(int)DungeonTasks.Examine].myButton.Select();
    }
    /// <summary>
    /// Shows Search and Ignore side by side, each pointing at the other, with Search selected by
    /// default.
    /// </summary>
    public void ShowPileUI()
    {
        for (int i = 0; i < taskButtons.Length; i++)
            taskButtons[i].gameObject.SetActive(false);
        taskButtons[(int)DungeonTasks.SearchPile].gameObject.SetActive(true);
        taskButtons[(int)DungeonTasks.SearchPile].ShowEnabled(true);
        Navigation newNavigation = taskButtons[(int)DungeonTasks.SearchPile].myButton.navigation;
        newNavigation.mode = Navigation.Mode.Explicit; // player can still use directional buttons on keyboard / joystick
        // Search and Ignore are linked left to right; other directions keep their earlier values.
        newNavigation.selectOnRight = taskButtons[(int)DungeonTasks.IgnorePile].myButton;
        taskButtons[(int)DungeonTasks.SearchPile].myButton.navigation = newNavigation;
        taskButtons[(int)DungeonTasks.IgnorePile].gameObject.SetActive(true);
        taskButtons[(int)DungeonTasks.IgnorePile].ShowEnabled(true);
        newNavigation = taskButtons[(int)DungeonTasks.IgnorePile].myButton.navigation;
        newNavigation.mode = Navigation.Mode.Explicit;// player can still use directional buttons on keyboard / joystick
        newNavigation.selectOnLeft = taskButtons[(int)DungeonTasks.SearchPile].myButton;
        taskButtons[(int)DungeonTasks.IgnorePile].myButton.navigation = newNavigation;
        taskButtons[(int)DungeonTasks.SearchPile].myButton.Select();
    }
    public void ShowRoomClearUI()
    {
        for (int i = 0; i < taskButtons.Length; i++)
            taskButtons[i].gameObject.SetActive(false);
        // Left-to-right order is Retreat, Heal, Next room with a healer, or Retreat, Next room
        // without one.
        if (DungeonManager.GetInstance().IsHealerPresent())
        {
            taskButtons[(int)DungeonTasks.Retreat].gameObject.SetActive(true);
            Navigation newNavigation = taskButtons[(int)DungeonTasks.Retreat].myButton.navigation;
            newNavigation.mode = Navigation.Mode.Explicit;// player can still use directional buttons on keyboard / joystick
            newNavigation.selectOnRight = taskButtons[(int)DungeonTasks.Heal].myButton;
            taskButtons[(int)DungeonTasks.Retreat].myButton.navigation = newNavigation;
            taskButtons[(int)DungeonTasks.Retreat].ShowEnabled(true);
            taskButtons[(int)DungeonTasks.Heal].gameObject.SetActive(true);
            newNavigation = taskButtons[(int)DungeonTasks.Heal].myButton.navigation;
            newNavigation.mode = Navigation.Mode.Explicit;// player can still use directional buttons on keyboard / joystick
            newNavigation.selectOnLeft = taskButtons[(int)DungeonTasks.Retreat].myButton;
            newNavigation.selectOnRight = taskButtons[(int)DungeonTasks.MoveToNextArea].myButton;
            taskButtons[(int)DungeonTasks.Heal].myButton.navigation = newNavigation;
            taskButtons[(int)DungeonTasks.Heal].ShowEnabled(true);
            taskButtons[(int)DungeonTasks.MoveToNextArea].gameObject.SetActive(true);
            newNavigation = taskButtons[(int)DungeonTasks.MoveToNextArea].myButton.navigation;
            newNavigation.mode = Navigation.Mode.Explicit;// player can still use directional buttons on keyboard / joystick
            newNavigation.selectOnLeft = taskButtons[(int)DungeonTasks.Heal].myButton;
            taskButtons[(int)DungeonTasks.MoveToNextArea].myButton.navigation = newNavigation;
            taskButtons[(int)DungeonTasks.MoveToNextArea].ShowEnabled(true);
        }
        else
        {
            taskButtons[(int)DungeonTasks.Retreat].gameObject.SetActive(true);
            Navigation newNavigation = taskButtons[(int)DungeonTasks.Retreat].myButton.navigation;
            newNavigation.mode = Navigation.Mode.Explicit;// player can still use directional buttons on keyboard / joystick
            newNavigation.selectOnRight = taskButtons[(int)DungeonTasks.MoveToNextArea].myButton;
            taskButtons[(int)DungeonTasks.Retreat].myButton.navigation = newNavigation;
            taskButtons[(int)DungeonTasks.Retreat].ShowEnabled(true);
            taskButtons[(int)DungeonTasks.MoveToNextArea].gameObject.SetActive(true);
            newNavigation = taskButtons[(int)DungeonTasks.MoveToNextArea].myButton.navigation;
            newNavigation.mode = Navigation.Mode.Explicit;// player can still use directional buttons on keyboard / joystick
            newNavigation.selectOnLeft = taskButtons[(int)DungeonTasks.Retreat].myButton;
            taskButtons[(int)DungeonTasks.MoveToNextArea].myButton.navigation = newNavigation;
            taskButtons[(int)DungeonTasks.MoveToNextArea].ShowEnabled(true);
        }
        // In both layouts MoveToNextArea starts selected.
        taskButtons[(int)DungeonTasks.MoveToNextArea].myButton.Select();
    }
    /// <summary>
    /// Same single-button pattern as ShowCombatUI, for Finish.
    /// </summary>
    public void ShowDungeonClearUI()
    {
        for (int i = 0; i < taskButtons.Length; i++)
            taskButtons[i].gameObject.SetActive(false);
        taskButtons[(int)DungeonTasks.Finish].gameObject.SetActive(true);
        taskButtons[(int)DungeonTasks.Finish].ShowEnabled(true);
        Navigation newNavigation = taskButtons[(int)DungeonTasks.Finish].myButton.navigation;
        newNavigation.mode = Navigation.Mode.None;
        taskButtons[(int)DungeonTasks.Finish].myButton.navigation = newNavigation;
        taskButtons[(int)DungeonTasks.Finish].myButton.Select();
    }

    /// <summary>
    /// Maps a character state to its button, runs that button's Activate with the given time and
    /// deactivates all others. States not listed fall back to Attack. Example: Heal maps to slot 7,
    /// so button 7 is activated and the other eight are deactivated.
    /// </summary>
    public void OnTaskStarted(CharacterState state, float time)
    {
        DungeonTasks task = DungeonTasks.Attack;
        switch (state)
        {
            case CharacterState.Attack:
                task = DungeonTasks.Attack;
                break;
            case CharacterState.OpenSack:
                task = DungeonTasks.OpenTreasure;
                break;
            case CharacterState.SearchPile:
                task = DungeonTasks.SearchPile;
                break;
            case CharacterState.Heal:
                task = DungeonTasks.Heal;
                break;
        }
        Debug.Log("task started " + task);
        for (int i = 0; i < taskButtons.Length; i++)
        {
            if (i == (int)task)
                taskButtons[(int)task].Activate(time);
            else
                taskButtons[i].Deactivate(false);
        }
    }

    /// <summary>
    /// activeSelf checks only each button's own flag, so buttons hidden by the Show...UI methods
    /// are skipped.
    /// </summary>
    public void ResetButtons()
    {
        for (int i = 0; i < taskButtons.Length; i++)
        {
            if (taskButtons[i].gameObject.activeSelf)
            {
                taskButtons[i].Deactivate(true);
            }
        }
    }

    /// <summary>
    /// Hides all four panels, sets the overlay to opaque black and starts a DOTween alpha fade to 0
    /// over 2 seconds.
    /// </summary>
    public void ScreenFadeFromBlack()
    {
        hud.SetActive(false);
        pause.SetActive(false);
        gameOver.SetActive(false);
        dungeonOver.SetActive(false);

        screenDark.color = Color.black;
        screenDark.DOFade(0.0f, 2.0f);
    }

    public void ShowHud()
    {
        // Restores normal time, undoing the freeze set by the pause, game over and dungeon over
        // panels.
        Time.timeScale = 1;
        hud.SetActive(true);
        pause.SetActive(false);
        gameOver.SetActive(false);
        dungeonOver.SetActive(false);
    }

    public void ShowGameOver()
    {
        // A timeScale of 0 stops scaled-time updates and waits until a later call sets it back to
        // 1.
        Time.timeScale = 0;
        hud.SetActive(false);
        pause.SetActive(false);
        gameOver.SetActive(true);
        dungeonOver.SetActive(false);
    }

    public void ShowPause()
    {
        buttonClick.PlaySound();
        Time.timeScale = 0;
        hud.SetActive(false);
        pause.SetActive(true);
        gameOver.SetActive(false);
        dungeonOver.SetActive(false);
    }

    public void ShowDungeonOver()
    {
        Time.timeScale = 0;
        hud.SetActive(false);
        pause.SetActive(false);
        gameOver.SetActive(false);
        dungeonOver.SetActive(true);

        // The loot reveal runs as a coroutine because it waits between rows.
        StartCoroutine(animateLootDisplay());
    }

    public void Restart()
    {
        buttonClick.PlaySound();
        // Time.timeScale is global and stays in effect across scene loads, so it is reset before
        // leaving the frozen panel.
        Time.timeScale = 1;
        SaveLoadUtility.GetInstance().Reload();
        // After reloading the save data, one is taken off the current slot's gameDays before the
        // world scene loads.
        SaveLoadUtility.GetInstance().GetCurrentSaveSlot().gameDays--;
        Debug.Log("restarting");
        SceneManager.LoadScene("world");
    }

    public void OnReturnToSettlemetButtonClicked()
    {
        buttonClick.PlaySound();
        // Time is unfrozen before handing control to DungeonManager's exit.
        Time.timeScale = 1;
        DungeonManager.GetInstance().DoDungeonExit();
    }

    public void OnQuit()
    {
        buttonClick.PlaySound();
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Fills one ResourceQuantity row per resource entry and then per item entry, using the
    /// prototype as the first row. Example: 2 resources and 1 item give totalLength 3, so the
    /// prototype and two clones are filled in turn as counter goes 0, 1, 2.
    /// </summary>
    IEnumerator animateLootDisplay()
    {
        Dictionary<Resource, int> rqDictionary = DungeonInventory.GetInstance().GetResources();
        Dictionary<Item, int> iqDictionary = DungeonInventory.GetInstance().GetItems();

        List<ResourceQuantity> list = new List<ResourceQuantity>();
        int totalLength = rqDictionary.Count + iqDictionary.Count;
        list.Add(rqPrototype);
        // With no loot the prototype row is hidden and the reveal ends at once.
        if (totalLength == 0)
        {
            rqPrototype.gameObject.SetActive(false);
            yield break;
        }

        for (int i = 1; i < totalLength; i++)
        {
            ResourceQuantity newUI = Instantiate(rqPrototype, lootParent);
            list.Add(newUI);
        }

        int counter = 0;
        foreach (var kvp in rqDictionary)
        {
            list[counter].Show(LocalizationController.GetInstance().GetLocalizedResourceName(kvp.Key), kvp.Value.ToString());
            // A realtime wait is needed because this panel sets timeScale to 0, and a scaled
            // WaitForSeconds would never finish.
            yield return new WaitForSecondsRealtime(0.5f);
            counter++;
        }

        foreach (var kvp in iqDictionary)
        {
            // Counter carries on from the resource loop, so item rows follow directly after the
            // resource rows.
            list[counter].Show(LocalizationController.GetInstance().GetLocalizedItemName(kvp.Key), kvp.Value.ToString());
            yield return new WaitForSecondsRealtime(0.5f);
            counter++;
        }
    }
}
