using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// What one screen does with the gamepad's buttons, and when a pad connects while it is open.
/// </summary>
public class ControllerButtonInput : MonoBehaviour
{
	public UnityEvent onA = new UnityEvent();
	public UnityEvent onB = new UnityEvent();
	public UnityEvent onY = new UnityEvent();
	public UnityEvent onLB = new UnityEvent();
	public UnityEvent onRB = new UnityEvent();
	public UnityEvent onGamepadConnected = new UnityEvent();
}
