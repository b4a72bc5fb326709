/*
 * Fills the competition details panel from GameStatic.cdChallengeData.CompetitionInfo, which must
 * be set before RefreshDetails runs; enabled shows or hides the whole panel.
 */
using UnityEngine;

using GameServer.Common;
using GameServer.Common.APIInterface;

public class ChallengeDetailsScreen : MonoBehaviour {

	public UILabel lTitle;
	public UILabel lDescription;
	public UILabel lPrize;
	public UILabel lEndDate;

	public void enabled(bool bEnabled){
		NGUITools.SetActive(this.gameObject,bEnabled);
	}

	public void RefreshDetails()
	{
		GameServer.Common.Response.Production.CompetitionInfo Info = GameStatic.cdChallengeData.CompetitionInfo;
		
		lTitle.text = Info.Title;
		lDescription.text = Info.Description;
		lPrize.text = Info.Prize;
		// The end date is written as two-digit day, two-digit month and four-digit year, separated
		// by slashes.
		lEndDate.text = "Competition ends: " + Info.EndDate.ToString("dd/MM/yyyy");
		
	}
}
