using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MainMenuIntroScreen : UIScreen {
	// Publuic Members
	public BoxCollider bcTouchDisable;

	public AnimationCurve splashFadeInCurve;
	public AnimationCurve splashFadeOutCurve;
	
	public float splashFadeDuration;
	public float splashStayDuration;

	public UIPanel OrbitalScreen;
	
	public List<Splash> splashes;
	
	public bool showFirstSplashImmediately;
	
	// Sound Effects
	public AudioClip mivoNorGloballyYoursClip;

	/// <summary>
	/// Static, so the splashes play once per run. Later enables of this object just hide it.
	/// </summary>
	public static bool bAlreadyStarted = false;

	// Overrides
	public override void Enable()
	{
		Debug.Log("Inside enable logo");
		if(uiParent != null)
		{
			uiParent.SetActive(true);
			// The collider blocks touches while the splashes play. ShowSplashes turns it off at
			// the end.
			bcTouchDisable.collider.enabled = true;
		}
	}

	public override void Disable()
	{
		Debug.Log("Inside disable logo");
		if(uiParent != null)
		{
			uiParent.SetActive(false);
			bcTouchDisable.collider.enabled = false;
		}
	}

	protected void OnEnable()
	{
		Debug.Log("OnEnable logo, already started: " + bAlreadyStarted);
		if(!bAlreadyStarted)
		{
			Enable();
			StartCoroutine(ShowSplashes());
			bAlreadyStarted = true;
		}
		else
		{
			Disable();
		}
	}

	
	// Routines

	private IEnumerator ShowSplashes () {
		Debug.Log("show splashes, count: " + splashes.Count);
		// All splashes start fully opaque with their buttons off, so only the current splash's
		// button is clickable.
		splashes.ForEach(x =>
		                 {
			x.button.isEnabled = false;
			x.sprites.ForEach(y => SetUISpriteAlpha(y, 1));
		});
		
		// With an empty list the loop is skipped and touch blocking ends at once.
		int currentSplashIndex = 0;
		while (currentSplashIndex < splashes.Count) {
			// Cache a reference to the current splash image to work with.
			Splash currentSplash = splashes[currentSplashIndex];
			currentSplash.button.isEnabled = true;
			
			// Wait for the splash stay duration.
			yield return new WaitForSeconds (splashStayDuration);
			
			// Fade the current splash out.
			for (int i = 0; i < currentSplash.sprites.Count; i++)
			{
				// Only the last sprite's fade is waited on. The others run alongside it with the
				// same duration.
				if(i == currentSplash.sprites.Count - 1) {
					// Blocking
					yield return StartCoroutine(FadeUISprite(currentSplash.sprites[i], false, splashFadeDuration));
				} else {
					StartCoroutine(FadeUISprite(currentSplash.sprites[i], false, splashFadeDuration));
				}
			}
			
			currentSplash.button.isEnabled = false;
			
			// Move on the next splash image;
			currentSplashIndex += 1;
		}

		// Touch blocking ends only after the last splash has faded.
		bcTouchDisable.collider.enabled = false;
	}
	
	private IEnumerator FadeUISprite(UISprite sprite, bool fadeIn, float fadeDuration) {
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

			// The panel follows the same curve, so concurrent fades all write the same value each
			// frame.
			OrbitalScreen.alpha = (fadeIn ? splashFadeInCurve : splashFadeOutCurve).Evaluate(progress);
			
			// Wait for next frame.
			yield return null;
		}
		
		// Set the sprite's alpha one final time to the fully fading in target or fully fading out target as defined by either splashFadeInCurve or splashFadeOutCurve respectively.
		SetUISpriteAlpha(sprite, (fadeIn ? splashFadeInCurve : splashFadeOutCurve).Evaluate(1f));

		OrbitalScreen.alpha = (fadeIn ? splashFadeInCurve : splashFadeOutCurve).Evaluate(1f);
	}
	
	private void SetUISpriteAlpha(UISprite sprite, float alpha)
	{
		Color c = sprite.color;
		c.a = alpha;
		sprite.color = c;
	}

	// Class Defs
	[Serializable]
	public class Splash {
		public string name;
		public List<UISprite> sprites;
		public UIButton button;
		public string webpageURL;
	}
}
