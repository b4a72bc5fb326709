/*
 * Runs top-down aiming. On enable it derives an angle and a distance from the player's heading and
 * aimed position, sets up the height grid for aiming, and shows the map button in place of the
 * golf ball button. Each frame, a mouse drag that doesn't start on UI turns the angle (horizontal
 * movement) and changes the distance (vertical movement). The distance is clamped to the range of
 * the allowed clubs. The resulting point is checked by a camera raycast and the course bounds.
 * When it passes, it becomes the player's AimedPosition, moves the grid, selects and spawns a
 * club, and refreshes the minimap indicators.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverviewAimControl : MonoBehaviour 
{
    private float directionAngleFromGolfBall;
    private float distanceFromPlayer;

    private bool mouseDown;
    private Vector3 lastMousePosition;

    // -- InGameInspector Variables -- //
    public float screenMovementToAngle;
    public float screenMovementToDistance;
    public HeightGrid heightGrid;
    public GameObject mapButton;
    // ----------------------------------------

    void OnEnable()
    {
        if(Singleton<GameManager>.Instance.CurrentPlayerCharacter != null)
        {
            // Heading is Unity yaw, measured clockwise from +Z, and 90 minus it is the angle
            // Update uses: heading 0 gives angle 90 and an aim straight along +Z.
            directionAngleFromGolfBall = -Singleton<GameManager>.Instance.CurrentPlayerCharacter.PlayerHeading + 90;
            distanceFromPlayer = Utilities.GetScaledWorldDistance(Singleton<GameManager>.Instance.CurrentPlayerCharacter.AimedPosition , Singleton<GameManager>.Instance.CurrentPlayerCharacter.goPlayer.transform.position);
            heightGrid.enabled = true;
            heightGrid.SetupGridForAiming(Singleton<GameManager>.Instance.CurrentPlayerCharacter.AimedPosition , Singleton<GameManager>.Instance.CurrentPlayerCharacter.goPlayer.transform.forward , heightGrid.transform);

            Singleton<GameManager>.Instance.SetGolfBallButton(false);
            mapButton.SetActive(true);
        }
    }


    // --------------------------------------------------------------------------------
    public void OnDisable()
    {
        Singleton<GameManager>.Instance.SetGolfBallButton(true);
        if(heightGrid != null)
        {
            heightGrid.enabled = false;
        }
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            RaycastHit hit = new RaycastHit();
            // A press only starts a drag when UICamera.Raycast finds nothing, so presses on UI
            // leave the aim alone.
            if(!UICamera.Raycast(Input.mousePosition, ref hit))
            {
                Debug.Log("OTHER POINT: " + hit.point);
                mouseDown = true;
                lastMousePosition = Input.mousePosition;
            }
        }
        else if(Input.GetMouseButton(0) && mouseDown)
        {
            Vector3 deltaMovement = Input.mousePosition - lastMousePosition;

            // Both axes are divided by screen width. A 100-pixel drag on a 1000-pixel screen with
            // screenMovementToAngle 90 lowers the angle by 9 degrees, and dragging right turns the
            // aim clockwise.
            directionAngleFromGolfBall -= deltaMovement.x/Screen.width * screenMovementToAngle;
            distanceFromPlayer += deltaMovement.y/Screen.width * screenMovementToDistance;

            lastMousePosition = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0) && mouseDown)
        {
            mouseDown = false;
        }

        GroundType groundType = Singleton<GameUtilities>.Instance.GetGroundTypeUnderGolfBall(Singleton<GameManager>.Instance.golfBall.transform);

        List<GolfClubType> allGolfClubTypes = new List<GolfClubType>();
        // Before the first shot only the driver is allowed; after that, the allowed types come
        // from the ground under the ball.
        if(Singleton<GameManager>.Instance.CurrentPlayerCharacter.shotCount != 0)
            allGolfClubTypes = Singleton<GameUtilities>.Instance.GetAllowedClubTypesOnGroundType(groundType).clubTypes;
        else
            allGolfClubTypes.Add(GolfClubType.Driver);

        GolfClubData minGolfClub = Singleton<GolfClubs>.Instance.GetMinDistanceClubOfAllowedTypes(allGolfClubTypes);
        GolfClubData maxGolfClub = Singleton<GolfClubs>.Instance.GetMaxDistanceClubOfAllowedTypes(allGolfClubTypes);
        
        // The distance stays between the lower range of the shortest allowed club and the upper
        // range of the longest one.
        distanceFromPlayer = Mathf.Clamp(distanceFromPlayer , minGolfClub.DriveRangeMeters.x , maxGolfClub.DriveRangeMeters.y);

        // The scaled distance is multiplied by 5 to get the world offset from the player.
        float distanceFromPlayerSkyView = distanceFromPlayer * 5f;

        // sin drives +Z and cos drives +X, which matches Unity's forward for a yaw of 90 minus the
        // angle.
        Vector3 newAimedPosition = Singleton<GameManager>.Instance.CurrentPlayerCharacter.goPlayer.transform.position + distanceFromPlayerSkyView * Mathf.Sin(Mathf.Deg2Rad * directionAngleFromGolfBall) * Vector3.forward + distanceFromPlayerSkyView * Mathf.Cos(Mathf.Deg2Rad * directionAngleFromGolfBall) * Vector3.right;

        // Projecting to the screen and back gives a camera ray through the candidate point, so the
        // hit is the first collider seen there. A miss or an out-of-bounds hit keeps the previous
        // aim for this frame.
        Ray ray = GameStatic.camMain.ScreenPointToRay(GameStatic.camMain.WorldToScreenPoint(newAimedPosition));
        RaycastHit groundHit;
        bool positionOk = true;
        if(Physics.Raycast(ray , out groundHit))
        {
            Debug.Log("Hit point: " + groundHit.point);
            if(GolfCourseBounds.instance.IsPositionOutOfSpecifiedBounds(groundHit.point))
            {
                Debug.Log("OUT!");
                positionOk = false;
            }
        }
        else
        {
            positionOk = false;
        }

        if(positionOk)
        {
            Debug.Log("*** setting position ***");
            // Setting AimedPosition also turns the player toward it.
            Singleton<GameManager>.Instance.CurrentPlayerCharacter.AimedPosition = newAimedPosition;

            SetPosition();

            GolfClubData club = new GolfClubData();
            
            // Before tee-off the driver is chosen; otherwise, the best club for this distance on
            // this ground type.
            if(Singleton<GameManager>.Instance.CurrentPlayerCharacter.bHasTeedOff)
                club = Singleton<GameUtilities>.Instance.GetOptimalGolfClubForDistanceOnGroundType(distanceFromPlayer,groundType);
            else
                club = Singleton<GameUtilities>.Instance.GetDriver();
                
            Singleton<GameManager>.Instance.CurrentPlayerCharacter.currentGolfClubIndex = Singleton<GolfClubs>.Instance.clubs.IndexOf(club);
            Singleton<GameManager>.Instance.SetClubIndicator();

            Singleton<GameUtilities>.Instance.SpawnClubInPlayersHands(Singleton<GameManager>.Instance.CurrentPlayerCharacter, Singleton<GolfClubs>.Instance.clubs[Singleton<GameManager>.Instance.CurrentPlayerCharacter.currentGolfClubIndex]);

            mapButton.GetComponent<MiniMapIndicator>().RefreshIndicators();
        }
    }
	
    // --------------------------------------------------------------------------------

    public void SetPosition()
    {
        Vector3 wTempAim = Singleton<GameManager>.Instance.CurrentPlayerCharacter.AimedPosition;
        wTempAim.y = 0;
        heightGrid.SetPosition(wTempAim);
    }

}
