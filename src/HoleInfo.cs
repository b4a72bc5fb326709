/// <summary>
/// Shared through Singleton&lt;HoleInfo&gt;, it holds a hole number, a par and a minimap X value.
/// </summary>
public class HoleInfo : Singleton<HoleInfo>
{
	public int holeNumber;
	public int par;
	public float fMinimapX;
}
