/*
 * Answers ground and club questions for shot planning, using inspector-set tables and downward
 * raycasts on the ground layer. Ground type comes from the physic material of the collider hit
 * below a point, mapped through physicMaterialToGroundTypeMapping. Club choice filters clubs by
 * the types allowed on that ground. GetRecommendedTargetedPosition combines both: it limits reach
 * by the longest allowed club, scans a fan of candidate points, sorts them into
 * GameStatic.CurrentTargetAlternatives and returns that object's next target.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameUtilities : Singleton<GameUtilities>
{
    /// <summary>
    /// Ground types missing from this list allow every club.
    /// </summary>
    public List<AllowedClubTypesOnGroundTypes> allowedClubTypesOnGroundTypes;
    public List<PhysicMaterialToGroundTypeMapping> physicMaterialToGroundTypeMapping;

    /// <summary>
    /// Total width in degrees of the fan scanned for targets, centred on the heading toward the
    /// hole.
    /// </summary>
    public float coneAngleForRecommendedTargetedPosition;
    public int numberOfHorizontalRaycastsForRecommendedTargetedPosition;
    public int numberOfVerticalRaycastsForRecommendedTargetedPosition;

    public AllowedClubTypesOnGroundTypes GetAllowedClubTypesOnGroundType(GroundType groundType)
    {
        // no entry: every club is allowed, as IsAllowedClubTypeOnGroundType answers
        return allowedClubTypesOnGroundTypes.Find(x => x.groundType == groundType) ?? new AllowedClubTypesOnGroundTypes { groundType = groundType, clubTypes = Singleton<GolfClubs>.Instance.clubs.Select(x => x.type).ToList() };
    }

    public bool IsAllowedClubTypeOnGroundType(GolfClubType clubType, GroundType groundType)
    {
        // Unlike GetAllowedClubTypesOnGroundType, a missing entry is logged as an error here, but
        // the club is still allowed.
        AllowedClubTypesOnGroundTypes allowedClubTypesOnGroundType = allowedClubTypesOnGroundTypes.Find(x => x.groundType == groundType);

        if (allowedClubTypesOnGroundType != null)
        {
            return allowedClubTypesOnGroundType.clubTypes.Contains(clubType);
        }
        else
        {
            Debug.LogError("Could not find allowed club types for ground type " + groundType);

            return true;
        }
    }

    public void SpawnClubInPlayersHands(Player player, GolfClubData clubData)
    {
        player.goPlayer.GetComponent<PlayerCharacter>().StartPreSwingIdle(clubData.type);
    }

    public GolfClubData GetDriver()
    {
        // Takes the first entry of the clubs list, so that list's order decides which club is
        // returned.
        return Singleton<GolfClubs>.Instance.clubs[0];
    }

    public GolfClubData GetOptimalGolfClubForDistanceOnGroundType(float distance, GroundType groundType)
    {
        AllowedClubTypesOnGroundTypes allowedClubTypesOnGroundType = GetAllowedClubTypesOnGroundType(groundType);

        // Lowering the distance by 0.001 lets a club whose range equals the distance still match
        // despite float error: 150.0005 becomes 149.9995 and passes a range of 150.
        distance -= 0.001f; // correct rounding mistakes
        // Returns the first club in RangeSortedClubs order whose upper range reaches the distance
        // and whose type the ground allows. If none qualifies it returns null, so callers must
        // handle null.
        for (int i = 0; i < Singleton<GolfClubs>.Instance.RangeSortedClubs.Count; i++)
        {
            GolfClubData clubData = Singleton<GolfClubs>.Instance.RangeSortedClubs[i];
            if (clubData.DriveRangeMeters.y >= distance && allowedClubTypesOnGroundType.clubTypes.Contains(clubData.type))
            {
                return clubData;
            }
        }
        Debug.LogWarning("Could not select optimal golf club for distance " + distance);

        return null;
    }

    public void CalculatePlayerRanks(List<Player> players)
    {
        List<Player> playersOrderedByShotCount = new List<Player>(players);
        playersOrderedByShotCount.Sort((x, y) => x.shotCount - y.shotCount);
    }

    #region Ground Type Calculations

    public GroundType GetGroundTypeUnderGolfBall(Transform golfBallTransform)
    {
        return GetGroundTypeAtPosition(golfBallTransform.position);
    }

    public GroundType GetGroundTypeAtPosition(Vector3 position)
    {
        // The ray starts 100 units above the point, so ground slightly above it is still found;
        // ground more than 100 units higher is missed.
        position.y += 100;
        Ray ray = new Ray(position, Vector3.down);
        RaycastHit hit;
        // Only colliders on the ground layer are hit.
        int layerMask = 1 << Layers.groundLayer;
        // The three failure results differ: None when nothing is hit, NotAssigned when the hit
        // collider has no shared material, and Undefined when its material has no mapping.
        if (Physics.Raycast(ray, out hit, float.MaxValue, layerMask))
        {
            if (hit.collider.sharedMaterial == null)
            {
                return GroundType.NotAssigned;
            }
            else
            {
                // Materials are matched by object identity, so a separate material instance with
                // the same settings finds no mapping.
                PhysicMaterialToGroundTypeMapping mapping = physicMaterialToGroundTypeMapping.Find(x => x.physicMaterial == hit.collider.sharedMaterial);
                if (mapping == null)
                {
                    Debug.LogWarning("Could not find mapping for physic material " + hit.collider.sharedMaterial.name, hit.collider.gameObject);
                    return GroundType.Undefined;
                }
                else
                {
                    return mapping.groundType;
                }
            }
        }
        else
        {
            return GroundType.None;
        }
    }

    public Vector3 GetGroundPointBelowPosition(Vector3 position)
    {
        position.y += 100;
        Ray ray = new Ray(position, Vector3.down);
        RaycastHit hit;
        int layerMask = 1 << Layers.groundLayer;
        if (Physics.Raycast(ray, out hit, float.MaxValue, layerMask))
        {
            return hit.point;
        }
        else
        {
            Debug.LogWarning("Could not find ground below position " + position);
            // A miss returns Vector3.zero, which callers cannot tell apart from ground found at
            // the origin.
            return Vector3.zero;
        }
    }

    public GroundType GetGroundTypeForPhysicMaterial(PhysicMaterial physicMaterial)
    {
        PhysicMaterialToGroundTypeMapping mapping = physicMaterialToGroundTypeMapping.Find(x => x.physicMaterial == physicMaterial);
        if (mapping == null)
        {
            Debug.LogWarning("Could not find mapping for physic material " + physicMaterial.name);
            return GroundType.Undefined;
        }
        else
        {
            return mapping.groundType;
        }
    }

    #endregion Ground Type Calculations

    public Vector3 GetRecommendedTargetedPosition(Transform holeReference, Transform golfBallT)
    {

        // The scaled distance to the hole is capped below by the upper range of the longest club
        // allowed on the ball's ground.
        float distanceToHole = Utilities.GetScaledWorldDistance(holeReference.position, golfBallT.position);

        GroundType groundType = GameUtilities.Instance.GetGroundTypeUnderGolfBall(golfBallT);
        AllowedClubTypesOnGroundTypes allowedClubTypesOnGroundTypes = Singleton<GameUtilities>.Instance.GetAllowedClubTypesOnGroundType(groundType);
        GolfClubData maxDistanceClub = Singleton<GolfClubs>.Instance.GetMaxDistanceClubOfAllowedTypes(allowedClubTypesOnGroundTypes.clubTypes);
        distanceToHole = Mathf.Min(distanceToHole, maxDistanceClub.DriveRangeMeters.y);

        Vector3 directionToHole = (holeReference.position - golfBallT.position).normalized;

        // This first point lies along the hole direction at five times the capped distance; only
        // its distance and angle from the ball are used below.
        Vector3 targetPosition = golfBallT.position + (distanceToHole * directionToHole * 5f);

        GroundType groundTypeOfTargetPosition = GameUtilities.Instance.GetGroundTypeAtPosition(targetPosition);

        float distanceBallToTargetPosition = Vector3.Distance(golfBallT.position, targetPosition);
        // Atan2 on z and x gives the heading in the ground plane in degrees, matching the
        // candidates built below with cos on x and sin on z.
        float angleBallToTargetPosition = Mathf.Rad2Deg * Mathf.Atan2(targetPosition.z - golfBallT.position.z, targetPosition.x - golfBallT.position.x);

        //we want the best position to hit so store valids in a collection sorted on distance to hole
        GameStatic.CurrentTargetAlternatives = new TargetAlternatives();

        //how many horizontal checks do we want ,store in variable
        //for vertical checks, check the closer the better
        for (int vChecks = 0; vChecks < numberOfVerticalRaycastsForRecommendedTargetedPosition; vChecks++)
        {
            for (int h = 0; h < numberOfHorizontalRaycastsForRecommendedTargetedPosition; h++)
            {
                // pct runs from 0 to (n-1)/n, so the offsets are not symmetric: with a 40 degree
                // cone and 4 rays they are -20, -10, 0 and 10 degrees.
                float pct = (float)h / numberOfHorizontalRaycastsForRecommendedTargetedPosition;
                float vPct = (float)vChecks / numberOfVerticalRaycastsForRecommendedTargetedPosition;

                float a = (pct - 0.5f) * coneAngleForRecommendedTargetedPosition;
                // Rows step inward from the full distance: with 4 vertical rows, d is 100%, 75%,
                // 50% and 25% of the distance to the first point.
                float d = (1 - vPct) * distanceBallToTargetPosition;
                float angle = (angleBallToTargetPosition + a) * Mathf.Deg2Rad;
                TargetAlternative TA = new TargetAlternative();
                TA.Target = golfBallT.position + d * new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
                // Candidates are ranked by straight-line distance to the hole, not by distance
                // from the ball.
                TA.Distance = Vector3.Distance(TA.Target, holeReference.position);

                //show the ones we check
                Debug.DrawLine(TA.Target, TA.Target + Vector3.up * 300, Color.black, 10);

                GroundType gt = GetGroundTypeAtPosition(TA.Target);
                // Fairway and green points become main targets, while tee box, rough and sand
                // points become fallbacks; any other ground type is dropped.
                if (gt == GroundType.Fairway || gt == GroundType.Green)
                {
                    GameStatic.CurrentTargetAlternatives.Targets.Add(TA);
                }
                else if (gt == GroundType.TeeBox || gt == GroundType.Rough || gt == GroundType.Sand)
                {
                    GameStatic.CurrentTargetAlternatives.AltTargets.Add(TA);
                }
            }
        }

        // Both lists are sorted nearest to the hole first before GetNextTarget picks from them.
        GameStatic.CurrentTargetAlternatives.Targets.Sort((p1, p2) => p1.Distance.CompareTo(p2.Distance));
        GameStatic.CurrentTargetAlternatives.AltTargets.Sort((p1, p2) => p1.Distance.CompareTo(p2.Distance));

        targetPosition = GameStatic.CurrentTargetAlternatives.GetNextTarget();
        return targetPosition;
    }
}
