/*
 * A Player for computer opponents; the constructor stores the object, ID, name and opponent type.
 */
using UnityEngine;

public class AIPlayer : Player 
{
    public AIPlayer(GameObject goPlayer, int iID, string sName, OpponentSelector.OpponentType otType) {
        this.goPlayer = goPlayer;
		this.sName = sName;
		this.otType = otType;
        this.iID = iID;
	}
}
