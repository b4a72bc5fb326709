/*
 * Gives the golf ball rolling resistance that depends on the ground, and forwards its collision
 * and trigger events to static listeners. Awake records the rigidbody's drag values so that
 * ResetDragValues can restore them. On each physics frame of contact, drag rises by a factor
 * looked up from the ground type under the ball, plus an extra amount once the ball slows below a
 * threshold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class AllowedClubTypesOnGroundTypes {
	public GroundType groundType;
	public List<GolfClubType> clubTypes;
}

public class GolfBall : MonoBehaviour {
	private float originalDrag;
	private float originalAngularDrag;

	[Serializable]
	public class DragIncreaseOverGroundType {
		public float dragIncreaseFactor;
		public GroundType groundType;
	}
	public List<DragIncreaseOverGroundType> dragIncreaseFactorsOverGroundType;

	public float lowVelocityInducedDragThreshold;
	public float lowVelocityInducedDragIncreaseFactor;

	public static event Action<Collision> CollisionEnterEvent;
	public static event Action<Collider> TriggerEnterEvent;

	void Awake() {
		originalDrag = rigidbody.drag;
		originalAngularDrag = rigidbody.angularDrag;
		
	}
	
	public void ResetDragValues()
	{
		rigidbody.drag = originalDrag;
		rigidbody.angularDrag = originalAngularDrag;
	}

	public void Update() {	}

	void OnCollisionEnter(Collision collision) {
		if(CollisionEnterEvent != null)
			CollisionEnterEvent(collision);
	}

	/// <summary>
	/// Drag only grows while the ball touches something: with a factor of 2 and a fixed step of
	/// 0.02, drag rises by 0.04 per contact frame until ResetDragValues is called.
	/// </summary>
	void OnCollisionStay(Collision collision) {
		float groundTypeDragIncreaseFactor = GetDragIncreaseFactor();

		rigidbody.drag += groundTypeDragIncreaseFactor * Time.fixedDeltaTime;
		rigidbody.angularDrag += groundTypeDragIncreaseFactor * Time.fixedDeltaTime;

		var golfBallVelocity = rigidbody.velocity.magnitude;
		if(golfBallVelocity < lowVelocityInducedDragThreshold) {
			rigidbody.drag += lowVelocityInducedDragIncreaseFactor * Time.fixedDeltaTime;
			// Angular drag gain scales with 1/speed, so at speed 0.5 it doubles; the zero check
			// avoids dividing by zero when the ball is at rest.
			if(golfBallVelocity > 0)
				rigidbody.angularDrag += (1.0f/golfBallVelocity) * lowVelocityInducedDragIncreaseFactor * Time.fixedDeltaTime;
		}
	}

	void OnCollisionExit(Collision collision) {
	}

	void OnTriggerEnter(Collider triggerCollider) {
		Debug.Log("OnTriggerEnter");
		if(TriggerEnterEvent != null)
			TriggerEnterEvent(triggerCollider);
	}	

	float GetDragIncreaseFactor() {
		if(Singleton<GameManager>.Instance != null) {
			var groundUnderGolfBall = Singleton<GameUtilities>.Instance.GetGroundTypeUnderGolfBall(this.transform);

			for(int i = 0; i < dragIncreaseFactorsOverGroundType.Count; i++) {
				if(dragIncreaseFactorsOverGroundType[i].groundType == groundUnderGolfBall) {
					return dragIncreaseFactorsOverGroundType[i].dragIncreaseFactor;
				}
			}

			Debug.LogWarning("Could not get a proper drag increase factor due to unknown groundType under golf ball " + groundUnderGolfBall);

			return 10f;
		}

		// Without a GameManager instance, the Green entry is used, so the list needs a Green
		// entry.
		return dragIncreaseFactorsOverGroundType.Find(x => x.groundType == GroundType.Green).dragIncreaseFactor;
	}
}
