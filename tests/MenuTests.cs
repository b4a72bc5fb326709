/*
 * Covers the screens from the splash and obb-check scenes to the main menu and its sub-screens:
 * server pings at launch, intro fades, each screen and its Back button, credits, achievements,
 * opponent selection into a new Open, Continue, and the reset of an older saved Open. It also
 * covers the winner screen and name input. Saved state goes through the harness's prefs file,
 * seeded with SavePrefs and read back with the "prefs" command, so a Start later in the same test
 * sees what earlier steps wrote.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashLeadsToTheMenuAndTheMenuPingsTheServerAtFirstAndLaterLaunches()
	{
		StartServer(5181);
		Start("Splash");
		Assert.Contains("scene: Splash", Run("look"));
		Assert.Contains("scene: Main Menu", Run("wait 1.1", "look"));
		Run("wait 10");
		// The first launch makes one LeaderboardCalls(15) call and sets sPrefInstalled.
		Assert.Equal(1, server.LeaderboardCalls(15));
		Assert.True(PlayerPrefConstants.EvaluateSet(PlayerPrefConstants.sPrefInstalled));

		// The second Start reuses the same prefs file, so the install flag is already set. That
		// launch makes one LeaderboardCalls(16) call, and the count for 15 stays at 1.
		Start("Splash");
		Run("wait 11.5");
		Assert.Equal(1, server.LeaderboardCalls(16));
		Assert.Equal(1, server.LeaderboardCalls(15));
	}

	[Fact]
	public void ObbCheckDoesNothingOffAndroidAndLoadsTheLoaderThenTheMenuWhenTheFileIsThere()
	{
		// Without --android the scene stays on Obb and logs that this is not an Android device.
		Start("Obb");
		Assert.Contains("scene: Obb", Run("wait 6", "look"));
		Assert.Contains("Not an Android Device", log.ToString());

		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(folder, "main.115.com.example.golf.obb"), "data");
		// With --android and a folder holding the obb file, the loading banner shows. The level
		// count is logged and the main menu follows after 5.1 seconds.
		Start("Obb", "--android", folder);
		Assert.Contains("Banner: Loading the game data", Run("look"));
		Run("wait 5.1");
		Assert.Contains("Level Count", log.ToString());
		Assert.Contains("scene: Main Menu", Run("look"));
		Directory.Delete(folder, true);
	}

	[Fact]
	public void IntroSplashesFadeAndEachScreenOpensAndBackReturns()
	{
		Start("Main Menu");
		// Both intro splashes start fully opaque and reach alpha 0 by 6.5 seconds, when the game
		// logo is shown.
		Assert.Contains("PublisherSplash [button] alpha 1.00", Run("look"));
		string faded = Run("wait 6.5", "look");
		Assert.Contains("PublisherSplash [button] alpha 0.00", faded);
		Assert.Contains("DeveloperSplash [button] alpha 0.00", faded);
		Assert.Contains("GameLogo", faded);

		// Each pair is a menu button and an element found only on the screen it opens. The logo
		// must disappear while the screen is open and come back after Back.
		foreach (string[] screen in new[] { new[] { "WorldTour", "WorldTourTitle" }, new[] { "Online", "OnlineTitle" },
			new[] { "Credits", "CreditPosition" }, new[] { "Achievements", "AchievementFirstShot" } })
		{
			string opened = Run("click " + screen[0], "look");
			Assert.Contains(screen[1], opened);
			Assert.DoesNotContain("GameLogo", opened);
			string back = Run("click Back", "look");
			Assert.Contains("GameLogo", back);
			Assert.DoesNotContain(screen[1], back);
		}
		Assert.Contains("NameDirective", Run("click Challenge", "look"));
		Assert.Contains("Open [button]", Run("click Cancel", "look"));

		// Each social button logs an OpenURL call with its page address.
		Run("click Facebook", "click Twitter");
		Assert.Contains("OpenURL http://www.facebook.com/examplegolfopen", log.ToString());
		Assert.Contains("OpenURL http://www.twitter.com/examplegolf", log.ToString());
	}

	[Fact]
	public void CreditsRollWithFadesAndShowTheVersion()
	{
		Start("Main Menu");
		string first = Run("click Credits", "wait 0.3", "look");
		Assert.Contains("CreditPosition: Producer", first);
		Assert.Contains("gui label: Version: 1.15", first);
		Assert.Contains("CreditPosition: Programming", Run("wait 2.1", "look"));
		Assert.Contains("CreditName: SybeRa", Run("wait 4", "look"));
	}

	[Fact]
	public void AchievementsAreLitFromWhatIsSaved()
	{
		// Only achievements saved as 1 are drawn at full alpha; those saved as 0 and those never
		// saved show at 0.40.
		SavePrefs("PrefACHFirstShot=1", "PrefACHHoleInOne=0");
		Start("Main Menu");
		string shown = Run("click Achievements", "look");
		Assert.Contains("AchievementFirstShot [achievement] alpha 1.00", shown);
		Assert.Contains("AchievementHoleInOne [achievement] alpha 0.40", shown);
		Assert.Contains("AchievementScoreAPar [achievement] alpha 0.40", shown);
	}

	[Fact]
	public void OpponentSelectorNeedsALocalGolferThenSavesTheNewOpenAndLoadsThePracticeHole()
	{
		Start("Main Menu");
		// The coming-soon popup from FacebookGolfers stays at alpha 0.9 for a while and has faded
		// after a few more seconds.
		Run("click Open", "click FacebookGolfers", "wait 0.3", "click Back", "click Open");
		Assert.Contains("ComingSoonBackground [popup] alpha 0.9", Run("click FacebookGolfers", "wait 0.9", "look"));
		Run("wait 2.5", "click Back");
		// Right pages through the AI list. After three clicks, Golfer3 is Dominguez, and selecting
		// it gives AI index 4.
		Run("click Open", "click AIGolfers");
		Assert.Contains("GolferName1: Steele", Run("look"));
		Assert.Contains("GolferName1: Davies", Run("click Right", "look"));
		Assert.Contains("GolferName3: Dominguez", Run("click Right", "click Right", "look"));
		Run("click Golfer3", "click LocalGolfers", "click Golfer1");
		Assert.Equal(new int[] { 4 }, UnityEngine.Object.FindObjectOfType<OpponentSelector>().GetSelected(OpponentSelector.OpponentType.AI));

		// Golfer1 was clicked a second time, which leaves no local golfer. Next therefore stays on
		// the menu and shows the popup asking for one.
		string popup = Run("click Next", "wait 0.5", "look");
		Assert.DoesNotContain("SelectLocalBackground [popup] alpha 0.00", popup);
		Assert.Contains("scene: Main Menu", popup);
		Assert.Contains("ComingSoonBackground [popup] alpha 0.00", popup);
		Assert.DoesNotContain("ComingSoonBackground [popup] alpha 0.00", Run("wait 3", "click FacebookGolfers", "wait 0.5", "look"));

		// With local Golfer2 chosen, Next saves a new Open at hole 1: zero totals under the local
		// prefix with index 1 and the AI prefix with index 4, plus version 115. It then loads the
		// practice hole.
		Run("click Golfer2", "click Next");
		Assert.Contains("scene: Hole6Practice", Run("look"));
		string saved = Run("prefs");
		Assert.Contains("PrefTAOActive=1", saved);
		Assert.Contains("sPrefTAOCurrentHole=1", saved);
		Assert.Contains("sPrefTAOShotsLocalPlayerPrefix1=0", saved);
		Assert.Contains("sPrefTAOShotsAIPlayerPrefix4=0", saved);
		Assert.Contains("sPrefVersion=115", saved);
		Assert.Contains("player Player 2 (Local)", Run("state"));
	}

	[Fact]
	public void ContinueRestoresTheSavedHoleAndTotalsAndAnOlderSaveIsReset()
	{
		// Hole 5 is restored as index 4. Local 0 gets total 3, and AI 2 (Johnson) gets total -1;
		// shots and score for the current hole start at 0.
		string[] save = { "sPrefVersion=115", "PrefTAOActive=1", "sPrefTAOCurrentHole=5",
			"sPrefTAOShotsLocalPlayerPrefix0=3", "sPrefTAOShotsAIPlayerPrefix2=-1" };
		SavePrefs(save);
		Start("Main Menu");
		Assert.Contains("Continue [button]", Run("click Open", "look"));
		Run("click Continue");
		string state = Run("state");
		Assert.Contains("scene: Hole5", Run("look"));
		Assert.Contains("player Player 1 (Local): shots 0, score 0, total 3", state);
		Assert.Contains("player Johnson (AI): shots 0, score 0, total -1", state);
		Assert.Contains("hole index: 4", state);

		// The same save marked as version 114 is discarded. Open offers no Continue, and the saved
		// hole key is removed.
		save[0] = "sPrefVersion=114";
		SavePrefs(save);
		Start("Main Menu");
		string reset = Run("click Open", "look");
		Assert.DoesNotContain("Continue [button]", reset);
		Assert.Contains("GolferName1: Player 1", reset);
		Assert.Contains("PrefTAOActive=0", Run("prefs"));
		Assert.DoesNotContain("sPrefTAOCurrentHole", Run("prefs"));
	}

	[Fact]
	public void TheLowestTotalWinsTheOpenAndTheMenuFollowsAfterSixSeconds()
	{
		Start("Main Menu");
		// Totals 4, -2 and 1: the lowest, -2, belongs to AI 2, Johnson, who is named the winner.
		// The menu follows after about 6 seconds without an OK button.
		GameStatic.StartNewTAO(new[] { 0 }, new[] { 2, 3 }, new int[0]);
		GameStatic.players[0].currentTotal = 4;
		GameStatic.players[1].currentTotal = -2;
		GameStatic.players[2].currentTotal = 1;
		GameStatic.ProcessWinner();
		string winner = Run("look");
		Assert.Contains("scene: Winner", winner);
		Assert.Contains("WinnerName: Johnson", winner);
		Assert.True(UnityEngine.Object.FindObjectOfType<PlayerCharacter>().anim.isPlaying);
		Assert.DoesNotContain("OK [button]", winner);
		Assert.Contains("scene: Winner", Run("wait 5.5", "look"));
		Assert.Contains("scene: Main Menu", Run("wait 0.6", "look"));
	}

	[Fact]
	public void PlayersResourceLoadsAndNameInputAcceptsNamesLongerThanThreeCharacters()
	{
		// A three-letter name keeps NameDirective showing; a five-letter name clears it and sets
		// bOK.
		XmlDataLoader.LoadXML();
		Start("Main Menu");
		Run("click Challenge");
		Assert.Contains("NameDirective", Run("type Name Bob", "look"));
		Assert.DoesNotContain("NameDirective", Run("type Name Bobby", "look"));
		Assert.True(UnityEngine.Object.FindObjectOfType<NameInput>().bOK);
	}
}
