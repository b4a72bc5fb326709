/*
 * Locates the Android expansion file at startup, asks the downloader to fetch it when it is
 * absent, then polls until the main file exists, reads it through the WWW cache and switches to
 * the loader scene. Start finds the paths, the loadLevel coroutine does the waiting and loading,
 * and SetErrorMessage swaps the banner for the error banner and hides the button whenever a step
 * throws or reports an error.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

public class DownloadObbExample : MonoBehaviour 
{ 
	/// <summary>
	/// this is used to contain the context which is needed for the Service
	/// </summary>
	public TextAsset ServiceBinder;
	
	/// <summary>
	/// Set in Start and reused by loadLevel on every poll, so Start must set it before the
	/// coroutine begins.
	/// </summary>
	private string expPath;
	
	/// <summary>
	/// The next scene to be loaded.
	/// </summary>
	private string nextScene = "Loader";
	
	public GameObject goBanner;
	public GameObject goBannerError;
	public GameObject goButton;
	
	/// <summary>
	/// formats an error message
	/// </summary>
	private void SetErrorMessage()
	{
		Debug.Log("Inside set error1");
		NGUITools.SetActive(goBanner, false);
		NGUITools.SetActive(goBannerError, true);
		NGUITools.SetActive(goButton, false);
	}
	
	void Start()
	{
		// Set screen orientation and disable the screen dimming
		Screen.orientation = ScreenOrientation.LandscapeLeft; 
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// is this an Android device?
		if (!GooglePlayDownloader.RunningOnAndroid()){
			Debug.Log("Not an Android Device");
			return;
		}
		
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		if (expPath == null ) 
		{
			Debug.Log("External storage is not available!");
			return;
		}  
		
		try
		{
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
			
			
			Debug.Log("expPath = " + expPath);
			// Both branches end in loadLevel; even when the file already exists, its first poll
			// waits five seconds before loading.
			if (mainPath != null){
	      		Debug.Log("Found file");
				StartCoroutine(loadLevel());
				
				return;
			}
			
			if(mainPath == null)
			{
				Debug.Log ("Could not find file");
				Debug.Log ("fetch obb");
				GooglePlayDownloader.FetchOBB();
				Debug.Log ("Get OBB From URL");
				
				StartCoroutine(loadLevel());
			}
		}
		catch
		{ 
			SetErrorMessage();
		}
	}
	
	
	protected IEnumerator loadLevel() {
		Debug.Log("Inside loadlevel");
		string mainPath;
		do{
			Debug.Log("Waiting for main path 1");
			// Polls every five seconds with no limit, so the coroutine keeps running until
			// GetMainOBBPath returns a path.
			yield return new WaitForSeconds(5);
			
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			Debug.Log("Waiting for main path 2");
		}while(mainPath == null);
		Debug.Log("Inside loadlevel 2: " + mainPath);
		
		Debug.Log("Inside loadlevel - out of loop");
		
		Debug.Log("Inside loadlevel : " + mainPath);
		
		string uri = "file://" + mainPath;
		Debug.Log ("downloading " + uri);
		
		WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
		
		yield return www;
		
		if(www.error != null){
			Debug.Log("wwww error " + www.error);
			SetErrorMessage();
		}               
		else{
			Debug.Log("Level Count: " + Application.levelCount);
			
			try
			{
				Application.LoadLevel(nextScene);
				Debug.Log("still here 2");
				
				// If Unity reports no level load in progress right after the scene request, this
				// counts as a failure and the error banner is shown.
				if(Application.isLoadingLevel == false)
				{
					SetErrorMessage();
				}
			}
			catch
			{
				SetErrorMessage();
			}
			
		}      
	}
}
