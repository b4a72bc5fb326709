/*
 * Drives the Challenge flow through the harness's text commands: the details form and its popups,
 * the competition details a local test server returns, starting the challenge holes, and sending
 * the shots once the last hole ends. Start hands the program the current serverUri, so a test that
 * wants an answer calls StartServer on its own port first. Without a running server, the URI names
 * a port with no listener, which is how the offline cases arise. Assertions read both the screen
 * text and global GameStatic fields.
 */
using GameServer.Common;
using GameServer.Common.APIInterface;
using GameServer.Common.Response.Production;
using UnityEngine;
using Xunit;

public class ChallengeTests : GameTest
{
	/// <summary>
	/// Only the email differs between callers; the 0.2-second wait gives the screen time to change
	/// before the caller looks.
	/// </summary>
	void FillDetails(string email)
	{
		Run("click Challenge", "type Name Bob", "type Surname Smith", "type Email " + email, "click Start", "wait 0.2");
	}

	[Fact]
	public void DetailsFormShowsEachPopupThenConnectsAndPlaysTheCompetitionsHoles()
	{
		StartServer(5182);
		Start("Main Menu");
		// With every field empty, the name popup comes first; the later steps fill one field at a
		// time, so each popup names the first field still missing.
		Run("click Challenge", "click Start", "wait 0.2");
		Assert.Contains("Popup: Please fill in your NAME", Run("look"));
		// A trailing bar does not count against the name: "Bob|" passes here, while a lone "|"
		// counts as empty in CheckInputNamesTheFirstMissingField.
		Assert.Contains("Popup: Please fill in your SURNAME", Run("type Name Bob|", "click Start", "wait 0.2", "look"));
		// "bob@example" has no dot after the @, so it fails the email check.
		Assert.Contains("Popup: Please enter a valid EMAIL", Run("type Surname Smith", "type Email bob@example", "click Start", "wait 0.2", "look"));
		Assert.Contains("CountryItem(Clone): Ireland", Run("wait 3", "look"));

		string details = Run("type Email bob@example.com|", "click Start", "wait 0.2", "look");
		Assert.Equal("bob@example.com", GameStatic.cdChallengeData.sEmail);
		Assert.Contains("Title: Spring Challenge", details);
		Assert.Contains("Prize: A new set of golf clubs", details);
		Assert.Contains("EndDate: Competition ends: 31/12/2099", details);

		Run("click Play");
		Assert.Contains("scene: Hole1", Run("look"));
		string state = Run("state");
		Assert.Contains("tournament: Challenge; holes: Hole1,Hole2", state);
		Assert.Contains("player Bob (Local)", state);
		Assert.Single(GameStatic.players);
	}

	[Fact]
	public void AnEmailThatFinishedIsToldSoAndNoServerIsNotOnline()
	{
		StartServer(5183);
		new ProductionClientInterface(EPlatform.IOS, "", new System.Uri(serverUri)).FinishCompetition("bob@example.com", "Bob", "Smith",
			new[] { new[] { new DemoGamePlayData { Power = 0.5f } } });
		Start("Main Menu");
		FillDetails("bob@example.com");
		string used = Run("look");
		Assert.Contains("EmailUsedText", used);
		Assert.DoesNotContain("Title:", used);

		// serverUri still names the stopped port, so the next request gets no answer and
		// NotAvailableText is shown.
		server.Stop();
		Start("Main Menu");
		FillDetails("ann@example.com");
		Assert.Contains("NotAvailableText", Run("look"));
		Assert.Contains("Open [button]", Run("click Cancel", "look"));
	}

	[Fact]
	public void ChallengesEndSendsTheShotsOrOffersRetryWhenTheServerIsGone()
	{
		// No server is started yet, so the first send goes to the harness's default address and
		// fails.
		Start("Main Menu");
		GameStatic.cdChallengeData = new ChallengeData { sName = "Ann", sSurname = "Lee", sEmail = "ann@example.com",
			CompetitionInfo = new CompetitionInfo { Holes = new[] { "1" } } };
		GameStatic.StartNewChallenge();
		GameStatic.players[0].AddShot(new ShotData { CurrentPlayersGolfClub = new GolfClubData { type = GolfClubType.Driver }, fShootPower = 0.8f });
		// Moving the index past the only hole makes LoadNextHoleScene open SaveChallenge instead
		// of another hole.
		GameStatic.iCurrentHoleIndex++;
		GameStatic.LoadNextHoleScene();
		string failed = Run("wait 0.2", "look");
		Assert.Contains("scene: SaveChallenge", failed);
		Assert.Contains("SaveMessage: We could not send your score", failed);
		Assert.Contains("Retry [button]", failed);
		Assert.DoesNotContain("OK [button]", failed);

		StartServer(5184);
		// ConnectionURI is set directly because the program was started with the dead address.
		GameStatic.ConnectionURI = serverUri;
		string sent = Run("click Retry", "wait 0.2", "look");
		Assert.Contains("Your score has been sent", sent);
		Assert.Contains("OK [button]", sent);
		CompetitionEntryAssert(server.Finished);
		Assert.Contains("scene: Main Menu", Run("click OK", "look"));
	}

	/// <summary>
	/// Checks the single entry the server recorded: Ann's email and surname, and the power of the
	/// first shot on the first hole.
	/// </summary>
	static void CompetitionEntryAssert(System.Collections.Generic.IReadOnlyList<GameServer.Common.Request.CompetitionEntry> finished)
	{
		Assert.Single(finished);
		Assert.Equal("ann@example.com", finished[0].Email);
		Assert.Equal("Lee", finished[0].Surname);
		Assert.Equal(0.8f, finished[0].Shots[0][0].Power);
	}

	[Fact]
	public void CheckInputNamesTheFirstMissingField()
	{
		Start("Main Menu");
		ChallengeScreens screens = Object.FindObjectOfType<ChallengeScreens>();
		// CheckInput returns 1, 2 or 3 for the first failing field (name, surname, email) and 0
		// when all three pass.
		Assert.Equal(1, screens.CheckInput("|", "Smith", "a@b.co"));
		Assert.Equal(2, screens.CheckInput("Bob|", "", "a@b.co"));
		Assert.Equal(3, screens.CheckInput("Bob", "Smith", "bob@mail|"));
		Assert.Equal(0, screens.CheckInput("Bob", "Smith", "a@b.co|"));
		foreach (string bad in new[] { "ab.co", "a@@b.co", "@b.co", "a@bco", "a@b.", "a b@c.de", "a@.co", null })
			Assert.False(StaticDemo.IsValidEmail(bad), bad);
		Assert.True(StaticDemo.IsValidEmail("first.last@mail.example.org"));
	}
}
