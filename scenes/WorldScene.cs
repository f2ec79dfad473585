/*
 * Builds the settlement. It makes the camera, core and input, the day-night controller and game
 * center, and messages. It then makes the floating-text prefab, handed to ResourceManager through
 * FloatingTextManager, followed by buildings, player, enemies, workers and the screens. Screens
 * takes the camera because GameUI keeps the object that carries BlurOptimized. Enemy, Villager,
 * Party and Bar are public so that DungeonScene and FinalBattleScene build their enemies, party
 * and progress bars the same way. Component-owned arrays are filled by looping over their existing
 * lengths. Each index is cast to the matching enum to name the object.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The settlement: the camera, the managers, the buildings, the player, the villagers, the night's
/// enemies and the game screens with the HUD's tabs. The bonfire stands at x 0, enemies come from
/// the right (x 20) and patrol to the left edge (x -20).
/// </summary>
public static class WorldScene
{
	public static void Build()
	{
		GameObject camera = Make.Object("Main Camera");
		// A z of -10 places the camera in front of the z 0 plane where every object here is
		// positioned.
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraController>();
		camera.AddComponent<BlurOptimized>();

		Make.Core();
		Make.Input();
		Make.Add<DayNightController>("DayNightController");
		Make.Add<GameCenter>("GameCenter");
		MessagesUI messages = Make.Add<MessagesUI>("Messages");
		messages.message = Make.Text("Message", messages.transform);

		// The prefab gets its own Text, which is also assigned as its txt.
		GameObject floatingText = StandIn.Prefab("FloatingText");
		FloatingText prefabText = floatingText.AddComponent<FloatingText>();
		prefabText.txt = floatingText.AddComponent<Text>();
		FloatingTextManager floatingTexts = Make.Add<FloatingTextManager>("FloatingTextManager");
		floatingTexts.ftPrefab = prefabText;
		// ResourceManager shares the same FloatingTextManager rather than making its own.
		Make.Add<ResourceManager>("ResourceManager").floatingTextManager = floatingTexts;

		Buildings();
		PlayerStateManager player = Make.Add<PlayerStateManager>("Player");
		// At x -8 the player starts inside the bonfire trigger set up in Buildings.
		player.transform.position = new Vector3(-8f, 0f, 0f);
		player.gameObject.AddComponent<Collider>();
		Make.Add<GameController>("GameController").player = player;
		Enemies();
		Workers();
		Screens(camera);
	}

	static void Buildings()
	{
		BuildingsManager manager = Make.Add<BuildingsManager>("BuildingsManager");
		for (int i = 0; i < manager.buildings.Length; i++)
		{
			// Only the Bonfire object starts active. Every other building object starts inactive.
			manager.buildings[i] = Make.Object(((Building)i).ToString(), null, i == (int)Building.Bonfire).transform;
		}
		// Each entry gives a build time, an optional prerequisite building and up to three
		// resource costs. The first entry needs nothing and costs nothing.
		manager.BuildingsData = new[]
		{
			Cost(0f, null, new Resource[0], new int[0]),
			Cost(5f, Building.Bonfire, new[] { Resource.Wood }, new[] { 30 }),
			Cost(6f, Building.Farm, new[] { Resource.Wood, Resource.Food }, new[] { 40, 10 }),
			Cost(8f, Building.Farm, new[] { Resource.Wood }, new[] { 50 }),
			Cost(8f, Building.IronMine, new[] { Resource.Wood, Resource.Iron }, new[] { 50, 10 }),
			Cost(6f, Building.Pasture, new[] { Resource.Wood, Resource.Skin }, new[] { 40, 5 }),
			Cost(10f, Building.CoalMine, new[] { Resource.Wood, Resource.Iron, Resource.Coal }, new[] { 60, 20, 20 }),
		};
		GameObject bonfire = manager.buildings[(int)Building.Bonfire].gameObject;
		Collider area = bonfire.AddComponent<Collider>();
		area.isTrigger = true;
		// The bonfire sits at x 0, so a width of 30 covers x -15 to 15. The player at -8 and the
		// workers at -10 to -13 start inside it, while the spawn point at 20 and the left edge at
		// -20 lie outside.
		area.size = new Vector3(30f, 1f, 10f);
		bonfire.AddComponent<SettlementArea>();
	}

	static BuildingData Cost(float buildTime, Building? required, Resource[] resources, int[] quantities)
	{
		// The count comes from the list itself, so the coal mine entry gives 3 and the first entry
		// gives 0.
		BuildingData data = new BuildingData { buildTime = buildTime, numberOfResourcesRequired = resources.Length };
		data.hasRequiredBuilding = required.HasValue;
		// With no prerequisite, requiredBuilding is still set to Bonfire. hasRequiredBuilding
		// false is what marks it as absent.
		data.requiredBuilding = required ?? Building.Bonfire;
		// The costs are padded to exactly three slots. Unused slots keep the default resource and
		// a zero quantity: the pasture entry (Wood 40, Skin 5) ends with quantity3 = 0. More than
		// three entries would make Array.Copy throw an ArgumentException.
		Resource[] padded = new Resource[3];
		int[] need = new int[3];
		Array.Copy(resources, padded, resources.Length);
		Array.Copy(quantities, need, quantities.Length);
		data.buildingResource1 = padded[0];
		data.buildingResource2 = padded[1];
		data.buildingResource3 = padded[2];
		data.quantity1 = need[0];
		data.quantity2 = need[1];
		data.quantity3 = need[2];
		return data;
	}

	static void Enemies()
	{
		EnemyManager enemies = Make.Add<EnemyManager>("EnemyManager");
		// Spawning runs from Dusk to Dawn, so Host's "phase Dusk" command starts it.
		enemies.startSpawning = DayPhase.Dusk;
		enemies.stopSpawning = DayPhase.Dawn;
		enemies.spawnPoint = Make.Object("SpawnPoint").transform;
		// Enemies enter on the right at x 20, and the patrol bound is x -20 on the left.
		enemies.spawnPoint.position = new Vector3(20f, 0f, 0f);
		enemies.leftEdge = Make.Object("LeftEdge").transform;
		enemies.leftEdge.position = new Vector3(-20f, 0f, 0f);
		enemies.wolf = Enemy("Wolf", EnemyType.Wolf, 30, 1, 5, false, Resource.Skin, Resource.Food);
		enemies.chupacabra = Enemy("Chupacabra", EnemyType.Chupacabra, 60, 2, 10, true, Resource.Skin, Resource.Leather);
		enemies.spider = Enemy("Spider", EnemyType.Spider, 60, 0, 8, true, Resource.Herbs, Resource.Gems);
		// This finds the EnemyAI that Enemy added, making the spider the one enemy here that
		// cannot be knocked back.
		enemies.spider.GetComponent<EnemyAI>().CanBeKnockedBack = false;
		enemies.bonesPrefab = StandIn.Prefab("Bones");
		BattleAudio audio = enemies.gameObject.AddComponent<BattleAudio>();
		audio.wolfAnnouncement = "event:/SFX/Battle/WolfAnnouncement";
		audio.chupacabraAnnouncement = "event:/SFX/Battle/ChupacabraAnnouncement";
		audio.spiderAnnouncement = "event:/SFX/Battle/SpiderAnnouncement";
		audio.victory = "event:/SFX/Battle/Victory";
		enemies.mBattleAudio = audio;
	}

	/// <summary>
	/// An enemy prefab: its body, sounds, a trigger and an eye.
	/// </summary>
	public static GameObject Enemy(string name, EnemyType type, int health, int armor, int damage, bool areaAttack, Resource commonLoot, Resource rareLoot)
	{
		GameObject enemy = StandIn.Prefab(name);
		Character body = enemy.AddComponent<Character>();
		body.maxHealth = health;
		body.baseArmor = armor;
		body.damage = damage;
		enemy.AddComponent<CharacterItems>();
		enemy.AddComponent<CharacterResources>();
		CharacterAudio audio = enemy.AddComponent<CharacterAudio>();
		audio.hit = "event:/SFX/Enemy/Hit";
		audio.loot = "event:/SFX/Enemy/Loot";
		// The enemy's collider is a trigger, so contact is reported without a physical collision.
		enemy.AddComponent<Collider>().isTrigger = true;
		EnemyAI ai = enemy.AddComponent<EnemyAI>();
		ai.myType = type;
		ai.CanUseAreaAttack = areaAttack;
		ai.commonLoot = commonLoot;
		ai.rareLoot = rareLoot;
		// The eye is a child object, so it moves with the enemy.
		ai.eye = Make.Object("Eye", enemy.transform);
		return enemy;
	}

	/// <summary>
	/// A villager: its body, a collider and a selection marker.
	/// </summary>
	public static AI Villager(string name, Job job, CharacterTrait trait, float x)
	{
		// Every call makes a new object, so Party and Workers produce separate villagers even
		// where the names match.
		AI villager = Make.Add<AI>(name);
		villager.gameObject.AddComponent<Character>();
		villager.gameObject.AddComponent<Collider>();
		villager.transform.position = new Vector3(x, 0f, 0f);
		villager.mName = name;
		villager.myType = job;
		villager.characterTrait = trait;
		// The selection marker starts hidden.
		villager.selection = Make.Object("Selection", villager.transform, false);
		return villager;
	}

	/// <summary>
	/// The scout, the healer and the woodcutter who leave the settlement for the dungeon and the
	/// final battle.
	/// </summary>
	public static AI[] Party()
	{
		// The party stands at x -2 to -4, in a line just left of the bonfire.
		return new[]
		{
			Villager("Ada", Job.Scout, CharacterTrait.Brave, -2f),
			Villager("Bram", Job.Healer, CharacterTrait.Lazy, -3f),
			Villager("Cora", Job.Woodcutter, CharacterTrait.Strong, -4f),
		};
	}

	static void Workers()
	{
		ItemsManager items = Make.Add<ItemsManager>("ItemsManager");
		// In array order, the first three items go in the right hand, the fourth in the left hand
		// and the fifth in the armor slot.
		items.ItemsData = new[]
		{
			new Items { slotTaken = ItemSlot.RightHand },
			new Items { slotTaken = ItemSlot.RightHand },
			new Items { slotTaken = ItemSlot.RightHand },
			new Items { slotTaken = ItemSlot.LeftHand },
			new Items { slotTaken = ItemSlot.Armor },
		};
		JobManager jobs = Make.Add<JobManager>("JobManager");
		// The first entry keeps every default. The others each require a building, an item or a
		// resource; for example, one requires an iron mine and a pickaxe.
		jobs.JobsData = new[]
		{
			new JobData(),
			new JobData { requiresItem = JobRequirement.Item, requiredItem = Item.Axe },
			new JobData { requiredBuilding = Building.Farm },
			new JobData { requiredBuilding = Building.Pasture },
			new JobData { requiredBuilding = Building.IronMine, requiresItem = JobRequirement.Item, requiredItem = Item.Pickaxe },
			new JobData { requiredBuilding = Building.CoalMine, requiresItem = JobRequirement.Item, requiredItem = Item.Pickaxe },
			new JobData { requiredBuilding = Building.Tannery },
			new JobData { requiredBuilding = Building.Smelter },
			new JobData { requiresItem = JobRequirement.Item, requiredItem = Item.Spear },
			new JobData { requiresItem = JobRequirement.Resource, requiredResource = Resource.Herbs },
		};
		WorkerManager workers = Make.Add<WorkerManager>("WorkerManager");
		workers.workers.Add(Villager("Ada", Job.Villager, CharacterTrait.Brave, -10f));
		workers.workers.Add(Villager("Bram", Job.Villager, CharacterTrait.Lazy, -11f));
		workers.workers.Add(Villager("Cora", Job.Woodcutter, CharacterTrait.Strong, -12f));
		// The indices follow the Add order, so 2 is Cora and 3 is Dane. Only Dane's right-hand
		// item is set explicitly, to a spear.
		workers.workers[2].hasItem[(int)ItemSlot.RightHand] = true;
		workers.workers.Add(Villager("Dane", Job.Scout, CharacterTrait.Clumsy, -13f));
		workers.workers[3].hasItem[(int)ItemSlot.RightHand] = true;
		workers.workers[3].items[(int)ItemSlot.RightHand] = Item.Spear;
	}

	static void Screens(GameObject camera)
	{
		GameUI ui = Make.Add<GameUI>("GameUI");
		// GameUI receives the same camera object that carries BlurOptimized.
		ui.cameraWithBlur = camera;
		ui.tabClick = "event:/SFX/UI/TabClick";
		ui.buttonClick = "event:/SFX/UI/ButtonClick";
		ui.menuButtonClick = "event:/SFX/UI/MenuButtonClick";
		Make.Button("AddResources", ui.transform, ui.AddResources);

		SavingDisplay saving = Make.Add<SavingDisplay>("SavingDisplay", ui.transform);
		saving.savingText = Make.Add<Image>("SavingImage", saving.transform);

		ui.hud = Make.Object("Hud", ui.transform);
		ui.hudInput = Make.Controls(ui.hud);
		Make.Button("Pause", ui.hud.transform, ui.Pause);
		// The resource panel and the tabs hang under Hud, so hiding Hud hides them too.
		ResourcePanel(ui.hud.transform);
		Tabs(ui);

		ui.pauseMenu = Make.Object("PauseScreen", ui.transform);
		ui.pauseInput = Make.Controls(ui.pauseMenu);
		// Y and B both resume from the pause menu.
		ui.pauseInput.onY.AddListener(ui.Resume);
		ui.pauseInput.onB.AddListener(ui.Resume);
		// GetComponentInChildren returns the first Button found under the pause menu. Resume was
		// added first.
		ui.pauseInput.onGamepadConnected.AddListener(() => ui.pauseMenu.GetComponentInChildren<Button>().Select());
		Make.Button("Resume", ui.pauseMenu.transform, ui.Resume);
		Make.Button("Restart", ui.pauseMenu.transform, ui.Restart);
		Make.Button("Quit", ui.pauseMenu.transform, ui.OnQuit);
		Make.Add<ShowGameDays>("GameDays", ui.pauseMenu.transform).days = Make.Text("GameDaysText", ui.pauseMenu.transform);

		ui.gameOver = Make.Object("GameOverScreen", ui.transform);
		ui.gameOverInput = Make.Controls(ui.gameOver);
		ui.gameOverInput.onGamepadConnected.AddListener(() => ui.gameOver.GetComponentInChildren<Button>().Select());
		ShowHardcoreUI hardcore = Make.Add<ShowHardcoreUI>("HardcoreUI", ui.gameOver.transform);
		// Restart lives under HardcoreUI, so that component holds it as reloadButton next to the
		// NoReload text.
		hardcore.reloadButton = Make.Button("Restart", hardcore.transform, ui.Restart).gameObject;
		hardcore.noReload = Make.Text("NoReload", hardcore.transform, "Hardcore: no reload").gameObject;
		Make.Button("Quit", ui.gameOver.transform, ui.OnQuit);
		Make.Add<ShowSurvivedForDays>("SurvivedFor", ui.gameOver.transform).days = Make.Text("SurvivedForText", ui.gameOver.transform);
	}

	/// <summary>
	/// The resource panel: an entry a Resource with its quantity and name; pressing it shows the names.
	/// </summary>
	static void ResourcePanel(Transform hud)
	{
		ResourceUI panel = Make.Add<ResourceUI>("ResourcePanel", hud);
		// Each Resource index gets a holder object with a quantity Text, plus a name Text that
		// starts hidden.
		for (int i = 0; i < panel.resourceQuantity.Length; i++)
		{
			string name = ((Resource)i).ToString();
			panel.resourceQuantity[i] = Make.Object(name, panel.transform);
			panel.resourceQuantityDisplay[i] = Make.Text(name + "Quantity", panel.resourceQuantity[i].transform);
			panel.resourceNameDisplay[i] = Make.Text(name + "Name", panel.resourceQuantity[i].transform, "", false);
		}
		// PointerDown calls OnPress and PointerUp calls OnRelease. Host's press and release
		// commands fire these on "ResourcePanel".
		EventTrigger trigger = panel.gameObject.AddComponent<EventTrigger>();
		EventTrigger.Entry down = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
		down.callback.AddListener(data => panel.OnPress());
		EventTrigger.Entry up = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
		up.callback.AddListener(data => panel.OnRelease());
		trigger.triggers.Add(down);
		trigger.triggers.Add(up);
	}

	static void Tabs(GameUI ui)
	{
		Transform hud = ui.hud.transform;
		HudUI hudUI = Make.Add<HudUI>("HudUI", hud);
		CustomToggle toggle = Make.Add<CustomToggle>("Tabs", hud);
		hudUI.toggle = toggle;
		// The number of BottomUIState names sizes all three toggle arrays, so each tab index lines
		// up across options, selected images and notifications.
		int count = Enum.GetNames(typeof(BottomUIState)).Length;
		toggle.options = new GameObject[count];
		toggle.selectedImage = new GameObject[count];
		toggle.notifications = new GameObject[count];
		toggle.changeValueEvent = new ToggleEvent();
		toggle.changeValueEvent.AddListener(hudUI.OnTabChanged);
		for (int i = 0; i < count; i++)
		{
			// Copying i gives each lambda its own index. All iterations share i, so capturing it
			// directly would leave every tab seeing count after the loop.
			int index = i;
			string name = ((BottomUIState)i).ToString();
			toggle.options[i] = Make.Button(name + "Tab", toggle.transform, () => toggle.OnChangeSelection(index)).gameObject;
			toggle.selectedImage[i] = Make.Object(name + "Selected", toggle.options[i].transform);
			toggle.notifications[i] = Make.Object(name + "Notification", toggle.options[i].transform);
		}
		// On a gamepad, LB and RB cycle the tabs, B goes back and Y pauses.
		ui.hudInput.onLB.AddListener(toggle.SelectPrevious);
		ui.hudInput.onRB.AddListener(toggle.SelectNext);
		ui.hudInput.onB.AddListener(hudUI.Back);
		ui.hudInput.onY.AddListener(ui.Pause);
		ui.hudInput.onGamepadConnected.AddListener(hudUI.OnResume);

		// The tabs are stored at their BottomUIState index.
		hudUI.tabs[(int)BottomUIState.Tasks] = TasksTab(hud);
		hudUI.tabs[(int)BottomUIState.Build] = BuildTab(hud);
		hudUI.tabs[(int)BottomUIState.Workers] = WorkersTab(hud);
	}

	public static Slider Bar(Transform parent)
	{
		// The bar is named after its parent with "Progress" appended and starts inactive.
		return Make.Add<Slider>(parent.name + "Progress", parent, false);
	}

	static GameObject TasksTab(Transform hud)
	{
		TasksUI tasks = Make.Add<TasksUI>("TasksPanel", hud);
		tasks.gameObject.AddComponent<ScrollRect>();
		tasks.contentParent = Make.Object("TasksContent", tasks.transform);
		for (int i = 0; i < tasks.taskButtons.Length; i++)
		{
			// Each task button is named after its TasksUI.Tasks value.
			Button button = Make.Add<Button>(((TasksUI.Tasks)i).ToString(), tasks.contentParent.transform);
			TaskButton task = button.gameObject.AddComponent<TaskButton>();
			button.onClick.AddListener(task.OnClick);
			task.myButton = button;
			task.progressBar = Bar(button.transform);
			task.selection = Make.Object("Selection", button.transform, false);
			tasks.taskButtons[i] = task;
		}
		return tasks.gameObject;
	}

	static GameObject BuildTab(Transform hud)
	{
		BuildUI build = Make.Add<BuildUI>("BuildPanel", hud);
		build.gameObject.AddComponent<ScrollRect>();
		build.contentParent = Make.Object("BuildContent", build.transform);
		for (int i = 0; i < build.BuildButtons.Length; i++)
		{
			// Building.Farm gives the button name "BuildFarm".
			Button button = Make.Add<Button>("Build" + (Building)i, build.contentParent.transform);
			BuildButton buildButton = button.gameObject.AddComponent<BuildButton>();
			button.onClick.AddListener(buildButton.OnClick);
			buildButton.building = (Building)i;
			buildButton.myButton = button;
			buildButton.progressBar = Bar(button.transform);
			buildButton.selection = Make.Object("Selection", button.transform, false);
			for (int c = 0; c < buildButton.costTexts.Length; c++)
			{
				// The cost texts are numbered from 1, so the farm button's texts are
				// "BuildFarmCost1" onward.
				buildButton.costTexts[c] = Make.Text(button.name + "Cost" + (c + 1), button.transform);
			}
			build.BuildButtons[i] = buildButton;
		}
		return build.gameObject;
	}

	static GameObject WorkersTab(Transform hud)
	{
		WorkerUI workerUI = Make.Add<WorkerUI>("WorkersPanel", hud);
		Transform panel = workerUI.transform;

		WorkerTypesUI types = Make.Add<WorkerTypesUI>("WorkerTypes", panel);
		types.gameObject.AddComponent<ScrollRect>();
		for (int i = 0; i < types.JobButtons.Length; i++)
		{
			// Job.Scout gives the button name "TypeScout".
			Button button = Make.Add<Button>("Type" + (Job)i, types.transform);
			WorkerTypeButton typeButton = button.gameObject.AddComponent<WorkerTypeButton>();
			button.onClick.AddListener(typeButton.OnClick);
			typeButton.title = Make.Text(button.name + "Title", button.transform);
			typeButton.number = Make.Text(button.name + "Number", button.transform);
			typeButton.selection = Make.Object("Selection", button.transform, false);
			types.JobButtons[i] = typeButton;
		}
		workerUI.workerTypesList = types.gameObject;

		WorkerListUI list = Make.Add<WorkerListUI>("WorkersList", panel);
		list.gameObject.AddComponent<ScrollRect>();
		// New worker buttons are parented to the list itself, which also holds Back and the
		// prototype.
		list.buttonParent = list.transform;
		Make.Button("Back", list.transform, list.Back);
		Button prototype = Make.Add<Button>("WorkerButton", list.transform);
		list.buttonPrototype = prototype.gameObject.AddComponent<WorkerButton>();
		prototype.onClick.AddListener(list.buttonPrototype.OnClick);
		list.buttonPrototype.myButton = prototype;
		list.buttonPrototype.nameText = Make.Text("WorkerName", prototype.transform);
		list.buttonPrototype.selection = Make.Object("Selection", prototype.transform, false);
		workerUI.workersList = list.gameObject;

		// The worker menu, the upgrades and the jobs list start inactive; the type list and the
		// worker list start active.
		GameObject menu = Make.Object("WorkerMenu", panel, false);
		menu.AddComponent<WorkerNameAndJobDisplay>().output = Make.Text("WorkerNameAndJob", menu.transform);
		WorkerDataDisplay display = menu.AddComponent<WorkerDataDisplay>();
		for (int i = 0; i < display.slotTexts.Length; i++)
		{
			ItemSlot slot = (ItemSlot)i;
			// slot is copied per iteration for the lambda. ItemSlot.Armor gives a button "Armor"
			// with the text "ArmorItem".
			Button button = Make.Button(slot.ToString(), menu.transform, () => display.ShowUpgrades(slot));
			display.slotTexts[i] = Make.Text(slot + "Item", button.transform);
		}
		display.changeJobButton = Make.Button("ChangeJob", menu.transform, display.ShowJobList);
		workerUI.workerMenu = menu;

		UpgradeItemUI upgrades = Make.Add<UpgradeItemUI>("UpgradeItems", panel, false);
		for (int i = 0; i < upgrades.itemButtons.Length; i++)
		{
			Item item = (Item)i;
			// Labelled adds a label Text under each button: Item.Spear gives "EquipSpear" with
			// "EquipSpearLabel".
			upgrades.itemButtons[i] = Make.Labelled("Equip" + item, upgrades.transform, () => workerUI.OnUpgradeButton(item));
		}
		upgrades.unequipButton = Make.Button("Unequip", upgrades.transform, workerUI.OnUnequipCurrentSlot);
		workerUI.upgradeItems = upgrades.gameObject;

		JobsUI jobs = Make.Add<JobsUI>("JobsList", panel, false);
		for (int i = 0; i < jobs.jobButtons.Length; i++)
		{
			Job job = (Job)i;
			// Job.Scout gives "JobScout", which calls OnAssignJob(Job.Scout).
			jobs.jobButtons[i] = Make.Labelled("Job" + job, jobs.transform, () => workerUI.OnAssignJob(job));
		}
		workerUI.jobsList = jobs.gameObject;
		return workerUI.gameObject;
	}
}
