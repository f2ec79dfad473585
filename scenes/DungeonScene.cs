/*
 * Builds a dungeon run. The DungeonHud gets its hud, pause, game-over and dungeon-over screens,
 * the route-point and loot-row prototypes, and one task button per slot; each screen button is
 * wired straight to the hud method it calls. The DungeonManager then gets an enemy point five
 * units to the right, five rooms and a fresh party from WorldScene.Party.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dungeon run: the hud with its task buttons and route, its screens, the rooms and the party.
/// </summary>
public static class DungeonScene
{
	public static void Build()
	{
		Make.Core();
		Make.Input();
		Make.Add<GameCenter>("GameCenter");
		MessagesUI messages = Make.Add<MessagesUI>("Messages");
		messages.message = Make.Text("Message", messages.transform);
		Make.Add<DungeonInventory>("DungeonInventory");

		DungeonHud hud = Make.Add<DungeonHud>("DungeonHud");
		hud.buttonClick = hud.gameObject.AddComponent<DungeonButtonClickSound>();
		hud.buttonClick.buttonClick = "event:/SFX/UI/ButtonClick";
		hud.screenDark = Make.Add<Image>("ScreenDark", hud.transform);

		hud.hud = Make.Object("Hud", hud.transform);
		Make.Button("Pause", hud.hud.transform, hud.ShowPause);
		hud.pointsParent = Make.Object("Route", hud.hud.transform).transform;
		hud.pointPrototype = Make.Add<DungeonPointUI>("Point", hud.pointsParent);
		hud.pointPrototype.line = Make.Object("Line", hud.pointPrototype.transform);
		hud.pointPrototype.highlight = Make.Object("Highlight", hud.pointPrototype.transform);
		// The loop runs over the array DungeonHud already holds. Casting each index to
		// DungeonTasks gives the button its name, which Host's click command uses to find it.
		for (int i = 0; i < hud.taskButtons.Length; i++)
		{
			Button button = Make.Add<Button>(((DungeonHud.DungeonTasks)i).ToString(), hud.hud.transform);
			DungeonButton task = button.gameObject.AddComponent<DungeonButton>();
			button.onClick.AddListener(task.OnClick);
			task.myButton = button;
			task.progressBar = WorldScene.Bar(button.transform);
			// The selection marker starts inactive.
			task.selection = Make.Object("Selection", button.transform, false);
			hud.taskButtons[i] = task;
		}

		hud.pause = Make.Object("PauseScreen", hud.transform);
		Make.Button("Resume", hud.pause.transform, hud.ShowHud);
		Make.Button("Restart", hud.pause.transform, hud.Restart);
		Make.Button("Quit", hud.pause.transform, hud.OnQuit);
		hud.gameOver = Make.Object("GameOverScreen", hud.transform);
		// These reuse the pause screen's names. Host.Click tells them apart only by which screen
		// is active.
		Make.Button("Restart", hud.gameOver.transform, hud.Restart);
		Make.Button("Quit", hud.gameOver.transform, hud.OnQuit);
		hud.dungeonOver = Make.Object("DungeonOverScreen", hud.transform);
		hud.lootParent = Make.Object("Loot", hud.dungeonOver.transform).transform;
		hud.rqPrototype = Make.Add<ResourceQuantity>("LootRow", hud.lootParent);
		hud.rqPrototype.nameText = Make.Text("LootName", hud.rqPrototype.transform);
		hud.rqPrototype.quantityText = Make.Text("LootQuantity", hud.rqPrototype.transform);
		Make.Button("ReturnToSettlement", hud.dungeonOver.transform, hud.OnReturnToSettlemetButtonClicked);

		DungeonManager manager = Make.Add<DungeonManager>("DungeonManager");
		manager.enemyPoint = Make.Object("EnemyPoint").transform;
		manager.enemyPoint.position = new Vector3(5f, 0f, 0f);
		// This single wolf prefab serves both combat rooms.
		GameObject wolf = WorldScene.Enemy("Wolf", EnemyType.Wolf, 30, 1, 5, false, Resource.Skin, Resource.Food);
		manager.rooms = new[]
		{
			Room(DungeonManager.RoomType.Combat, wolf, Resource.Skin, 0, null),
			Room(DungeonManager.RoomType.Pile, null, Resource.Wood, 20, null),
			Room(DungeonManager.RoomType.Treasure, null, Resource.Gems, 5, Item.Shield),
			Room(DungeonManager.RoomType.StoneScript, null, Resource.AncientText, 1, null),
			Room(DungeonManager.RoomType.Combat, wolf, Resource.Skin, 0, null),
		};
		manager.party.AddRange(WorldScene.Party());
	}

	static DungeonManager.Room Room(DungeonManager.RoomType type, GameObject enemy, Resource loot, int quantity, Item? item)
	{
		// A null item sets hasItem false and fills item with Item.Axe. For example, the treasure
		// room passes Item.Shield, so hasItem is true and item is Shield.
		return new DungeonManager.Room { type = type, enemy = enemy, loot = loot, quantity = quantity, hasItem = item.HasValue, item = item ?? Item.Axe };
	}
}
