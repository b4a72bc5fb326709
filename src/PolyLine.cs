/*
 * Component holding an ordered list of points, which starts empty rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PolyLine : MonoBehaviour
{
	public List<Vector3> positions = new List<Vector3>();
}
