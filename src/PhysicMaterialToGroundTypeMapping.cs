/*
 * A serializable pair that links one physics material to one ground type.
 */
using UnityEngine;

[System.Serializable]
public class PhysicMaterialToGroundTypeMapping
{
	public PhysicMaterial physicMaterial;
	public GroundType groundType;
}
