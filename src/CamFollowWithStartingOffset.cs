/*
 * Keeps the camera at the offset from its target measured when SetTarget ran, applied in
 * LateUpdate.
 */
using UnityEngine;

public class CamFollowWithStartingOffset : CameraController
{
	Transform tTarget;
	Vector3 v3Offset;

	public void SetTarget(Transform target)
	{
		tTarget = target;
		v3Offset = transform.position - target.position;
	}

	void LateUpdate()
	{
		if (tTarget != null)
		{
			transform.position = tTarget.position + v3Offset;
		}
	}
}
