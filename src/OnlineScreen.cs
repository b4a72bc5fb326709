/*
 * Screen that shows or hides its parent object and returns to the previous menu screen on Back.
 */
using UnityEngine;

public class OnlineScreen : UIScreen
{
	public override void Enable()
	{
		if(uiParent != null) uiParent.SetActive(true);
	}
	
	public override void Disable()
	{
		if(uiParent != null) uiParent.SetActive(false);
	}

	public void BackClicked()
	{
		MainMenuManager.Instance.PreviousScreen();
	}
}
