using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class BallFlightCameraController : TransitionCameraController {
	public List<CameraController> variants;

	CameraController currentVariant;
	protected CameraController CurrentVariant {
		get {
			return currentVariant;
		}
		set {
			if(currentVariant != null) // We only disable the variant, since golf ball should
									   // always be in the scene and therefore this controller
									   // should be enabled.
				currentVariant.enabled = false;
			currentVariant = value;
			if(currentVariant != null)
				currentVariant.enabled = true;
		}
	}

	public float firstVariantDuration;

	/// <summary>
	/// Every variant starts disabled, so only the one assigned through CurrentVariant runs.
	/// </summary>
	void Awake() {
		foreach(var variant in variants) {
			variant.enabled = false;
			variant.OnDisable();
		}
	}

	protected override void OnEnable() {
		base.OnEnable();
	}

	public override void OnDisable() {
		base.OnDisable();

		if(CurrentVariant != null)
			currentVariant.enabled = false;
	}

	/// <summary>
	/// Shows variants[0] for firstVariantDuration seconds, then switches to variants[1]. The list
	/// needs at least two entries.
	/// </summary>
	protected override IEnumerator AnimateCamera() {

		CurrentVariant = variants[0];
		yield return new WaitForSeconds(firstVariantDuration);
		
		CurrentVariant = variants[1];
	}
}
