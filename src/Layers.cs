/// <summary>
/// Layer indices for ground and water hazards, kept as writable static fields rather than
/// constants.
/// </summary>
public static class Layers
{
	public static int groundLayer = 8;
	public static int waterHazardLayer = 4;
}
