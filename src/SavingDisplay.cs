using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Just to show that the game is auto saving 
/// </summary>
public class SavingDisplay : MonoBehaviour
{
	public Image savingText;

	/// <summary>
	/// Starts as fully transparent white. Only the dawn tween makes it visible.
	/// </summary>
	void Start ()
	{
		//set savingtext to 0 alpha first
		savingText.color =  new Color (1f, 1f, 1f, 0f);
	}

	void OnEnable ()
	{
		DayNightController.OnDayPhaseChange += OnDayPhaseChange;
	}

	void OnDisable ()
	{
		DayNightController.OnDayPhaseChange -= OnDayPhaseChange;
	}

	void OnDestroy ()
	{
		DayNightController.OnDayPhaseChange -= OnDayPhaseChange;
	}

	public void OnDayPhaseChange (DayPhase newPhase)
	{
		//only show when dawn begins
		if (newPhase == DayPhase.Dawn)
		{
			// Fades in from 1 to 2 seconds after dawn, stays for 2 seconds, then fades out from 4
			// to 5 seconds.
			savingText.DOFade (1f, 1f).SetDelay(1f).SetEase(Ease.OutSine).OnComplete (() => 
			{
				savingText.DOFade (0f, 1f).SetDelay (2f).SetEase (Ease.OutSine);
				
			});
		}
	}
}
