/*
 * Mirrors a FloatBar's meter position onto the UI: every LateUpdate it rotates goIndicator and, if
 * a slider is set, fills it scaled into fMinLevel to fMaxLevel. A separate distance indicator
 * shows where the current aim falls within the club's drive range, either rotated or moved along
 * x.
 */
using UnityEngine;

public class SyncIndicatorToFloatBar : MonoBehaviour
{
	public FloatBar floatBar;
	public Vector2 positionRange;
	public enum Axis {Vertical, Horizontal}
	public Axis axis;
	public UISlider uisProgressBar;
	public float fMaxLevel = 1.0f;
	public float fMinLevel;
	public bool bDebug;
	public GameObject goDistanceIndicator;
	public GameObject goIndicator;

	public Quaternion qStartRotation;
	public Quaternion qEndRotation;

	public Quaternion qWidgetSwitchRotation;

	public float fStartPos;
	public float fEndPos;
	

	
	public void SetDistanceIndicator()
	{
				float distanceToAim = Vector3.Distance (GameManager.Instance.CurrentPlayerCharacter.AimedPosition,
			                                        GameManager.Instance.CurrentPlayerCharacter.golfBallPosition);
				float convertedInMeters = Utilities.GetScaledWorldDistance (distanceToAim); 

				// A value of 0 puts the aim at the club's minimum range and 1 at its maximum.
				float driveRange = ((convertedInMeters - GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x) /
			                    (GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.y - GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x));

				SetDistanceIndicator (driveRange);

		
	}
	
	void LateUpdate()
	{

		float floatBarPosition = floatBar.MeterPosition;
		SetIndicator (floatBarPosition);

		if(bDebug == true)
		{
			Debug.Log("Position: " + floatBarPosition);
		}
		
		float range = fMaxLevel - fMinLevel;
		if(uisProgressBar != null)
		{
			// Example: a meter position of 0.5 with levels 0.2 to 1 gives 0.6.
			uisProgressBar.sliderValue = (floatBarPosition * range) + fMinLevel;
		}
	}
	
	
	public void SetDistanceIndicatorLinear()
	{
		float distanceToAim = Vector3.Distance (GameManager.Instance.CurrentPlayerCharacter.AimedPosition,GameManager.Instance.CurrentPlayerCharacter.golfBallPosition);
		float convertedInMeters = Utilities.GetScaledWorldDistance(distanceToAim); 
		float driveRange = ((convertedInMeters - GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x)/
		                    (GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.y-GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x));
		
		goDistanceIndicator.transform.localPosition = GetSyncedPosition(driveRange);

	}

	public void SetDistanceIndicator(float range)
	{		
		goDistanceIndicator.transform.localEulerAngles = GetSyncedRotation(range);

	}

	public void SetIndicator(float range)
	{		
		goIndicator.transform.localEulerAngles = GetSyncedRotation(range);
		
	}


	/// <summary>
	/// Mathf.Lerp clamps range to 0 to 1, so x stays between fStartPos and fEndPos; 0.25 between
	/// -100 and 100 gives -50.
	/// </summary>
	public Vector3 GetSyncedPosition(float range)
	{
		Vector3 resultPos = new Vector3();
		resultPos.y = -20f;
		resultPos.x = Mathf.Lerp(fStartPos,fEndPos,range);

		return resultPos;
	}

	/// <summary>
	/// Only z is set, interpolated between the z fields of the two quaternions with range clamped
	/// to 0 to 1; x and y stay 0.
	/// </summary>
	public Vector3 GetSyncedRotation(float range)
	{

		Vector3 euler = new Vector3 ();

		euler.z = Mathf.Lerp(qStartRotation.z,qEndRotation.z,range);
		return euler;

	}

	public Vector3 GetSyncedPosition(float range, Vector2 positionRangeVector, Transform indicator, Transform relativeTo, Axis relativeAxis)
	{

		Debug.Log("Inside  GetSyncedPosition ");
		return new Vector3();
	}
}
