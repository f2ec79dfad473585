using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a localized message that fades in, stays for a while and fades out.
/// </summary>
public class MessagesUI : MonoBehaviour
{
	static MessagesUI mInstance;

	public Text message;

	void Awake()
	{
		mInstance = this;
	}

	public static MessagesUI GetInstance()
	{
		return mInstance;
	}

	public void ShowMessage(MessageNames type)
	{
		message.DOKill();
		message.text = LocalizationController.GetInstance().GetLocalizedMessage(type);
		message.color = new Color(1f, 1f, 1f, 0f);
		message.DOFade(1f, 0.5f).OnComplete(() => message.DOFade(0f, 0.5f).SetDelay(2f));
	}
}
