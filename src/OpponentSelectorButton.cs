/*
 * Draws one golfer slot of the opponent picker: a portrait and a name looked up by index, plus a
 * marker shown while the slot is chosen.
 */
using UnityEngine;

public class OpponentSelectorButton : MonoBehaviour
{
	public UILabel uiName;
	public UISprite uisPortrait;
	public UISprite uisSelected;

	private bool bIsSelected;

	public void SetGolfer(int iPlayerNo, OpponentSelector.OpponentType cotType)
	{
		// Sprite names count from 1, so index 0 maps to player1 or opponent1. The Facebook case
		// leaves the name label unchanged.
		switch (cotType)
		{
		case OpponentSelector.OpponentType.AI:
			uisPortrait.spriteName = "opponent" + (iPlayerNo+1);
			uiName.text = GameStatic.PlayerNames[iPlayerNo];
			break;
		case OpponentSelector.OpponentType.Facebook:
			uisPortrait.spriteName = "opponent" + (iPlayerNo+1);
			break;
		case OpponentSelector.OpponentType.Local:
			uisPortrait.spriteName = "player" + (iPlayerNo+1);
			uiName.text = GameStatic.LocalPlayerNames[iPlayerNo];
			break;
		}
	}
	
	public void SetSelected(bool bSelected)
	{
		NGUITools.SetActive(uisSelected.gameObject,bSelected);
	}
}
