// The start, menu and winner scenes, built as the Unity editor's scene files would hold them (art is placeholder).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the menu-side scenes in code and registers each builder with EngineHost under the scene
/// name that loading uses.
/// </summary>
public static class MenuScenes
{
	/// <summary>
	/// White with zero alpha: popups built with this colour start invisible until a script changes
	/// it.
	/// </summary>
	static readonly Color cHidden = new Color(1, 1, 1, 0);

	public static void Register()
	{
		EngineHost.RegisterScene("Splash", Splash);
		EngineHost.RegisterScene("Obb", Obb);
		EngineHost.RegisterScene("Loader", Loader);
		EngineHost.RegisterScene("Main Menu", MainMenu);
		EngineHost.RegisterScene("Winner", Winner);
		// Both names run the same builder, so the save-challenge scene is the winner scene with
		// its save popup.
		EngineHost.RegisterScene("SaveChallenge", Winner);
	}

	static void Splash()
	{
		// The logo goes under a fresh UI root, while the splash script's object sits separately at
		// the scene root.
		Build.Sprite("SplashLogo", Build.UIRoot(), "splash");
		Build.Add<SplashScreenScript>("SplashScreen", null);
	}

	/// <summary>
	/// Shared by the Obb and Loader scenes: the out parameters write the three objects straight
	/// into the caller's script fields. The error label starts inactive, and the Download button
	/// gets no click handler here.
	/// </summary>
	static void Banners(GameObject root, out GameObject goBanner, out GameObject goBannerError, out GameObject goButton)
	{
		goBanner = Build.Label("Banner", root, "Loading the game data...").gameObject;
		goBannerError = Build.Label("BannerError", root, "The game data could not be loaded.").gameObject;
		goBannerError.SetActive(false);
		goButton = Build.Button("Download", root, null);
	}

	static void Obb()
	{
		DownloadObbExample obb = Build.Add<DownloadObbExample>("DownloadObb", null);
		// The banner objects go under the UI root, while the DownloadObbExample object stays at
		// the scene root.
		Banners(Build.UIRoot(), out obb.goBanner, out obb.goBannerError, out obb.goButton);
	}

	static void Loader()
	{
		SetResolution loader = Build.Add<SetResolution>("SetResolution", null);
		Banners(Build.UIRoot(), out loader.goBanner, out loader.goBannerError, out loader.goButton);
	}

	/// <summary>
	/// Makes an object named name plus "Screen" that holds T, plus a child named name that becomes
	/// uiParent; for example, "Credits" gives CreditsScreen with a Credits child. The child is
	/// returned through parent, and the caller builds that screen's widgets under it.
	/// </summary>
	static T Screen<T>(string name, GameObject root, out GameObject parent) where T : UIScreen
	{
		T screen = Build.Add<T>(name + "Screen", root);
		parent = Build.Obj(name, screen.gameObject);
		screen.uiParent = parent;
		return screen;
	}

	/// <summary>
	/// Adds a "popup" sprite and a label side by side under parent, both coloured cHidden so they
	/// start invisible. It returns the label's object, which the callers here ignore.
	/// </summary>
	static GameObject Popup(string name, GameObject parent, string text, out UISprite background, out UILabel label)
	{
		background = Build.Sprite(name + "Background", parent, "popup");
		background.color = cHidden;
		label = Build.Label(name, parent, text);
		label.color = cHidden;
		return label.gameObject;
	}

	static void MainMenu()
	{
		GameObject root = Build.UIRoot();
		MainMenuManager manager = Build.Add<MainMenuManager>("MainMenuManager", root);
		// The ping waits 10 s: the splash is gone after 1 s, so it lives where the player stays.
		Build.Add<PingServer>("PingServer", null);
		// Reused for every screen below: each Screen call overwrites it, so widgets built after a
		// call land under that screen's child.
		GameObject parent;

		manager.mmlLogo = Build.Add<MainMenuLogo>("Logo", root);
		manager.mmlLogo.goLogo = Build.Sprite("GameLogo", manager.mmlLogo.gameObject, "logo").gameObject;
		manager.mmlLogo.goOpen = Build.Sprite("OpenLogo", manager.mmlLogo.gameObject, "open_logo").gameObject;
		manager.mmlLogo.goTA = Build.Sprite("TALogo", manager.mmlLogo.gameObject, "ta_logo").gameObject;

		MainMenuIntroScreen intro = Screen<MainMenuIntroScreen>("Intro", root, out parent);
		intro.bcTouchDisable = Build.Add<BoxCollider>("TouchDisable", intro.gameObject);
		intro.splashFadeInCurve = Build.Curve(0, 1);
		intro.splashFadeOutCurve = Build.Curve(1, 0);
		intro.splashFadeDuration = 1f;
		intro.splashStayDuration = 2f;
		intro.OrbitalScreen = Build.Add<UIPanel>("OrbitalScreen", parent);
		intro.mivoNorGloballyYoursClip = Build.Sound("GloballyYours", 2f);
		intro.splashes = new List<MainMenuIntroScreen.Splash>();
		// Two splashes, each a button whose own UISprite comes first in sprites. It is followed by
		// a logo sprite named after the splash in lower case, for example "publishersplash".
		foreach (string name in new[] { "PublisherSplash", "DeveloperSplash" })
		{
			MainMenuIntroScreen.Splash splash = new MainMenuIntroScreen.Splash();
			splash.name = name;
			splash.button = Build.Button(name, parent, null).GetComponent<UIButton>();
			splash.sprites = new List<UISprite> { splash.button.GetComponent<UISprite>(), Build.Sprite(name + "Logo", splash.button.gameObject, name.ToLower()) };
			intro.splashes.Add(splash);
		}

		MainMenuScreen menu = Screen<MainMenuScreen>("MainMenu", root, out parent);
		// Each button is bound to a method of this screen, passed as an Action that Build.Button
		// wraps for NGUI's click event.
		Build.Button("Open", parent, menu.PlayPRITETOROpenClicked);
		Build.Button("WorldTour", parent, menu.PlayPRITETORWorldTourClicked);
		Build.Button("Online", parent, menu.MultiplayerClicked);
		Build.Button("Credits", parent, menu.CreditsClicked);
		Build.Button("Achievements", parent, menu.AchievementsClicked);
		Build.Button("Challenge", parent, menu.ChallengeClicked);
		Build.Button("Facebook", parent, menu.FacebookClicked);
		Build.Button("Twitter", parent, menu.TwitterClicked);

		// The Open screen's child holds a continue box with its question and two buttons, then the
		// opponent selector.
		PRITETOROpenScreen open = Screen<PRITETOROpenScreen>("TAOpen", root, out parent);
		open.mbContinue = Build.Add<MessageBoxContinue>("ContinueBox", parent);
		Build.Label("ContinueQuestion", open.mbContinue.gameObject, "Continue your Open?");
		Build.Button("Continue", open.mbContinue.gameObject, open.ContinueClicked);
		Build.Button("NewGame", open.mbContinue.gameObject, open.NewGameClicked);
		open.osSelector = OpponentSelector(parent);

		PRITETORWorldTourScreen tour = Screen<PRITETORWorldTourScreen>("WorldTour", root, out parent);
		Build.Label("WorldTourTitle", parent, "PRITETOR World Tour");
		// Back here goes through MainMenuManager.Instance rather than the screen, as Credits does
		// below, so it needs that instance to be set when the button is clicked.
		Build.Button("Back", parent, () => MainMenuManager.Instance.PreviousScreen());

		OnlineScreen online = Screen<OnlineScreen>("Online", root, out parent);
		Build.Label("OnlineTitle", parent, "Online");
		Build.Button("Back", parent, online.BackClicked);

		CreditsScreen credits = Screen<CreditsScreen>("Credits", root, out parent);
		credits.splashFadeInCurve = Build.Curve(0, 1);
		credits.splashFadeOutCurve = Build.Curve(1, 0);
		credits.uilPosition = Build.Label("CreditPosition", parent, "");
		credits.uilName = Build.Label("CreditName", parent, "");
		credits.fFadeTime = 0.5f;
		credits.fStayTime = 1.5f;
		// Positions and names pair by index, the first position with the first name; both arrays
		// hold three entries.
		credits.sPositions = new[] { "Producer", "Programming", "Art" };
		credits.sNames = new[] { "Mira Holt", "Jonas Berg", "Ada Quill" };
		Build.Button("Back", parent, () => MainMenuManager.Instance.PreviousScreen());

		AchievementsScreen achievements = Screen<AchievementsScreen>("Achievements", root, out parent);
		// One AchievementButton for each value of the enum except None. Each object is named
		// Achievement plus the value's name, and its label shows that name.
		foreach (PlayerPrefConstants.enumAchievements ach in Enum.GetValues(typeof(PlayerPrefConstants.enumAchievements)))
		{
			if (ach == PlayerPrefConstants.enumAchievements.None) continue;
			AchievementButton button = Build.Add<AchievementButton>("Achievement" + ach, parent);
			button.sAch = ach;
			button.cActive = Color.white;
			// Inactive achievements show grey at 40% opacity; active ones show white.
			button.cInactive = new Color(0.5f, 0.5f, 0.5f, 0.4f);
			button.uisBackground = button.gameObject.AddComponent<UISprite>();
			button.uisBackground.spriteName = "achievement";
			button.uilLabel = Build.Label(ach.ToString(), button.gameObject, ach.ToString());
		}
		Build.Button("Back", parent, achievements.BackClicked);

		ChallengeScreens challenge = Screen<ChallengeScreens>("Challenge", root, out parent);
		challenge.MainMenu = manager;
		challenge.csConnecting = Build.Add<ConnectingScreen>("Connecting", parent);
		Build.Label("ConnectingText", challenge.csConnecting.gameObject, "Connecting...");
		// The challenge sub-screens all sit under the Challenge child: connecting, details,
		// challenge details, not-available and email-used, plus a hidden popup.
		challenge.dsDetailsScreen = Details(parent, challenge);
		challenge.cdsChallengeDetails = Build.Add<ChallengeDetailsScreen>("ChallengeDetails", parent);
		GameObject details = challenge.cdsChallengeDetails.gameObject;
		challenge.cdsChallengeDetails.lTitle = Build.Label("Title", details, "");
		challenge.cdsChallengeDetails.lDescription = Build.Label("Description", details, "");
		challenge.cdsChallengeDetails.lPrize = Build.Label("Prize", details, "");
		challenge.cdsChallengeDetails.lEndDate = Build.Label("EndDate", details, "");
		// Play and Cancel call ChallengeScreens methods, not methods of the details screen itself.
		Build.Button("Play", details, challenge.GoToChallenge);
		Build.Button("Cancel", details, challenge.CancelClicked);
		challenge.nasNotAvailable = Build.Add<NotAvailableScreen>("NotAvailable", parent);
		Build.Label("NotAvailableText", challenge.nasNotAvailable.gameObject, "The challenge is not available. Please check that you are online.");
		Build.Button("Cancel", challenge.nasNotAvailable.gameObject, challenge.CancelClicked);
		challenge.eusEmailUsed = Build.Add<EmailUsedScreen>("EmailUsed", parent);
		Build.Label("EmailUsedText", challenge.eusEmailUsed.gameObject, "This email has already played the challenge.");
		Build.Button("Cancel", challenge.eusEmailUsed.gameObject, challenge.CancelClicked);
		Popup("Popup", parent, "", out challenge.uisPopupBackground, out challenge.uilPopupLabel);

		LoadingScreen loading = Screen<LoadingScreen>("Loading", root, out parent);
		Build.Label("LoadingText", parent, "Loading...");

		// The manager's screen fields are set only after every screen exists. The intro screen is
		// not among them.
		manager.uisMainMenu = menu;
		manager.uisTAOpen = open;
		manager.uisWorldTour = tour;
		manager.uisMultiplayer = online;
		manager.uisCredits = credits;
		manager.uisAchievements = achievements;
		manager.uisChallenge = challenge;
		manager.uisLoadingScreen = loading;
	}

	static OpponentSelector OpponentSelector(GameObject parent)
	{
		OpponentSelector selector = Build.Add<OpponentSelector>("OpponentSelector", parent);
		GameObject go = selector.gameObject;
		selector.cActive = Color.white;
		// Inactive parts show grey at half opacity.
		selector.cInactive = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		Popup("ComingSoon", go, "Facebook golfers are coming soon!", out selector.uisComingSoonBackground, out selector.uilComingSoonLabel);
		Popup("SelectLocal", go, "Select at least one local golfer", out selector.uisSelectLocalBackground, out selector.uilSelectLocalLabel);
		selector.ttbLocal = Toggle("LocalGolfers", go, "Local", selector.SetTypeLocal);
		selector.ttbAI = Toggle("AIGolfers", go, "AI", selector.SetTypeAI);
		selector.ttbFacebook = Toggle("FacebookGolfers", go, "Facebook", selector.SetTypeFacebook);
		// The selector keeps only each arrow's sprite, but their clicks still reach SubtractOne
		// and AddOne.
		selector.uisLeft = Build.Button("Left", go, selector.SubtractOne).GetComponent<UISprite>();
		selector.uisRight = Build.Button("Right", go, selector.AddOne).GetComponent<UISprite>();
		// The slots are wired by index: slot i, named Golfer(i+1), calls clicks[i], so Golfer1
		// calls Clicked1 and Golfer3 calls Clicked3. The array length and the loop count of 3 must
		// match.
		Action[] clicks = { selector.Clicked1, selector.Clicked2, selector.Clicked3 };
		selector.osbButtons = new OpponentSelectorButton[3];
		for (int i = 0; i < 3; i++)
		{
			// The OpponentSelectorButton goes on the button object itself, next to its sprite and
			// UIButton. The name label, portrait and tick sprite are its children.
			OpponentSelectorButton button = Build.Button("Golfer" + (i + 1), go, clicks[i]).AddComponent<OpponentSelectorButton>();
			button.uiName = Build.Label("GolferName" + (i + 1), button.gameObject, "");
			button.uisPortrait = Build.Sprite("Portrait" + (i + 1), button.gameObject, "");
			button.uisSelected = Build.Sprite("Selected" + (i + 1), button.gameObject, "tick");
			selector.osbButtons[i] = button;
		}
		Build.Button("Next", go, selector.NextClicked);
		Build.Button("Back", go, selector.BackClicked);
		return selector;
	}

	static TypeToggleButton Toggle(string name, GameObject parent, string text, Action onClick)
	{
		GameObject go = Build.Button(name, parent, onClick);
		TypeToggleButton toggle = go.AddComponent<TypeToggleButton>();
		// The toggle reuses the UISprite that Build.Button created as its background and adds a
		// child label with the given text.
		toggle.uiBackground = go.GetComponent<UISprite>();
		toggle.uiLabel = Build.Label(name + "Label", go, text);
		return toggle;
	}

	static DetailsScreen Details(GameObject parent, ChallengeScreens challenge)
	{
		DetailsScreen details = Build.Add<DetailsScreen>("Details", parent);
		GameObject go = details.gameObject;
		details.csChallengeScreens = challenge;
		details.lName = Build.Label("Name", go, "");
		// NameInput sits on the Name label's object and refers back to that label. Its directive
		// label is a sibling under the details object.
		NameInput nameInput = details.lName.gameObject.AddComponent<NameInput>();
		nameInput.lName = details.lName;
		nameInput.goDirectiveLabel = Build.Label("NameDirective", go, "Names are longer than 3 characters").gameObject;
		details.lSurname = Build.Label("Surname", go, "");
		details.lEmail = Build.Label("Email", go, "");

		// The country item is built at the scene root, not under the list, with its label on the
		// same object. It is then marked with EngineHost.MarkAsset and given to LegalItemsManager
		// as its item prefab.
		GameObject countryItem = Build.Obj("CountryItem", null);
		countryItem.AddComponent<CountryItem>().uilCountry = countryItem.AddComponent<UILabel>();
		EngineHost.MarkAsset(countryItem);
		LegalItemsManager legal = Build.Add<LegalItemsManager>("LegalList", go);
		legal.gameObject.AddComponent<UICenterOnChild>();
		legal.goLegalItemPrefab = countryItem;
		details.goLegalList = legal.gameObject;

		Build.Button("Start", go, details.AttemptStart);
		// Cancel goes to the ChallengeScreens handler, the same one the other challenge
		// sub-screens use.
		Build.Button("Cancel", go, challenge.CancelClicked);
		return details;
	}

	static void Winner()
	{
		GameObject root = Build.UIRoot();
		// The skins and the golfer are built at the scene root, while the name label and the save
		// popup sit under the UI root.
		Build.Skins(null);
		WinnerScene winner = Build.Add<WinnerScene>("Winner", null);
		winner.pcPlayer = Build.Golfer("WinnerGolfer", null);
		winner.uilName = Build.Label("WinnerName", root, "");
		SaveChallengeScores save = Build.Add<SaveChallengeScores>("SaveChallengeScores", root);
		save.uisBackground = Build.Sprite("SaveBackground", save.gameObject, "popup");
		save.uilLabel = Build.Label("SaveMessage", save.gameObject, "");
		// OK and Cancel both call WinnerScene.BackClicked; only Retry differs, calling RetrySend.
		save.uibOKButton = Build.Button("OK", save.gameObject, winner.BackClicked).GetComponent<UIButton>();
		save.uibRetryButton = Build.Button("Retry", save.gameObject, winner.RetrySend).GetComponent<UIButton>();
		save.uibCancelButton = Build.Button("Cancel", save.gameObject, winner.BackClicked).GetComponent<UIButton>();
		// The save popup starts inactive, and the winner scene holds it through scsSaveChallenge.
		save.gameObject.SetActive(false);
		winner.scsSaveChallenge = save;
	}
}
