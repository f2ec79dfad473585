using System;

/// <summary>
/// One save slot. Resources and items are counts indexed by their enum values.
/// </summary>
[Serializable]
public class SaveData
{
	public int gameDays;
	public bool isHardCore;
	public string lastPlayed;

	public int wolvesKilled;
	public int chupacabraKilled;
	public int spidersKilled;

	public int[] resources = new int[Enum.GetNames(typeof(Resource)).Length];
	public int[] items = new int[Enum.GetNames(typeof(Item)).Length];
}
