/*
 * Plays four FMOD events once each, at this object's position. Each public method plays one event,
 * and nothing here decides when that happens.
 */
using FMODUnity;
using UnityEngine;

/// <summary>
/// The night's announcements and the victory horn.
/// </summary>
public class BattleAudio : MonoBehaviour
{
	/// <summary>
	/// Each field holds an FMOD event path, chosen in the editor through EventRef.
	/// </summary>
	[EventRef] public string wolfAnnouncement;
	[EventRef] public string chupacabraAnnouncement;
	[EventRef] public string spiderAnnouncement;
	[EventRef] public string victory;

	public void PlayWolfAnnouncement()
	{
		RuntimeManager.PlayOneShot(wolfAnnouncement, transform.position);
	}

	public void PlayChupacabraAnnouncement()
	{
		RuntimeManager.PlayOneShot(chupacabraAnnouncement, transform.position);
	}

	public void PlaySpiderAnnouncementSound()
	{
		RuntimeManager.PlayOneShot(spiderAnnouncement, transform.position);
	}

	public void BattleVictory()
	{
		RuntimeManager.PlayOneShot(victory, transform.position);
	}
}
