/*
 * Once enabled for an AI player, a coroutine on this component waits one second and then starts
 * the swing through PreSwingControlMain.Action.
 */
using UnityEngine;
using System.Collections;

public class AIPreSwingControl : MonoBehaviour 
{
	public PreSwingControlMain preSwingControlMain;
	
	public void Disable()
	{
		
	}
	
	public void Enable()
	{
		if(GameManager.Instance.CurrentPlayerCharacter is AIPlayer)
		{
			StartCoroutine(StartSwingDelayed());
		}
	}
	
	IEnumerator StartSwingDelayed()
	{
		yield return new WaitForSeconds(1.0f);
		preSwingControlMain.Action();
	}
}
