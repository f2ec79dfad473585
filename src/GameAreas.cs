/// <summary>
/// Areas of the map. No area unlocks yet, so OnAreaUnlock is never raised.
/// </summary>
public static class GameAreas
{
	public static event System.Action OnAreaUnlock;
}
