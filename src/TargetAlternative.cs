/*
 * A candidate target point paired with a distance value.
 */
using UnityEngine;

public class TargetAlternative 
{
	public Vector3 Target = new Vector3();
	public float Distance;
}
