/*
 * Shows or hides an NGUI info panel and fills its labels with the player name, shot count, par and
 * hole number. The values come from GameManager, HoleInfo or a Player that is passed in. SetPlayer
 * and Initialise catch every exception without reporting it. If one step fails, the labels after
 * it keep their old text. SetStats updates the shot count only outside practice mode.
 */
using System;
using UnityEngine;

public class GameInfoPanelControl : UIScreen
{
#region Fields

	private const String timeFormatString = "{0}";
	private const String infoFormatString = "Hole:{0}   Par:{1}   Shot:{2}   Score:{3}   Rank:{4}";
	private const String windFormatString = "Wind:{0} km/h";
	
	public GameObject goInfoPanel;
	
	public ClubIndicator clClubIndicator;
	
	public UILabel lShotCount;
	public UILabel lPar;
	public UILabel holeLabel;
	public UILabel infoLabel;
	public UILabel playerLabel;
	public UILabel windLabel;

	private int lastPlayerShot = 0;
    private int lastPlayerRank = 0;
	private String lastPlayerName;
	
	private float lastWindMagnitude = 0f;
	
#endregion

#region MonoBehaviour

    public override void Enable()
    {
        NGUITools.SetActive(goInfoPanel, true);
    }

    public override void Disable()
    {
        NGUITools.SetActive(goInfoPanel, false);
    }
	
	/// <summary>
	/// Reads the name and shot count from the given player rather than from GameManager's current
	/// player, as SetStats does.
	/// </summary>
	public void SetPlayer(Player pCurrent)
	{
		try
		{
			String sName = pCurrent.sName; 
			playerLabel.text = sName;

			int count = pCurrent.shotCount;
			lShotCount.text = "Shots: " + count;
		}
		catch{}
	}

    public void Initialise()
    {
        try
		{	
			String sName = GameManager.Instance.CurrentPlayerCharacter.sName; 
			playerLabel.text = sName;

			int par = HoleInfo.Instance.par;
			lPar.text = "Par: " + par;

			int hole = HoleInfo.Instance.holeNumber;
			holeLabel.text = "Hole: " + hole;
		}
		catch{}
    }

	/// <summary>
	/// Passes the club data straight to the indicator, which handles the display.
	/// </summary>
	public void SetClubIndicator(GolfClubData ClubData)
	{
		clClubIndicator.SetClubIndicator(ClubData);
	}

	/// <summary>
	/// In practice mode the shot label keeps whatever text it already had.
	/// </summary>
	public void SetStats()
	{
		// Stats
		if (!GameManager.Instance.GameUI.bIsPractice)
		{
			// stats
			int count = GameManager.Instance.CurrentPlayerCharacter.shotCount;
			lShotCount.text = "Shots: " + count;
		}
	}

	void Update()
	{
	}
#endregion
}
