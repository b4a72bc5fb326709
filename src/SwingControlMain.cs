/*
 * Runs the full-swing widget for a turn. InitialiseSwing prepares the widget for eType, after
 * which an AI swings automatically, while a local player gets the golf-ball button and an active
 * widget. MakeDormant disables the widgets and hides the button, and Shift+Space shoots with power
 * derived from the aim distance.
 */
using UnityEngine;

public class SwingControlMain : MonoBehaviour
{
	public enum SwingType{Normal,Putting};
	public SwingType eType;
	
	public SwingObjectsManager ObjectSwingManager;
	public GameObject golfBallButton;
	
	public void ActivateSwing()
	{
		ObjectSwingManager.UseWidget(eType);
	}
	
	public void InitialiseSwing()
	{
		ObjectSwingManager.InitialiseWidget(eType);
		
		if(GameManager.Instance.CurrentPlayerCharacter is AIPlayer)
		{
			ObjectSwingManager.TakeAISwing();
		}
		else if(GameManager.Instance.CurrentPlayerCharacter is LocalPlayer)
		{
			golfBallButton.SetActive(true);
			ActivateSwing();
		}
	}
	
	public void MakeDormant()
	{
		try{
			ObjectSwingManager.EnableAll(false);
		}catch{}
		
		
		if(golfBallButton != null)
		{
			golfBallButton.SetActive(false);
		}
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Space) && Input.GetKey(KeyCode.LeftShift))
		{
			Debug.Log("Inside space pressed");
			PerfectAction();
		}
		
	}
	
	void PerfectAction()
	{
		// Power is the aim distance's fraction of the club's DriveRangeMeters span; for example, a
		// range of (100, 200) and 150 m give 0.5. The value is not clamped, and accuracy is passed
		// as 0.
		float distanceToAim = Vector3.Distance (GameManager.Instance.CurrentPlayerCharacter.AimedPosition,GameManager.Instance.CurrentPlayerCharacter.golfBallPosition);
		float convertedInMeters = Utilities.GetScaledWorldDistance(distanceToAim); 
		float driveRange = ((convertedInMeters - GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x)/
		                    (GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.y-GameManager.Instance.CurrentPlayersGolfClub.DriveRangeMeters.x));
		
		
		GameManager.Instance.ShootGolfBallWithPowerAndAccuracy(driveRange,0.0f);
	}
	
}
