/*
 * Serializable data for an NPC: spawn day, three messages and reward item.
 */
using UnityEngine;
using System;

[Serializable]
public class NPCData
{

	public int dayOfSpawn;
	public MessageNames arrivalMessage;
	public MessageNames dialogueMessage;
	public MessageNames rewardMessage;
	public Item rewardItem;
	
}
