/*
 * Fronts the hole's HUD. SettingUpGame hides it, and SetUpGameUI shows it with the ball button
 * hidden and initialises the info panel and minimap. The other methods pass player, club, banner
 * and button changes to their widgets. At game end, practice reloads the game scene; otherwise
 * each player's scores are set, the hole index goes up and the next hole is loaded.
 */
using System.Collections.Generic;
using UnityEngine;

// The hole's HUD
public class InGameUIScript : MonoBehaviour
{
	public bool bIsPractice;

	public GameInfoPanelControl gipcInfoPanel;
	public UIBanner uibBanner;
	public MiniMapIndicator mmiMiniMap;

	public GameObject goHUD; // hidden while the hole is set up (the banner is not under it)
	public GameObject goGolfBallButton;
	public GameObject goMapButton;
	public GameObject goPauseMenu;

	void Awake()
	{
		// The static event is unsubscribed in OnDestroy.
		GameManager.EndGameEvent += EndGameEventHandler;
	}

	void OnDestroy()
	{
		GameManager.EndGameEvent -= EndGameEventHandler;
	}

	public void SettingUpGame()
	{
		NGUITools.SetActive(goHUD, false);
	}

	public void SetUpGameUI()
	{
		NGUITools.SetActive(goHUD, true);
		SetGolfBallButton(false); // shown when the first swing may begin
		gipcInfoPanel.Enable();
		gipcInfoPanel.Initialise();
		mmiMiniMap.Initialise();
	}

	public void SetPlayer(Player pCurrent)
	{
		gipcInfoPanel.SetPlayer(pCurrent);
	}

	public void SetClubIndicator(GolfClubData clubData)
	{
		gipcInfoPanel.SetClubIndicator(clubData);
	}

	public void ShowBanner(string sText)
	{
		uibBanner.Show(sText, 0);
	}

	public void RefreshBallIndicators(List<Player> players)
	{
		mmiMiniMap.UpdateBallMarker(players);
	}

	public void SetGolfBallButton(bool bShow)
	{
		NGUITools.SetActive(goGolfBallButton, bShow);
	}

	public void SetMapButton(bool bShow)
	{
		NGUITools.SetActive(goMapButton, bShow);
	}

	public void ShowPauseMenu(bool bShow)
	{
		NGUITools.SetActive(goPauseMenu, bShow);
	}

	public void ResetShotButton()
	{
		SetGolfBallButton(false);
		gipcInfoPanel.SetStats();
	}

	void EndGameEventHandler(List<Player> players)
	{
		if (bIsPractice)
		{
			// Practice leaves scores and the hole index untouched.
			GameStatic.LoadGameScene();
			return;
		}

		foreach (Player player in players)
		{
			player.SetScores();
		}
		// The index is raised before the next hole's load is asked for.
		GameStatic.iCurrentHoleIndex++;
		GameStatic.LoadNextHoleScene();
	}
}
