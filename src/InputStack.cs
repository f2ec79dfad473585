using UnityEngine;

/// <summary>
/// Beside DetectGamepad. The last screen added receives the gamepad's buttons while the gamepad is
/// connected and on.
/// </summary>
public class InputStack : MonoBehaviour
{
	static InputStack mInstance;

	ControllerButtonInput mCurrent;

	void Awake()
	{
		mInstance = this;
	}

	public static InputStack GetInstance()
	{
		return mInstance;
	}

	public void Add(ControllerButtonInput input)
	{
		mCurrent = input;
	}

	public void OnGamePadConnected()
	{
		if (mCurrent != null)
		{
			mCurrent.onGamepadConnected.Invoke();
		}
	}

	void Update()
	{
		if (mCurrent == null || !GetComponent<DetectGamepad>().RespondToGamepad())
		{
			return;
		}
		if (Input.GetButtonDown("A"))
		{
			mCurrent.onA.Invoke();
		}
		if (Input.GetButtonDown("B"))
		{
			mCurrent.onB.Invoke();
		}
		if (Input.GetButtonDown("Y"))
		{
			mCurrent.onY.Invoke();
		}
		if (Input.GetButtonDown("LB"))
		{
			mCurrent.onLB.Invoke();
		}
		if (Input.GetButtonDown("RB"))
		{
			mCurrent.onRB.Invoke();
		}
	}
}
