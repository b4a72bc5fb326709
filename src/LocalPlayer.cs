/*
 * A human Player; Player.SetScores triggers achievements only for this subclass.
 */
using UnityEngine;

public class LocalPlayer : Player 
{
    public LocalPlayer( GameObject goPlayer, int iID, string sPlayerName, OpponentSelector.OpponentType otType) {
        this.goPlayer = goPlayer;
        sName = sPlayerName;
        this.otType = otType;
        this.iID = iID;
	}
}
