using UnityEngine.UI;

/// <summary>
/// The intro's text, then the settlement after a few seconds.
/// </summary>
public static class CutsceneScene
{
	public static void Build()
	{
		Make.Core();
		Make.Input();
		Text text = Make.Text("CutsceneText", null);
		CutsceneTextLocalization localization = text.gameObject.AddComponent<CutsceneTextLocalization>();
		localization.myType = new[] { CutsceneTextParts.Arrival, CutsceneTextParts.Settlement, CutsceneTextParts.Night };
		LoadLevelAfterDelay loader = Make.Add<LoadLevelAfterDelay>("LoadLevel");
		loader.waitTime = 8f;
		loader.levelName = "world";
	}
}
