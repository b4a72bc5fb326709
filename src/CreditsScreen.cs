using UnityEngine;
using System.Collections;

public class CreditsScreen : UIScreen {

	bool bShow;

	public AnimationCurve splashFadeInCurve;
	public AnimationCurve splashFadeOutCurve;

	public UILabel uilName;
	public UILabel uilPosition;

	public float fFadeTime;
	public float fStayTime;

	public string[] sPositions;
	public string[] sNames;

	public override void Enable()
	{
		if(uiParent != null)
		{
			uiParent.SetActive(true);
		}

		bShow = true;
		// Started by name so that Disable can stop it with the same string.
		StartCoroutine("ShowCredits");
	}

	public override void Disable()
	{
		if(uiParent != null)
		{
			uiParent.SetActive(false);
		}

		bShow = false;
		// Stops only the named loop. Fades it already started keep running to their end.
		StopCoroutine("ShowCredits");
		Debug.Log("Stopped");

	}

	IEnumerator ShowCredits()
	{
		// sPositions needs at least as many entries as sNames.
		for(int i = 0; i < sNames.Length; i++)
		{
			yield return null;

			uilPosition.text = sPositions[i];
			uilName.text = sNames[i];

			StartCoroutine(FadeUISprite(uilName, true, fFadeTime));
			StartCoroutine(FadeUISprite(uilPosition, true, fFadeTime));


			// The stay time counts from the start of the fade-in, not from its end.
			yield return new WaitForSeconds(fStayTime);

			StartCoroutine(FadeUISprite(uilName, false, fFadeTime));
			StartCoroutine(FadeUISprite(uilPosition, false, fFadeTime));

			// Waits out the fade-out before the next texts are set.
			yield return new WaitForSeconds(fFadeTime);
		}

		// The closing entry fades in and stays visible.
		uilPosition.text = "Thank you to all that helped.";
		uilName.text = "SybeRa";
		StartCoroutine(FadeUISprite(uilName, true, fFadeTime));
		StartCoroutine(FadeUISprite(uilPosition, true, fFadeTime));
	}

	/// <summary>
	/// The curve runs from 0 to 1 over fadeDuration. A zero duration skips the loop and sets the
	/// end value straight away.
	/// </summary>
	private IEnumerator FadeUISprite(UILabel sprite, bool fadeIn, float fadeDuration) {
		// Set the initial alpha to the starting alpha for the fade in or fade out animation curve.
		SetUISpriteAlpha(sprite, (fadeIn ? splashFadeInCurve : splashFadeOutCurve).Evaluate(0f));
		
		// Calculate the time at which fading started.
		float startTime = Time.time; 
		
		// While the difference in time since fading started is less than the total amount of time desired to complete the fade.
		while (Time.time - startTime < fadeDuration) {
			// Calculate the current time in the fade animation from 0.0f to 1.0f by measuring difference in time from when fading started till now.
			float progress = (Time.time - startTime) / fadeDuration;
			
			// Set the alpha of the object's colour component to whatever our progress in the fade animation traversing an AnimationCurve is.
			SetUISpriteAlpha(sprite, (fadeIn ? splashFadeInCurve : splashFadeOutCurve).Evaluate(progress));
			
			// Wait for next frame.
			yield return null;
		}
		
		// Set the sprite's alpha one final time to the fully fading in target or fully fading out target as defined by either splashFadeInCurve or splashFadeOutCurve respectively.
		SetUISpriteAlpha(sprite, (fadeIn ? splashFadeInCurve : splashFadeOutCurve).Evaluate(1f));
	}
	
	private void SetUISpriteAlpha(UILabel sprite, float alpha)
	{
		Color c = sprite.color;
		c.a = alpha;
		sprite.color = c;
	}

	void OnGUI()
	{
		if(bShow)
		{

			// Inserts a dot before the last two digits, so 105 shows as 1.05. The version needs at
			// least two digits.
			string versionText = "Version: " + GameStatic.GameVersion.ToString().Insert(GameStatic.GameVersion.ToString().Length - 2, ".");
			GUI.Label(new Rect(5,Screen.height - 50,500,50), versionText); 
		}
	}
}
