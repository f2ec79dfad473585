/*
 * Builds the final battle: one button per FinalBattleActions index, the boss prefab at a point
 * five units to the right, and the three-villager party as fighters.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fighters against the boss, with an Attack and a Heal button.
/// </summary>
public static class FinalBattleScene
{
	public static void Build()
	{
		Make.Core();
		Make.Input();
		Make.Add<GameCenter>("GameCenter");

		FinalBattleController controller = Make.Add<FinalBattleController>("FinalBattleController");
		// The index both names the button and sets assignedTask, so each button triggers the
		// action it is named after.
		for (int i = 0; i < controller.buttons.Length; i++)
		{
			Button button = Make.Add<Button>(((FinalBattleController.FinalBattleActions)i).ToString(), controller.transform);
			FinalBattleButton action = button.gameObject.AddComponent<FinalBattleButton>();
			button.onClick.AddListener(action.OnClick);
			action.assignedTask = (FinalBattleController.FinalBattleActions)i;
			action.myButton = button;
			action.progressBar = WorldScene.Bar(button.transform);
			action.selection = Make.Object("Selection", button.transform, false);
			controller.buttons[i] = action;
		}
		controller.bossPrefab = WorldScene.Enemy("Boss", EnemyType.Chupacabra, 100, 2, 10, true, Resource.MeteorShards, Resource.Gems);
		controller.bossPoint = Make.Object("BossPoint").transform;
		controller.bossPoint.position = new Vector3(5f, 0f, 0f);
		controller.fighters = WorldScene.Party();
	}
}
