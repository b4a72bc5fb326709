/*
 * Holds the game's session state in static fields and moves play between scenes. A start method
 * (StartNewTAO, LoadTAO or StartNewChallenge) fills the selected-opponent arrays and sets the
 * tournament kind. SetPlayers then turns those arrays into the shared players list, and
 * LoadGameScene or LoadTAO picks holesToPlay and loads a hole. LoadNextHoleScene loads the hole at
 * iCurrentHoleIndex, or, once the index is past the last hole, ends the round through the
 * challenge save scene or ProcessWinner. Every member is static, so the values outlast scene loads
 * and any code can read or change them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameStatic
{
    public static string ConnectionURI = "http://203.0.113.10/service.aspx";

    public enum Tournament
    {
        TAO,
        World,
        Challenge
    }

    /// <summary>
    /// Must be set before StartNewChallenge, which reads its hole list and its name.
    /// </summary>
    public static ChallengeData cdChallengeData;
    public static int GameVersion = 115; //Must match build number and PLayerPref version in PlayerPrefFactory
    /// <summary>
    /// Replaced by a new object on each call to GameUtilities.GetRecommendedTargetedPosition.
    /// </summary>
    public static TargetAlternatives CurrentTargetAlternatives;
    /// <summary>
    /// Set together with otWinnerType by ProcessWinner from the lowest-total player, and forced to
    /// 0 with a Local type when a challenge ends.
    /// </summary>
    public static int iLastWinner = 0;
    public static OpponentSelector.OpponentType otWinnerType;
    public static Camera camMain;
    public static List<Player> players;
    /// <summary>
    /// Zero-based index into holesToPlay; LoadTAO sets it to the hole number minus one.
    /// </summary>
    public static int iCurrentHoleIndex = 0;
    public static List<string> TAOHoleSceneNames = new List<string> { "Hole1", "Hole2", "Hole3", "Hole4", "Hole5", "Hole6", "Hole7", "Hole8", "Hole9", "Hole10", "Hole11", "Hole12", "Hole13", "Hole14", "Hole15", "Hole16", "Hole17", "Hole18" };

    public static List<string> WorldHoleSceneNames = new List<string> { "H1", "H2" };

    public static List<string> ChallengeSceneNames = new List<string> { "NA" };  //gets replaced with actual challenge

    public static List<string> PlayerNames = new List<string> { "Steele", "Davies", "Johnson", "White", "Dominguez" };

    public static List<string> LocalPlayerNames = new List<string> { "Player 1", "Player 2", "Player 3", "Player 4" };

    /// <summary>
    /// Holds a reference to one of the three scene-name lists, not a copy, so it reads whatever
    /// list the tournament kind picked.
    /// </summary>
    public static List<string> holesToPlay;
    /// <summary>
    /// Indices chosen for the current game: local ones index LocalPlayerNames and AI ones index
    /// PlayerNames. SetPlayers reads all three arrays, so none may be null when it runs.
    /// </summary>
    private static int[] iSelectedLocalOpponents;
    private static int[] iSelectedAIOpponents;
    private static int[] iSelectedFBOpponents;
    public static Tournament tournament = Tournament.TAO;

    public static void LoadGameScene()
    {
        //default is tao, obviously but can override this with world tournament
        if (tournament == Tournament.TAO)
        {
            holesToPlay = TAOHoleSceneNames;
        }
        if (tournament == Tournament.World)
        {
            holesToPlay = WorldHoleSceneNames;
        }
        if (tournament == Tournament.Challenge)
        {
            holesToPlay = ChallengeSceneNames;
        }

        // Each of the enum's three values sets holesToPlay above, and every tournament starts from
        // its first hole.
        iCurrentHoleIndex = 0;
        Scenes.LoadSceneAsync(holesToPlay[iCurrentHoleIndex]);
    }

    public static void LoadNextHoleScene()
    {
        Debug.Log("Inside load next hole scene");
        if (holesToPlay != null)
        {
            // The index is read here, not advanced, so it must already point at the hole to load.
            // Once it reaches Count, for example 18 for the TAO list, the round is over.
            if (iCurrentHoleIndex < holesToPlay.Count)
            {
                Debug.Log("loading next hole");
                if (tournament == Tournament.TAO)
                {
                    // Only TAO games save before each hole loads.
                    PlayerPrefConstants.SaveGameTAO();
                }
                Scenes.LoadSceneAsync(holesToPlay[iCurrentHoleIndex]);
            }
            else
            {
                Debug.Log("not loading next hole");

                //we have played the last hole
                //1. clear down what we need to (TAO only really)
                //2. send user to scoreboard
                
                //reload great work scene, or great work challenger page
                if (tournament == Tournament.Challenge)
                {
                    Debug.Log("loading challenge end");
                    // A challenge has a single local player, so the winner is fixed as local
                    // player 0 rather than computed.
                    otWinnerType = OpponentSelector.OpponentType.Local;
                    iLastWinner = 0;
                    Scenes.LoadSceneAsync("SaveChallenge");
                }
                else if (tournament == Tournament.TAO)
                {
                    // The TAO reset runs before ProcessWinner loads the winner scene.
                    PlayerPrefConstants.ResetTAO();
                    ProcessWinner();
                }
                else if (tournament == Tournament.World)
                {
                    ProcessWinner();
                }
            }
        }
        else
        {
            Debug.Log("Holes to play is null");
        }

    }

    //this is when we are loading from a save, we need to set it all up
    public static void LoadTAO(int[] iLocalPlayers, int[] iAIPlayers, int[] iFBPlayers, int[] iTotalShots, int iHoleNumber)
    {
        tournament = Tournament.TAO;
        iSelectedLocalOpponents = iLocalPlayers;
        iSelectedAIOpponents = iAIPlayers;
        iSelectedFBOpponents = iFBPlayers;
        // Players are rebuilt first, since SetPlayers creates a fresh list that the shot totals
        // are then written into.
        SetPlayers();
        // iTotalShots follows SetPlayers order (local players, then AI) and must be no longer than
        // players.
        for (int i = 0; i < iTotalShots.Length; i++)
        {
            players[i].currentTotal = iTotalShots[i];
        }
        // iHoleNumber is one-based: hole 5 loads scene Hole5 and sets the index to 4, so
        // LoadNextHoleScene continues from that hole.
        string sHoleSceneName = "Hole" + iHoleNumber;
        iCurrentHoleIndex = iHoleNumber - 1;
        holesToPlay = TAOHoleSceneNames;

        Scenes.LoadSceneAsync(sHoleSceneName);
    }

    public static void StartNewChallenge()
    {
        // A new list replaces the placeholder on each call, and LoadGameScene then points
        // holesToPlay at it. Hole strings "3" and "7" give scenes Hole3 and Hole7.
        ChallengeSceneNames = new List<string>();
        string[] holes = cdChallengeData.CompetitionInfo.Holes;
        foreach (string h in holes)
        {
            string sHoleSceneName = "Hole" + h;
            ChallengeSceneNames.Add(sHoleSceneName);
        }
        iSelectedAIOpponents = new int[] { };
        iSelectedFBOpponents = new int[] { };
        // A single zero slot yields one local player named LocalPlayerNames[0]; that name is
        // replaced with the challenge name after SetPlayers.
        iSelectedLocalOpponents = new int[1];
        tournament = Tournament.Challenge;
        SetPlayers();
        players[0].sName = cdChallengeData.sName;
        LoadGameScene();
    }

    public static void StartNewTAO(int[] iNewSelectedLocalOpponents, int[] iNewSelectedAIOpponents, int[] iNewSelectedFBOpponents)
    {
        iSelectedLocalOpponents = iNewSelectedLocalOpponents;
        iSelectedAIOpponents = iNewSelectedAIOpponents;
        iSelectedFBOpponents = iNewSelectedFBOpponents;

        tournament = Tournament.TAO;
        SetPlayers();
        PlayerPrefConstants.StartNewTAO();
        //load first hole
        Scenes.LoadSceneAsync("Hole6Practice");
    }

    private static void SetPlayers()
    {
        // The list is rebuilt on each call: local players come first, then AI players, and
        // LoadTAO's shot totals line up with this order.
        players = new List<Player>();

        for (int i = 0; i < iSelectedLocalOpponents.Length; i++)
        {
            // Each local entry is an index into LocalPlayerNames, so values must be 0 to 3.
            players.Add(new LocalPlayer(null, iSelectedLocalOpponents[i], LocalPlayerNames[iSelectedLocalOpponents[i]]
                , OpponentSelector.OpponentType.Local));
        }

        for (int i = 0; i < iSelectedAIOpponents.Length; i++)
        {
            // AI entries index PlayerNames through SetAIDetails, so values must be 0 to 4.
            players.Add(SetAIDetails(iSelectedAIOpponents[i]));
        }

        for (int i = 0; i < iSelectedFBOpponents.Length; i++)
        {
        }
    }

    public static void LoadMenuScene()
    {
        Scenes.LoadMainMenuSceneAsync();
    }


    public static void ProcessWinner()
    {
        // Sorts a copy, so the order of players itself stays unchanged.
        List<Player> playerOrderByShots = new List<Player>();
        for (int i = 0; i < players.Count; i++)
        {
            playerOrderByShots.Add(players[i]);
        }

        // Sorts ascending by total, so the fewest shots wins: totals 72, 68 and 75 put the 68
        // player first. List.Sort is not stable, so which of two tied players wins is not fixed.
        // An empty players list throws at index 0.
        playerOrderByShots.Sort((p1, p2) => p1.currentTotal.CompareTo(p2.currentTotal));

        iLastWinner = playerOrderByShots[0].iID;
        otWinnerType = playerOrderByShots[0].otType;

        Scenes.LoadSceneAsync("Winner");
    }

    public static AIPlayer SetAIDetails(int iIndex)
    {
        // The name lookup throws for indices outside 0 to 4 before the switch runs.
        AIPlayer play = new AIPlayer(null, iIndex, PlayerNames[iIndex]
            , OpponentSelector.OpponentType.AI);

        #region Setup ai stats
        // Cases 0 to 3 set identical values; case 4 differs only in widening the swing accuracy
        // band from 0.48–0.52 to 0.40–0.60.
        switch (iIndex)
        {
            case 0://*****BAD*****
                play.statSwingAccHigh = 0.52f;
                play.statSwingAccLow = 0.48f;
                play.statSwingPowerHigh = -0.008f;
                play.statSwingPowerLow = 0.1f;
                play.statSwingPowerHighUp = 1f;
                play.statSwingPowerLowUp = 1f;
                play.statPuttPowerHigh = 0.06f;
                play.statPuttPowerLow = 0.00f;
                play.statPuttPowerHighUp = 1f;
                play.statPuttPowerLowUp = 1f;
                break;
            case 1://****BAD****
                play.statSwingAccHigh = 0.52f;
                play.statSwingAccLow = 0.48f;
                play.statSwingPowerHigh = -0.008f;
                play.statSwingPowerLow = 0.1f;
                play.statSwingPowerHighUp = 1f;
                play.statSwingPowerLowUp = 1f;
                play.statPuttPowerHigh = 0.06f;
                play.statPuttPowerLow = 0.00f;
                play.statPuttPowerHighUp = 1f;
                play.statPuttPowerLowUp = 1f;
                break;
            case 2://*** PLAYER GOOD *****
                play.statSwingAccHigh = 0.52f;
                play.statSwingAccLow = 0.48f;
                play.statSwingPowerHigh = -0.008f;
                play.statSwingPowerLow = 0.1f;
                play.statSwingPowerHighUp = 1f;
                play.statSwingPowerLowUp = 1f;
                play.statPuttPowerHigh = 0.06f;
                play.statPuttPowerLow = 0.00f;
                play.statPuttPowerHighUp = 1f;
                play.statPuttPowerLowUp = 1f;
                break;
            case 3://****GOOD***
                play.statSwingAccHigh = 0.52f;
                play.statSwingAccLow = 0.48f;
                play.statSwingPowerHigh = -0.008f;
                play.statSwingPowerLow = 0.1f;
                play.statSwingPowerHighUp = 1f;
                play.statSwingPowerLowUp = 1f;
                play.statPuttPowerHigh = 0.06f;
                play.statPuttPowerLow = 0.00f;
                play.statPuttPowerHighUp = 1f;
                play.statPuttPowerLowUp = 1f;
                break;
            case 4:// ****PRO**
                play.statSwingAccHigh = 0.60f;
                play.statSwingAccLow = 0.40f;
                play.statSwingPowerHigh = -0.008f;
                play.statSwingPowerLow = 0.1f;
                play.statSwingPowerHighUp = 1f;
                play.statSwingPowerLowUp = 1f;
                play.statPuttPowerHigh = 0.06f;
                play.statPuttPowerLow = 0.00f;
                play.statPuttPowerHighUp = 1f;
                play.statPuttPowerLowUp = 1f;
                break;
        }
        #endregion setup ai stats

        return play;
    }

}
