/*
 * Serializable settings for a job: the job it upgrades from, its building, working day phases,
 * default action, item or resource requirement, and equipped item types.
 */
using UnityEngine;
using System;

[Serializable]
public class JobData
{
	
	public Job upgradeFrom;
	public Building requiredBuilding;
	/// <summary>
	/// Sized from the DayPhase name count, so it has one flag per declared phase.
	/// </summary>
	public bool[] canWork = new bool[Enum.GetNames(typeof(DayPhase)).Length];

	public CharacterState defaultAction;

	public JobRequirement requiresItem;
	public Item requiredItem;
	public Resource requiredResource;

	public bool hasRightHandItem;
	public ItemType rightHandItem;

	public bool hasLeftHandItem;
	public ItemType leftHandItem;

	public bool hasCarryItem;
	public ItemType carryItem;

	public bool hasArmorItem;
	public ItemType armorItem;
}
