/*
 * Shows queued messages one at a time in a sliding banner. Show appends to lMessages and starts
 * the _Show coroutine only if it is not already running. The coroutine keeps taking the first
 * message until the list is empty, so messages added during a run join the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIBanner : MonoBehaviour {
	public AnimationCurve acSpeed;
	public float fStart;
	public float fWait;
	public float fEnd;
	public float fWaitTime;
	public float fTravelTime;
	
	public GameObject goLabel;
	public GameObject goBackground;
	
	public List<string> lMessages = new List<string>();
	public bool bStartedExecution;
	
	public void Show(string sMessage, float fDelay) {
		lMessages.Add(sMessage);
		if(!bStartedExecution)
			StartCoroutine(_Show(fDelay));
	}
	
	
	public void Hide() {
		goLabel.SetActive(false);
		goBackground.SetActive(false);
	}
	
	IEnumerator _Show(float fDelay) {
		bStartedExecution = true;
		// The delay applies only when the coroutine starts, not between queued messages.
		yield return new WaitForSeconds(fDelay);
		
		while(lMessages.Count > 0) {
			
			NGUITools.SetActive(goLabel, true);
			NGUITools.SetActive(goBackground, true);
			goLabel.GetComponent<UILabel>().text = lMessages[0];
			
			Vector3 v3NewPos = gameObject.transform.localPosition;
			v3NewPos.x = fStart;
			gameObject.transform.localPosition = v3NewPos;
			
			bool bTravelling = true;
			
			float fStartTime = Time.time;
			
			while(bTravelling) {
				yield return null;
				float fCurrentTime = Time.time;
				float fRatioOfTime = (fCurrentTime - fStartTime)/fTravelTime;
				
				if(fRatioOfTime > 1f) {
					bTravelling = false;
				}
				else {
					float fRatioOfDistance = acSpeed.Evaluate(fRatioOfTime);
					// The curve maps the elapsed fraction to a distance fraction; with fStart
					// -400, fWait 0 and a curve value of 0.25, x is -300.
					float fXCoord = ((fWait - fStart)*fRatioOfDistance) + fStart;
					
					v3NewPos.x = fXCoord;
					
					gameObject.transform.localPosition = v3NewPos;
				}
			}
			
			
			yield return new WaitForSeconds(fWaitTime);
			
			bTravelling = true;
			fStartTime = Time.time;
			
			while(bTravelling) {
				yield return null;
				float fCurrentTime = Time.time;
				float fRatioOfTime = (fCurrentTime - fStartTime)/fTravelTime;
				
				if(fRatioOfTime > 1f) {
					bTravelling = false;
				}
				else {
					float fRatioOfDistance = acSpeed.Evaluate(fRatioOfTime);
					float fXCoord = ((fEnd - fWait)*fRatioOfDistance) + fWait;
					
					v3NewPos.x = fXCoord;
					
					gameObject.transform.localPosition = v3NewPos;
				}
			}
			
			// Removing the message after the exit slide keeps the displayed message first in the
			// list for the whole animation.
			lMessages.RemoveAt(0);
			
			NGUITools.SetActive(goLabel, false);
			NGUITools.SetActive(goBackground, false);
		}
		
		Hide();
		
		bStartedExecution = false;
	}
}
