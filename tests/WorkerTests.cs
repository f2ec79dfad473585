/*
 * Drives a game loaded from the "world" scene through UI commands passed to game.Do, one per line,
 * and checks the text that "show" returns against the state of the worker, item and resource
 * singletons. Each test makes its own Game in a using declaration, so the game is disposed when
 * the test ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorkerTests
{
	static ItemsManager Items => ItemsManager.GetInstance();

	/// <summary>
	/// Single throws unless exactly one worker has the given name.
	/// </summary>
	static AI Worker(string name) => WorkerManager.GetInstance().GetAllWorkers().Single(w => w.mName == name);

	[Fact]
	public void AVillagerTakesAJobWithItsItemAndChangesItems()
	{
		using Game game = new Game("world");
		Items.AddItem(Item.Axe, 1);
		Items.AddItem(Item.Pickaxe, 1);
		string panel = game.Do("wait 0.1\nclick WorkersTab\nshow");
		Assert.Contains("TypeVillagerNumber: ( 2 )", panel);
		Assert.DoesNotContain("TypeHealer: ", panel);
		panel = game.Do("click TypeVillager\nshow");
		Assert.Contains("WorkerName: Ada", panel);
		Assert.Contains("WorkerName: Bram", panel);
		panel = game.Do("click WorkerButton\nshow");
		Assert.Contains("WorkerNameAndJob: Ada, Brave Villager", panel);
		Assert.True(Worker("Ada").selection.activeSelf);

		panel = game.Do("click ChangeJob\nshow");
		Assert.Contains("JobWoodcutter: button\n", panel);
		Assert.Contains("JobScout: button not interactable", panel);
		Assert.DoesNotContain("JobFarmer: ", panel);
		panel = game.Do("click JobWoodcutter\nshow");
		// Taking the Woodcutter job puts the stocked axe in Ada's right hand, so the axe stock
		// drops from 1 to 0.
		Assert.Equal(Job.Woodcutter, Worker("Ada").myType);
		Assert.Equal(Item.Axe, Worker("Ada").GetItemInSlot(ItemSlot.RightHand));
		Assert.Equal(0, Items.GetItemQuantity(Item.Axe));
		// Ada leaves the villagers, so they go from 2 to 1, and the woodcutters reach 2.
		Assert.Contains("TypeVillagerNumber: ( 1 )", panel);
		Assert.Contains("TypeWoodcutterNumber: ( 2 )", panel);

		panel = game.Do("click TypeWoodcutter\nclick WorkerButton\nclick RightHand\nshow");
		Assert.Contains("EquipPickaxeLabel: Pickaxe ( 1 )", panel);
		Assert.DoesNotContain("EquipAxe: ", panel);
		// Swapping to the pickaxe returns the axe to stock (0 to 1) and takes the pickaxe (1 to
		// 0); Unequip then puts the pickaxe back (0 to 1).
		panel = game.Do("click EquipPickaxe\nshow");
		Assert.Contains("RightHandItem: Pickaxe", panel);
		Assert.Equal(1, Items.GetItemQuantity(Item.Axe));
		Assert.Equal(0, Items.GetItemQuantity(Item.Pickaxe));
		panel = game.Do("click RightHand\nclick Unequip\nshow");
		Assert.Contains("RightHandItem: -", panel);
		Assert.Equal(1, Items.GetItemQuantity(Item.Pickaxe));
	}

	[Fact]
	public void AJobNeedingAResourceTakesOne()
	{
		using Game game = new Game("world");
		ResourceManager.GetInstance().AddResource(Resource.Herbs, 2, GameObject.Find("Player").transform);
		game.Do("wait 0.1\nclick WorkersTab\nclick TypeVillager\nclick WorkerButton\nclick ChangeJob\nclick JobHealer");
		Assert.Equal(Job.Healer, Worker("Ada").myType);
		// Becoming a Healer uses one of the two herbs, leaving 1.
		Assert.Equal(1, ResourceManager.GetInstance().GetResourceQuantity(Resource.Herbs));
		Assert.False(Worker("Ada").HasItemInSlot(ItemSlot.RightHand));
	}

	[Fact]
	public void TheWorkerListReusesItsButtons()
	{
		using Game game = new Game("world");
		game.Do("wait 0.1\nclick WorkersTab\nclick TypeVillager\nclick Back\nclick TypeVillager");
		WorkerListUI list = Object.FindObjectsOfType<WorkerListUI>().Single();
		// Opening the Villager list twice still leaves two buttons, one for each villager.
		Assert.Equal(2, list.buttonPool.Count);
		Worker("Bram").TakeOnJob(Job.Scout);
		// Bram's button is hidden rather than removed, and the Scout list then uses both buttons.
		Assert.False(list.buttonPool[1].gameObject.activeSelf);
		Assert.Contains("WorkerName: Ada", game.Do("show"));
		game.Do("click Back\nclick TypeScout");
		Assert.Equal(2, list.buttonPool.Count);
		Assert.True(list.buttonPool.All(b => b.gameObject.activeSelf));
	}
}
