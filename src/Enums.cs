/// <summary>
/// The game's enums and the day-phase delegate. Where an array is indexed by an enum, the values
/// run from zero in this order.
/// </summary>
public enum DayPhase { Dawn, Day, Dusk, Night }

/// <summary>
/// DayNightController raises OnDayPhaseChange with this delegate, passing the phase just entered.
/// </summary>
public delegate void DayPhaseChange(DayPhase newPhase);

/// <summary>
/// DungeonManager passes Attack, OpenSack, SearchPile and ReadScript to the HUD with a task
/// duration.
/// </summary>
public enum CharacterState
{
	Idle, GotoPoint, Patrol, Guard, Attack, AreaAttack, TakeDamage, Dead, Escape, CollectWood, ConstructBuilding,
	DepostResources, CraftObject, StandingHello, Sleep, Steal, Talk, WorkInFarm, WakeUp, Raid, WorkInIronMine,
	WorkInCoalMine, Celebrate, WorkInPasture, WorkInTannery, WorkInSmelter, GotoExplore, CollectTreasure, SearchPile,
	OpenSack, Scared, Heal, Revive, ReadScript, OpenTempleGate, ProduceSunStone
}

/// <summary>
/// Resource values index the save's resources array, so reordering them moves saved counts onto
/// other resources.
/// </summary>
public enum Resource { Wood, Food, Iron, Coal, Skin, Leather, Steel, AncientText, Herbs, Gems, MeteorShards }

/// <summary>
/// Building values index BuildingsManager's serialized arrays. Inserting a value shifts every later
/// index, so those arrays must be refilled to match.
/// </summary>
public enum Building { Bonfire, Farm, Pasture, IronMine, CoalMine, Tannery, Smelter }

public enum Job { Villager, Woodcutter, Farmer, Shepherd, IronMiner, CoalMiner, Tanner, Smelter, Scout, Healer }

public enum Item { Axe, Pickaxe, Spear, Shield, LeatherArmor }

public enum ItemType { Tool, Weapon, Shield, Armor }

/// <summary>
/// ItemSlot sizes and indexes AI's hasItem and items arrays.
/// </summary>
public enum ItemSlot { RightHand, LeftHand, Carry, Armor }

public enum JobRequirement { None, Item, Resource }

public enum EnemyType { Wolf, Chupacabra, Spider }

public enum Hunger { WellFed, Hungry }

public enum CharacterTrait { Brave, Lazy, Strong, Clumsy }

public enum MessageNames { MonsterKilledByVillagers }

public enum InterfaceElements { DAY, CONTINUE, HardcoreMode, NormalMode, YourSettlementSurvivedFor }

public enum CutsceneTextParts { Arrival, Settlement, Night }

public enum BottomUIState { Tasks, Build, Workers }

public enum SaveSlots { Slot1, Slot2, Slot3 }
