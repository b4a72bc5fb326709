/*
 * Tests whether a world point lies on the playable course. It can use a polygon outline from a
 * PolyLine, a forest ground check, or a rectangle from three marker transforms. The polygon tests
 * work in the X–Z plane and ignore height.
 */
using UnityEngine;

public class GolfCourseBounds : MonoBehaviour
{
    private Vector3[] boundsPoints;
    public PolyLine polyLine;
    public float colliderHeight;
    public float colliderWidth;
    public float lengthExtension;
    public float outOfBoundsAreaHeight;

    public static GolfCourseBounds instance;
    public Transform tPosTopLeft;
    public Transform tPosTopRight;
    public Transform tPosBottomLeft;

    private void Awake()
    {
        // The static field keeps only the most recent instance; OnDestroy clears it.
        instance = this;
        // Outline points are copied once at startup, so later polyline changes are not seen.
        boundsPoints = polyLine.positions.ToArray();
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        transform.localRotation = Quaternion.identity;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public bool IsInCourse(Vector3 position)
    {
        bool b = true;
        // Rectangle test: z must lie between the top-left and top-right markers, and x between the
        // top-left and bottom-left markers. Points exactly on an edge count as inside.
        if (position.z < tPosTopLeft.position.z ||
            position.z > tPosTopRight.position.z ||
            position.x < tPosTopLeft.position.x ||
            position.x > tPosBottomLeft.position.x)
        {
            b = false;
        }

        return b;

    }

    public bool IsPositionOutOfSpecifiedBounds(Vector3 position)
    {
        bool inside = pnpoly(boundsPoints.Length, boundsPoints, position);

        return !inside;
    }

    public bool IsPositionOutOfBounds(Vector3 position)
    {
        GroundType groundTypeAtTargetPos = GameUtilities.Instance.GetGroundTypeAtPosition(position);
        bool inside = pnpoly(boundsPoints.Length, boundsPoints, position);

        // Forest counts as out of bounds even inside the outline.
        if (groundTypeAtTargetPos == GroundType.Forest || !inside)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    bool pnpoly(int nvert, Vector3[] polygonVerts, Vector3 pointVert)
    {
        bool b = false;
        int i = 0;
        int j = 0;
        // Even-odd crossing test: j trails i, so each edge is checked once, and each edge that
        // crosses the point's z line to its right toggles the result; an odd count means inside.
        // The first condition passes only when an edge's two z values differ, so the division
        // never divides by zero.
        for (i = 0, j = nvert - 1; i < nvert; j = i++)
        {
            if (polygonVerts[i].z > pointVert.z != polygonVerts[j].z > pointVert.z &&
             pointVert.x < (polygonVerts[j].x - polygonVerts[i].x) * (pointVert.z - polygonVerts[i].z) / (polygonVerts[j].z - polygonVerts[i].z) + polygonVerts[i].x)
            {
                b = !b;
            }
        }

        return b;
    }
}
