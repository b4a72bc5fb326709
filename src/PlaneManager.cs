/*
 * Moves the plane from startpoint to endpoint over fTravelTime seconds, then jumps it back to the
 * start so the trip loops.
 */
using UnityEngine;

public class PlaneManager : MonoBehaviour {

	public GameObject theplane;
	public Transform startpoint;
	public Transform endpoint;
	
	private float fStartTime;
	public float fTravelTime;	
	
	void Start () {
	}
	
	void Update () {
		float t = (Time.time - fStartTime);

		if(t <= 0) return;
		
		float fRatioOfTime = t/fTravelTime;
		
		Vector3 v3NewPos = Vector3.Lerp(startpoint.position, endpoint.position, fRatioOfTime);
		// Restarts once 99% of the trip is done; with a 10 second trip, that happens at 9.9
		// seconds.
		if(fRatioOfTime >= 0.99f) {
			fStartTime = Time.time;
			v3NewPos = startpoint.position;
		}
		theplane.transform.position = v3NewPos;
	}
}
