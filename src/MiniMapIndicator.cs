using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Places hole, ball and target markers on a minimap sprite by scaling world positions between
/// three course corner markers.
/// </summary>
public class MiniMapIndicator : MonoBehaviour
{
    /// <summary>
    /// Course bounds: world z supplies the minimap x axis and world x the minimap y axis.
    /// </summary>
    float fCourseTopLeftX;
    float fCourseTopLeftY;
    float fCourseTopRightX;
    float fCourseBottomLeftY;

    // Used to position the buttons relative to their initial position
    public float fButtonX = 320.0f;

    public GameObject goTargetGridReference;

    public GameObject goHoleMarker;
    public GameObject goBallMarker1;
    public GameObject goBallMarker2;
    public GameObject goBallMarker3;
    public GameObject goBallMarker4;
    public GameObject goTargetGridMarker;

    // Background dimensions    
    public float fBackgroundWidth;
    public float fBackgroundHeight;

    // Background
    public GameObject goBackGround;

    // Track Markers    
    public GameObject goTopLeft;
    public GameObject goTopRight;
    public GameObject goBottomLeft;    

    bool[] bPlayersSelected = new bool[4];
        
    public void Initialise()
    {               
        // Position the minimap on the screen according to the hole
        Vector3 newPosition = transform.localPosition;
        newPosition.x = HoleInfo.Instance.fMinimapX;        
        transform.localPosition = newPosition;

        // Corners must be read before any marker is positioned, since the conversion uses them.
        fCourseTopLeftX = goTopLeft.transform.position.z;
        fCourseTopLeftY = goTopLeft.transform.position.x;

        fCourseTopRightX = goTopRight.transform.position.z;

        fCourseBottomLeftY = goBottomLeft.transform.position.x;

        // Holes 19 to 36 reuse the minimaps of holes 1 to 18; numbers are zero-padded, so 7 gives
        // "hole07_minimap".
        int iMiniMapNumber = HoleInfo.Instance.holeNumber;
        if (iMiniMapNumber > 18)
        {
            iMiniMapNumber = iMiniMapNumber - 18;
        }

        string sTemp;
        sTemp = iMiniMapNumber.ToString();
        if (iMiniMapNumber < 10)
        {
            sTemp = "0" + sTemp;
        }

        // Loads the right mini map, held in the Golf Course atlas
        string sBackgroundName = "hole" + sTemp + "_minimap";

        // Background image        
        goBackGround.GetComponent<UISprite>().spriteName = sBackgroundName;
        // Done before reading localScale so the width and height below belong to the newly chosen
        // sprite.
        goBackGround.GetComponent<UISprite>().MakePixelPerfect();

        fBackgroundWidth = goBackGround.transform.localScale.x;
        fBackgroundHeight = goBackGround.transform.localScale.y;                

        // Index pivots
        try
        {
            goBallMarker1.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
            goBallMarker2.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
            goBallMarker3.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
            goBallMarker4.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
            goTargetGridMarker.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
        } catch
        {            
        }

        // Cleared first so players from an earlier Initialise call do not keep their markers.
        for (int i = 0; i < bPlayersSelected.Length; i++)
        {
            bPlayersSelected[i] = false;
        }

        for (int i = 0; i < GameStatic.players.Count; i++)
        {
            if (GameStatic.players[i].otType == OpponentSelector.OpponentType.Local)
            {
                // iID indexes a four-slot array, so it must lie in 0 to 3.
                bPlayersSelected[GameStatic.players[i].iID] = true;
            }
        }

        // Get States
        NGUITools.SetActive(goBallMarker1, bPlayersSelected[0]);
        NGUITools.SetActive(goBallMarker2, bPlayersSelected[1]);
        NGUITools.SetActive(goBallMarker3, bPlayersSelected[2]);
        NGUITools.SetActive(goBallMarker4, bPlayersSelected[3]);        

        // Set pivots to center so we can position it easily
        goBallMarker1.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
        goBallMarker2.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
        goBallMarker3.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
        goBallMarker4.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;

        goHoleMarker.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;             

        if (!Singleton<GameManager>.Instance.GameUI.bIsPractice)
        {
            // Collider matches the background; its centre is offset by half the size because the
            // map grows right and down from the top-left pivot.
            gameObject.GetComponent<BoxCollider>().size = new Vector3(fBackgroundWidth, fBackgroundHeight, 0);
            gameObject.GetComponent<BoxCollider>().center = new Vector3(fBackgroundWidth / 2, (fBackgroundHeight / -2), 0);
        }
        // Do all position code
        SetUpHoleMarker();
        // Runs last because positioning needs the corners and background size set above.
        SetUpTeeMarker();
        UpdateTargetGridMarker();
    }

    // Updates the markers when appropriate    
    public void RefreshIndicators()
    {
        UpdateTargetGridMarker();
    }

    // Sets up the position of the tee marker on the mini map
    public void SetUpTeeMarker()
    {
        // Get the initial position of the player on the course
        Vector3 vCourseCoord = Singleton<GameManager>.Instance.GetTeePosition();
        // Translate the position of the player on the course to a coordinate on the mini map
        Vector3 vMiniMapCoord = WorldCoordToMiniMapCoord(vCourseCoord);
        // Assign new position
        goBallMarker1.transform.localPosition = vMiniMapCoord;
        goBallMarker2.transform.localPosition = vMiniMapCoord;
        goBallMarker3.transform.localPosition = vMiniMapCoord;
        goBallMarker4.transform.localPosition = vMiniMapCoord;
    }

    public void SetUpHoleMarker()
    {
        // This is the set up position for the indicator        
        Vector3 vCourseCoord = Singleton<GameManager>.Instance.GetHolePosition();
        Vector3 vMiniMapCoord = WorldCoordToMiniMapCoord(vCourseCoord);
        vMiniMapCoord.y += 15;
        vMiniMapCoord.x += 11;

        goHoleMarker.transform.localPosition = vMiniMapCoord;
    }

    // Sets up the position of the mini target grid on the mini map
    public void UpdateTargetGridMarker()
    {

        // Get the position of the target grid reference on the course
        Vector3 vCourseCoord = goTargetGridReference.transform.position;
        // Translate the position on the course to a coordinate on the mini map
        Vector3 vMiniMapCoord = WorldCoordToMiniMapCoord(vCourseCoord);
        // Assign new position
        goTargetGridMarker.transform.localPosition = vMiniMapCoord;
    }
    
    // This is called every turn which repositions the ball on the mini map
    public void UpdateBallMarker(List<Player> players)
    {
        // Slots of non-local players stay at zero, the map's top-left corner; their markers are
        // hidden by Initialise.
        Vector3[] vBallPosition = new Vector3[4];

        for (int i = 0; i < GameStatic.players.Count; i++)
        {
            if (GameStatic.players[i].otType == OpponentSelector.OpponentType.Local)
            {
                // Get the position of the player's ball on the course
                Vector3 vCourseCoord = GameStatic.players[i].golfBallPosition;
                // Translate the position of the player on the course to a coordinate on the mini map
                vBallPosition[GameStatic.players[i].iID] = WorldCoordToMiniMapCoord(vCourseCoord);                
            }        
        }

        // Assign new position
        goBallMarker1.transform.localPosition = vBallPosition[0];
        goBallMarker2.transform.localPosition = vBallPosition[1];
        goBallMarker3.transform.localPosition = vBallPosition[2];
        goBallMarker4.transform.localPosition = vBallPosition[3];

        UpdateTargetGridMarker();
    }

    /// <summary>
    /// Example: corners z 0 to 100, x 0 to 200, background 400 by 300; world (50, y, 25) gives
    /// (100, -225, 0).
    /// </summary>
    public Vector3 WorldCoordToMiniMapCoord(Vector3 vWorldCoord)
    {
        Vector3 vMiniMapCoord;
        vMiniMapCoord = new Vector3();

        float xPercentage;
        float yPercentage;       

        // Top-left and top-right must differ in z, and top-left and bottom-left in x, or these
        // divide by zero.
        xPercentage = (vWorldCoord.z - fCourseTopLeftX) / (fCourseTopRightX - fCourseTopLeftX);
        yPercentage = (vWorldCoord.x - fCourseBottomLeftY) / (fCourseTopLeftY - fCourseBottomLeftY);
                
        // Collider Box's pivot is in topLeft corner
        vMiniMapCoord.x = Mathf.Lerp(0.0f, fBackgroundWidth, xPercentage);
        // Mathf.Lerp clamps, so positions beyond the corners are pinned to the map edge; y is
        // negated because it runs downward.
        vMiniMapCoord.y = Mathf.Lerp(fBackgroundHeight, 0.0f, yPercentage) * -1;
        
        return vMiniMapCoord;
    }
}
