/*
 * Plays the FMOD event named in buttonClick as a one-shot at this object's position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DungeonButtonClickSound : MonoBehaviour {
    [FMODUnity.EventRef]
    public string buttonClick;

    public void PlaySound()
    {
        FMODUnity.RuntimeManager.PlayOneShot(buttonClick, transform.position);
    }
}
