// The test scenes ("BallTerrainCollisionTest", "GolfBallSlopeTest", "SwingTest"), built as the Unity editor's scene files would hold them.
using System.Collections.Generic;
using UnityEngine;

public static class TestScenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("BallTerrainCollisionTest", BallTerrainCollision);
		EngineHost.RegisterScene("GolfBallSlopeTest", GolfBallSlope);
		EngineHost.RegisterScene("SwingTest", Swing);
	}

	static CamFollowWithStartingOffset Cam(Vector3 position)
	{
		GameObject go = Build.Obj("Main Camera", null, position);
		go.transform.forward = -position;
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go.AddComponent<CamFollowWithStartingOffset>();
	}

	// A ground box whose top is at y = 0, with a renderer.
	static GameObject Ground(string name, Vector3 centre, float size)
	{
		GameObject go = Build.Obj(name, null, centre + new Vector3(0, -0.5f, 0));
		go.transform.localScale = new Vector3(size, 1, size);
		go.AddComponent<BoxCollider>();
		go.AddComponent<MeshRenderer>().sharedMaterial = Build.Mat("Ground");
		return go;
	}

	static TestGolfBall Ball(string name, Vector3 position, bool kinematic)
	{
		GameObject go = Build.Obj(name, null, position);
		go.AddComponent<SphereCollider>().radius = 0.25f;
		go.AddComponent<Rigidbody>().isKinematic = kinematic;
		return go.AddComponent<TestGolfBall>();
	}

	// Each sub-test drops a ball on its own ground, then launches it; the last one is skipped.
	static void BallTerrainCollision()
	{
		BallTerrainCollisionTest test = Build.Add<BallTerrainCollisionTest>("BallTerrainCollisionTest", null);
		test.cam = Cam(new Vector3(0, 10, -20));
		float[] steps = { 0.02f, 0.01f, 0.005f };
		List<BallTerrainCollisionTest.SubTest> subTests = new List<BallTerrainCollisionTest.SubTest>();
		for (int i = 0; i < steps.Length; i++)
		{
			BallTerrainCollisionTest.SubTest sub = new BallTerrainCollisionTest.SubTest();
			sub.name = "Step" + steps[i];
			sub.enabled = i < 2;
			Vector3 centre = new Vector3(i * 50, 0, 0);
			sub.ground = Ground("Ground" + i, centre, 10);
			sub.ball = Ball("Ball" + i, centre + new Vector3(0, 2, 0), false);
			sub.launchVelocity = 5;
			sub.fixedTimeStep = steps[i];
			sub.minPenetrationForPenalty = 0.01f;
			subTests.Add(sub);
		}
		test.subTests = subTests.ToArray();
	}

	// Click to drop the ball on the plane (right click launches it up), click again to stop it; the axes move it.
	static void GolfBallSlope()
	{
		GolfBallSlopeTest test = Build.Add<GolfBallSlopeTest>("GolfBallSlopeTest", null);
		test.ground = Ground("Plane", Vector3.zero, 40);
		test.golfBall = Ball("GolfBall", new Vector3(0, 3, 0), true);
		test.cam = Cam(new Vector3(0, 10, -20));
	}

	static void Swing()
	{
		SwingTest test = Build.Add<SwingTest>("SwingTest", null);
		test.anim = Build.Golfer("Golfer", null).anim;
		Cam(new Vector3(0, 2, -6));
	}
}
