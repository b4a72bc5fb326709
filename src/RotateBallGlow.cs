using UnityEngine;

public class RotateBallGlow : MonoBehaviour {

	public float fTimeToRotate;
	
	private float fTime;

	// Use this for initialization
	void Start () 
	{
		fTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 v3NewRot = new Vector3();
		
		if(fTimeToRotate + fTime < Time.time) 
		{
			fTime = Time.time;
		}
		else 
		{
			// The angle runs from 360 down to 0 across each fTimeToRotate period, then restarts.
			v3NewRot.z = Mathf.Lerp(0f,360f, 1-(Time.time - fTime)/fTimeToRotate);
		}
		gameObject.transform.localEulerAngles = v3NewRot;
	}
}
