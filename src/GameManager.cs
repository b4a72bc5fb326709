/*
 * Runs a turn-based golf hole. Start spawns a character for each player, places every ball on the
 * ground under the tee and starts the first turn once the camera transition ends. StartSwing hands
 * input to the putt widget on the green or the swing widget elsewhere. That widget calls
 * ShootGolfBallWithPowerAndAccuracy, and HitGolfBall launches the ball when the swing animation
 * raises its hit event. WaitForBallToSettle then watches the ball until it stops or leaves the
 * course, while water, out of bounds and the hole cut it short. EndCurrentTurn saves the ball
 * position and gives the turn to the unfinished player farthest from the hole, with static events
 * announcing each stage.
 */
using GameServer.Common.APIInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Set true when the map button switches to overview aiming, false when it switches back to
    /// pre-swing controls.
    /// </summary>
    public bool bIsInMapMode;
    public GameObject playerPrefab;

    /// <summary>
    /// Index into GameStatic.players of the player whose turn it is; ChooseNextPlayer sets it to -1
    /// if every player has holed out, which CurrentPlayerCharacter reports as null.
    /// </summary>
    int currentPlayerIndex;

    [NonSerialized]
    public Transform holeReference;
    [NonSerialized]
    public Transform teeReference;
    /// <summary>
    /// Ground point under the tee raised by the ball's scaled radius; Start copies it into every
    /// player's golfBallPosition, so all players begin from the same spot.
    /// </summary>
    Vector3 teePosition;

    public InGameUIScript GameUI;

    public PreSwingControlMain preSwingControlMain;
    public SwingControlMain swingControlMain;
    public PuttControlMain puttControlMain;
    public GameInfoPanelControl gameInfoPanelControl;
    public OverviewAimControl overviewAimControl;

    public GameObject mapButtonGO;

    bool gameEnded = false;

    #region GolfBallReferences
    [NonSerialized]
    public GameObject golfBall;
    public GameObject golfBallPrefab;
    #endregion

    [Tooltip("How slow must the ball be moving before we consider it's slow enough to be 'stopped'."), SerializeField]
    public float golfBallSleepVelocityThreshold;
    [Tooltip("How slow must the ball be spinning on its own center before we consider it's slow enough to be 'stopped'."), SerializeField]
    public float golfBallSleepAngularVelocityThreshold;
    [Tooltip("How long the above thresholds must be triggered before we consider the ball completely 'stopped'."), SerializeField]
    public float golfBallSleepThresholdTriggerDuration;
    /// <summary>
    /// Adds up Time.deltaTime while both ball speeds are under their thresholds, and the ball
    /// counts as stopped once it reaches golfBallSleepThresholdTriggerDuration.
    /// </summary>
    float golfBallSleepThresholdTriggerTimer = 0;

    /// <summary>
    /// Power and accuracy are kept here because the ball is launched later, in HitGolfBall, when
    /// the swing animation reaches impact.
    /// </summary>
    float shootPower = 0.0f;
    float shootAccuracy = 0.0f;

    // EVENTS
    public static Action GameStartEvent;
    public static Action PreSwingEvent;

    /// <summary>
    /// Receives the accuracy as the widget passed it, while GolfBallShotEvent receives the stored,
    /// negated shootAccuracy.
    /// </summary>
    public static Action<float, float> ShootWithPowerAndAccuracyEvent;
    public static Action<GolfClubData, float, float> GolfBallShotEvent;
    public static Action GolfBallStoppedEvent;

    public static Action CurrentTurnEndedEvent;

    /// <summary>
    /// Which of these collision events fires is decided in GolfBallCollisionEventHandler, checking
    /// the hole tag first, then the ground layer, then anything else.
    /// </summary>
    public static Action<Collision> GolfBallEnteredHoleEvent;
    public static Action<GroundType, Collision> GolfBallHitGroundEvent;
    public static Action<Vector3, Vector3> GolfBallHitWaterHazardEvent;
    public static Action<Vector3, Vector3> GolfBallWentOutOfBoundsEvent;
    public static Action<Collision> GolfBallOtherCollisionEvent;

    public static Action<bool> OverviewToggledEvent;

    public static Action<List<Player>> EndGameEvent;

	string sServerOutput = string.Empty;
	public static string sPin = string.Empty;

    private void BrivalixTest()
    {

    }

	/// <summary>
	/// Formats the arguments with string.Format and passes the result to Output.
	/// </summary>
	private void Log (string Format, params object[] sStrings)
	{
		string sString = string.Format (Format, sStrings);
		Output (sString);
	}

	private void OnGUI ()
	{
	}

	private void Output (string s)
	{
		Debug.Log (s);
		// Each message is appended after a space, newline, space separator, so sServerOutput grows
		// for the life of this object.
		sServerOutput += " \n " + s;
	}

    public void ShowInGamePauseMenu(bool bShow)
    {
        GameUI.ShowPauseMenu(bShow);
    }

    /// <summary>
    /// Returns null instead of throwing when the player list is missing or the index is out of
    /// range, such as -1 after every player has holed out.
    /// </summary>
    public Player CurrentPlayerCharacter
    {
        get
        {
            if (GameStatic.players == null)
            {
                return null;
            }

            if (currentPlayerIndex < 0 || currentPlayerIndex >= GameStatic.players.Count)
            {
                return null;
            }

            return GameStatic.players[currentPlayerIndex];
        }
    }

    /// <summary>
    /// Looks up the current player's currentGolfClubIndex in the GolfClubs singleton list,
    /// returning null when there is no current player or the index falls outside that list.
    /// </summary>
    public GolfClubData CurrentPlayersGolfClub
    {
        get
        {
            if (CurrentPlayerCharacter == null)
            {
                return null;
            }

            if (CurrentPlayerCharacter.currentGolfClubIndex < 0 || CurrentPlayerCharacter.currentGolfClubIndex >= Singleton<GolfClubs>.Instance.clubs.Count)
            {
                return null;
            }

            return Singleton<GolfClubs>.Instance.clubs[CurrentPlayerCharacter.currentGolfClubIndex];
        }
    }

    /// <summary>
    /// Puts every input widget into its inactive state before Start runs, so no input is taken
    /// until StartPreSwing enables pre-swing controls.
    /// </summary>
    protected override void Awake()
    {
        Resources.UnloadUnusedAssets();

        // DISABLE SWING CONTROLS
        preSwingControlMain.Disable();

        swingControlMain.enabled = false;
        swingControlMain.MakeDormant();

        puttControlMain.enabled = false;
        puttControlMain.MakeDormant();

        overviewAimControl.enabled = false;
        overviewAimControl.OnDisable();

        UIEventListener.Get(mapButtonGO).onClick += MapClicked;

        // GolfBall's events are static, so OnDestroy must remove these handlers or the events
        // would keep calling into a destroyed manager.
        GolfBall.CollisionEnterEvent += GolfBallCollisionEventHandler;
        GolfBall.TriggerEnterEvent += GolfBallTriggerEventHandler;
    }

    protected override void OnDestroy()
    {
        // The map button may already be destroyed during scene teardown, so Unity's null check
        // guards the unsubscribe.
        if (mapButtonGO != null)
        {
            UIEventListener.Get(mapButtonGO).onClick -= MapClicked;
        }

        GolfBall.CollisionEnterEvent -= GolfBallCollisionEventHandler;
        GolfBall.TriggerEnterEvent -= GolfBallTriggerEventHandler;
    }

    /// <summary>
    /// Gives each player entry its own instance of playerPrefab. goPlayer must be set in the first
    /// loop before the later passes set materials, hide the characters and reset them for the hole.
    /// </summary>
    private void CreatePlayers()
    {
        for (int i = 0; i < GameStatic.players.Count; i++)
        {
            GameObject player = Instantiate(playerPrefab) as GameObject;

            GameStatic.players[i].goPlayer = player;
        }

        GameStatic.players.ForEach(
            x => x.SetPlayerMaterial()
        );

        GameStatic.players.ForEach(
            x => x.goPlayer.SetActive(false)
        );

        GameStatic.players.ForEach(
            x => x.ResetForNewHole()
        );
    }

	// Use this for initialization
	void Start()
    {
        GameUI.SettingUpGame();
        
        CreatePlayers();

        // The tournament-entry achievement is checked only when starting the first hole.
        if (HoleInfo.Instance.holeNumber == 1)
        {
            EvaluateEnterTournamentAchievement();
        }

        currentPlayerIndex = 0;
        // Both references must be found before the tee raycast and before StartGame, because
        // PrepareForPreSwing aims using holeReference.
        holeReference = GameObject.Find("HoleReference").transform;
        teeReference = GameObject.Find("TeeReference").transform;

        // raycast down from teeReference and calculate teePosition so the ball spawns on ground
        RaycastHit hit;
        // Casts straight down without a distance limit, hitting only colliders on the ground layer
        // because of the 1 << groundLayer mask.
        if (Physics.Raycast(new Ray(teeReference.position, Vector3.down), out hit, float.MaxValue, 1 << Layers.groundLayer))
        {
            teePosition = hit.point;
            // Raises the ball by its world radius so it rests on the ground instead of sinking
            // into it; for example, a collider radius of 0.5 with a y scale of 0.1 lifts it 0.05
            // units.
            teePosition += Vector3.up * (golfBallPrefab.collider as SphereCollider).radius * golfBallPrefab.transform.localScale.y;
        }
        else
        {
            Debug.LogWarning("Could not find ground below teeReference. Using teeReference.position for teePosition.");
            teePosition = teeReference.position;
        }

        GameStatic.players.ForEach(
            x => x.golfBallPosition = teePosition
        );

        // The ball is created at player 0's position, which equals teePosition, and must exist
        // before StartGame because PrepareForPreSwing moves it.
        golfBall = Instantiate(golfBallPrefab, CurrentPlayerCharacter.golfBallPosition, Quaternion.identity) as GameObject;

        StartGame();

        SetAimPosition();

        GameUI.SetUpGameUI();
    }

    /// <summary>
    /// Subscribes to the camera completion event before raising GameStartEvent, so a transition
    /// that completes during GameStartEvent's handlers is still caught.
    /// </summary>
    private void StartGame()
    {
        PrepareForPreSwing(false);

        CameraManager.GameStartCameraTransitionCompleteEvent += GameStartCameraTransitionCompleteEventHandler;

        if(GameStartEvent != null)
        {
            GameStartEvent();
        }
    }

    void GameStartCameraTransitionCompleteEventHandler()
    {
        // Unsubscribes at once so later camera transitions do not start another pre-swing.
        CameraManager.GameStartCameraTransitionCompleteEvent -= GameStartCameraTransitionCompleteEventHandler;

        StartPreSwing();
    }

    /// <summary>
    /// Sets up the current player's next stroke: puts ball and character at the player's saved ball
    /// position, picks a target, then picks and shows a club. A reshot after water or out of bounds
    /// comes here with bIsReshot true before EndCurrentTurn has saved a new position, so the ball
    /// goes back to where that shot was played.
    /// </summary>
    private void PrepareForPreSwing(bool bIsReshot)
    {
        // send current player data to game ui
        GameUI.SetPlayer(CurrentPlayerCharacter);

        // set golf ball position to player ball position
        golfBall.transform.position = CurrentPlayerCharacter.golfBallPosition;

        // set player position to golf ball position
        CurrentPlayerCharacter.goPlayer.transform.position = golfBall.transform.position;

        // show player character
        CurrentPlayerCharacter.goPlayer.SetActive(true);

        // reset player anim to zeroeth frame
        Utilities.SetAnimationNormalizedTime(CurrentPlayerCharacter.goPlayer.animation, 0);

        // if AI and this is a reshot
        bool bIsAI = (CurrentPlayerCharacter is AIPlayer);
        Vector3 v3TargetPos = new Vector3();
        // On a reshot an AI player moves to the next alternative target instead of reusing the
        // recommended one it just missed with.
        if (bIsReshot && bIsAI)
        {
            v3TargetPos = GameStatic.CurrentTargetAlternatives.GetNextTarget();
        }
        else
        {
            v3TargetPos = Singleton<GameUtilities>.Instance.GetRecommendedTargetedPosition(holeReference, golfBall.transform);
        }
        CurrentPlayerCharacter.AimedPosition = v3TargetPos;

        // Draws a 300-unit white vertical marker at the target, visible in the scene view for 10
        // seconds.
        Debug.DrawLine(v3TargetPos, v3TargetPos + Vector3.up * 300, Color.white, 10);

        // calculate distance to aim at
        float scaledDistanceToAimAt = Utilities.GetScaledWorldDistance(v3TargetPos, golfBall.transform.position);

        // calculate ground type we're standing on
        GroundType currentTerrainType = Singleton<GameUtilities>.Instance.GetGroundTypeUnderGolfBall(golfBall.transform);

        // initialise club to driver
        GolfClubData recommendedClub = Singleton<GameUtilities>.Instance.GetDriver();

        // calculate best club to use for the ball drive
        if (CurrentPlayerCharacter.bHasTeedOff)
        {
            // Until EndCurrentTurn first sets bHasTeedOff, the driver is kept, even on a reshot
            // from the tee; after that the club is chosen by distance and ground type.
            recommendedClub = Singleton<GameUtilities>.Instance.GetOptimalGolfClubForDistanceOnGroundType(scaledDistanceToAimAt, currentTerrainType);
        }

        // set player club index to best club found
        CurrentPlayerCharacter.currentGolfClubIndex = Singleton<GolfClubs>.Instance.clubs.IndexOf(recommendedClub);

        // spawn club in the players hands
        Singleton<GameUtilities>.Instance.SpawnClubInPlayersHands(CurrentPlayerCharacter, Singleton<GolfClubs>.Instance.clubs[CurrentPlayerCharacter.currentGolfClubIndex]);

        // highlight ui button that is the club we will use for this swing
        SetClubIndicator();

        // set player character into the golf start position ready to swing
        CurrentPlayerCharacter.goPlayer.GetComponent<PlayerCharacter>().StartPreSwingIdle(CurrentPlayersGolfClub.type);
    }

    public void SetClubIndicator()
    {
        GameUI.SetClubIndicator(CurrentPlayersGolfClub);
    }

    public Vector3 GetHolePosition()
    {
        return holeReference.position;
    }

    public Vector3 GetTeePosition()
    {
        return teeReference.position;
    }

    public Vector3 GetObjectBallPosition()
    {
        return golfBall.transform.position;
    }

    private void StartPreSwing()
    {
        // Enabling pre-swing controls is what hands input to the player; StartSwing disables them
        // again.
        preSwingControlMain.Enable();

        if(PreSwingEvent != null)
        {
            PreSwingEvent();
        }
    }

    public void StartSwing()
    {
        // Pre-swing input is shut off before a swing widget takes over.
        preSwingControlMain.Disable();

        // if the ball is on the green enable putt controls
        GroundType groundTypeUnderBall = Singleton<GameUtilities>.Instance.GetGroundTypeUnderGolfBall(golfBall.transform);
        // The green gets the putting widget and every other ground type gets the full swing
        // widget; ShootGolfBallWithPowerAndAccuracy repeats this check and, with the ball not
        // moved in between, disables the same widget.
        if (groundTypeUnderBall == GroundType.Green)
        {
            puttControlMain.InitialiseSwing();
        }
        else
        {
            swingControlMain.InitialiseSwing();
        }
    }

    public void MakeSwingWidgetDormant(SwingControlMain.SwingType eType)
    {
        // SwingType values other than Normal and Putting fall through the switch and change
        // nothing.
        switch (eType)
        {
            case SwingControlMain.SwingType.Normal:
                swingControlMain.MakeDormant();
                break;
            case SwingControlMain.SwingType.Putting:
                puttControlMain.MakeDormant();
                break;
        }
    }

    public void ShootGolfBallWithPowerAndAccuracy(float power, float accuracy)
    {
        GroundType groundTypeUnderBall = Singleton<GameUtilities>.Instance.GetGroundTypeUnderGolfBall(golfBall.transform);

        if (groundTypeUnderBall == GroundType.Green)
        {
            puttControlMain.enabled = false;
        }
        else
        {
            swingControlMain.enabled = false;
        }

        shootPower = power;

        // make shootAccuracy a negative because the player at the
        // tee will be facing the way the ball starts rolling
		shootAccuracy = accuracy * -1.0f;

        PlayerCharacter playerChar = CurrentPlayerCharacter.goPlayer.GetComponent<PlayerCharacter>();
        // HitGolfBall unsubscribes itself, so each swing animation launches the ball once.
        playerChar.HitGolfBallEvent += HitGolfBall;
        playerChar.PlaySwingAnimationWithPower(shootPower, CurrentPlayersGolfClub.type);

        if (ShootWithPowerAndAccuracyEvent != null)
        {
            ShootWithPowerAndAccuracyEvent(power, accuracy);
        }
    }

    // subscribed to the HitGolfBallEvent in the ShootGolfBallWithPowerAndAccuracy member function
    void HitGolfBall()
    {
        // Unsubscribing first means another hit event from the same animation cannot launch the
        // ball a second time.
        CurrentPlayerCharacter.goPlayer.GetComponent<PlayerCharacter>().HitGolfBallEvent -= HitGolfBall;

        CurrentPlayerCharacter.shotCount++;
        // shotTaken lets GolfBallReachedHole ignore hole contact when this player has not struck
        // the ball this turn; EndCurrentTurn clears it.
        CurrentPlayerCharacter.shotTaken = true;
        // get how fast the ball will drive away
        float velocity = CurrentPlayersGolfClub.golfVelocityCurve.Evaluate(shootPower);

        // now calculate actual velocity vector
        // work out which direction the ball will travel in in the x/z plane
        Vector3 driveVelocityDir = CurrentPlayerCharacter.AimedPosition - golfBall.transform.position;
        // Flattening before normalizing keeps any height difference to the target out of the aim,
        // so pitch comes only from the club's driveAngle.
        driveVelocityDir.y = 0;
        driveVelocityDir.Normalize();

        // rotate this direction according to the accuracyDirectionNormalised
        float xzPlaneAngle = Mathf.Atan2(driveVelocityDir.z, driveVelocityDir.x);
        // Because shootAccuracy was stored negated, the two signs cancel and the angle grows by
        // accuracy times accuracyMaxDriftAngle; for example, accuracy 0.5 with a 10 degree maximum
        // turns the aim 5 degrees in the x/z plane.
        xzPlaneAngle += -1.0f * shootAccuracy * CurrentPlayersGolfClub.accuracyMaxDriftAngle * Mathf.Deg2Rad;
        driveVelocityDir.x = Mathf.Cos(xzPlaneAngle);
        driveVelocityDir.z = Mathf.Sin(xzPlaneAngle);

        // rotate this according to player drive angle value
        float pitchDriveAngle = CurrentPlayersGolfClub.driveAngle;
        // Keeps the vector at unit length: a 30 degree driveAngle gives 0.866 of the flat
        // direction plus 0.5 upward.
        Vector3 driveDir = driveVelocityDir * Mathf.Cos(pitchDriveAngle * Mathf.Deg2Rad) + Vector3.up * Mathf.Sin(pitchDriveAngle * Mathf.Deg2Rad);

        // multiply with velocity value to get velocity
        Vector3 velocityVector = driveDir * velocity;

        GolfBall gb = golfBall.GetComponent<GolfBall>();
        // Drag is reset before launch and again in EndCurrentTurn, so each shot starts from the
        // same drag values.
        gb.ResetDragValues();

        // set golf ball velocity
        golfBall.rigidbody.isKinematic = false;
        golfBall.rigidbody.velocity = velocityVector;

        AddShotToPlayerGameData(CurrentPlayersGolfClub, shootPower, shootAccuracy, CurrentPlayerCharacter.goPlayer.transform.position, 
                                CurrentPlayerCharacter.goPlayer.transform.eulerAngles);

        if (GolfBallShotEvent != null)
        {
            GolfBallShotEvent(CurrentPlayersGolfClub, shootPower, shootAccuracy);
        }

        GameUI.ResetShotButton();
        // Started by name so the water and hole handlers can stop it with StopCoroutine by the
        // same name.
        StartCoroutine("WaitForBallToSettle");
    }

    /// <summary>
    /// The parameters share names with the class's field and property, so inside this method those
    /// names refer to the arguments.
    /// </summary>
    void AddShotToPlayerGameData(GolfClubData CurrentPlayersGolfClub, float shootPower, float shootAccuracy, Vector3 v3Position, Vector3 v3Rotation)
    {
        ShotData NewShotData = new ShotData();
        // Only Challenge tournaments give the shot an ID, taken from the challenge data.
        if (GameStatic.tournament == GameStatic.Tournament.Challenge)
        {
            NewShotData.ID = GameStatic.cdChallengeData.sEmail;
        }

        NewShotData.CurrentTournament = GameStatic.tournament;
        NewShotData.iHoleIndex = GameStatic.iCurrentHoleIndex;
        NewShotData.CurrentPlayersGolfClub = CurrentPlayersGolfClub;
        NewShotData.fShootPower = shootPower;
        NewShotData.fShootAccuracy = shootAccuracy;

        NewShotData.v3Position = v3Position;
        NewShotData.v3Rotation = v3Rotation;

        CurrentPlayerCharacter.AddShot(NewShotData);
    }

	/// <summary>
	/// Converts only the current player's HoleData entries, one output element per entry in the
	/// same order, with position and Euler rotation split into separate components.
	/// </summary>
	public DemoGamePlayData[] GetGameData()
    {
		DemoGamePlayData[] arrDemoGamePlayData = new DemoGamePlayData[CurrentPlayerCharacter.HoleData.Count];
		for(int iHoleDataIndex = 0; iHoleDataIndex < CurrentPlayerCharacter.HoleData.Count; ++iHoleDataIndex)
        {
			DemoGamePlayData NewDemoGamePlayData = new DemoGamePlayData();
			NewDemoGamePlayData.Accuracy = CurrentPlayerCharacter.HoleData[iHoleDataIndex].fShootAccuracy;
			NewDemoGamePlayData.Power = CurrentPlayerCharacter.HoleData[iHoleDataIndex].fShootPower;
			NewDemoGamePlayData.PosX = CurrentPlayerCharacter.HoleData[iHoleDataIndex].v3Position.x;
			NewDemoGamePlayData.PosY = CurrentPlayerCharacter.HoleData[iHoleDataIndex].v3Position.y;
			NewDemoGamePlayData.PosZ = CurrentPlayerCharacter.HoleData[iHoleDataIndex].v3Position.z;
			NewDemoGamePlayData.RotX = CurrentPlayerCharacter.HoleData[iHoleDataIndex].v3Rotation.x;
			NewDemoGamePlayData.RotY = CurrentPlayerCharacter.HoleData[iHoleDataIndex].v3Rotation.y;
			NewDemoGamePlayData.RotZ = CurrentPlayerCharacter.HoleData[iHoleDataIndex].v3Rotation.z;
			arrDemoGamePlayData[iHoleDataIndex] = NewDemoGamePlayData;
		}
		return arrDemoGamePlayData;
	}

    IEnumerator WaitForBallToSettle()
    {
        // Uses player 0's shot count, whoever is playing, so the check passes while that player is
        // on their first stroke.
        if (GameStatic.players[0].shotCount == 1)
        {
            EvaluateFirstShotAchievement();
        }

        // The ball was just set moving this frame but may still report sleeping until physics
        // steps, and the loop below would exit at once without this wait.
        while (golfBall.rigidbody.IsSleeping())
        {
            yield return null;
        }

        golfBallSleepThresholdTriggerTimer = 0;
        // Runs once per frame until the ball leaves the course, physics puts it to sleep, or the
        // slow-motion timer reaches its duration.
        while (true)
        {
            // check if the ball is out of bounds
            if (!GolfCourseBounds.instance.IsInCourse(golfBall.transform.position))
            {
                Debug.Log("OUT!");
                break;
            }

            if (golfBall.rigidbody.IsSleeping())
            {
                break;
            }

            // When linear speed is low but spin is still above its threshold, the timer neither
            // grows nor resets, so only rising linear speed clears the time already built up.
            if (golfBall.rigidbody.velocity.magnitude < golfBallSleepVelocityThreshold)
            {
                if (golfBall.rigidbody.angularVelocity.magnitude < golfBallSleepAngularVelocityThreshold)
                {
                    golfBallSleepThresholdTriggerTimer += Time.deltaTime;
                }
            }
            else
            {
                golfBallSleepThresholdTriggerTimer = 0;
            }

            if (golfBallSleepThresholdTriggerTimer >= golfBallSleepThresholdTriggerDuration)
            {
                // Forcing sleep makes a ball that is only crawling count as stopped for the next
                // turn.
                golfBall.rigidbody.Sleep();
                break;
            }

            yield return null;
        }

        // Landing position is checked with IsPositionOutOfBounds, a different query from the
        // IsInCourse test that ended the loop above.
        if (GolfCourseBounds.instance.IsPositionOutOfBounds(golfBall.transform.position))
        {
            if (GolfBallWentOutOfBoundsEvent != null)
            {
                Debug.Log("calling delegate");
                GolfBallWentOutOfBoundsEvent(golfBall.rigidbody.position, golfBall.rigidbody.velocity);
            }

            Debug.Log("Out of bounds!");
            golfBall.rigidbody.Sleep();

            GameUI.ShowBanner("Out Of Bounds");
            // Skips EndCurrentTurn, so the same player replays from their saved position and keeps
            // the stroke already counted.
            StartCoroutine(SetUpNextSwing(1.75f));
            yield break;
        }

        if (GolfBallStoppedEvent != null)
        {
            GolfBallStoppedEvent();
        }

        EndCurrentTurn();
    }

    IEnumerator SetUpNextSwing(float fWait)
    {
        Debug.Log("####### Inside set up next swing after out of bounds #######");
        // The pause leaves time to show the banner before the ball and character are reset.
        yield return new WaitForSeconds(fWait);
        PrepareForPreSwing(true);
        StartPreSwing();
    }

    void GolfBallTriggerEventHandler(Collider triggerCollider)
    {
        Debug.Log("Triggered!");

        // Only triggers on the water hazard layer are handled; any other trigger does nothing
        // here.
        if (triggerCollider.gameObject.layer == Layers.waterHazardLayer)
        {
            if (GolfBallHitWaterHazardEvent != null)
            {
                GolfBallHitWaterHazardEvent(golfBall.rigidbody.position, golfBall.rigidbody.velocity);
            }

            Debug.Log("Water Hazard!");
            // Stops the settle coroutine so it cannot also end the turn for this shot.
            StopCoroutine("WaitForBallToSettle");
            golfBall.rigidbody.Sleep();

            GameUI.ShowBanner("In The Water");
            StartCoroutine(SetUpNextSwing(1.75f));
        }
    }

    void GolfBallReachedHole()
    {
        // Once the game has ended, later hole contacts are ignored.
        if(gameEnded)
        {
            return;
        }

        // Skips contact when the current player has not struck the ball this turn.
        if(!CurrentPlayerCharacter.shotTaken)
        {
            return;
        }

        StopCoroutine("WaitForBallToSettle");

        CurrentPlayerCharacter.holeReached = true;

        bool allPlayersFinished = GameStatic.players.TrueForAll(
            x => x.holeReached
        );

        if (allPlayersFinished)
        {
            this.gameEnded = true;
            // Waiting a frame lets GolfBallEnteredHoleEvent, raised after this method returns,
            // reach its listeners before EndGameEvent.
            StartCoroutine(EndGameNextFrame());
        }
        else
        {
            golfBall.rigidbody.Sleep();
            EndCurrentTurn();
        }
    }

    public void RefreshBallIndicators()
    {
        GameUI.RefreshBallIndicators(GameStatic.players);
    }

    void EndCurrentTurn()
    {
        // Kinematic stops physics moving the ball until the next launch.
        golfBall.rigidbody.isKinematic = true;

        GolfBall gb = golfBall.GetComponent<GolfBall>();
        gb.ResetDragValues();

        CurrentPlayerCharacter.bHasTeedOff = true;
        // This saved position is where PrepareForPreSwing puts the ball for this player's next
        // stroke and where any reshot starts.
        CurrentPlayerCharacter.golfBallPosition = golfBall.transform.position;

        RefreshBallIndicators();

        CurrentPlayerCharacter.goPlayer.SetActive(false);

        CurrentPlayerCharacter.shotTaken = false;

        if (CurrentTurnEndedEvent != null)
        {
            CurrentTurnEndedEvent();
        }

        // Ranks are recalculated after every turn, before the next player is chosen.
        Singleton<GameUtilities>.Instance.CalculatePlayerRanks(GameStatic.players);

        ChooseNextPlayer();

        PrepareForPreSwing(false);
        StartPreSwing();
    }

    public void EndGame()
    {
        Debug.LogWarning("End game");

        // Disabling this component in EndGame stops Update, so the editor shortcut cannot end the
        // game twice.
        gameInfoPanelControl.enabled = false;

        if (EndGameEvent != null)
        {
            EndGameEvent(GameStatic.players);
        }

        enabled = false;
    }

    IEnumerator EndGameNextFrame()
    {
        yield return null;

        Singleton<GameUtilities>.Instance.CalculatePlayerRanks(GameStatic.players);
        EndGame();
    }

    /// <summary>
    /// Picks the player still playing whose ball is farthest from the hole; ties keep the lower
    /// index. For example, distances of 120 and 80 with a third player holed out give index 0.
    /// </summary>
    void ChooseNextPlayer()
    {
        Player nextPlayer = null;

        for (int pl = 0; pl < GameStatic.players.Count; pl++)
        {
            if (GameStatic.players[pl].holeReached)
            {
                continue;
            }

            if (nextPlayer == null)
            {
                nextPlayer = GameStatic.players[pl];
                continue;
            }

            float potentialNextPlayerDistToHole = Vector3.Distance(this.holeReference.position, GameStatic.players[pl].golfBallPosition);
            float nextPlayerDistToHole = Vector3.Distance(this.holeReference.position, nextPlayer.golfBallPosition);

            if (potentialNextPlayerDistToHole > nextPlayerDistToHole)
            {
                nextPlayer = GameStatic.players[pl];
            }
        }

        // With every player holed out, nextPlayer stays null and IndexOf returns -1.
        currentPlayerIndex = GameStatic.players.IndexOf(nextPlayer);
    }

    // subscribed to the GolfBall.CollisionEnterEvent
    void GolfBallCollisionEventHandler(Collision collision)
    {
        if (collision.collider.tag == "Hole")
        {
            Debug.Log("Golf ball entered hole!!");
            GolfBallReachedHole();

            if(GolfBallEnteredHoleEvent != null)
            {
                GolfBallEnteredHoleEvent(collision);
            }
        }
        else if (collision.gameObject.layer == Layers.groundLayer)
        {
            if (GolfBallHitGroundEvent != null)
            {
                // The ground type is worked out from the collider's physic material, and only when
                // someone is listening.
                GroundType golfBallGroundCollisionGroundType = Singleton<GameUtilities>.Instance.GetGroundTypeForPhysicMaterial(collision.collider.sharedMaterial);
                GolfBallHitGroundEvent(golfBallGroundCollisionGroundType, collision);
            }
        }
        else
        {
            if (GolfBallOtherCollisionEvent != null)
            {
                GolfBallOtherCollisionEvent(collision);
            }
        }
    }

    public void SetAimPosition()
    {
        overviewAimControl.SetPosition();
    }

    void MapClicked(GameObject go)
    {
        // if the map aim controls are enabled,
        if (overviewAimControl.enabled)
        {
            bIsInMapMode = false;
            // disable aim controls, set swing controls to current player and club
            overviewAimControl.enabled = false;
            // Leaving map mode spawns the current club in the player's hands again before
            // pre-swing controls come back.
            Singleton<GameUtilities>.Instance.SpawnClubInPlayersHands(CurrentPlayerCharacter, CurrentPlayersGolfClub);
            preSwingControlMain.enabled = true;

            if (OverviewToggledEvent != null)
            {
                OverviewToggledEvent(false);
            }
        }
            // otherwise
        else
        {
            bIsInMapMode = true;
            // enable the aim controls map, 
            preSwingControlMain.enabled = false;
            overviewAimControl.enabled = true;

            if (OverviewToggledEvent != null)
            {
                OverviewToggledEvent(true);
            }
        }
    }

    void Update()
    {
        // editor only shortcut to end the game
        if (Application.isEditor && Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.E))
        {
            EndGame();
        }
    }

    public void SetGolfBallButton(bool bShow)
    {
        GameUI.SetGolfBallButton(bShow);
    }

    public void SetMapButton(bool bShow)
    {
        GameUI.SetMapButton(bShow);
    }

    /// <summary>
    /// Each Evaluate method follows this pattern: EvaluateAchievement reports whether the
    /// achievement was already earned, and only a first earning shows the banner and records it.
    /// </summary>
    public void EvaluateEnterTournamentAchievement()
    {
        bool alreadyEarnedAchievement = PlayerPrefConstants.EvaluateAchievement(PlayerPrefConstants.enumAchievements.EnterATournament);

        if (!alreadyEarnedAchievement)
        {
            GameUI.ShowBanner("First Tournament!");
            PlayerPrefConstants.SetAchievement(PlayerPrefConstants.enumAchievements.EnterATournament);
        }
    }

    public void EvaluateHoleInOneAchievement()
    {
        bool alreadyEarnedAchievement = PlayerPrefConstants.EvaluateAchievement(PlayerPrefConstants.enumAchievements.HoleInOne);

        if (!alreadyEarnedAchievement)
        {
            GameUI.ShowBanner("Hole In One!");
            PlayerPrefConstants.SetAchievement(PlayerPrefConstants.enumAchievements.HoleInOne);
        }
    }

    public void EvaluateParAchievement()
    {
        bool alreadyEarnedAchievement = PlayerPrefConstants.EvaluateAchievement(PlayerPrefConstants.enumAchievements.ScoreAPar);

        if (!alreadyEarnedAchievement)
        {
            GameUI.ShowBanner("First Par!");
            PlayerPrefConstants.SetAchievement(PlayerPrefConstants.enumAchievements.ScoreAPar);
        }
    }

    public void EvaluateFirstShotAchievement()
    {
        bool alreadyEarnedAchievement = PlayerPrefConstants.EvaluateAchievement(PlayerPrefConstants.enumAchievements.FirstShot);

        if (!alreadyEarnedAchievement)
        {
            GameUI.ShowBanner("First Shot!");
            PlayerPrefConstants.SetAchievement(PlayerPrefConstants.enumAchievements.FirstShot);
        }
    }

    public void EvaluateUnderParAchievement()
    {
        bool alreadyEarnedAchievement = PlayerPrefConstants.EvaluateAchievement(PlayerPrefConstants.enumAchievements.UnderPar);

        if (!alreadyEarnedAchievement)
        {
            GameUI.ShowBanner("Under Par!");
            PlayerPrefConstants.SetAchievement(PlayerPrefConstants.enumAchievements.UnderPar);
        }
    }

    public void EvaluateEagleAchievement()
    {
        bool alreadyEarnedAchievement = PlayerPrefConstants.EvaluateAchievement(PlayerPrefConstants.enumAchievements.ScoreAnEagle);

        if (!alreadyEarnedAchievement)
        {
            GameUI.ShowBanner("First Eagle!");
            PlayerPrefConstants.SetAchievement(PlayerPrefConstants.enumAchievements.ScoreAnEagle);
        }
    }

    public void EvaluateBirdieAchievement()
    {
        bool alreadyEarnedAchievement = PlayerPrefConstants.EvaluateAchievement(PlayerPrefConstants.enumAchievements.ScoreABirdie);

        if (!alreadyEarnedAchievement)
        {
            GameUI.ShowBanner("First Birdie!");
            PlayerPrefConstants.SetAchievement(PlayerPrefConstants.enumAchievements.ScoreABirdie);
        }
    }
}
