using FMODUnity;
using UnityEngine;

/// <summary>
/// A character's hit and loot sounds.
/// </summary>
public class CharacterAudio : MonoBehaviour
{
	[EventRef] public string hit;
	[EventRef] public string loot;

	public void PlayHitSound()
	{
		RuntimeManager.PlayOneShot(hit, transform.position);
	}

	public void PlayLootSound()
	{
		RuntimeManager.PlayOneShot(loot, transform.position);
	}
}
