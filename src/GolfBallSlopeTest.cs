using UnityEngine;

public class GolfBallSlopeTest : Test
{
	public GameObject ground;
	public TestGolfBall golfBall;
	public CamFollowWithStartingOffset cam;
	
	private void Start()
	{
		this.cam.SetTarget(this.golfBall.transform);
		
		PutBallAboveGround();
	}
	
	/// <summary>
	/// The ray starts at the ball's current position, not the raised one, so it only finds a
	/// "Plane" under where the ball sits now.
	/// </summary>
	private void PutBallAboveGround()
	{
		// put ball above ground
		Vector3 position = this.golfBall.transform.position;
		position.y = this.ground.renderer.bounds.max.y + 1.5f;
		
		// check if ball could be put on ground exactly
		Ray ray = new Ray(this.golfBall.transform.position, Vector3.down);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		foreach (RaycastHit hit in hits)
		{
			// If several hits are named "Plane", the last in the array wins, and RaycastAll
			// returns hits in no set order.
			if (hit.collider.gameObject.name == "Plane")
			{
				// put above ground
				position.y = hit.point.y - Physics.gravity.y * 0.5f;
			}
		}
		
		this.golfBall.transform.position = position;
	}
	
	private void Update()
	{
		if (this.golfBall.rigidbody.isKinematic)
		{
			// move ball according to input
			Vector3 forward = cam.transform.forward;
			// Flattened to the ground plane so input never moves the ball up or down; diagonal
			// input is about 7.07 units per second instead of 5.
			forward.y = 0;
			forward.Normalize();
			Vector3 right = cam.transform.right;
			right.y = 0;
			right.Normalize();
			this.golfBall.transform.position += Time.deltaTime * 5 * (right * Input.GetAxis("Horizontal") + forward * Input.GetAxis("Vertical"));
		}
		
		// un/pause ball
		if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
		{
			if (this.golfBall.rigidbody.isKinematic)
			{
				// start ball
				this.golfBall.rigidbody.isKinematic = false;
				
				// launch ball. Left click: launch down, right click: launch up
				this.golfBall.SetVelocity(Input.GetMouseButtonDown(0) ? Vector3.zero : (cam.transform.forward + Vector3.up) * 12);
			}
			else
			{
				// stop ball
				this.golfBall.rigidbody.isKinematic = true;
				
				// put ball above ground
				PutBallAboveGround();
			}
			
			// log start position
			Debug.Log("Golf ball dropping from height: " + this.golfBall.transform.position.y + " at time " + Time.time);
		}
	}
}
