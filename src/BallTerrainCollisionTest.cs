/*
 * Runs a series of ball-against-ground physics trials, one after another, inside one coroutine.
 * Each enabled sub-test shows only its own ball and ground and points the camera at the ball. It
 * then sets its own fixed physics step, lets the ball fall for a second, launches it and waits
 * until it rests or falls away, then hides the pair again. The global fixed step is saved in Awake
 * and restored in OnDestroy, so ending the run early still puts back the step captured at
 * start-up.
 */
using UnityEngine;
using System.Collections;

public class BallTerrainCollisionTest : Test
{
	[System.Serializable]
	public class SubTest
	{
		public string name;
		public bool enabled;
		public TestGolfBall ball;
		public GameObject ground;
		public float launchVelocity;
		public float fixedTimeStep;
		public float minPenetrationForPenalty;
		
		public override string ToString()
		{
			return string.Format(
				"name: {0}\nball: {1}\nground: {2}\nlaunchVelocity: {3}\nfixedTimeStep: {4}\nminPenetrationForPenalty: {5}",
			                     name, ball.gameObject.name, ground.gameObject.name, launchVelocity, fixedTimeStep,
			                     minPenetrationForPenalty);
		}
	}
	
	public CamFollowWithStartingOffset cam;
	public SubTest[] subTests;
	private float fixedDeltaTimeBackup = 0.02f;
	
	protected override void Awake()
	{
		base.Awake();
		
		this.fixedDeltaTimeBackup = Time.fixedDeltaTime;
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		Time.fixedDeltaTime = this.fixedDeltaTimeBackup;
	}
	
	private IEnumerator Start()
	{
		status = TestStatus.Running;
		
		// Every pair is hidden first, so only the current sub-test's objects can collide or be
		// seen.
		for (int i = 0; i < subTests.Length; ++i)
		{
			subTests[i].ball.gameObject.SetActive(false);
			subTests[i].ground.gameObject.SetActive(false);
		}
		
		for (int i = 0; i < subTests.Length; ++i)
		{
			if (!subTests[i].enabled)
			{
				Log("Skipping test: " + subTests[i].ToString(), LogType.Warning);
				continue;
			}
			
			Log("Starting test: " + subTests[i].ToString(), LogType.Warning);
			
			subTests[i].ball.gameObject.SetActive(true);
			subTests[i].ground.gameObject.SetActive(true);
			
			this.cam.SetTarget(subTests[i].ball.transform);
			
			// The step is saved per sub-test and restored at the end of the loop body, so each
			// sub-test starts from the step that was active before it.
			float fixedDeltaTimeBackup = Time.fixedDeltaTime;
			Time.fixedDeltaTime = subTests[i].fixedTimeStep;
			
			// let the ball fall down
			yield return new WaitForSeconds(1);
			
			// launch ball
			subTests[i].ball.SetVelocity(Vector3.one * subTests[i].launchVelocity);
			
			// wait for ball to go to sleep
			yield return StartCoroutine(this.WaitForBallToStop(subTests[i].ball));
			
			subTests[i].ball.ResetToStart();
			
			subTests[i].ball.gameObject.SetActive(false);
			subTests[i].ground.gameObject.SetActive(false);
			
			Time.fixedDeltaTime = fixedDeltaTimeBackup;
		}
		
		status = TestStatus.Ended;
	}
	
	private IEnumerator WaitForBallToStop(TestGolfBall ball)
	{
		// The first loop waits for the launched ball to wake and the second waits for it to sleep
		// again. Either loop ends early once the ball drops below a height of -1, which counts as
		// having left the ground.
		while (ball.rigidbody.IsSleeping())
		{
			if (ball.rigidbody.position.y < -1)
				break;
			yield return null;
		}
		
		while (!ball.rigidbody.IsSleeping())
		{
			if (ball.rigidbody.position.y < -1)
				break;
			yield return null;
		}
		
		Log("Ball stopped", LogType.Warning);
	}
}
