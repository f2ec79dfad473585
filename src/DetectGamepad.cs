/*
 * Tracks whether a joystick is plugged in and whether the player has gamepad control turned on,
 * and saves that choice under the PlayerPrefs key "Gamepad" as 1 or 0. Awake stores the instance
 * in a static field, and other UI reads it through GetInstance; RespondToGamepad is true only when
 * both flags hold. Start loads the saved choice and then starts a coroutine that polls
 * Input.GetJoystickNames once per second. When a pad first appears, the coroutine applies the
 * saved choice, or turns gamepad mode on and saves it if no choice was saved. Turning gamepad mode
 * on shows the controller UI and locks the cursor; turning it off hides that UI and frees the
 * cursor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DetectGamepad : MonoBehaviour
{
    /// <summary>
    /// Holds the instance whose Awake ran last; GetInstance returns null before any Awake has run.
    /// </summary>
    static DetectGamepad mInstance;

    [SerializeField]
    bool isGamepadConnected;
    [SerializeField]
    bool isGamepadEnabled = false;

    void Awake()
    {
        mInstance = this;
    }

    public static DetectGamepad GetInstance()
    {
        return mInstance;
    }

    public bool GamepadConnected()
    {
        return isGamepadConnected;
    }

    public bool GamepadEnabled()
    {
        return isGamepadEnabled;
    }

    public bool RespondToGamepad()
    {
        // A pad that is plugged in while gamepad mode is off gives false, and so does gamepad mode
        // on with no pad.
        return isGamepadConnected && isGamepadEnabled;
    }

    void Start()
    {
        // If nothing is saved, the Inspector value stays until the coroutine sees the first pad.
        if (PlayerPrefs.HasKey("Gamepad"))
        {
            if (PlayerPrefs.GetInt("Gamepad") == 1)
            {
                isGamepadEnabled = true;
            }
            else
            {
                isGamepadEnabled = false;
            }
        }

        StartCoroutine(detect());
    }

    /// <summary>
    /// Saves the choice as it sets it, so the next Start and the next connection both read it back.
    /// This method does not check whether a pad is connected.
    /// </summary>
    public void SetGamepadStatus(bool on)
    {
        isGamepadEnabled = on;

        if(on == true)
        {
            PlayerPrefs.SetInt("Gamepad", 1);
            ConnectGamePadUI();
        }else
        {
            PlayerPrefs.SetInt("Gamepad", 0);
            RemoveGamePadUI();
        }
    }

    void RemoveGamePadUI()
    {
        // FindObjectsOfType returns only active objects, so inactive ToggleControllerUI objects
        // keep their state.
        ToggleControllerUI[] instances = FindObjectsOfType<ToggleControllerUI>();

        for (int i = 0; i < instances.Length; i++)
        {
            instances[i].Toggle(false);
        }

        Cursor.lockState = CursorLockMode.None;
    }

    void ConnectGamePadUI()
    {
        ToggleControllerUI[] instances = FindObjectsOfType<ToggleControllerUI>();

        for (int i = 0; i < instances.Length; i++)
        {
            instances[i].Toggle(true);
        }

        Cursor.lockState = CursorLockMode.Locked;
    }

    IEnumerator detect()
    {
        while (true)
        {
            // The wait comes before the check, so the first poll happens one second after Start.
            yield return new WaitForSeconds(1f);
            string[] joystickNames = Input.GetJoystickNames();

            if (joystickNames.Length > 0)
            {
                for (int i = 0; i < joystickNames.Length; ++i)
                {
                    // Empty entries count as slots with no pad. For example, with ["", "Pad"],
                    // index 0 is skipped and index 1 marks the pad connected.
                    if (!string.IsNullOrEmpty(joystickNames[i]))
                    {
                        // Runs only on the change from disconnected to connected, so the UI and
                        // InputStack are not notified again every second.
                        if (!isGamepadConnected)
                        {
                            Debug.Log("Controller " + i + " is connected using: " + joystickNames[i]);

                            isGamepadConnected = true;

                            if (PlayerPrefs.HasKey("Gamepad"))
                            {
                                if (PlayerPrefs.GetInt("Gamepad") == 1)
                                {
                                    isGamepadEnabled = true;
                                    ConnectGamePadUI();
                                    // Needs an InputStack component on this same GameObject.
                                    GetComponent<InputStack>().OnGamePadConnected();
                                }
                                else
                                {
                                    // A saved "off" choice marks the pad connected but leaves the
                                    // UI and the cursor as they are.
                                    isGamepadEnabled = false;
                                }
                            }else
                            {
                                // The first pad seen with no saved choice saves 1, so later
                                // connections take the saved-choice branch.
                                SetGamepadStatus(true);
                                GetComponent<InputStack>().OnGamePadConnected();
                            }
                        }

                        // The first named pad ends the scan. Only a list with no named pad counts as
                        // a disconnect.
                        break;
                    }
                    else
                    {
                        // Because the loop breaks at the first named pad, reaching the last index
                        // here means every entry was empty; for example, ["", ""] disconnects at i
                        // = 1. A zero-length list skips this check, so the state stays unchanged.
                        if (isGamepadConnected && i == joystickNames.Length - 1)
                        {
                            // Disconnecting leaves isGamepadEnabled and the saved value unchanged,
                            // so reconnecting restores the player's choice.
                            RemoveGamePadUI();

                            isGamepadConnected = false;
                            Debug.Log("Controller: " + i + " is disconnected.");
                        }
                    }
                }
            }
        }
    }
}
