/*
 * A menu screen whose Enable and Disable only show or hide its parent UI object.
 */
using UnityEngine;

public class LoadingScreen : UIScreen {

	public override void Enable()
	{
		if(uiParent != null)
		{
			uiParent.SetActive(true);
		}
	}

	public override void Disable()
	{
		if(uiParent != null)
		{
			uiParent.SetActive(false);
		}
	}
}
