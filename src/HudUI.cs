using UnityEngine;

/// <summary>
/// The HUD's bottom tabs: tabs holds one ITabs object a BottomUIState. The CustomToggle's
/// changeValueEvent shows the chosen tab and hides the rest.
/// </summary>
public class HudUI : MonoBehaviour
{
	public static event System.Action OnBack;

	static HudUI mInstance;

	public CustomToggle toggle;
	public GameObject[] tabs = new GameObject[System.Enum.GetNames(typeof(BottomUIState)).Length];

	void Awake()
	{
		mInstance = this;
	}

	public static HudUI GetInstance()
	{
		return mInstance;
	}

	void Start()
	{
		OnTabChanged(toggle.currentSelection);
	}

	public void OnTabChanged(int index)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			if (i == index)
			{
				tabs[i].GetComponent<ITabs>().Show();
			}
			else
			{
				tabs[i].GetComponent<ITabs>().Hide();
			}
		}
		toggle.HideNotification(index);
	}

	/// <summary>
	/// The open tab shows no notification.
	/// </summary>
	public void ShowTabsNotification(BottomUIState state)
	{
		if ((int)state != toggle.currentSelection)
		{
			toggle.ShowNotification((int)state);
		}
	}

	public void OnResume()
	{
		tabs[toggle.currentSelection].GetComponent<ITabs>().SelectFirstButton();
	}

	/// <summary>
	/// The gamepad's B.
	/// </summary>
	public void Back()
	{
		if (OnBack != null)
		{
			OnBack();
		}
	}
}
