/*
 * Starts loading scenes by name in the background; one helper asks for the "Main Menu" scene.
 */
using UnityEngine;

public static class Scenes
{
	public static void LoadSceneAsync(string sSceneName)
	{
		Application.LoadLevelAsync(sSceneName);
	}

	public static void LoadMainMenuSceneAsync()
	{
		LoadSceneAsync("Main Menu");
	}
}
