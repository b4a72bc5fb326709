/*
 * Drives the camera from GameManager's static events. Game start plays the start transition for
 * its duration and then raises GameStartCameraTransitionCompleteEvent. A shot points the
 * ball-flight controller's following variants at the golf ball and enables it, and the pre-swing
 * event disables it. Handlers are added in Awake and removed in OnDestroy, so the static events
 * don't keep a destroyed manager.
 */
using System;
using System.Collections;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	public static event Action GameStartCameraTransitionCompleteEvent;

	public Camera camMain; // left empty: this object's own camera
	public TransitionCameraController tccStart;
	public BallFlightCameraController bfccBallFlight;

	void Awake()
	{
		// Falls back to this object's own Camera when the field is empty.
		GameStatic.camMain = camMain != null ? camMain : GetComponent<Camera>();

		GameManager.GameStartEvent += GameStartEventHandler;
		GameManager.GolfBallShotEvent += GolfBallShotEventHandler;
		GameManager.PreSwingEvent += PreSwingEventHandler;
	}

	void OnDestroy()
	{
		GameManager.GameStartEvent -= GameStartEventHandler;
		GameManager.GolfBallShotEvent -= GolfBallShotEventHandler;
		GameManager.PreSwingEvent -= PreSwingEventHandler;
	}

	void GameStartEventHandler()
	{
		StartCoroutine(PlayStartTransition());
	}

	IEnumerator PlayStartTransition()
	{
		tccStart.enabled = true;
		yield return new WaitForSeconds(tccStart.duration);
		tccStart.enabled = false;

		if (GameStartCameraTransitionCompleteEvent != null)
		{
			GameStartCameraTransitionCompleteEvent();
		}
	}

	void GolfBallShotEventHandler(GolfClubData clubData, float power, float accuracy)
	{
		foreach (CameraController variant in bfccBallFlight.variants)
		{
			// Only variants that are CamFollowWithStartingOffset get the ball as target; each
			// offset is measured at the moment of the shot.
			CamFollowWithStartingOffset follower = variant as CamFollowWithStartingOffset;
			if (follower != null)
			{
				follower.SetTarget(GameManager.Instance.golfBall.transform);
			}
		}
		bfccBallFlight.enabled = true;
	}

	void PreSwingEventHandler()
	{
		bfccBallFlight.enabled = false;
	}
}
