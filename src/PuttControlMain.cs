/*
 * Runs the putting widget for a turn. InitialiseSwing prepares the widget of type eType, after
 * which an AI player putts automatically, while a local player gets the golf-ball button and an
 * active widget. MakeDormant disables the widgets and hides the button again.
 */
using UnityEngine;

public class PuttControlMain : MonoBehaviour 
{

	public GameObject golfBallButton;
	public SwingObjectsManager ObjectSwingManager;
	public SwingControlMain.SwingType eType;
	public float driveRangeMultiplier;
	
	void Awake()
	{
	}
	
	public void ActivateSwing()
	{
		ObjectSwingManager.UseWidget(eType);
	}
	
	public void InitialiseSwing()
	{
		ObjectSwingManager.InitialiseWidget(eType);
		
		if(GameManager.Instance.CurrentPlayerCharacter is AIPlayer)
		{
			ObjectSwingManager.TakeAIPutt();
		}
		else if(GameManager.Instance.CurrentPlayerCharacter is LocalPlayer)
		{
			golfBallButton.SetActive(true);
			ActivateSwing();
		}
		
	}
	
	void OnEnable()
	{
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
	
	public void Action()
	{
		ObjectSwingManager.UseWidget(eType);
	}
	
}
