/*
 * Prepares the aiming phase before a shot. Enable hands control to the AI or the local pre-swing
 * controller according to the current player's type. For local players it shows the ball and map
 * buttons. On the green it sets up the height grid, and in every case it refreshes the aim.
 * Disable turns both controllers and the grid off, and Action starts the swing.
 */
using UnityEngine;

public class PreSwingControlMain : MonoBehaviour 
{
	public LocalPreSwingControl localPreSwingControl;
	public AIPreSwingControl aiPreSwingControl;
	public HeightGrid heightGrid;
	public float aimRotateSpeed;
	public string TestString = "aloha";
	
	private void Awake()
	{
		localPreSwingControl.Disable();
		aiPreSwingControl.Disable();
	}
	
	public void Enable()
	{
		
		// ai player
		if(GameManager.Instance.CurrentPlayerCharacter is AIPlayer)
		{
			aiPreSwingControl.Enable();
		}
		// local player
		else if(GameManager.Instance.CurrentPlayerCharacter is LocalPlayer)
		{
			localPreSwingControl.Enable();
			GameManager.Instance.SetGolfBallButton(true);
			GameManager.Instance.SetMapButton(true);
		}
		
		//If putt
		if(GameUtilities.Instance.GetGroundTypeUnderGolfBall(GameManager.Instance.golfBall.transform) == GroundType.Green)
		{
			heightGrid.enabled = true;
			// The grid is laid out from the ball to the hole reference.
			heightGrid.SetupGridForPutting(GameManager.Instance.golfBall.transform.position,GameManager.Instance.holeReference.position,GameManager.Instance.golfBall.transform);
		}
		
		GameManager.Instance.SetAimPosition();
		GameManager.Instance.RefreshBallIndicators();
	}
	
	public void Disable()
	{
		aiPreSwingControl.Disable();
		localPreSwingControl.Disable();
		GameManager.Instance.SetMapButton(false);
		
		//If putt
		if(heightGrid != null)
		{
			heightGrid.enabled = false;
		}
		
	}
	
	public void MovePlayerHeadingInDirection(int direction)
	{
		// Scaling by Time.deltaTime keeps the turn rate independent of frame rate: with
		// aimRotateSpeed 90 and direction -1 at 60 fps, the heading drops by 1.5 each frame.
		GameManager.Instance.CurrentPlayerCharacter.PlayerHeading +=  direction * Time.deltaTime * aimRotateSpeed;
		GameManager.Instance.SetAimPosition();
		GameManager.Instance.RefreshBallIndicators();
	}
	
	
	public void Action()
	{
		GameManager.Instance.StartSwing();
	}
	
}
