/*
 * Screen whose Enable and Disable only toggle its parent object, and do nothing without one.
 */
using UnityEngine;

public class PRITETORWorldTourScreen : UIScreen
{
	public OpponentSelector osSelector;
	public MessageBoxContinue mbContinue;
	
	public override void Enable()
	{
		if(uiParent != null) uiParent.SetActive(true);
	}
	
	public override void Disable()
	{
		if(uiParent != null) uiParent.SetActive(false);
	}
}
