/*
 * On startup, pings the game server with a leaderboard request, passing 15 on the first run and 16
 * afterwards, and marks the install in player preferences. ChangeNumber logs progress codes and
 * OnGUI draws them in the screen corner; code 4 appears before 5 because the coroutine first waits
 * ten seconds.
 */
using UnityEngine;
using System.Collections;

public class PingServer : MonoBehaviour {
	int iNumber;
	
	// Use this for initialization
	void Start () {
		ChangeNumber(1);
		try
		{
			bool isInstalled = PlayerPrefConstants.EvaluateSet(PlayerPrefConstants.sPrefInstalled);
			if (isInstalled == false)
			{
				ChangeNumber(2);
				StartCoroutine(_PingServer(15));
				PlayerPrefConstants.SetInstalled();
			
			}
			else
			{
				ChangeNumber(3);
				StartCoroutine(_PingServer(16));
			}
		}
		catch
		{
			ChangeNumber(11);
		}
		ChangeNumber(4);
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(10,10,100,100), iNumber.ToString());
	}
	
	IEnumerator _PingServer(int i) {
		yield return new WaitForSeconds(10f);
		ChangeNumber(5);

		var client = new GameServer.Common.APIInterface.ClientInterface(GameServer.Common.EPlatform.Android,
			string.Empty,
			new System.Uri(GameStatic.ConnectionURI));

		ChangeNumber(6);
		
		try{
			client.demoGetLeaderboard(i, 5);
		} catch { }
		
		ChangeNumber(7);
		yield return null;
	}
	
	void ChangeNumber(int i)
	{ 
		iNumber = i;
		Debug.Log("Number: " + i);
	}
}
