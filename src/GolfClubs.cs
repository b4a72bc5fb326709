/*
 * Holds the club list and picks from it. Clubs can be sorted by maximum range, or the club of the
 * allowed types with the smallest minimum or largest maximum range can be chosen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GolfClubs : Singleton<GolfClubs>
{
	public List<GolfClubData> clubs;

	public List<GolfClubData> RangeSortedClubs
	{
		// Each get builds a new sorted list and leaves clubs as it is; OrderBy is stable, so equal
		// maxima keep their list order.
		get { return clubs.OrderBy(x => x.DriveRangeMeters.y).ToList(); }
	}

	public GolfClubData GetMinDistanceClubOfAllowedTypes(List<GolfClubType> allowedTypes)
	{
		GolfClubData minClub = null;
		foreach (GolfClubData club in clubs)
		{
			// The strict comparison keeps the first club on ties. The result is null when the list
			// is empty or no type is allowed.
			if (allowedTypes.Contains(club.type) && (minClub == null || club.DriveRangeMeters.x < minClub.DriveRangeMeters.x))
			{
				minClub = club;
			}
		}
		return minClub;
	}

	public GolfClubData GetMaxDistanceClubOfAllowedTypes(List<GolfClubType> allowedTypes)
	{
		GolfClubData maxClub = null;
		foreach (GolfClubData club in clubs)
		{
			if (allowedTypes.Contains(club.type) && (maxClub == null || club.DriveRangeMeters.y > maxClub.DriveRangeMeters.y))
			{
				maxClub = club;
			}
		}
		return maxClub;
	}
}
