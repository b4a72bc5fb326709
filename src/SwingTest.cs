using UnityEngine;

public class SwingTest : MonoBehaviour {

	public Animation anim;
	
	// Use this for initialization
	void Start () 
	{
		// Plays this clip at start; the clip must exist on anim.
		string aniName = "SwingIronHard";
		
		anim.clip = anim.GetClip(aniName);
		anim.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
