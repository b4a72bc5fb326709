/*
 * Enabling starts a coroutine that moves the camera's position and facing linearly from 'from' to
 * 'to' over duration seconds, then ends. Disabling stops it, leaving the camera where it got to.
 */
using System.Collections;
using UnityEngine;

public class TransitionCameraController : CameraController
{
	public Transform from;
	public Transform to;
	public float duration;

	protected override void OnEnable()
	{
		base.OnEnable();
		// Started by name so that StopCoroutine with the same name can end it.
		StartCoroutine("AnimateCamera");
	}

	public override void OnDisable()
	{
		StopCoroutine("AnimateCamera");
		base.OnDisable();
	}

	// moves the camera from 'from' to 'to' over 'duration' seconds
	protected virtual IEnumerator AnimateCamera()
	{
		float fStartTime = Time.time;
		float fProgress = 0f;
		while (true)
		{
			// A duration of zero or less jumps straight to the end; with duration 2, one second in
			// gives 0.5.
			fProgress = duration > 0f ? Mathf.Min(1f, (Time.time - fStartTime) / duration) : 1f;
			transform.position = Vector3.Lerp(from.position, to.position, fProgress);
			transform.forward = Vector3.Lerp(from.forward, to.forward, fProgress);
			if (fProgress >= 1f)
			{
				yield break;
			}
			yield return null;
		}
	}
}
