/*
 * Keeps one menu screen enabled at a time. Start disables all of them and opens the main menu.
 * GoToMenuScreen disables the current screen, remembers it as previous and enables the new one,
 * and the logo shows only on the main menu. Only one step back is kept, so going back twice
 * returns to the same screen.
 */
using UnityEngine;

public class MainMenuManager : Singleton<MainMenuManager>
{
	public enum MenuScreens {MainMenu, TAOpen, WorldTour, Multiplayer, Credits, Achievements, Challenge, LoadingScreen}

	public UIScreen uisMainMenu;
	public UIScreen uisTAOpen;
	public UIScreen uisWorldTour;
	public UIScreen uisMultiplayer;
	public UIScreen uisCredits;
	public UIScreen uisAchievements;
	public UIScreen uisChallenge;
	public UIScreen uisLoadingScreen;

	public MainMenuLogo mmlLogo;

	MenuScreens msCurrent = MenuScreens.MainMenu;
	MenuScreens msPrevious = MenuScreens.MainMenu;

	// ordered as MenuScreens
	UIScreen[] Screens
	{
		// Indexed by casting MenuScreens, so the order must match the enum; a new array is built
		// on each access.
		get { return new UIScreen[] { uisMainMenu, uisTAOpen, uisWorldTour, uisMultiplayer, uisCredits, uisAchievements, uisChallenge, uisLoadingScreen }; }
	}

	void Start()
	{
		foreach (UIScreen uisScreen in Screens)
		{
			uisScreen.Disable();
		}
		GoToMenuScreen(MenuScreens.MainMenu);
	}

	public void GoToMenuScreen(MenuScreens msScreen)
	{
		// In Start this disables the main menu again, since msCurrent starts there.
		Screens[(int)msCurrent].Disable();
		msPrevious = msCurrent;
		msCurrent = msScreen;
		Screens[(int)msCurrent].Enable();
		mmlLogo.Show(msCurrent == MenuScreens.MainMenu);
	}

	public void PreviousScreen()
	{
		GoToMenuScreen(msPrevious);
	}

	public void BackClicked()
	{
		PreviousScreen();
	}
}
