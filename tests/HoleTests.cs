/*
 * Plays the practice hole and later holes through simulated clicks, touches, drags and keys,
 * checking the start transition, aiming, the two-bar swing, putting, hazards, turn order, AI play,
 * end-of-hole scoring and saving, the debug menus, scenery and the standalone test scenes. The
 * time physics takes varies, so outcomes are awaited with WaitFor rather than fixed waits. Landing
 * checks measure against v3Hole. Current is read afresh on each use because the current golfer
 * changes between turns.
 */
using System;
using UnityEngine;
using Xunit;

public class HoleTests : GameTest
{
	static readonly Vector3 v3Hole = new Vector3(-700, 0, 0);

	/// <summary>
	/// Not cached, since GameManager swaps the current golfer after each shot; a stored reference
	/// would keep pointing at the previous player.
	/// </summary>
	static Player Current
	{
		get { return GameManager.Instance.CurrentPlayerCharacter; }
	}

	// A new Open from the menu with the golfers clicked, then the practice hole after its start transition.
	void StartOpen(params string[] clicks)
	{
		// An "--editor" first entry goes to Start as a program option rather than being clicked.
		// Only entries starting with "click" are run after Open to pick golfers. Next then leaves
		// the selector, and the 2.1-second wait covers the start transition.
		Start("Main Menu", clicks.Length > 0 && clicks[0] == "--editor" ? new[] { "--editor" } : new string[0]);
		Run("click Open");
		Run(Array.FindAll(clicks, c => c.StartsWith("click")));
		Run("click Next", "wait 2.1");
	}

	// Runs frames until the condition holds, at most for some seconds.
	bool WaitFor(Func<bool> condition, float seconds)
	{
		// Each "wait 0" run uses up 1/30 second of the budget. The last call to condition reports
		// the result even when the loop stopped because the budget ran out.
		for (float t = 0; t < seconds && !condition(); t += 1 / 30f) Run("wait 0");
		return condition();
	}

	void Swing(float powerSeconds, float accuracySeconds)
	{
		// Clicking the ball starts the power bar. The first Swing fixes power after powerSeconds
		// and the second fixes accuracy after accuracySeconds.
		Run("click GolfBall", "wait " + powerSeconds, "click Swing", "wait " + accuracySeconds, "click Swing");
	}

	[Fact]
	public void LocalGolferAimsSwingsPuttsAndHolesOutAfterTheStartTransition()
	{
		Start("Main Menu");
		// With no wait after Next, the start transition is still running: the ball is not active
		// yet and the camera moves on its own.
		Run("click Open", "click Next", "wait 0");
		Vector3 camera = Camera.main.transform.position;
		Assert.Contains("no active object GolfBall", Run("click GolfBall", "wait 1"));
		Assert.NotEqual(camera, Camera.main.transform.position);
		// After about 2.1 seconds in all, the HUD shows the practice hole as hole 6, par 3, with
		// the driver chosen.
		string hud = Run("wait 1.1", "look");
		foreach (string text in new[] { "PlayerLabel: Player 1", "ParLabel: Par: 3", "HoleLabel: Hole: 6", "ClubLabel: Driver", "GolfBall [button]" })
			Assert.Contains(text, hud);

		Vector3 aim = Current.AimedPosition;
		// A touch at the left turns the aim more than 10 units down in z; a touch at the right
		// brings it back to within 2 units of the start.
		Run("touch 100 300 0.5");
		Assert.True(Current.AimedPosition.z < aim.z - 10);
		Run("touch 900 300 0.5");
		Assert.InRange(Current.AimedPosition.z, aim.z - 2, aim.z + 2);

		FloatBar power = GameObject.Find("PowerBar").GetComponent<FloatBar>(), accuracy = GameObject.Find("AccuracyBar").GetComponent<FloatBar>();
		// The power bar runs alone, then the accuracy bar alone, and the shot is counted only
		// after the second Swing.
		Run("click GolfBall", "wait 0.33");
		Assert.True(power.enabled && !accuracy.enabled);
		Run("click Swing", "wait 0.5");
		Assert.True(!power.enabled && accuracy.enabled);
		Assert.Equal(0, Current.shotCount);
		Run("click Swing", "wait 1.5");
		Assert.Equal(1, Current.shotCount);
		Assert.True(UnityEngine.Object.FindObjectOfType<BallFlightCameraController>().enabled);
		camera = Camera.main.transform.position;
		Assert.True(GameManager.Instance.golfBall.transform.position.y > 5);
		Run("wait 0.5");
		Assert.NotEqual(camera, Camera.main.transform.position);
		// The drive has to finish within 25 units of v3Hole, close enough that the putter is
		// chosen.
		Assert.True(WaitFor(() => Current.bHasTeedOff, 12));
		Assert.InRange(Vector3.Distance(Current.golfBallPosition, v3Hole), 0, 25);
		string onGreen = Run("look");
		Assert.Contains("ClubLabel: Putter", onGreen);
		Assert.Contains("ShotsLabel: Shots: 1", onGreen);

		Run("click GolfBall");
		Assert.True(GameObject.Find("PuttPowerBar").GetComponent<FloatBar>().enabled);
		Run("click Putt");
		// The putt is confirmed by its log line and by an audio source whose clip name starts with
		// "Hole". Hole1 then follows the practice hole.
		Assert.True(WaitFor(() => log.ToString().Contains("Golf ball entered hole"), 5));
		Assert.Contains(EngineHost.SceneObjects(), o => o.GetComponent<AudioSource>() != null && o.GetComponent<AudioSource>().clip.name.StartsWith("Hole"));
		Assert.True(WaitFor(() => Application.loadedLevelName == "Hole1", 1));
	}

	[Fact]
	public void WaterAndOutOfBoundsShowTheirBannerAndReplayFromTheLastSpot()
	{
		StartOpen();
		// The second Swing comes at once, so the accuracy bar barely runs; the result is a bad
		// shot that ends in the water.
		Run("click GolfBall", "wait 0.2", "click Swing", "click Swing");
		Assert.Contains("sound: BadShot", Run("wait 1", "look"));
		Assert.True(WaitFor(() => log.ToString().Contains("Water Hazard!"), 10));
		string splash = Run("look");
		Assert.Matches("sound: Splash(Slow|Fast)", splash);
		Assert.Contains("particles: WaterParticles", splash);
		Assert.True(WaitFor(() => Run("look").Contains("BannerLabel: In The Water"), 4));
		Assert.True(WaitFor(() => Run("look").Contains("GolfBall [button]"), 3));
		// The water shot still counts as a stroke, and the ball is put back at the stored
		// golfBallPosition, near x = 0.
		Assert.Equal(1, Current.shotCount);
		Assert.Equal(Current.golfBallPosition, GameManager.Instance.golfBall.transform.position);
		Assert.InRange(Current.golfBallPosition.x, -1, 1);

		Swing(0.5f, 1f);
		Assert.True(WaitFor(() => log.ToString().Contains("Out of bounds!"), 12));
		Assert.True(WaitFor(() => Run("look").Contains("BannerLabel: Out Of Bounds"), 5));
		Assert.True(WaitFor(() => Run("look").Contains("GolfBall [button]"), 3));
		Assert.Equal(2, Current.shotCount);
		Assert.InRange(GameManager.Instance.golfBall.transform.position.x, -1, 1);
	}

	[Fact]
	public void MapModeMovesTheAimShowsTheHeightGridAndChoosesTheClubAgain()
	{
		StartOpen();
		// Zero power with 0.5 seconds of accuracy gives a short first shot; the wedge is then
		// chosen for the distance left.
		Swing(0, 0.5f);
		Assert.True(WaitFor(() => Current.bHasTeedOff, 15));
		Assert.Equal("Wedge", GameManager.Instance.CurrentPlayersGolfClub.name);
		Vector3 aim = Current.AimedPosition;

		// Map mode hides the ball button and turns on the height grid. Dragging down moves the aim
		// more than 50 units in -x, which picks the iron again. Leaving map mode brings the ball
		// button back and turns the grid off.
		Assert.DoesNotContain("GolfBall [button]", Run("click Map", "look"));
		Assert.True(UnityEngine.Object.FindObjectOfType<HeightGrid>().enabled);
		Run("drag 500 300 500 600 0.5");
		Assert.True(Current.AimedPosition.x < aim.x - 50);
		Assert.Equal("Iron", GameManager.Instance.CurrentPlayersGolfClub.name);
		Assert.Contains("ClubLabel: Iron", Run("look"));
		Assert.Contains("GolfBall [button]", Run("click Map", "look"));
		Assert.False(UnityEngine.Object.FindObjectOfType<HeightGrid>().enabled);
	}

	[Fact]
	public void TheGolferFarthestFromTheHolePlaysNext()
	{
		// Golfer2 adds a second local golfer. After Player 1's short shot, Player 2 plays next;
		// after Player 2's stronger shot, the turn returns to Player 1. Each minimap marker sits
		// at WorldCoordToMiniMapCoord of its golfer's ball.
		StartOpen("click Golfer2");
		Assert.Equal("Player 1", Current.sName);
		Swing(0, 0.5f);
		Assert.True(WaitFor(() => Current.sName == "Player 2", 15));
		Swing(0.33f, 0.5f);
		Assert.True(WaitFor(() => Current.sName == "Player 1", 15));
		Assert.Equal(1, GameStatic.players[1].shotCount);
		MiniMapIndicator map = UnityEngine.Object.FindObjectOfType<MiniMapIndicator>();
		Assert.Equal(map.WorldCoordToMiniMapCoord(GameStatic.players[1].golfBallPosition), map.goBallMarker2.transform.localPosition);
		Assert.Equal(map.WorldCoordToMiniMapCoord(GameStatic.players[0].golfBallPosition), map.goBallMarker1.transform.localPosition);
	}

	[Fact]
	public void AnAIGolferPlaysTheHoleToTheEndByItself()
	{
		Start("Main Menu");
		// No local golfers and a single AI golfer with index 4: the AI plays the practice hole
		// alone, and the game reaches Hole1 within 60 seconds.
		GameStatic.StartNewTAO(new int[0], new[] { 4 }, new int[0]);
		Assert.True(WaitFor(() => Application.loadedLevelName == "Hole1", 60));
		Assert.Contains("Inside new AI Swing", log.ToString());
	}

	[Fact]
	public void EndOfAHoleScoresAgainstParSavesTheOpenAndTheLastHoleLeadsToTheWinner()
	{
		// Saved at hole 17 with a running total of 2; Continue resumes on that hole.
		SavePrefs("sPrefVersion=115", "PrefTAOActive=1", "sPrefTAOCurrentHole=17", "sPrefTAOShotsLocalPlayerPrefix0=2");
		Start("Main Menu");
		Run("click Open", "click Continue", "wait 2.1");
		Assert.Contains("HoleLabel: Hole: 17", Run("look"));
		Swing(0.33f, 0.5f);
		Assert.True(WaitFor(() => Run("look").Contains("BannerLabel: First Shot!"), 3));
		Assert.True(WaitFor(() => Current.bHasTeedOff, 12));
		Run("click GolfBall", "click Putt");
		Assert.True(WaitFor(() => Application.loadedLevelName == "Hole18", 6));
		Player player = GameStatic.players[0];
		// A drive and one putt score -1, so the total of 2 becomes 1. The save moves to hole 18,
		// keeps the total, and records the birdie and under-par achievements but not par.
		Assert.Equal(1, player.currentTotal);
		string saved = Run("prefs");
		Assert.Contains("sPrefTAOCurrentHole=18", saved);
		Assert.Contains("sPrefTAOShotsLocalPlayerPrefix0=1", saved);
		Assert.Contains("PrefACHScoreABirdie=1", saved);
		Assert.Contains("PrefACHUnderPar=1", saved);
		Assert.DoesNotContain("PrefACHScoreAPar", saved);

		// LeftShift+Space fires the perfect shot used in the debug test. One putt then ends hole
		// 18, which opens Winner and clears PrefTAOActive.
		Run("wait 2.1", "key LeftShift Space");
		Assert.True(WaitFor(() => Current.bHasTeedOff, 15));
		Run("click GolfBall", "click Putt");
		Assert.True(WaitFor(() => Application.loadedLevelName == "Winner", 10));
		Assert.Contains("WinnerName: Player 1", Run("look"));
		Assert.Contains("PrefTAOActive=0", Run("prefs"));
	}

	[Fact]
	public void DebugClubMenuPauseMenuPerfectShotAndEditorShortcut()
	{
		StartOpen();
		Assert.Contains("gui button: Main Menu", Run("look"));
		Assert.Contains("gui button: Wedge", Run("gui Driver", "look"));
		Run("gui Wedge");
		Assert.Equal("Wedge", GameManager.Instance.CurrentPlayersGolfClub.name);
		Assert.Contains("Paused: Paused", Run("click Pause", "look"));
		Assert.DoesNotContain("Paused", Run("click Resume", "look"));

		// Wedge first closes the open club list; Driver and the perfect shot then land within 40
		// units of v3Hole.
		Run("gui Wedge", "gui Driver", "key LeftShift Space");
		Assert.True(WaitFor(() => Current.bHasTeedOff, 15));
		Assert.InRange(Vector3.Distance(Current.golfBallPosition, v3Hole), 0, 40);
		// Without --editor, LeftShift+E leaves the scene unchanged. After SavePrefs empties the
		// prefs file and Open starts again with --editor, the same keys load Hole1.
		Run("key LeftShift E");
		Assert.Equal("Hole6Practice", Application.loadedLevelName);
		Assert.Contains("scene: Main Menu", Run("gui Main Menu", "look"));

		SavePrefs();
		StartOpen("--editor");
		Run("key LeftShift E");
		Assert.Equal("Hole1", Application.loadedLevelName);
	}

	[Fact]
	public void SceneryMovesAndFades()
	{
		StartOpen();
		Transform glow = GameObject.Find("BallGlow").transform;
		Transform plane = UnityEngine.Object.FindObjectOfType<PlaneManager>().theplane.transform;
		Vector3 glowAngles = glow.localEulerAngles, planeAt = plane.position;
		Run("wait 0.5");
		Assert.NotEqual(glowAngles, glow.localEulerAngles);
		Assert.NotEqual(planeAt, plane.position);
		RuntimeLightSettings sun = UnityEngine.Object.FindObjectOfType<RuntimeLightSettings>();
		Assert.Equal(sun.lightIntensity, sun.light.intensity);
		Assert.Equal(sun.lightColor, sun.light.color);
		CharacterMaterialVariation spectator = UnityEngine.Object.FindObjectOfType<CharacterMaterialVariation>();
		// Index 2 is applied. Index 3 is refused with a log message, and the material set for
		// index 2 stays.
		spectator.SetVariationIndex(2);
		Assert.Equal(spectator.materialVariations[2], spectator.renderer.sharedMaterial);
		spectator.SetVariationIndex(3);
		Assert.Equal(spectator.materialVariations[2], spectator.renderer.sharedMaterial);
		Assert.Contains("Could not set material variation of index 3", log.ToString());
	}

	[Fact]
	public void TestScenesRun()
	{
		// The collision test runs to Ended and logs that it skips a case. The slope test's ball
		// stays kinematic until touched and then settles 0.2 to 0.3 units high. The swing test
		// plays SwingIronHard.
		Start("BallTerrainCollisionTest");
		BallTerrainCollisionTest collision = UnityEngine.Object.FindObjectOfType<BallTerrainCollisionTest>();
		Assert.True(WaitFor(() => collision.status == Test.TestStatus.Ended, 60));
		Assert.Contains("Skipping test", log.ToString());

		Run("scene GolfBallSlopeTest");
		TestGolfBall ball = UnityEngine.Object.FindObjectOfType<TestGolfBall>();
		Assert.True(ball.rigidbody.isKinematic);
		Run("touch 500 300 0.1", "wait 2");
		Assert.False(ball.rigidbody.isKinematic);
		Assert.InRange(ball.transform.position.y, 0.2f, 0.3f);

		Run("scene SwingTest");
		Assert.True(UnityEngine.Object.FindObjectOfType<SwingTest>().anim.isPlaying);
		Assert.Equal("SwingIronHard", UnityEngine.Object.FindObjectOfType<SwingTest>().anim.clip.name);
	}
}
