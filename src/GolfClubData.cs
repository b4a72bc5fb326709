/*
 * Serialized settings for one club: its type, a drive range in metres (x minimum, y maximum), a
 * velocity curve, an angle and a drift limit.
 */
using System;
using UnityEngine;

[Serializable]
public class GolfClubData
{
	public string name;
	public GolfClubType type;
	public Vector2 DriveRangeMeters;
	public AnimationCurve golfVelocityCurve;
	public float driveAngle;
	public float accuracyMaxDriftAngle;
}
