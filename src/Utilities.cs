/*
 * Converts 5 world units to 1 metre, so 10 units is 2 metres, and sets every state of an Animation
 * to one normalised time.
 */
using UnityEngine;

public static class Utilities
{
	// world units to metres
	public static float GetScaledWorldDistance(float worldDistance)
	{
		return worldDistance / 5f;
	}

	public static float GetScaledWorldDistance(Vector3 from, Vector3 to)
	{
		return GetScaledWorldDistance(Vector3.Distance(from, to));
	}

	public static void SetAnimationNormalizedTime(Animation anim, float normalizedTime)
	{
		foreach (AnimationState state in anim)
		{
			state.normalizedTime = normalizedTime;
		}
	}
}
