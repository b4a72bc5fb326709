/*
 * Singleton holding skins, indexed by AI number and by local player number.
 */
using System.Collections.Generic;

public class PlayerSkins : Singleton<PlayerSkins>
{
	
	public  List<PlayerSkin> ai;
	public  List<PlayerSkin> players;

	void Start () 
	{
	}
	
	void Update () 
	{
		
	}
}
