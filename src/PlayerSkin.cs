/*
 * Serializable set of six materials, one for each body part, that PlayerCharacter applies.
 */
using UnityEngine;

[System.Serializable()]
public class PlayerSkin
{
	public Material MatPlayerArm;
	public Material MatPlayerBottom;
	public Material MatPlayerFoot;
	public Material MatPlayerHat;
	public Material MatPlayerHead;
	public Material MatPlayerTop;
	
}
