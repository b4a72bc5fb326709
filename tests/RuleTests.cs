/*
 * Calls the game's rule helpers directly. Most tests first run StartHole, which starts a new Open
 * with local golfer 0 and AI golfer 1 so the practice hole's colliders, bounds and minimap exist.
 * The rules covered are ground lookup and club choice, course bounds, minimap mapping, scoring and
 * achievements, saving and loading the Open, hole progression, and the target order of
 * TargetAlternatives. That last one needs no scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, in the practice hole as the example builds it.
public class RuleTests : GameTest
{
	void StartHole()
	{
		Start("Main Menu");
		GameStatic.StartNewTAO(new[] { 0 }, new[] { 1 }, new int[0]);
	}

	[Fact]
	public void GroundLookupAndClubChoiceFollowTheAllowedTypesAndRanges()
	{
		StartHole();
		GameUtilities utilities = GameUtilities.Instance;
		// Sample points on each ground area of the practice hole; a point far outside the course
		// gives None.
		Assert.Equal(GroundType.TeeBox, utilities.GetGroundTypeAtPosition(new Vector3(0, 0, 0)));
		Assert.Equal(GroundType.Fairway, utilities.GetGroundTypeAtPosition(new Vector3(-300, 5, 0)));
		Assert.Equal(GroundType.Sand, utilities.GetGroundTypeAtPosition(new Vector3(-690, 0, -80)));
		Assert.Equal(GroundType.Green, utilities.GetGroundTypeAtPosition(new Vector3(-650, 0, 0)));
		Assert.Equal(GroundType.Forest, utilities.GetGroundTypeAtPosition(new Vector3(0, 0, 300)));
		Assert.Equal(GroundType.None, utilities.GetGroundTypeAtPosition(new Vector3(0, 0, 5000)));
		BoxCollider fairway = GameObject.Find("Fairway").GetComponent<BoxCollider>();
		// A physic material with an unknown name gives Undefined and no material gives
		// NotAssigned, so the ground type follows the collider's material.
		fairway.sharedMaterial = new PhysicMaterial("Mud");
		Assert.Equal(GroundType.Undefined, utilities.GetGroundTypeAtPosition(new Vector3(-300, 0, 0)));
		fairway.sharedMaterial = null;
		Assert.Equal(GroundType.NotAssigned, utilities.GetGroundTypeAtPosition(new Vector3(-300, 0, 0)));

		Assert.Equal("Driver", utilities.GetDriver().name);
		// At 70 the wedge is still chosen, but at 70.5 it is the iron and at 150 the wood. No
		// fairway club is chosen for 200, so the result is null.
		Assert.Equal("Wedge", utilities.GetOptimalGolfClubForDistanceOnGroundType(70, GroundType.Fairway).name);
		Assert.Equal("Iron", utilities.GetOptimalGolfClubForDistanceOnGroundType(70.5f, GroundType.Fairway).name);
		Assert.Equal("Wood", utilities.GetOptimalGolfClubForDistanceOnGroundType(150, GroundType.Fairway).name);
		Assert.Null(utilities.GetOptimalGolfClubForDistanceOnGroundType(200, GroundType.Fairway));
		Assert.Equal("Putter", utilities.GetOptimalGolfClubForDistanceOnGroundType(3, GroundType.Green).name);
		Assert.Equal("Wedge", utilities.GetOptimalGolfClubForDistanceOnGroundType(3, GroundType.Sand).name);
		// Rough allows Wedge as its shortest-range club and Iron as its longest; the driver is not
		// allowed on the fairway.
		List<GolfClubType> rough = utilities.GetAllowedClubTypesOnGroundType(GroundType.Rough).clubTypes;
		Assert.Equal("Wedge", GolfClubs.Instance.GetMinDistanceClubOfAllowedTypes(rough).name);
		Assert.Equal("Iron", GolfClubs.Instance.GetMaxDistanceClubOfAllowedTypes(rough).name);
		Assert.False(utilities.IsAllowedClubTypeOnGroundType(GolfClubType.Driver, GroundType.Fairway));

		// The fairway's material is still null here. From that unassigned spot, the recommended
		// target lands on the green.
		Assert.Equal("Wood", utilities.GetOptimalGolfClubForDistanceOnGroundType(150, GroundType.NotAssigned).name);
		GameObject ball = new GameObject("OnTheUnassignedFairway");
		ball.transform.position = new Vector3(-300, 0, 0);
		Vector3 target = utilities.GetRecommendedTargetedPosition(GameObject.Find("HoleReference").transform, ball.transform);
		Assert.Equal(GroundType.Green, utilities.GetGroundTypeAtPosition(target));
	}

	[Fact]
	public void CourseBoundsTellTheCourseTheOutlineAndTheForest()
	{
		StartHole();
		GolfCourseBounds bounds = GolfCourseBounds.instance;
		// IsInCourse, IsPositionOutOfBounds and IsPositionOutOfSpecifiedBounds each use their own
		// outline. z = 150 is off the course but still in bounds, and z = 250 fails both checks.
		Assert.True(bounds.IsInCourse(new Vector3(-300, 0, 0)));
		Assert.False(bounds.IsInCourse(new Vector3(-300, 0, 250)));
		Assert.False(bounds.IsInCourse(new Vector3(150, 0, 0)));
		Assert.False(bounds.IsPositionOutOfBounds(new Vector3(-300, 0, 150)));
		Assert.True(bounds.IsPositionOutOfBounds(new Vector3(-300, 0, 250)));
		Assert.True(bounds.IsPositionOutOfSpecifiedBounds(new Vector3(-950, 0, 0)));
		Assert.False(bounds.IsPositionOutOfSpecifiedBounds(new Vector3(-850, 0, -150)));
	}

	[Fact]
	public void MiniMapMapsTheCourseCornersToTheMapsCorners()
	{
		StartHole();
		Run("wait 2.1");
		MiniMapIndicator map = Object.FindObjectOfType<MiniMapIndicator>();
		// The corner markers map to the minimap's origin, (width, 0, 0) and (0, -height, 0). The y
		// axis points down the map.
		Assert.Equal(new Vector3(0, 0, 0), map.WorldCoordToMiniMapCoord(map.goTopLeft.transform.position));
		Assert.Equal(new Vector3(map.fBackgroundWidth, 0, 0), map.WorldCoordToMiniMapCoord(map.goTopRight.transform.position));
		Assert.Equal(new Vector3(0, -map.fBackgroundHeight, 0), map.WorldCoordToMiniMapCoord(map.goBottomLeft.transform.position));
		Assert.True(map.goBallMarker1.activeSelf);
		Assert.False(map.goBallMarker2.activeSelf);

		// Initialise reads HoleInfo.holeNumber again, so the background sprite follows the new
		// number.
		HoleInfo.Instance.holeNumber = 24;
		map.Initialise();
		Assert.Equal("hole06_minimap", map.goBackGround.GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ScoresAgainstParEarnAchievementsForLocalGolfersOnly()
	{
		StartHole();
		Player local = GameStatic.players[0], ai = GameStatic.players[1];
		// One stroke on this par 3 scores -2. The AI golfer's score sets no achievement.
		ai.AddShot(new ShotData());
		ai.SetScores();
		Assert.Equal(-2, ai.currentScore);
		Assert.False(PlayerPrefConstants.EvaluateAchievement(PlayerPrefConstants.enumAchievements.HoleInOne));

		// The same single stroke sets hole in one, under par and eagle for the local golfer, but
		// not birdie.
		local.AddShot(new ShotData());
		local.SetScores();
		foreach (PlayerPrefConstants.enumAchievements ach in new[] { PlayerPrefConstants.enumAchievements.HoleInOne,
			PlayerPrefConstants.enumAchievements.UnderPar, PlayerPrefConstants.enumAchievements.ScoreAnEagle })
			Assert.True(PlayerPrefConstants.EvaluateAchievement(ach), ach.ToString());
		Assert.False(PlayerPrefConstants.EvaluateAchievement(PlayerPrefConstants.enumAchievements.ScoreABirdie));

		// ResetForNewHole clears the shots but keeps the total. Three strokes then score 0, so the
		// total stays -2 and par is earned.
		local.ResetForNewHole();
		local.AddShot(new ShotData());
		local.AddShot(new ShotData());
		local.AddShot(new ShotData());
		local.SetScores();
		Assert.Equal(0, local.currentScore);
		Assert.Equal(-2, local.currentTotal);
		Assert.True(PlayerPrefConstants.EvaluateAchievement(PlayerPrefConstants.enumAchievements.ScoreAPar));
		Assert.Contains("BannerLabel: Hole In One!", Run("wait 0.5", "look"));
	}

	[Fact]
	public void TheOpenIsSavedLoadedAndResetThroughPlayerPrefs()
	{
		StartHole();
		GameStatic.players[0].currentTotal = 2;
		GameStatic.players[1].currentTotal = -1;
		// Totals are stored under each prefix with the golfer's index, 0 for the local golfer and
		// 1 for the AI.
		PlayerPrefConstants.SaveGameTAO();
		Assert.Equal(7, PlayerPrefs.GetInt(PlayerPrefConstants.sPrefTAOCurrentHole));
		Assert.Equal(2, PlayerPrefs.GetInt(PlayerPrefConstants.sPrefTAOShotsLocalPlayerPrefix + 0));
		Assert.Equal(-1, PlayerPrefs.GetInt(PlayerPrefConstants.sPrefTAOShotsAIPlayerPrefix + 1));

		PlayerPrefConstants.LoadGameTAO();
		Assert.Equal("Hole7", Application.loadedLevelName);
		Assert.Equal(new[] { 2, -1 }, GameStatic.players.ConvertAll(p => p.currentTotal).ToArray());
		Assert.Equal("Davies", GameStatic.players[1].sName);

		// A saved hole of 19 is not loaded, so the scene stays Hole7.
		PlayerPrefs.SetInt(PlayerPrefConstants.sPrefTAOCurrentHole, 19);
		PlayerPrefConstants.LoadGameTAO();
		Assert.Equal("Hole7", Application.loadedLevelName);

		PlayerPrefConstants.ResetTAO();
		Assert.False(PlayerPrefConstants.EvaluateSet(PlayerPrefConstants.sPrefTAOActive));
		Assert.False(PlayerPrefs.HasKey(PlayerPrefConstants.sPrefTAOShotsLocalPlayerPrefix + 0));
		Assert.False(PlayerPrefs.HasKey(PlayerPrefConstants.sPrefTAOCurrentHole));
	}

	[Fact]
	public void NextHoleIsLoadedUntilTheLastWhichEndsTheOpen()
	{
		StartHole();
		// A new Open loads Hole1 first. Index 17 loads Hole18, and index 18, past the last hole,
		// opens Winner and clears PrefTAOActive.
		GameStatic.LoadGameScene();
		Assert.Equal("Hole1", Application.loadedLevelName);
		GameStatic.iCurrentHoleIndex = 17;
		GameStatic.LoadNextHoleScene();
		Assert.Equal("Hole18", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt(PlayerPrefConstants.sPrefTAOCurrentHole));
		GameStatic.iCurrentHoleIndex = 18;
		GameStatic.LoadNextHoleScene();
		Assert.Equal("Winner", Application.loadedLevelName);
		Assert.False(PlayerPrefConstants.EvaluateSet(PlayerPrefConstants.sPrefTAOActive));

		// The World list also ends in Winner once the index passes its last scene.
		GameStatic.tournament = GameStatic.Tournament.World;
		GameStatic.holesToPlay = GameStatic.WorldHoleSceneNames;
		GameStatic.iCurrentHoleIndex = 2;
		Scenes.LoadSceneAsync("H2");
		GameStatic.LoadNextHoleScene();
		Assert.Equal("Winner", Application.loadedLevelName);
	}

	[Fact]
	public void TargetAlternativesGiveTargetsThenAlternativesThenGoRoundAgain()
	{
		TargetAlternatives targets = new TargetAlternatives();
		// With no targets at all, GetNextTarget returns Vector3.zero.
		Assert.Equal(Vector3.zero, targets.GetNextTarget());
		targets.Targets.Add(new TargetAlternative { Target = new Vector3(1, 0, 0) });
		targets.Targets.Add(new TargetAlternative { Target = new Vector3(2, 0, 0) });
		targets.AltTargets.Add(new TargetAlternative { Target = new Vector3(3, 0, 0) });
		targets.iCurrent = 0;
		float[] order = new float[5];
		// Targets come first in order, then AltTargets, then the sequence wraps: 1, 2, 3, 1, 2.
		for (int i = 0; i < order.Length; i++) order[i] = targets.GetNextTarget().x;
		Assert.Equal(new float[] { 1, 2, 3, 1, 2 }, order);

		// With Targets empty and iCurrent at 1, the next target comes from AltTargets.
		targets.Targets.Clear();
		targets.iCurrent = 1;
		Assert.Equal(3, targets.GetNextTarget().x);
	}
}
