/*
 * Stores an index and a link to the DetailsScreen that owns this input.
 */
using UnityEngine;

public class UserInput : MonoBehaviour {

	public int iIndex;

	public DetailsScreen ParentItem;
}
