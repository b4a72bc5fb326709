// The hole scenes ("Hole1"…"Hole18", "Hole6Practice", "H1", "H2"), built as the Unity editor's scene files would hold them: one plain par-3 layout (art is placeholder).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class HoleScenes
{
	// World units are metres × 5. The hole runs along -x from the tee; +z is on the right seen from the tee.
	// The course bounds: x from -900 (top, behind the green) to 100 (bottom, behind the tee), z from -200 (left) to 200 (right).
	const float fTop = -900, fBottom = 100, fLeft = -200, fRight = 200;
	static readonly Vector3 v3Tee = new Vector3(0, 5, 0);
	static readonly Vector3 v3Hole = new Vector3(-700, 0, 0);
	static GolfCourseBounds bounds; // of the scene being built
	static Transform tTeeReference;

	// Ground tiles, tops at y = 0, none overlapping: ground type, x from, x to, z from, z to.
	static readonly (GroundType type, float x0, float x1, float z0, float z1)[] tiles =
	{
		(GroundType.TeeBox, -40, 40, -30, 30),
		(GroundType.Fairway, -620, -40, -60, 60),
		(GroundType.Green, -780, -620, -60, 60),
		(GroundType.Sand, -720, -660, -110, -60),
		(GroundType.Rough, 40, 100, -200, 200),
		(GroundType.Rough, -900, -780, -200, 200),
		(GroundType.Rough, -780, 40, 60, 200),
		(GroundType.Rough, -40, 40, 30, 60),
		(GroundType.Rough, -40, 40, -60, -30),
		(GroundType.Rough, -780, 40, -200, -110),
		(GroundType.Rough, -780, -720, -110, -60),
		(GroundType.Rough, -660, 40, -110, -60),
		(GroundType.Forest, -1400, -900, -700, 700),
		(GroundType.Forest, 100, 600, -700, 700),
		(GroundType.Forest, -900, 100, -700, -200),
		(GroundType.Forest, -900, 100, 200, 700),
	};

	// Drag added per second while the ball touches each kind of ground (GolfBall.dragIncreaseFactorsOverGroundType).
	static readonly Dictionary<GroundType, float> dragFactors = new Dictionary<GroundType, float>
	{
		{ GroundType.TeeBox, 50 }, { GroundType.Fairway, 50 }, { GroundType.Rough, 100 }, { GroundType.Green, 50 },
		{ GroundType.Sand, 400 }, { GroundType.Forest, 100 },
	};

	// Measured by running: a lofted ball bounces (the engine keeps 30% of the downward speed) and comes to rest
	// about 1.44 times as far as its first landing; on the green (drag factor 50) a putt rolls 0.171 s × its launch speed.
	const float fRestPerCarry = 1.44f, fPuttSpeedPerMetre = 5 / 0.171f, fPuttOverrunMetres = 0.5f;

	public static void Register()
	{
		for (int i = 1; i <= 18; i++)
		{
			// Copy the loop variable, because the lambdas share one 'i' and would all read 19
			// after the loop.
			int n = i;
			EngineHost.RegisterScene("Hole" + n, () => Hole(n, false));
		}
		EngineHost.RegisterScene("Hole6Practice", () => Hole(6, true));
		EngineHost.RegisterScene("H1", () => Hole(1, false));
		EngineHost.RegisterScene("H2", () => Hole(2, false));
	}

	static void Hole(int holeNumber, bool bIsPractice)
	{
		// Course runs first: it sets the static bounds that MiniMap reads and the tTeeReference
		// that Scenery reads. Its returned materials are the ones Rules maps to ground types.
		Dictionary<GroundType, PhysicMaterial> materials = Course();
		HoleInfo info = Build.Add<HoleInfo>("HoleInfo", null);
		info.holeNumber = holeNumber;
		info.par = 3;
		info.fMinimapX = 380;
		Build.Skins(null);
		Rules(materials);
		Build.Add<AudioManager>("AudioManager", null);
		Audio();
		Particles();
		Build.Add<InGameDebugMenu>("InGameDebugMenu", null);

		// the height grid: a small flat grid mesh, its renderer and the particles that run down its slopes
		GameObject goGrid = Build.Obj("HeightGrid", null);
		Mesh mesh = new Mesh();
		Vector3[] vertices = new Vector3[25];
		// Vertex i sits at x = (i % 5) × 2.5 − 5 and z = (i / 5) × 2.5 − 5, so i = 0 is (−5, 0,
		// −5) and i = 24 is (5, 0, 5): a flat 5 × 5 grid over −5…5.
		for (int i = 0; i < vertices.Length; i++) vertices[i] = new Vector3(i % 5 * 2.5f - 5, 0, i / 5 * 2.5f - 5);
		mesh.vertices = vertices;
		goGrid.AddComponent<MeshFilter>().mesh = mesh;
		goGrid.AddComponent<MeshRenderer>().sharedMaterial = Build.Mat("HeightGrid");
		HeightGrid grid = goGrid.AddComponent<HeightGrid>();
		grid.horizontalVertexCount = 5;
		grid.verticalVertexCount = 5;
		grid.horizontalSquareCount = 4;
		grid.squareSize = 5;
		grid.particleVelocity = 1;
		grid.showParticles = true;
		grid.gridParticleSystem = Build.Add<ParticleSystem>("GridParticles", goGrid);

		GameObject ui = Build.UIRoot();
		ui.transform.position = new Vector3(0, -100000, 0); // NGUI's widgets live away from the course (the map button has a collider)
		InGameUIScript gameUI = Build.Add<InGameUIScript>("InGameUI", ui);
		gameUI.bIsPractice = bIsPractice;
		GameObject hud = Build.Obj("HUD", ui);
		gameUI.goHUD = hud;

		GameManager gm = Build.Add<GameManager>("GameManager", null);
		gm.GameUI = gameUI;
		gm.golfBallSleepVelocityThreshold = 0.5f;
		gm.golfBallSleepAngularVelocityThreshold = 0.5f;
		gm.golfBallSleepThresholdTriggerDuration = 0.3f;
		gm.playerPrefab = Build.Golfer("Golfer", null).gameObject;
		EngineHost.MarkAsset(gm.playerPrefab);
		gm.golfBallPrefab = Ball();

		// the controls: pre-swing (aim), swing and putt
		GameObject controls = Build.Obj("Controls", null);
		PreSwingControlMain pre = Build.Add<PreSwingControlMain>("PreSwingControl", controls);
		pre.localPreSwingControl = pre.gameObject.AddComponent<LocalPreSwingControl>();
		pre.localPreSwingControl.preSwingControlMain = pre;
		pre.aiPreSwingControl = pre.gameObject.AddComponent<AIPreSwingControl>();
		pre.aiPreSwingControl.preSwingControlMain = pre;
		pre.heightGrid = grid;
		pre.aimRotateSpeed = 30;
		gm.preSwingControlMain = pre;

		GameObject widgets = Build.Obj("SwingWidgets", ui);
		SwingObjectsManager objects = widgets.AddComponent<SwingObjectsManager>();
		objects.smSwingUI = NormalSwing(widgets);
		objects.smPutterUI = PutterSwing(widgets);
		SwingControlMain swing = Build.Add<SwingControlMain>("SwingControl", controls);
		swing.eType = SwingControlMain.SwingType.Normal;
		swing.ObjectSwingManager = objects;
		// A method group bound to this SwingControlMain instance; clicking the button calls its
		// ActivateSwing.
		swing.golfBallButton = Build.Button("Swing", widgets, swing.ActivateSwing);
		gm.swingControlMain = swing;
		PuttControlMain putt = Build.Add<PuttControlMain>("PuttControl", controls);
		putt.eType = SwingControlMain.SwingType.Putting;
		putt.ObjectSwingManager = objects;
		putt.golfBallButton = Build.Button("Putt", widgets, putt.Action);
		gm.puttControlMain = putt;

		// the HUD: info panel, golf-ball button, map button with the mini map, pause
		GameInfoPanelControl panel = Build.Add<GameInfoPanelControl>("GameInfoPanel", hud);
		panel.goInfoPanel = Build.Obj("InfoPanel", panel.gameObject);
		panel.playerLabel = Build.Label("PlayerLabel", panel.goInfoPanel, "");
		panel.lShotCount = Build.Label("ShotsLabel", panel.goInfoPanel, "");
		panel.lPar = Build.Label("ParLabel", panel.goInfoPanel, "");
		panel.holeLabel = Build.Label("HoleLabel", panel.goInfoPanel, "");
		panel.clClubIndicator = Build.Add<ClubIndicator>("ClubIndicator", panel.goInfoPanel);
		panel.clClubIndicator.uilClubName = Build.Label("ClubLabel", panel.clClubIndicator.gameObject, "");
		gameUI.gipcInfoPanel = panel;
		gm.gameInfoPanelControl = panel;

		gameUI.goGolfBallButton = Build.Button("GolfBall", hud, pre.Action);
		Build.Sprite("BallGlow", gameUI.goGolfBallButton, "ball_glow").gameObject.AddComponent<RotateBallGlow>().fTimeToRotate = 4;

		OverviewAimControl overview = Build.Add<OverviewAimControl>("OverviewAimControl", controls);
		overview.screenMovementToAngle = 90;
		overview.screenMovementToDistance = 200;
		overview.heightGrid = grid;
		overview.enabled = false;
		gm.overviewAimControl = overview;
		gameUI.mmiMiniMap = MiniMap(hud, goGrid);
		// One object serves as the map button for the game manager, the in-game UI and the
		// overview aim control, and as the mini map itself.
		gm.mapButtonGO = gameUI.goMapButton = overview.mapButton = gameUI.mmiMiniMap.gameObject;

		Build.Button("Pause", hud, () => GameManager.Instance.ShowInGamePauseMenu(true));
		gameUI.goPauseMenu = Build.Obj("PauseMenu", hud);
		Build.Label("Paused", gameUI.goPauseMenu, "Paused");
		Build.Button("Resume", gameUI.goPauseMenu, () => GameManager.Instance.ShowInGamePauseMenu(false));
		// The pause menu is built complete and then hidden; the two buttons above show and hide
		// it.
		gameUI.goPauseMenu.SetActive(false);

		UIBanner banner = Build.Add<UIBanner>("Banner", ui);
		banner.acSpeed = Build.Curve(0, 1);
		banner.fStart = -800;
		banner.fWait = 0;
		banner.fEnd = 800;
		banner.fWaitTime = 1.5f;
		banner.fTravelTime = 0.4f;
		banner.goBackground = Build.Sprite("BannerBackground", banner.gameObject, "banner").gameObject;
		banner.goLabel = Build.Label("BannerLabel", banner.gameObject, "").gameObject;
		// The banner's parts start hidden.
		banner.goBackground.SetActive(false);
		banner.goLabel.SetActive(false);
		gameUI.uibBanner = banner;

		Cameras();
		Scenery();
	}

	// The ground tiles, the water, the hole, the references and the bounds; returns each ground type's physic material.
	static Dictionary<GroundType, PhysicMaterial> Course()
	{
		GameObject course = Build.Obj("Course", null);
		Dictionary<GroundType, PhysicMaterial> materials = new Dictionary<GroundType, PhysicMaterial>();
		// One physic material per ground type, shared by every tile of that type. Rules maps each
		// material back to its type, so the material a ball touches is what tells the ground
		// apart.
		foreach (GroundType type in dragFactors.Keys) materials[type] = new PhysicMaterial(type.ToString());
		foreach (var tile in tiles)
		{
			// Every tile is a box from y = −10 up to y = 0, so all tops are level. For example,
			// the tee box is centred at (0, −5, 0) with size (80, 10, 60).
			BoxCollider box = Box(tile.type.ToString(), course, new Vector3(tile.x0, -10, tile.z0), new Vector3(tile.x1, 0, tile.z1));
			box.gameObject.layer = Layers.groundLayer;
			box.sharedMaterial = materials[tile.type];
		}

		// water beside the fairway, on the right: a trigger reaching a little above the ground
		BoxCollider water = Box("Water", course, new Vector3(-520, -2, 80), new Vector3(-220, 1, 180));
		water.isTrigger = true;
		water.gameObject.layer = Layers.waterHazardLayer;

		// the hole: a small box in the green, its top at the green's height
		Box("Hole", course, v3Hole + new Vector3(-0.75f, -1, -0.75f), v3Hole + new Vector3(0.75f, 0, 0.75f)).gameObject.tag = "Hole";
		Build.Obj("HoleReference", course, v3Hole);
		tTeeReference = Build.Obj("TeeReference", course, v3Tee).transform;

		bounds = Build.Add<GolfCourseBounds>("GolfCourseBounds", null);
		bounds.polyLine = bounds.gameObject.AddComponent<PolyLine>();
		// The corners are listed in order round the edge: top-left, top-right, bottom-right,
		// bottom-left.
		bounds.polyLine.positions = new List<Vector3>
		{
			new Vector3(fTop, 0, fLeft), new Vector3(fTop, 0, fRight), new Vector3(fBottom, 0, fRight), new Vector3(fBottom, 0, fLeft)
		};
		// Only three corners get transforms; MiniMap reads exactly these three.
		bounds.tPosTopLeft = Build.Obj("TopLeft", bounds.gameObject, new Vector3(fTop, 0, fLeft)).transform;
		bounds.tPosTopRight = Build.Obj("TopRight", bounds.gameObject, new Vector3(fTop, 0, fRight)).transform;
		bounds.tPosBottomLeft = Build.Obj("BottomLeft", bounds.gameObject, new Vector3(fBottom, 0, fLeft)).transform;
		return materials;
	}

	static BoxCollider Box(string name, GameObject parent, Vector3 min, Vector3 max)
	{
		BoxCollider box = Build.Add<BoxCollider>(name, parent);
		// The centre is the midpoint and the size is max − min, so min must not exceed max on any
		// axis.
		box.transform.localPosition = (min + max) / 2;
		box.size = max - min;
		return box;
	}

	// GameUtilities (ground types, allowed clubs, target search) and the clubs.
	static void Rules(Dictionary<GroundType, PhysicMaterial> materials)
	{
		GameUtilities utilities = Build.Add<GameUtilities>("GameUtilities", null);
		utilities.physicMaterialToGroundTypeMapping = new List<PhysicMaterialToGroundTypeMapping>();
		foreach (KeyValuePair<GroundType, PhysicMaterial> pair in materials)
		{
			PhysicMaterialToGroundTypeMapping mapping = new PhysicMaterialToGroundTypeMapping();
			mapping.physicMaterial = pair.Value;
			mapping.groundType = pair.Key;
			utilities.physicMaterialToGroundTypeMapping.Add(mapping);
		}
		utilities.allowedClubTypesOnGroundTypes = new List<AllowedClubTypesOnGroundTypes>
		{
			Allowed(GroundType.TeeBox, GolfClubType.Driver, GolfClubType.Wood, GolfClubType.Iron, GolfClubType.Wedge),
			Allowed(GroundType.Fairway, GolfClubType.Wood, GolfClubType.Iron, GolfClubType.Wedge),
			Allowed(GroundType.Rough, GolfClubType.Iron, GolfClubType.Wedge),
			Allowed(GroundType.Sand, GolfClubType.Wedge),
			Allowed(GroundType.Green, GolfClubType.Putter),
			Allowed(GroundType.Forest, GolfClubType.Iron, GolfClubType.Wedge),
		};
		utilities.coneAngleForRecommendedTargetedPosition = 40;
		utilities.numberOfHorizontalRaycastsForRecommendedTargetedPosition = 8; // even: the straight line to the hole is one of them
		utilities.numberOfVerticalRaycastsForRecommendedTargetedPosition = 3;

		GolfClubs clubs = Build.Add<GolfClubs>("GolfClubs", null);
		clubs.clubs = new List<GolfClubData>
		{
			Club("Driver", GolfClubType.Driver, 100, 220, 20, 20),
			Club("Wood", GolfClubType.Wood, 80, 180, 25, 15),
			Club("Iron", GolfClubType.Iron, 40, 140, 30, 12),
			Club("Wedge", GolfClubType.Wedge, 5, 70, 45, 10),
			Club("Putter", GolfClubType.Putter, 1, 25, 0, 3),
		};
	}

	static AllowedClubTypesOnGroundTypes Allowed(GroundType groundType, params GolfClubType[] clubTypes)
	{
		AllowedClubTypesOnGroundTypes allowed = new AllowedClubTypesOnGroundTypes();
		allowed.groundType = groundType;
		allowed.clubTypes = new List<GolfClubType>(clubTypes);
		return allowed;
	}

	// A club whose power 0 sends the ball about min metres and power 1 about max, where it comes to rest: the first landing is
	// at v² sin 2θ / g world units (metres × 5), so the curve holds several keys. A putt's roll grows with its launch speed.
	static GolfClubData Club(string name, GolfClubType type, float min, float max, float driveAngle, float drift)
	{
		GolfClubData club = new GolfClubData();
		club.name = name;
		club.type = type;
		club.DriveRangeMeters = new Vector2(min, max);
		club.driveAngle = driveAngle;
		club.accuracyMaxDriftAngle = drift;
		Keyframe[] keys = new Keyframe[9];
		for (int i = 0; i < keys.Length; i++)
		{
			// Nine keys at powers 0, 0.125, …, 1, each taking its distance by straight
			// interpolation between min and max.
			float power = i / 8f;
			float metres = Mathf.Lerp(min, max, power);
			// The launch speed inverts the landing range v² sin 2θ / g. Metres are turned into
			// world units (× 5) and shortened by fRestPerCarry, because the ball rolls on past its
			// first landing. For the driver at power 1: 220 m is 1100 units, 1100 × 9.81 / 1.44 ≈
			// 7494, divided by sin 40° ≈ 0.643 gives ≈ 11658, so about 108 units/s. A drive angle
			// of 0 would make the sine 0 and divide by zero, so angle 0 takes the putt branch
			// instead.
			float speed = driveAngle > 0 ? Mathf.Sqrt(metres * 5 * 9.81f / fRestPerCarry / Mathf.Sin(2 * driveAngle * Mathf.Deg2Rad))
				: (metres + fPuttOverrunMetres) * fPuttSpeedPerMetre;
			keys[i] = new Keyframe(power, speed);
		}
		club.golfVelocityCurve = new AnimationCurve(keys);
		return club;
	}

	// The golf ball prefab: a sphere whose rigidbody waits kinematic until the first shot.
	static GameObject Ball()
	{
		GameObject go = Build.Obj("Ball", null);
		go.AddComponent<SphereCollider>().radius = 0.25f;
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.drag = 0;
		body.angularDrag = 0.05f;
		GolfBall ball = go.AddComponent<GolfBall>();
		ball.dragIncreaseFactorsOverGroundType = new List<GolfBall.DragIncreaseOverGroundType>();
		// This walks every GroundType value, not only the ones in dragFactors. Types without an
		// entry get a factor of 10.
		foreach (GroundType type in Enum.GetValues(typeof(GroundType)))
		{
			GolfBall.DragIncreaseOverGroundType factor = new GolfBall.DragIncreaseOverGroundType();
			factor.groundType = type;
			factor.dragIncreaseFactor = dragFactors.ContainsKey(type) ? dragFactors[type] : 10f;
			ball.dragIncreaseFactorsOverGroundType.Add(factor);
		}
		ball.lowVelocityInducedDragThreshold = 2;
		ball.lowVelocityInducedDragIncreaseFactor = 10;
		EngineHost.MarkAsset(go);
		return go;
	}

	// The normal swing widget: power, then accuracy, each a FloatBar shown by its indicator.
	static NormalSwingManager NormalSwing(GameObject widgets)
	{
		NormalSwingManager normal = Build.Add<NormalSwingManager>("NormalSwing", widgets);
		GameObject go = normal.gameObject;
		normal.goBackground = Build.Sprite("SwingBackground", go, "swing_background").gameObject;
		normal.goForeground = Build.Sprite("SwingForeground", go, "swing_foreground").gameObject;
		normal.goDistanceMarker = Build.Sprite("SwingDistanceMarker", go, "distance_marker").gameObject;
		normal.goIndicator = Build.Sprite("SwingIndicator", go, "swing_needle").gameObject;
		// The power bar moves the needle and the distance marker; the accuracy bar below reuses
		// the same distance marker.
		normal.syncPower = Bar("PowerBar", go, normal.goIndicator, normal.goDistanceMarker);
		normal.syncPower.uisProgressBar = normal.goForeground.AddComponent<UISlider>();
		normal.syncAccuracy = Bar("AccuracyBar", go, Build.Sprite("AccuracyIndicator", normal.goBackground, "accuracy_needle").gameObject, normal.goDistanceMarker);
		return normal;
	}

	static PutterSwingManager PutterSwing(GameObject widgets)
	{
		PutterSwingManager putter = Build.Add<PutterSwingManager>("PutterSwing", widgets);
		GameObject go = putter.gameObject;
		putter.goBackground = Build.Sprite("PuttBackground", go, "putt_background").gameObject;
		putter.goForeground = Build.Sprite("PuttForeground", go, "putt_foreground").gameObject;
		putter.goThumb = Build.Sprite("PuttThumb", go, "putt_thumb").gameObject;
		putter.goDistanceMarker = Build.Sprite("PuttDistanceMarker", go, "distance_marker").gameObject;
		putter.syncPower = Bar("PuttPowerBar", go, putter.goThumb, putter.goDistanceMarker);
		putter.syncPower.uisProgressBar = putter.goForeground.AddComponent<UISlider>();
		return putter;
	}

	// A FloatBar (about one sweep a second) and the indicator synced to it, both disabled until the swing uses them.
	static SyncIndicatorToFloatBar Bar(string name, GameObject parent, GameObject indicator, GameObject distanceIndicator)
	{
		FloatBar bar = Build.Add<FloatBar>(name, parent);
		bar.fSpeed = 1;
		bar.enabled = false;
		SyncIndicatorToFloatBar sync = bar.gameObject.AddComponent<SyncIndicatorToFloatBar>();
		sync.floatBar = bar;
		sync.goIndicator = indicator;
		sync.goDistanceIndicator = distanceIndicator;
		sync.fMinLevel = 0;
		sync.fMaxLevel = 1;
		// As the bar's level goes from 0 to 1, the indicator turns from +90° to −90° and moves
		// from −150 to 150.
		sync.qStartRotation = Quaternion.Euler(0, 0, 90);
		sync.qEndRotation = Quaternion.Euler(0, 0, -90);
		sync.fStartPos = -150;
		sync.fEndPos = 150;
		sync.enabled = false;
		return sync;
	}

	// The map button with the mini map: its background (its scale is the map's size in pixels), markers and the course's corners.
	static MiniMapIndicator MiniMap(GameObject hud, GameObject goGrid)
	{
		GameObject go = Build.Button("Map", hud, null);
		go.AddComponent<BoxCollider>();
		MiniMapIndicator map = go.AddComponent<MiniMapIndicator>();
		map.goBackGround = Build.Sprite("MiniMapBackground", go, "").gameObject;
		map.goBackGround.transform.localScale = new Vector3(100, 250, 1);
		map.goHoleMarker = Build.Sprite("HoleMarker", go, "hole_marker").gameObject;
		map.goBallMarker1 = Build.Sprite("BallMarker1", go, "ball_marker1").gameObject;
		map.goBallMarker2 = Build.Sprite("BallMarker2", go, "ball_marker2").gameObject;
		map.goBallMarker3 = Build.Sprite("BallMarker3", go, "ball_marker3").gameObject;
		map.goBallMarker4 = Build.Sprite("BallMarker4", go, "ball_marker4").gameObject;
		map.goTargetGridMarker = Build.Sprite("TargetGridMarker", go, "target_marker").gameObject;
		map.goTargetGridReference = goGrid;
		map.goTopLeft = bounds.tPosTopLeft.gameObject;
		map.goTopRight = bounds.tPosTopRight.gameObject;
		map.goBottomLeft = bounds.tPosBottomLeft.gameObject;
		return map;
	}

	// The main camera, high behind the tee looking down the hole, with its start transition and ball-flight followers.
	static void Cameras()
	{
		GameObject from = Build.Obj("CameraStart", null, new Vector3(-300, 600, 0));
		from.transform.forward = new Vector3(-0.5f, -1, 0);
		GameObject to = Build.Obj("CameraTee", null, new Vector3(300, 250, 0));
		// CameraTee aims at a point 200 units short of the hole, (−500, 0, 0), so from (300, 250,
		// 0) its direction is (−800, −250, 0).
		to.transform.forward = v3Hole + new Vector3(200, 0, 0) - to.transform.position;

		// The main camera starts in CameraTee's pose, the end point of the start transition.
		GameObject go = Build.Obj("Main Camera", null, to.transform.position);
		go.transform.forward = to.transform.forward;
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		CameraManager manager = go.AddComponent<CameraManager>();
		manager.tccStart = go.AddComponent<TransitionCameraController>();
		manager.tccStart.from = from.transform;
		manager.tccStart.to = to.transform;
		manager.tccStart.duration = 2;
		manager.tccStart.enabled = false;
		manager.bfccBallFlight = go.AddComponent<BallFlightCameraController>();
		manager.bfccBallFlight.firstVariantDuration = 1.5f;
		manager.bfccBallFlight.variants = new List<CameraController>();
		// Two follow variants for the ball-flight controller, each disabled until it is picked.
		for (int i = 0; i < 2; i++)
		{
			CamFollowWithStartingOffset follow = go.AddComponent<CamFollowWithStartingOffset>();
			follow.enabled = false;
			manager.bfccBallFlight.variants.Add(follow);
		}
		manager.bfccBallFlight.enabled = false;
	}

	static void Audio()
	{
		GameAudio audio = Build.Add<GameAudio>("GameAudio", null);
		audio.environmentAudioClips = Build.Sounds("Birds", 30);
		audio.golfBallEnteredHoleAudioClipsSlow = Build.Sounds("HoleSlow", 1);
		audio.golfBallEnteredHoleAudioClipsFast = Build.Sounds("HoleFast", 1);
		audio.ballEnteredHoleFastThreshold = 20;
		audio.golfBallHitWaterAudioClipsSlow = Build.Sounds("SplashSlow", 1);
		audio.golfBallHitWaterAudioClipsFast = Build.Sounds("SplashFast", 1);
		audio.ballHitWaterFastThreshold = 30;
		audio.golfBallHitSandAudioClipsSlow = Build.Sounds("SandSlow", 0.5f);
		audio.golfBallHitSandAudioClipsFast = Build.Sounds("SandFast", 0.5f);
		audio.ballHitSandFastThreshold = 20;
		audio.badShotAudioClips = Build.Sounds("BadShot", 1);
		audio.badShotAccuracyThreshold = 0.5f;
		audio.golfBallShootFastAudioClips = Build.Sounds("ShootFast", 1);
		audio.golfBallShootMediumAudioClips = Build.Sounds("ShootMedium", 1);
		audio.golfBallShootSlowAudioClips = Build.Sounds("ShootSlow", 1);
		audio.shootFastPowerThreshold = 0.7f;
		audio.shootMediumPowerTreshold = 0.3f;
	}

	static void Particles()
	{
		GameParticles particles = Build.Add<GameParticles>("GameParticles", null);
		particles.sandParticlesPrefab = ParticlePrefab("SandParticles");
		particles.grassParticlesPrefab = ParticlePrefab("GrassParticles");
		particles.roughParticlesPrefab = ParticlePrefab("RoughParticles");
		particles.waterParticlesPrefab = ParticlePrefab("WaterParticles");
		particles.groundCollisionParticleSpawnVelocityThreshold = 5;
	}

	static GameObject ParticlePrefab(string name)
	{
		GameObject go = Build.Obj(name, null);
		EngineHost.SetDuration(go.AddComponent<ParticleSystem>(), 0.5f);
		EngineHost.MarkAsset(go);
		return go;
	}

	// The scenery scripts: a plane flying over, the ball marker particle, the sun, a spectator's material variations.
	static void Scenery()
	{
		PlaneManager planes = Build.Add<PlaneManager>("PlaneManager", null);
		planes.theplane = Build.Obj("Aeroplane", planes.gameObject);
		planes.startpoint = Build.Obj("PlaneStart", planes.gameObject, new Vector3(-1200, 300, -800)).transform;
		planes.endpoint = Build.Obj("PlaneEnd", planes.gameObject, new Vector3(400, 300, 800)).transform;
		planes.fTravelTime = 40;

		GolfBallParticle marker = Build.Add<GolfBallParticle>("BallMarkerParticle", null);
		marker.gameObject.AddComponent<ParticleSystem>();
		// The marker particle starts on the tee reference.
		marker.golfBallT = tTeeReference;
		marker.visibleStartDistance = 50;
		marker.visibleTransitionDistance = 100;

		RuntimeLightSettings sun = Build.Add<RuntimeLightSettings>("Sun", null);
		sun.gameObject.AddComponent<Light>();
		sun.lightColor = new Color(1, 0.95f, 0.85f);
		sun.lightIntensity = 0.8f;
		sun.shadowStrength = 0.6f;

		CharacterMaterialVariation spectator = Build.Add<CharacterMaterialVariation>("Spectator", null);
		spectator.transform.position = new Vector3(-640, 0, 90);
		spectator.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Build.Mat("Spectator0");
		spectator.materialVariations = new List<Material> { Build.Mat("Spectator0"), Build.Mat("Spectator1"), Build.Mat("Spectator2") };
	}
}
