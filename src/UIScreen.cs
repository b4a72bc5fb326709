/*
 * Base for menu screens sharing a parent object and show or hide methods.
 */
using UnityEngine;

public abstract class UIScreen : MonoBehaviour
{
	public GameObject uiParent;
	
	public abstract void Enable();
	public abstract void Disable();
}
