/*
 * A singleton that switches between the HUD, pause and game-over panels. Pausing and game over
 * turn on the camera blur, set the time scale to 0, show their panel and add their
 * ControllerButtonInput to InputStack. Resume reverses this and notifies HudUI. Restart and Quit
 * reset the time scale before loading a scene. The class also plays FMOD one-shot sounds at the
 * object's position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;

public class GameUI : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so GetInstance returns null until an instance has awoken and returns the most
    /// recent one if there are several.
    /// </summary>
    private static GameUI mInstance = null;

    public GameObject hud;
    public GameObject pauseMenu;
    public GameObject gameOver;
    public ControllerButtonInput hudInput;
    public ControllerButtonInput pauseInput;
    public ControllerButtonInput gameOverInput;

    public GameObject cameraWithBlur;

    [EventRef] public string tabClick;
    [EventRef] public string buttonClick;
    [EventRef] public string menuButtonClick;

    void Awake () {
        mInstance = this;
    }

    public static GameUI GetInstance() {
        return mInstance;
    }

    /// <summary>
    /// Sets the starting state: blur off, only the HUD visible, and HUD input added to the stack.
    /// </summary>
    void Start () {
        cameraWithBlur.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
        pauseMenu.SetActive(false);
        gameOver.SetActive(false);
        hud.SetActive(true);
        InputStack.GetInstance().Add(hudInput);
    }

    public void GameOver() {
        cameraWithBlur.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        // A time scale of 0 freezes time-based gameplay behind the menu. Resume, Restart and Quit
        // put it back to 1.
        Time.timeScale = 0f;
        hud.SetActive(false);
        gameOver.SetActive(true);
        InputStack.GetInstance().Add(gameOverInput);
    }

    public void Pause() {
        RuntimeManager.PlayOneShot(menuButtonClick, transform.position);
        cameraWithBlur.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
        // Time is frozen only after the click sound has been started.
        Time.timeScale = 0f;
        pauseMenu.SetActive(true);
        InputStack.GetInstance().Add(pauseInput);
    }

    public void Resume() {
        RuntimeManager.PlayOneShot(menuButtonClick, transform.position);
        cameraWithBlur.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
        Time.timeScale = 1f;
        pauseMenu.SetActive(false);
        InputStack.GetInstance().Add(hudInput);
        // HudUI is notified after the panel is closed and HUD input has been added again.
        HudUI.GetInstance().OnResume();
    }

    public void Restart() {
        RuntimeManager.PlayOneShot(menuButtonClick, transform.position);
        // Time.timeScale is global and survives a scene load, so it must be restored before
        // loading, or the reloaded world would start frozen.
        Time.timeScale = 1f;
        SaveLoadUtility.GetInstance().Reload(); 
        Debug.Log("reloading");
        // The scene load comes last, after the save utility has been told to reload.
        SceneManager.LoadScene("world");
    }

    public void OnQuit() {
        RuntimeManager.PlayOneShot(menuButtonClick, transform.position);
        Time.timeScale = 1f;
        // The time scale is reset here too, so the main menu does not open frozen.
        SceneManager.LoadScene("MainMenu");
    }

    public void PlayMenuButtonSound() {
        RuntimeManager.PlayOneShot(buttonClick, transform.position);
    }

    public void PlayTabButtonSound() {
        RuntimeManager.PlayOneShot(tabClick, transform.position);
    }

    // Cheat to add resources
    public void AddResources() {
        // Adds 1000 each of wood, food, iron, coal and skin, 500 each of leather and steel, and
        // 100 each of the last four, using this object's transform as the position argument.
        ResourceManager.GetInstance().AddResource(Resource.Wood, 1000, this.transform);
        ResourceManager.GetInstance().AddResource(Resource.Food, 1000, this.transform);
        ResourceManager.GetInstance().AddResource(Resource.Iron, 1000, this.transform);
        ResourceManager.GetInstance().AddResource(Resource.Coal, 1000, this.transform);
        ResourceManager.GetInstance().AddResource(Resource.Skin, 1000, this.transform);
        ResourceManager.GetInstance().AddResource(Resource.Leather, 500, this.transform);
        ResourceManager.GetInstance().AddResource(Resource.Steel, 500, this.transform);
        ResourceManager.GetInstance().AddResource(Resource.AncientText, 100, this.transform);
        ResourceManager.GetInstance().AddResource(Resource.Herbs, 100, this.transform);
        ResourceManager.GetInstance().AddResource(Resource.Gems, 100, this.transform);
        ResourceManager.GetInstance().AddResource(Resource.MeteorShards, 100, this.transform);
    }
}
