using UnityEngine;

/// <summary>
/// Runs the phases in turn, each for its time in phaseTimes (indexed by DayPhase). Dawn starts a new
/// day: gameDays goes up by one and the game is saved.
/// </summary>
public class DayNightController : MonoBehaviour
{
	public static event DayPhaseChange OnDayPhaseChange;

	static DayNightController mInstance;

	public DayPhase currentPhase = DayPhase.Day;
	public float[] phaseTimes = { 10f, 90f, 10f, 60f };

	float mPhaseStart;

	void Awake()
	{
		mInstance = this;
	}

	public static DayNightController GetInstance()
	{
		return mInstance;
	}

	void Start()
	{
		mPhaseStart = Time.time;
	}

	void Update()
	{
		if (Time.time - mPhaseStart >= phaseTimes[(int)currentPhase])
		{
			ChangePhase((DayPhase)(((int)currentPhase + 1) % phaseTimes.Length));
		}
	}

	public void ChangePhase(DayPhase newPhase)
	{
		currentPhase = newPhase;
		mPhaseStart = Time.time;
		if (newPhase == DayPhase.Dawn)
		{
			SaveLoadUtility.GetInstance().GetCurrentSaveSlot().gameDays++;
			SaveLoadUtility.GetInstance().Save();
		}
		if (OnDayPhaseChange != null)
		{
			OnDayPhaseChange(newPhase);
		}
	}
}
