/*
 * Runs the single-stage putting widget: one power meter whose position, with zero accuracy,
 * becomes the putt through GameManager. UseWidget reacts only to Power and None, so it ignores an
 * Accuracy stage. _AISwing plays the same sequence for a computer player using its putting stats.
 */
using UnityEngine;
using System.Collections;

public class PutterSwingManager : SwingManager {

	public GameObject goBackground;
	public GameObject goForeground;
	public GameObject goThumb;
	public GameObject goDistanceMarker;
	
	public SyncIndicatorToFloatBar syncPower;
	
	public override void Enable(bool bEnabled) 
	{
		NGUITools.SetActive(goBackground, bEnabled);
		NGUITools.SetActive(goForeground, bEnabled);
		NGUITools.SetActive(goThumb, bEnabled);
		NGUITools.SetActive(goDistanceMarker, bEnabled);
		// Uses the linear distance indicator rather than the one the normal swing widget sets.
		if (bEnabled)
			syncPower.SetDistanceIndicatorLinear();
		
	}
	
	public override void UseWidget(SwingObjectsManager.Stage eStage) 
	{
		switch(eStage) 
		{
			case SwingObjectsManager.Stage.Power : {
				syncPower.enabled = true;
				syncPower.floatBar.enabled = true;
				break;
			}
			case SwingObjectsManager.Stage.None : {
				
				syncPower.enabled = false;
				syncPower.floatBar.enabled = false;
				
				Enable(false);
				
				float fPower = syncPower.floatBar.MeterPosition;
			
				GameManager.Instance.ShootGolfBallWithPowerAndAccuracy(fPower, 0);
				GameManager.Instance.MakeSwingWidgetDormant(SwingControlMain.SwingType.Putting);
				break;
			}
		}
	}
	
	public override void AISwing() {
		StartCoroutine(_AISwing());	
		
	}
	
	IEnumerator _AISwing() {
		//PowerUp Part
		Debug.Log("Inside new AI Swing");
		syncPower.enabled = true;
		syncPower.floatBar.enabled = true;
	
		// The pause comes before the target is computed, so the meter is already moving while the
		// ideal power is worked out.
		yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
		
		float worldDistance = Vector3.Distance(GameManager.Instance.CurrentPlayerCharacter.AimedPosition, GameManager.Instance.CurrentPlayerCharacter.golfBallPosition);
		float scaledDistance = Utilities.GetScaledWorldDistance(worldDistance);
		
		
		
		// Same normalisation as the normal swing: the target's scaled distance as a fraction of
		// the club's drive range.
		float perfectPower = (scaledDistance - GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x)/
							(GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.y - GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x);
		
		float powerVariationMin = -Mathf.Min(perfectPower * GameManager.Instance.CurrentPlayerCharacter.statPuttPowerLow, GameManager.Instance.CurrentPlayerCharacter.statPuttPowerLowUp);
		// Unlike the normal swing, statPuttPowerHighUp also caps the upward spread: with ideal
		// power 0.5, high stat 0.2 and cap 0.05, the upward spread is 0.05.
		float powerVariationMax = Mathf.Min(perfectPower * GameManager.Instance.CurrentPlayerCharacter.statPuttPowerHigh, GameManager.Instance.CurrentPlayerCharacter.statPuttPowerHighUp);
		float fRandomVariation = Random.Range(powerVariationMin, powerVariationMax);
		float randomPower = Mathf.Clamp(perfectPower + fRandomVariation, 0f, 1f);

		Debug.Log("Perfect power: " + perfectPower + " min: " + powerVariationMin + " max: " + powerVariationMax);
		Debug.Log("Random variation: " + fRandomVariation + " Selected random power: " + randomPower);
		
		float fDistanceFromMarker = syncPower.floatBar.MeterPosition - randomPower;
		
		// Waits for the power meter to reach the chosen value, or 0.1 below it when that value is
		// 0.8 or more; the putt then uses the chosen value, not the meter reading.
		while(fDistanceFromMarker < 0f) {
			if(randomPower < 0.8f)
				fDistanceFromMarker = syncPower.floatBar.MeterPosition - randomPower;
			else {	
				fDistanceFromMarker = syncPower.floatBar.MeterPosition - (randomPower - 0.1f);
			}
			
			yield return null;
		}	
		
		syncPower.enabled = false;
		syncPower.floatBar.enabled = false;

		Enable(false);
		
		Debug.Log("Perfect Power: " + perfectPower + "  Random power: " + randomPower);
		
		float fPower = randomPower;
		
		GameManager.Instance.ShootGolfBallWithPowerAndAccuracy(fPower, 0);
		GameManager.Instance.MakeSwingWidgetDormant(SwingControlMain.SwingType.Putting);
		
	}
}
