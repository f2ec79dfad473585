using FMODUnity;
using UnityEngine;

/// <summary>
/// Sound and music on or off, kept in PlayerPrefs ("Sound", "Music"; on when never set). Off mutes
/// the SFX or Music bus.
/// </summary>
public class SoundController : MonoBehaviour
{
	static SoundController mInstance;

	void Awake()
	{
		mInstance = this;
	}

	public static SoundController GetInstance()
	{
		return mInstance;
	}

	public bool isSoundOn()
	{
		return PlayerPrefs.GetInt("Sound", 1) == 1;
	}

	public bool isMusicOn()
	{
		return PlayerPrefs.GetInt("Music", 1) == 1;
	}

	public void SetSoundStatus(bool isOn)
	{
		PlayerPrefs.SetInt("Sound", isOn ? 1 : 0);
		RuntimeManager.GetBus("bus:/SFX").setMute(!isOn);
	}

	public void SetMusicStatus(bool isOn)
	{
		PlayerPrefs.SetInt("Music", isOn ? 1 : 0);
		RuntimeManager.GetBus("bus:/Music").setMute(!isOn);
	}
}
