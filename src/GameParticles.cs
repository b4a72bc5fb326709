/*
 * Plays short particle effects in response to GameManager's static ball events: a hard enough
 * ground impact, the ball being struck and the ball entering water. Each effect is made from a
 * prefab chosen by ground type, and a coroutine destroys it once its ParticleSystem stops. The
 * green has no effect.
 */
using System.Collections;
using UnityEngine;

public class GameParticles : MonoBehaviour
{
    /// <summary>
    /// Fairway impacts and shots use grassParticlesPrefab.
    /// </summary>
    public GameObject sandParticlesPrefab;
    public GameObject grassParticlesPrefab;
    public GameObject greenParticlesPrefab;
    public GameObject roughParticlesPrefab;

    public GameObject waterParticlesPrefab;

    /// <summary>
    /// Minimum relative collision speed for a ground impact to spawn particles.
    /// </summary>
    public float groundCollisionParticleSpawnVelocityThreshold;

    void Awake()
    {
        // GameManager's events are static, so OnDestroy removes these handlers to stop them firing
        // on a destroyed object.
        GameManager.GolfBallHitGroundEvent += GolfBallHitGroundEventHandler;
        GameManager.GolfBallShotEvent += GolfBallShotEventHandler;
        GameManager.GolfBallHitWaterHazardEvent += GolfBallHitWaterHazardEventHandler;
    }

    void OnDestroy()
    {
        GameManager.GolfBallHitGroundEvent -= GolfBallHitGroundEventHandler;
        GameManager.GolfBallShotEvent -= GolfBallShotEventHandler;
        GameManager.GolfBallHitWaterHazardEvent -= GolfBallHitWaterHazardEventHandler;
    }

    void GolfBallHitGroundEventHandler(GroundType groundType, Collision collision)
    {
        if (collision.relativeVelocity.magnitude < groundCollisionParticleSpawnVelocityThreshold)
        {
            return;
        }

        if (groundType == GroundType.Sand)
        {
            // Sand and fairway effects appear at the first contact point, rough effects at the
            // ball's position.
            PlayOneShotParticles(sandParticlesPrefab, collision.contacts[0].point);
        }
        else if (groundType == GroundType.Fairway)
        {
            PlayOneShotParticles(grassParticlesPrefab, collision.contacts[0].point);
        }
        else if (groundType == GroundType.Green)
        {

        }
        else if (groundType == GroundType.Rough)
        {
            PlayOneShotParticles(roughParticlesPrefab, GameManager.Instance.golfBall.transform.position);
        }
    }

    void GolfBallShotEventHandler(GolfClubData clubData, float power, float accuracy)
    {
        // HitGolfBall raises this event in the same step that sets the velocity, so the ground is
        // checked at the launch spot.
        GroundType groundTypeUnderBall = Singleton<GameUtilities>.Instance.GetGroundTypeUnderGolfBall(GameManager.Instance.golfBall.transform);

        if (groundTypeUnderBall == GroundType.Sand)
        {
            PlayOneShotParticles(sandParticlesPrefab, GameManager.Instance.golfBall.transform.position);
        }
        else if (groundTypeUnderBall == GroundType.Fairway)
        {
            PlayOneShotParticles(grassParticlesPrefab, GameManager.Instance.golfBall.transform.position);
        }
        else if (groundTypeUnderBall == GroundType.Green)
        {

        }
        else if (groundTypeUnderBall == GroundType.Rough)
        {
            PlayOneShotParticles(roughParticlesPrefab, GameManager.Instance.golfBall.transform.position);
        }
    }

    void GolfBallHitWaterHazardEventHandler(Vector3 golfBallPosition, Vector3 golfBallVelocity)
    {
        PlayOneShotParticles(waterParticlesPrefab, golfBallPosition);
    }

    void PlayOneShotParticles(GameObject particlePrefab, Vector3 position)
    {
        // The effect takes its rotation from the prefab's own localRotation, and its root must
        // have a ParticleSystem.
        GameObject particleGO = Instantiate(particlePrefab, position, particlePrefab.transform.localRotation) as GameObject;
        StartCoroutine(DestroyParticleSystemOnComplete(particleGO.GetComponent<ParticleSystem>()));
    }

    IEnumerator DestroyParticleSystemOnComplete(ParticleSystem particles)
    {
        // Skips the spawn frame before polling isPlaying, then destroys the object once the system
        // stops.
        yield return null;

        while (particles.isPlaying)
        {
            yield return null;
        }

        Destroy(particles.gameObject);
    }
}
