/*
 * Checks the settlement's build, wood-collecting and skinning tasks by sending text commands
 * through Game and searching the printed UI dump from "show". Each test builds a fresh Game and
 * waits 0.1 s so the scene can start. It then clicks buttons and advances engine time, changing
 * wood directly through the ResourceManager singleton where needed. A dump line reading "name:
 * button" with no "not interactable" after it means the button is usable.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildTaskTests
{
	/// <summary>
	/// This is read again on every use, so it always returns the singleton of the Game that is
	/// currently live.
	/// </summary>
	static ResourceManager Resources => ResourceManager.GetInstance();

	[Fact]
	public void BuildingAFarmTakesItsCostAndUnlocksTheNextBuildings()
	{
		using Game game = new Game("world");
		string menu = game.Do("wait 0.1\nclick BuildTab\nshow");
		Assert.Contains("BuildFarm: button not interactable", menu);
		Assert.Contains("BuildFarmCost1: 0/30 Wood", menu);
		Assert.DoesNotContain("BuildBonfire: ", menu);
		Assert.DoesNotContain("BuildPasture: ", menu);

		// After the farm's 30 wood cost is taken, 45 wood leaves 15, which the assertion after the
		// click checks.
		Resources.AddResource(Resource.Wood, 45, Resources.transform);
		menu = game.Do("click BuildFarm\nwait 2.5\nshow");
		Assert.Equal(15, Resources.GetResourceQuantity(Resource.Wood));
		Assert.Contains("BuildFarm: button not interactable", menu);
		// The slider reads 0.5 after 2.5 s, so the build takes about 5 s, and the extra 2.6 s wait
		// finishes it.
		Assert.Contains("BuildFarmProgress: slider 0.5", menu);
		Assert.Equal(CharacterState.ConstructBuilding, GameController.GetInstance().GetPlayerAction());

		menu = game.Do("wait 2.6\nshow");
		Assert.True(BuildingsManager.GetInstance().GetBuilding(Building.Farm).gameObject.activeSelf);
		Assert.DoesNotContain("BuildFarm: ", menu);
		Assert.Contains("BuildPasture: button not interactable", menu);
		// The 15 wood left from the farm is shown against the iron mine's cost as 15/50.
		Assert.Contains("BuildIronMineCost1: 15/50 Wood", menu);
		Assert.Equal(CharacterState.Idle, GameController.GetInstance().GetPlayerAction());
	}

	[Fact]
	public void TheBuildTabIsNotifiedWhenWhatCanBeBuiltChanges()
	{
		using Game game = new Game("world");
		GameObject notification = Object.FindObjectsOfType<CustomToggle>().Single().notifications[(int)BottomUIState.Build];
		Assert.False(notification.activeSelf);
		// 29 wood is one short of the farm's 30, so nothing new is buildable yet and the
		// notification stays hidden.
		Resources.AddResource(Resource.Wood, 29, Resources.transform);
		Assert.False(notification.activeSelf);
		Resources.AddResource(Resource.Wood, 1, Resources.transform);
		Assert.True(notification.activeSelf);
		game.Do("click BuildTab");
		Assert.False(notification.activeSelf);
		// Opening the tab clears the notification, and dropping back below the cost does not bring
		// it back.
		Resources.RemoveResource(Resource.Wood, 1, Resources.transform);
		Assert.False(notification.activeSelf);
	}

	[Fact]
	public void CollectingWoodFillsTheBarThenGivesWood()
	{
		using Game game = new Game("world");
		// The slider reads 0.5 at 1.5 s, so one collection takes about 3 s and the next 1.6 s wait
		// completes it.
		string tasks = game.Do("wait 0.1\nclick CollectWood\nwait 1.5\nshow");
		Assert.Contains("CollectWood: button not interactable", tasks);
		Assert.Contains("CollectWoodProgress: slider 0.5", tasks);
		Assert.Contains("CollectWood is not interactable", game.Do("click CollectWood"));
		tasks = game.Do("wait 1.6\nshow");
		Assert.Equal(10, Resources.GetResourceQuantity(Resource.Wood));
		Assert.Contains("FloatingText(Clone): +10 Wood", tasks);
		Assert.Contains("CollectWood: button\n", tasks);
	}

	[Fact]
	public void SkinningTakesTheCorpseGivesItsLootAndRecyclesIt()
	{
		using Game game = new Game("world");
		Assert.Contains("SkinBeast: button not interactable", game.Do("wait 0.1\nshow"));
		// Starting dusk and waiting 40 s lets the villagers kill the night's spider, which leaves
		// a corpse that can be skinned.
		Assert.Contains("SkinBeast: button\n", game.Do("phase Dusk\nwait 40\nshow"));
		GameObject spider = EnemyManager.GetInstance().deadActorsList.Single();
		string skinned = game.Do("click SkinBeast\nwait 3.5\nshow");
		// The loot is either herbs or gems, so the test checks that the two counts add up to
		// exactly one.
		Assert.Equal(1, Resources.GetResourceQuantity(Resource.Herbs) + Resources.GetResourceQuantity(Resource.Gems));
		Assert.Matches("FloatingText\\(Clone\\): \\+1 (Herbs|Gems)", skinned);
		Assert.False(spider.activeSelf);
		Assert.Contains("SkinBeast: button not interactable", skinned);
	}
}
