/*
 * Plays a looping ambient track for the object's lifetime and one-shot sound effects for golf ball
 * events raised by GameManager. Awake starts a random environment clip through AudioManager and
 * subscribes four handlers to GameManager's static events. OnDestroy stops that clip and removes
 * the same handlers. The hole, water and sand handlers each pick a fast or slow clip set by
 * comparing a speed to a threshold. The shot handler picks by accuracy first, then power, and
 * every handler plays one random clip from the chosen set.
 */
using UnityEngine;
using System;

public class GameAudio : MonoBehaviour
{
	
	public AudioClip[] golfBallEnteredHoleAudioClipsSlow;
	public AudioClip[] golfBallEnteredHoleAudioClipsFast;
	public float ballEnteredHoleFastThreshold;
	
	public AudioClip[] golfBallHitWaterAudioClipsSlow;
	public AudioClip[] golfBallHitWaterAudioClipsFast;
	public float ballHitWaterFastThreshold;
	
	public AudioClip[] golfBallHitSandAudioClipsSlow;
	public AudioClip[] golfBallHitSandAudioClipsFast;
	public float ballHitSandFastThreshold;
	
	public AudioClip[] badShotAudioClips;
	public float badShotAccuracyThreshold;
	
	public AudioClip[] golfBallShootFastAudioClips;
	public AudioClip[] golfBallShootMediumAudioClips;
	public AudioClip[] golfBallShootSlowAudioClips;
	public float shootFastPowerThreshold;
	public float shootMediumPowerTreshold;

	private AudioSource backgroundAudioSource;
	public AudioClip[] environmentAudioClips;

	// Use this for initialization
	void Awake ()
	{
		// The int overload of Random.Range excludes its maximum, so the index runs from 0 to
		// Length - 1; the final true argument makes this the looping background source kept for
		// OnDestroy.
		backgroundAudioSource = AudioManager.Instance.Play(environmentAudioClips[UnityEngine.Random.Range(0, environmentAudioClips.Length)], 1f, 1f, true);
	
		// These are static events, so they keep this instance referenced until OnDestroy removes
		// the same handlers.
		GameManager.GolfBallEnteredHoleEvent += GolfBallEnteredHoleEventHandler;
		GameManager.GolfBallHitWaterHazardEvent += GolfBallHitWaterHazardEventHandler;
		GameManager.GolfBallHitGroundEvent += GolfBallHitGroundEventHandler;
		GameManager.GolfBallShotEvent += GolfBallShotEventHandler;
	}
	
	private void OnDestroy()
	{
		if (backgroundAudioSource != null)
		{
			backgroundAudioSource.Stop();
		}
		
		GameManager.GolfBallEnteredHoleEvent -= GolfBallEnteredHoleEventHandler;
		GameManager.GolfBallHitWaterHazardEvent -= GolfBallHitWaterHazardEventHandler;
		GameManager.GolfBallHitGroundEvent -= GolfBallHitGroundEventHandler;
		GameManager.GolfBallShotEvent -= GolfBallShotEventHandler;
	}
	
	private void GolfBallEnteredHoleEventHandler(Collision collision)
	{
		// The comparison is strict, so a speed exactly at the threshold counts as slow: with a
		// threshold of 3, an impact of 3 picks the slow clips and 3.1 picks the fast ones.
		AudioClip[] clips = collision.relativeVelocity.magnitude > ballEnteredHoleFastThreshold ?
			golfBallEnteredHoleAudioClipsFast : golfBallEnteredHoleAudioClipsSlow;
		
		AudioManager.Instance.Play(clips[UnityEngine.Random.Range(0, clips.Length)], 1f, 1f, false);
	}
	
	private void GolfBallHitWaterHazardEventHandler(Vector3 golfBallPosition, Vector3 golfBallVelocity)
	{
		AudioClip[] clips = golfBallVelocity.magnitude > ballHitWaterFastThreshold ?
			golfBallHitWaterAudioClipsFast : golfBallHitWaterAudioClipsSlow;
		
		AudioManager.Instance.Play(clips[UnityEngine.Random.Range(0, clips.Length)], 1f, 1f, false);
	}
	
	private void GolfBallHitGroundEventHandler(GroundType groundType, Collision collision)
	{
		// Landings on any other ground type make no sound here.
		if (groundType == GroundType.Sand)
		{
			AudioClip[] clips = collision.relativeVelocity.magnitude > ballHitSandFastThreshold ?
			golfBallHitSandAudioClipsFast : golfBallHitSandAudioClipsSlow;
			AudioManager.Instance.Play(clips[UnityEngine.Random.Range(0, clips.Length)], 1f, 1f, false);
		}
	}
	
	private void GolfBallShotEventHandler(GolfClubData golfClubData, float power, float accuracy)
	{
		// The absolute value makes a miss on either side count: with a threshold of 0.3, an
		// accuracy of -0.4 is a bad shot whatever the power.
		var badShot = Mathf.Abs(accuracy) > badShotAccuracyThreshold;
		
		AudioClip[] clips = null;
		
		// Fast is tested before medium, so the medium threshold only matters below the fast one:
		// with fast 0.8 and medium 0.4, a power of 0.6 picks the medium clips.
		if (badShot)
		{
			clips = badShotAudioClips;
		}
		else if (power > shootFastPowerThreshold)
		{
			clips = golfBallShootFastAudioClips;
		}
		else if (power > shootMediumPowerTreshold)
		{
			clips = golfBallShootMediumAudioClips;
		}
		else
		{
			clips = golfBallShootSlowAudioClips;
		}
		
		if (clips != null)
		{
			AudioManager.Instance.Play(clips[UnityEngine.Random.Range(0, clips.Length)], 1f, 1f, false);
		}
	}
}
