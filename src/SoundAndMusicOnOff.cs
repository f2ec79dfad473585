/*
 * Keeps the sound and music toggles, their labels and SoundController in step. Each setter writes
 * the toggle, plays the click event and passes the state on.
 */
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;

public class SoundAndMusicOnOff : MonoBehaviour 
{
	public Toggle sound;
	public Toggle music;

	public Text soundText; 
	public Text musicText; 

	[EventRef]
	public string buttonClick;

	private void OnEnable() 
	{
		// Reads the stored states when the panel opens; this plays the click sound once for each
		// setter.
		SetSoundStatus (SoundController.GetInstance ().isSoundOn ());
		SetMusicStatus (SoundController.GetInstance ().isMusicOn ());
	}

	/// <summary>
	/// Passes the opposite of the toggle's current isOn to the setter, so a toggle that is on ends
	/// up off.
	/// </summary>
	public void ToggleSound()
	{
		if (sound.isOn) 
		{
			SetSoundStatus (false); 
		} else 
		{
			SetSoundStatus (true);
		}
	}

	public void ToggleMusic()
	{
		if (music.isOn) 
		{
			SetMusicStatus (false); 
		} else 
		{
			SetMusicStatus (true);
		}
	}

	public void SetSoundStatus(bool isOn)
	{
		sound.isOn = isOn;
		RuntimeManager.PlayOneShot (buttonClick, this.transform.position);
		SoundController.GetInstance ().SetSoundStatus (isOn);

		if (isOn) {
			soundText.text = "SOUND: ON"; 
		} else {
			soundText.text = "SOUND: OFF"; 
		}
	}

	public void SetMusicStatus(bool isOn)
	{
		music.isOn = isOn;
		RuntimeManager.PlayOneShot (buttonClick, this.transform.position);
		SoundController.GetInstance ().SetMusicStatus (isOn);

		if (isOn)
		{
			musicText.text = "MUSIC: ON"; 
		} else 
		{
			musicText.text = "MUSIC: OFF"; 
		}
	}
	}
