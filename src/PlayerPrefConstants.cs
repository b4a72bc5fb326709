/*
 * Holds the PlayerPrefs key names and the helpers that save and restore an in-progress TAO round
 * and achievement flags. StartNewTAO clears old data through ResetTAO, then writes the version,
 * the active flag, hole 1 and a zero shot count for each player. SaveGameTAO records the next hole
 * and each player's running total. LoadGameTAO reads these back and hands them to
 * GameStatic.LoadTAO. Per-player keys are a type prefix followed by the player's iID, and
 * achievements are stored as the value 1 under sAchievements[(int)value].
 */
using UnityEngine;

public static class PlayerPrefConstants
{
	/// <summary>
	/// Each value is used as an index into sAchievements, so both must keep the same order; None
	/// maps to index 0.
	/// </summary>
	public enum enumAchievements{
		None = 0,
		FirstShot ,
		PuttTheBall,
		UnderPar,
		HoleInOne,
		ScoreAPar,
		ScoreABirdie,
		ScoreAnEagle,
		ChipIn,
		EnterATournament,
		WinATournament,
		BeatYourFriend,
		WinOnlineChallenge
	}
	
	public static  string sPrefInstalled = "PrefInstalled";
	public static  string sPrefTAOActive = "PrefTAOActive";
	public static  string sPrefTAOCurrentHole = "sPrefTAOCurrentHole";
	public static  string sPrefTAOShotsPlayerPrefix = "sPrefTAOShotsPlayerPrefix";
	public static  string sPrefTAOShotsLocalPlayerPrefix = "sPrefTAOShotsLocalPlayerPrefix";
	public static  string sPrefTAOShotsAIPlayerPrefix = "sPrefTAOShotsAIPlayerPrefix";
	public static  string sPrefTAOShotsFacebookPlayerPrefix = "sPrefTAOShotsFacebookPlayerPrefix";
	public static  string sPrefACH = "PrefACH";
	public static  string sPrefVersion = "sPrefVersion";


	#region Achievements
	public static  string[] sAchievements = {"None","PrefACHFirstShot", "PrefACHPuttTheBall", "PrefACHUnderPar",
											"PrefACHHoleInOne","PrefACHScoreAPar", "PrefACHScoreABirdie",
											"PrefACHScoreAnEagle","PrefACHChipIn","PrefACHEnterATournament",
											"PrefACHWinATournament","PrefACHBeatYourFriend","PrefACHWinOnlineChallenge"};
	#endregion

	
	public static void SetInstalled()
	{
		PlayerPrefs.SetInt(sPrefInstalled, 1);
	}
	

	/// <summary>
	/// ResetTAO runs first, so shot keys left from an earlier round are removed before the new
	/// players' keys are written as 0.
	/// </summary>
	public static void StartNewTAO()
	{
		ResetTAO();

		PlayerPrefs.SetInt(sPrefVersion,GameStatic.GameVersion);
		PlayerPrefs.SetInt (sPrefTAOActive,1);
		PlayerPrefs.SetInt (sPrefTAOCurrentHole,1);



		string shotsPref = string.Empty;
		// reset all scores to 0
		for(int i =0;i < GameStatic.players.Count;i++)
		{
			Player tempLocalPlayer = GameStatic.players[i];

			switch(tempLocalPlayer.otType)
			{
				case OpponentSelector.OpponentType.Local :
				// The key is the type's prefix plus the player's iID; for example, AI player 3
				// uses sPrefTAOShotsAIPlayerPrefix followed by "3".
				shotsPref = PlayerPrefConstants.sPrefTAOShotsLocalPlayerPrefix + tempLocalPlayer.iID;
				break;

				case OpponentSelector.OpponentType.AI :
				shotsPref = PlayerPrefConstants.sPrefTAOShotsAIPlayerPrefix + tempLocalPlayer.iID;
				break;

				case OpponentSelector.OpponentType.Facebook :
				shotsPref = PlayerPrefConstants.sPrefTAOShotsFacebookPlayerPrefix + tempLocalPlayer.iID;
				break;
			}
			PlayerPrefs.SetInt (shotsPref,0);
		}
	}
	
	/// <summary>
	/// Marks no round as active and deletes the hole key, the generic-prefix keys for IDs -1 to 5,
	/// the local keys 0 to 3 and the AI keys 0 to 5.
	/// </summary>
	public static void ResetTAO()
	{
		
		PlayerPrefs.SetInt (sPrefTAOActive,0);
		PlayerPrefs.DeleteKey (sPrefTAOCurrentHole);
		PlayerPrefs.DeleteKey (PlayerPrefConstants.sPrefTAOShotsPlayerPrefix + (-1));
		
		for(int i = 0; i<6;i++)
		{
			PlayerPrefs.DeleteKey (PlayerPrefConstants.sPrefTAOShotsPlayerPrefix + i);
		}
		
		for(int i = 0; i<4;i++)
		{
			PlayerPrefs.DeleteKey (PlayerPrefConstants.sPrefTAOShotsLocalPlayerPrefix + i);
		}
		
		for(int i = 0; i<6;i++)
		{
			PlayerPrefs.DeleteKey (PlayerPrefConstants.sPrefTAOShotsAIPlayerPrefix + i);
		}
	}
	
	/// <summary>
	/// True only when the key exists and holds exactly 1; a missing key or any other value gives
	/// false.
	/// </summary>
	public static bool EvaluateSet(string sPref)
	{
		bool bResultOfEvaluation = true;
		
		// preferences haven't been set yet
			if(!PlayerPrefs.HasKey(sPref))
			{
				bResultOfEvaluation = false;
			}
			else
			{
				if(PlayerPrefs.GetInt(sPref) != 1)
				{
					bResultOfEvaluation = false;
				}
			}
		
		
		
		return bResultOfEvaluation;
	}
	

	public static void LoadGameTAO()
	{
		int iHoleNumber = PlayerPrefs.GetInt(PlayerPrefConstants.sPrefTAOCurrentHole);					
		Debug.Log("Hole Number: " + iHoleNumber);
		
		// A missing hole key reads as 0, so the method returns before loading anything, and hole
		// 19, which is what SaveGameTAO writes after hole 18, returns the same way.
		if(iHoleNumber > 18 || iHoleNumber < 1)
		{
			return;
		}
		
		 var localPlayersID = new System.Collections.Generic.List<int>();
		 var aiPlayersID= new System.Collections.Generic.List<int>();
		 var facebookPlayersID = new System.Collections.Generic.List<int>();
		 var playersShots = new System.Collections.Generic.List<int>();

		 string shotsPref = string.Empty;
		
		// Local IDs 0 to 3 are scanned before AI IDs 0 to 5, and playersShots follows the same
		// order; for example, local keys 0 and 2 plus AI key 1 give local [0,2], AI [1] and shots
		// [local 0, local 2, AI 1].
		for(int i = 0;i<4;i++)
		{
			shotsPref = PlayerPrefConstants.sPrefTAOShotsLocalPlayerPrefix + i;
			if(PlayerPrefs.HasKey(shotsPref))
			{
				int iShots = PlayerPrefs.GetInt (shotsPref);
				localPlayersID.Add (i);
				playersShots.Add (iShots);
			}
		}
		for(int i = 0;i<6;i++)
		{
			shotsPref = PlayerPrefConstants.sPrefTAOShotsAIPlayerPrefix + i;
			if(PlayerPrefs.HasKey(shotsPref))
			{
				int iShots = PlayerPrefs.GetInt (shotsPref);
				aiPlayersID.Add (i);
				playersShots.Add (iShots);
			}
		}


		// facebookPlayersID is passed empty, because no Facebook keys are read.
		GameStatic.LoadTAO(localPlayersID.ToArray(),aiPlayersID.ToArray(),facebookPlayersID.ToArray(),playersShots.ToArray (),iHoleNumber);

	}

	public static void SaveGameTAO()
	{
		// Stores the hole after the current one so a loaded round resumes there; after hole 5 it
		// saves 6.
		PlayerPrefs.SetInt (PlayerPrefConstants.sPrefTAOCurrentHole,HoleInfo.Instance.holeNumber + 1);
		
		for(int i =0;i < GameStatic.players.Count;i++)
		{
			Player tempLocalPlayer = GameStatic.players[i];
			string sPref = string.Empty;
			switch(tempLocalPlayer.otType)
			{
				case OpponentSelector.OpponentType.Local :
					sPref = PlayerPrefConstants.sPrefTAOShotsLocalPlayerPrefix + tempLocalPlayer.iID;
				break;
				
				case OpponentSelector.OpponentType.AI :
					sPref = PlayerPrefConstants.sPrefTAOShotsAIPlayerPrefix + tempLocalPlayer.iID;
				break;
				
				case OpponentSelector.OpponentType.Facebook :
					sPref = PlayerPrefConstants.sPrefTAOShotsFacebookPlayerPrefix + tempLocalPlayer.iID;
				break;
			}
			PlayerPrefs.SetInt (sPref,tempLocalPlayer.currentTotal);
		}

	}

	public static void SetAchievement(PlayerPrefConstants.enumAchievements ach)
	{
		PlayerPrefs.SetInt(sAchievements[(int)ach],1);
	}
	
	public static void ClearAchievements()
	{
		for(int i = 0; i<sAchievements.Length; i++)
		{
			PlayerPrefs.DeleteKey(sAchievements[i]);
		}
	}

	/// <summary>
	/// Uses the same test as EvaluateSet: the flag counts only if the key exists and holds exactly
	/// 1.
	/// </summary>
	public static bool EvaluateAchievement(PlayerPrefConstants.enumAchievements ach)
	{
		bool bResultOfEvaluation = true;
		
		// preferences haven't been set yet
			if(!PlayerPrefs.HasKey(sAchievements[(int)ach]))
			{
				bResultOfEvaluation = false;
			}
			else
			{
				if(PlayerPrefs.GetInt(sAchievements[(int)ach]) != 1)
				{
					bResultOfEvaluation = false;
				}
			}
		
		
		
		return bResultOfEvaluation;
	}
}
