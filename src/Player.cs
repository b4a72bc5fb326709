/*
 * Holds one golfer's state: identity, character object, aim, club index, score counters, swing
 * stats and recorded shots. AimedPosition and PlayerHeading keep aim and facing consistent.
 * Setting the aim turns the character toward it horizontally, and setting the heading moves the
 * aim onto the new forward at the same distance. AddShot records each shot in both the per-hole
 * and the whole-game lists. SetScores scores the hole against par, and ResetForNewHole clears the
 * per-hole state but keeps GameData and currentTotal.
 */
using UnityEngine;
using System.Collections.Generic;
using GameServer.Common;

public abstract class Player 
{
    public bool bHasTeedOff = false;
    public OpponentSelector.OpponentType otType;

    public string sName = "";

    public GameObject goPlayer = null;

    public int iID = -1;

    public Vector3 golfBallPosition;

    private Vector3 aimedPosition;

    public int currentGolfClubIndex;

	public int currentTotal = 0;
	public int currentScore = 0;
	public int shotCount = 0;
	public bool shotTaken = false;
	
	public bool holeReached = false;

	public float statSwingAccHigh = 0.1f;
	public float statSwingAccLow = 0.1f;
	public float statSwingPowerHigh = 0.1f;
	public float statSwingPowerHighUp = 0.1f;
	public float statSwingPowerLow = 0.1f;
	public float statSwingPowerLowUp = 0.1f;
	public float statPuttPowerHigh = 0.1f;
	public float statPuttPowerLow = 0.1f;
	public float statPuttPowerHighUp = 0.01f;
	public float statPuttPowerLowUp = 0.03f;

	public List<ShotData> GameData = new List<ShotData>();
	public List<ShotData> HoleData = new List<ShotData>();


    /// <summary>
    /// Protected, so only subclasses set up the fields.
    /// </summary>
    protected Player() 
	{

	}

    public GameServer.Common.APIInterface.DemoGamePlayData[] GetGameData()
    {
        GameServer.Common.APIInterface.DemoGamePlayData[] pd = new GameServer.Common.APIInterface.DemoGamePlayData[GameData.Count];
        for (int i = 0; i < GameData.Count; i++)
        {
            // One entry per recorded shot, in the order the shots were added.
            pd[i] = GameData[i].GetShotArray();
        }
        return pd;
    }

	public void AddShot(ShotData Shot)
	{
		HoleData.Add(Shot);
		GameData.Add(Shot);
	}

    public float PlayerHeading {
        get {
            return goPlayer.transform.localRotation.eulerAngles.y;
        }
        set {
            Vector3 v3EulerAngle = goPlayer.transform.localRotation.eulerAngles;
            v3EulerAngle.y = value;
			goPlayer.transform.localRotation = Quaternion.Euler(v3EulerAngle);
			// Keeps the aim's distance but moves it onto the new forward: an aim 10 units away
			// stays 10 units away along the new heading.
			aimedPosition = goPlayer.transform.position + goPlayer.transform.forward * (aimedPosition - goPlayer.transform.position).magnitude;
        }

    }

    public Vector3 AimedPosition 
	{
        get {
            return aimedPosition;
        }
        set {
            aimedPosition = value;
            
            // y is dropped so the character only turns about the vertical axis.
            Vector3 toVector = aimedPosition - goPlayer.transform.position;
            toVector.y = 0;
            goPlayer.transform.forward = toVector.normalized;
        }
    }


	public void SetPlayerMaterial() 
    {
		goPlayer.GetComponent<PlayerCharacter>().SetMaterial( iID, otType);
    }


	

    public void SetScores( ) {

		var par = HoleInfo.Instance.par;
		Debug.Log( "total old: " + currentScore + currentTotal);
		// Strokes minus par: with par 4 and 3 shots the score is -1, which triggers both the
		// under-par and the birdie checks below.
		currentScore = HoleData.Count - par;
		
		// currentTotal grows on every call, so SetScores must run once per hole.
		currentTotal += currentScore;
		
		Debug.Log( "score: " + currentScore + " : " + currentTotal);
		
		// there are bugs when updating the achievements for demo users
		// for now, lets just update for the human players
		
		if( this is LocalPlayer) 
		{
			if( HoleData.Count == 1) 
			{
				Singleton<GameManager>.Instance.EvaluateHoleInOneAchievement();
			}
			
			if( currentScore < 0) 
			{
				Singleton<GameManager>.Instance.EvaluateUnderParAchievement();
			}
			
			if( currentScore == 0) 
			{
				Singleton<GameManager>.Instance.EvaluateParAchievement();
			}
			
	        if( currentScore == -1)
	        {
				Singleton<GameManager>.Instance.EvaluateBirdieAchievement();
			}
			
			if( currentScore == -2)
	        {
				Singleton<GameManager>.Instance.EvaluateEagleAchievement();
			}
		}
	}

    /// <summary>
    /// Clears per-hole counters and shots; GameData and currentTotal carry over across holes.
    /// </summary>
    public void ResetForNewHole() {
        bHasTeedOff = false;
		
		shotCount = 0;
		holeReached = false;
		shotTaken = false;
		currentScore = 0;
		
		ResetHoleData();
		HoleData = new List<ShotData>();
	}

	public void ResetHoleData()
	{		
		HoleData = new List<ShotData>();
	}



}
