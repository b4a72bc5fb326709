/*
 * Waits one second after start, then loads the scene named Main Menu.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenScript : MonoBehaviour
{

	private void Start()
	{
		StartCoroutine(StartGame(1.0f));
	}

	private IEnumerator StartGame(float fSeconds)
	{
		yield return new WaitForSeconds(fSeconds);
		Application.LoadLevel("Main Menu");
	}
}
