/*
 * Drives the two-stage swing widget for normal shots: a power meter followed by an accuracy meter,
 * whose positions become a shot through GameManager. UseWidget is called once per stage. It
 * enables one meter at a time and fires the shot when the stage returns to None. _AISwing plays
 * the same sequence for a computer player, picking target values from the character's stats and
 * waiting for each meter to reach them. Shift+Space fires an exact shot.
 */
using UnityEngine;
using System.Collections;

public class NormalSwingManager : SwingManager {
	
	public GameObject goBackground;
	public GameObject goForeground;
	public GameObject goDistanceMarker;
	public GameObject goIndicator;
	
	public SyncIndicatorToFloatBar syncPower;
	public SyncIndicatorToFloatBar syncAccuracy;
	
	
	public override void Enable(bool bEnabled) 
	{
		NGUITools.SetActive(goBackground, bEnabled);
		NGUITools.SetActive(goForeground, bEnabled);
		NGUITools.SetActive(goDistanceMarker, bEnabled);
		NGUITools.SetActive(goIndicator, bEnabled);
		if (bEnabled)
			syncPower.SetDistanceIndicator();
	}
	
	public override void UseWidget(SwingObjectsManager.Stage eStage) 
	{
		switch(eStage) 
		{
			case SwingObjectsManager.Stage.Power : {
				syncAccuracy.enabled = false;
				syncAccuracy.floatBar.enabled = false;
				
				syncPower.enabled = true;
				syncPower.floatBar.enabled = true;
				break;
			}
			case SwingObjectsManager.Stage.Accuracy : {
				syncAccuracy.enabled = true;
				syncAccuracy.floatBar.enabled = true;
				
				syncPower.enabled = false;
				syncPower.floatBar.enabled = false;
				
				break;
			}
			// None ends the swing: both meters freeze, the widget hides and the current meter
			// positions become the shot.
			case SwingObjectsManager.Stage.None : {
				syncAccuracy.enabled = false;
				syncAccuracy.floatBar.enabled = false;
				
				syncPower.enabled = false;
				syncPower.floatBar.enabled = false;
				
				Enable(false);
				
				float fPower = syncPower.floatBar.MeterPosition;
			
				float fAccuracy = syncAccuracy.floatBar.MeterPosition;
				// Maps the accuracy meter from 0..1 to -1..1 so that the centre means straight;
				// 0.75 becomes 0.5.
				fAccuracy = fAccuracy*2 - 1f;
				
				GameManager.Instance.ShootGolfBallWithPowerAndAccuracy(fPower, fAccuracy);
				GameManager.Instance.MakeSwingWidgetDormant(SwingControlMain.SwingType.Normal);
				break;
			}
		}
	}
	
	public override void AISwing() {
		StartCoroutine(_AISwing());	
		
	}
	
	IEnumerator _AISwing() {
		//PowerUp Part
		syncPower.enabled = true;
		syncPower.floatBar.enabled = true;
	
		float worldDistance = Vector3.Distance(GameManager.Instance.CurrentPlayerCharacter.AimedPosition, GameManager.Instance.CurrentPlayerCharacter.golfBallPosition);
		float scaledDistance = Utilities.GetScaledWorldDistance(worldDistance);
		
		// Ideal power is where the scaled target distance sits inside the club's drive range: a
		// range of 100 to 200 and a distance of 150 give 0.5, and distances outside the range give
		// values outside 0..1 until the clamp below.
		float perfectPower = (scaledDistance - GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x)/
							(GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.y - GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x);
		
		// statSwingPowerLowUp caps the downward spread, but nothing caps the upward spread, and
		// the final power is clamped to 0..1.
		float powerVariationMin = -Mathf.Min(perfectPower * GameManager.Instance.CurrentPlayerCharacter.statSwingPowerLow, GameManager.Instance.CurrentPlayerCharacter.statSwingPowerLowUp);
		float powerVariationMax = perfectPower * GameManager.Instance.CurrentPlayerCharacter.statSwingPowerHigh;

		float fRandomVariation = Random.Range(powerVariationMin, powerVariationMax);
		float randomPower = Mathf.Clamp(perfectPower + fRandomVariation, 0f, 1f);

		syncAccuracy.enabled = false;
		syncAccuracy.floatBar.enabled = false;
		
		
		yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
		float fDistanceFromMarker = syncPower.floatBar.MeterPosition - randomPower;
		
		// Waits frame by frame for the moving power meter to reach the chosen value; for values of
		// 0.8 or more it stops 0.1 early, yet the shot still uses randomPower itself.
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
		
		float randomAccuracy = Random.Range(GameManager.Instance.CurrentPlayerCharacter.statSwingAccLow, GameManager.Instance.CurrentPlayerCharacter.statSwingAccHigh);
		
		//Accuracy Part

		syncAccuracy.enabled = true;
		syncAccuracy.floatBar.enabled = true;
		yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
		
		float fCurrentAccPos = 1f;
		// Stops once the accuracy meter is within 0.05 of the chosen value; the shot then uses
		// that chosen value rather than the meter reading.
		while(fCurrentAccPos > 0.05f) {
			
			fCurrentAccPos = Mathf.Abs(syncAccuracy.floatBar.MeterPosition - randomAccuracy);
			yield return null;
		}		
		float fPower = randomPower;
		
		float fAccuracy = randomAccuracy;
		
		//Stop swing
		syncAccuracy.enabled = false;
		syncAccuracy.floatBar.enabled = false;
		syncPower.enabled = false;
		syncPower.floatBar.enabled = false;
		
		Enable(false);
		
		fAccuracy = fAccuracy*2 - 1f;		
		GameManager.Instance.ShootGolfBallWithPowerAndAccuracy(fPower, fAccuracy);
		GameManager.Instance.MakeSwingWidgetDormant(SwingControlMain.SwingType.Normal);
		
	}
	
	void Update() {
		if(Input.GetKeyDown(KeyCode.Space) && Input.GetKey(KeyCode.LeftShift))
		{
			Debug.Log("Inside space pressed");
			PerfectAction();	
		}
	}
	
	/// <summary>
	/// Fires the ideal power with zero accuracy, skipping the meters and the 0..1 clamp.
	/// </summary>
	void PerfectAction()
	{
		float worldDistance = Vector3.Distance(GameManager.Instance.CurrentPlayerCharacter.AimedPosition, GameManager.Instance.CurrentPlayerCharacter.golfBallPosition);
		float scaledDistance = Utilities.GetScaledWorldDistance(worldDistance);
		
		float perfectPower = (scaledDistance - GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x)/
							(GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.y - GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x);
		
		
		Debug.Log("desiredPower: " + perfectPower);
		GameManager.Instance.ShootGolfBallWithPowerAndAccuracy(perfectPower, 0f);
	}
}
