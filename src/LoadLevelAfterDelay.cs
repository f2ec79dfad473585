/*
 * Waits waitTime seconds after Start in a coroutine, so the frame is not blocked, and then loads
 * the scene named levelName, replacing all open scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelAfterDelay : MonoBehaviour
{
    public float waitTime;
    public string levelName;

	// Use this for initialization
	void Start ()
    {
        StartCoroutine(waitToLoad());
	}

    IEnumerator waitToLoad()
    {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene(levelName, LoadSceneMode.Single);
    }
}
