/*
 * Runs the scene after a match. Start plays the winner animation and shows the winner's name. It
 * then either sends a challenge score through SaveScores or returns to the menu after six seconds.
 * SaveScores sends the winner's shot data with the stored challenge email and name, then shows the
 * SaveChallengeScores panel with the outcome. BackClicked and RetrySend are the follow-up actions
 * from that panel.
 */
using UnityEngine;
using System.Collections;

using GameServer.Common;
using GameServer.Common.APIInterface;

public class WinnerScene : MonoBehaviour {

	public PlayerCharacter pcPlayer;
	public UILabel uilName;

	public SaveChallengeScores scsSaveChallenge;

	// Use this for initialization
	void Start () {
		pcPlayer.PlayWinner(GameStatic.otWinnerType);

		string sName = string.Empty;
		
		// A local winner's name comes from LocalPlayerNames and an AI winner's from PlayerNames,
		// both indexed by iLastWinner; any other opponent type leaves the label empty.
		switch(GameStatic.otWinnerType)
		{
		case OpponentSelector.OpponentType.Local:
			sName = GameStatic.LocalPlayerNames[GameStatic.iLastWinner];
			break;
		case OpponentSelector.OpponentType.AI:
			sName = GameStatic.PlayerNames[GameStatic.iLastWinner];
			break;
		}
		
		uilName.text = sName;

		if (GameStatic.tournament == GameStatic.Tournament.Challenge) {
			StartCoroutine(SaveScores());
		}
		else{
			StartCoroutine(GoToMenu());
		}
	}

	IEnumerator GoToMenu(){
		yield return new WaitForSeconds(6f);
		GameStatic.LoadMenuScene();
	}

	IEnumerator SaveScores(){
		Debug.Log("in save scores");
		yield return null;
		NGUITools.SetActive(scsSaveChallenge.gameObject, false);

		ProductionClientInterface client = new ProductionClientInterface ( EPlatform.IOS,
		                                                                  string.Empty,
		                                                                  new System.Uri(GameStatic.ConnectionURI));


		try {
			
			GameServer.Common.APIInterface.DemoGamePlayData[] ShotDataArray = GameStatic.players[GameStatic.iLastWinner].GetGameData();
			
			// FinishCompetition takes a jagged array, so the single winner's data is wrapped as
			// its only element.
			GameServer.Common.APIInterface.DemoGamePlayData[][] ShotDataPacket = new DemoGamePlayData[1][];
			ShotDataPacket[0] = ShotDataArray;
			
			
			client.FinishCompetition(GameStatic.cdChallengeData.sEmail,GameStatic.cdChallengeData.sName,GameStatic.cdChallengeData.sSurname,ShotDataPacket);
			Debug.Log("SENT" + GameStatic.cdChallengeData.sName + " : " + GameStatic.cdChallengeData.sSurname);
			
			string sText = "Congratulations! Your score has been sent. Good Luck!";
			Debug.Log(sText);
			// The panel was hidden at the start of SaveScores. Show gets true on success and false
			// on any exception, and the message strings only go to the log.
			NGUITools.SetActive(scsSaveChallenge.gameObject, true);
			scsSaveChallenge.Show(true);
		}
		catch 
		{
			string sText = "We could not send your score. Please check that you are online and try again.";
			Debug.Log(sText);
			NGUITools.SetActive(scsSaveChallenge.gameObject, true);
			scsSaveChallenge.Show(false);
		}
		yield return null;
	}

	public void BackClicked()
	{
		Debug.Log("Clicked Back");
		GameStatic.LoadMenuScene();
	}

	public void RetrySend()
	{
		Debug.Log("Clicked Retry");
		NGUITools.SetActive(scsSaveChallenge.gameObject, false);
		StartCoroutine(SaveScores());
	}
}
