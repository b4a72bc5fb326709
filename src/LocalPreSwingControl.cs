/*
 * While enabled and not in map mode, holding the left mouse button anywhere not over an NGUI
 * widget turns the current player's aim every frame through PreSwingControlMain.
 */
using UnityEngine;

public class LocalPreSwingControl : MonoBehaviour 
{
	public PreSwingControlMain preSwingControlMain;
	
	public bool bEnabled;
	
	public void Enable()
	{
		bEnabled = true;
	}
	
	public void Disable()
	{
		bEnabled = false;
	}
	
	void Update () 
	{
		//actual mouse drag
		if(bEnabled == true)
		{
			//Is it on the ground or not
			if(GameManager.Instance.bIsInMapMode == false)
			{
				
				if(Input.GetMouseButton(0) == true)
				{
					RaycastHit hit = new RaycastHit();
		            if (!UICamera.Raycast(Input.mousePosition,ref hit))
		            {
						// The left half of the screen gives -1; the right half, including the
						// exact centre, gives +1.
						int iDir = Input.mousePosition.x < Screen.width * 0.5f ? -1 : 1;
						preSwingControlMain.MovePlayerHeadingInDirection(iDir);
					}
				}
			}
		}
		
	}	
}
