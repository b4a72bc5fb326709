/*
 * Forces landscape orientation, keeps the screen awake and starts loading the main menu scene
 * asynchronously, showing the error banner if starting the load throws.
 */
using UnityEngine;

public class SetResolution : MonoBehaviour 
{	
	public GameObject goBanner;
	public GameObject goBannerError;
	public GameObject goButton;
	
	// Use this for initialization
	void Start () 
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft; 
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		try
		{
			
			Application.LoadLevelAsync("Main Menu");
			
		}
		catch
		{
			SetErrorMessage();
		}
	}
	
	private void SetErrorMessage()
	{
		NGUITools.SetActive(goBanner, false);
		NGUITools.SetActive(goBannerError, true);
		NGUITools.SetActive(goButton, false);
	}
}
