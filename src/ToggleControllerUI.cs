using UnityEngine;

/// <summary>
/// The gamepad hints of a screen, shown while the gamepad is on.
/// </summary>
public class ToggleControllerUI : MonoBehaviour
{
	public GameObject hints;

	public void Toggle(bool on)
	{
		hints.SetActive(on);
	}
}
