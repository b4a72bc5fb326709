/*
 * Main menu screen. Each of its click handlers asks the shared menu manager to switch to one named
 * screen, except the two social handlers, which open a fixed web page instead.
 */
using UnityEngine;

public class MainMenuScreen : UIScreen
{
	private const string twitterURL = "http://www.twitter.com/examplegolf";
	private const string facebookURL = "http://www.facebook.com/examplegolfopen";

	/// <summary>
	/// Enable and Disable only toggle the screen's parent object, and do nothing when no parent is
	/// assigned.
	/// </summary>
	public override void Enable()
	{
		if(uiParent != null) uiParent.SetActive(true);
	}
	
	public override void Disable()
	{
		if(uiParent != null) uiParent.SetActive(false);
	}
	
	public void PlayPRITETOROpenClicked()
	{
		MainMenuManager.Instance.GoToMenuScreen(MainMenuManager.MenuScreens.TAOpen);
	}
	
	public void PlayPRITETORWorldTourClicked()
	{
		MainMenuManager.Instance.GoToMenuScreen(MainMenuManager.MenuScreens.WorldTour);
	}
	
	public void MultiplayerClicked()
	{
		MainMenuManager.Instance.GoToMenuScreen(MainMenuManager.MenuScreens.Multiplayer);
	}
	
	public void CreditsClicked()
	{
		MainMenuManager.Instance.GoToMenuScreen(MainMenuManager.MenuScreens.Credits);
	}
	
	public void AchievementsClicked()
	{
		MainMenuManager.Instance.GoToMenuScreen(MainMenuManager.MenuScreens.Achievements);
	}
	
	public void ChallengeClicked()
	{
		MainMenuManager.Instance.GoToMenuScreen(MainMenuManager.MenuScreens.Challenge);
	}
	
	/// <summary>
	/// The page opens outside the menu, and no screen change is requested, so the menu stays on
	/// this screen.
	/// </summary>
	public void FacebookClicked()
	{
		Debug.Log("Clicked facebook");
		Application.OpenURL(facebookURL);
	}
	
	public void TwitterClicked()
	{
		Debug.Log("Clicked twitter");
		Application.OpenURL(twitterURL);
	}
}
