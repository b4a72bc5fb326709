/*
 * Fades in a single, very large, long-lived particle as the main camera moves away from the golf
 * ball, rewriting the particle each frame.
 */
using UnityEngine;

public class GolfBallParticle : MonoBehaviour 
{
	public Transform golfBallT;
	
	private ParticleSystem.Particle[] particles;
	
	public float visibleStartDistance;
	public float visibleTransitionDistance;
	
	private void Awake()
	{
		particles = new ParticleSystem.Particle[1];
				
		var particle = new ParticleSystem.Particle();
		particle.angularVelocity = 0;
		particle.color = new Color(1,1,1,0);
		particle.size = 1000000;
		particle.velocity = Vector3.zero;
		particle.startLifetime = 1000000;
		particle.lifetime = 1000000;
		
		this.particles[0] = particle;
	}

	// Update is called once per frame
	void Update () 
	{
		var distanceCenterBallToCamera = Vector3.Distance(golfBallT.position, Camera.main.transform.position);
		
		// Alpha rises linearly over the transition band: with start 10 and transition 5, a
		// distance of 12.5 gives 0.5, and any distance under 10 gives 0.
		float newAlpha = Mathf.Clamp((distanceCenterBallToCamera - visibleStartDistance)/visibleTransitionDistance, 0, 1);
		
		particles[0].color = new Color(1, 1, 1, newAlpha);
		
		particleSystem.SetParticles(particles, 1);
	}
}
