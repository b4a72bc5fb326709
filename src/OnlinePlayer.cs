/*
 * A Player built from just an object and a name; iID stays -1.
 */
using UnityEngine;

public class OnlinePlayer : Player
{
    public OnlinePlayer(GameObject goPlayer, string sName ) {
        this.goPlayer = goPlayer;
        this.sName = sName;
	}
}
