/*
 * Entry screen for the open game mode. On Enable it checks the saved data's version, then either
 * offers to continue a saved game or shows the opponent picker.
 */
using UnityEngine;

public class PRITETOROpenScreen : UIScreen
{
	public OpponentSelector osSelector;
	public MessageBoxContinue mbContinue;
	
	public override void Enable()
	{
		if(uiParent != null) uiParent.SetActive(true);
		
		// Saved mode data is reset when no version is stored or the stored one is older than the
		// current game version.
		if(!PlayerPrefs.HasKey(PlayerPrefConstants.sPrefVersion))
		{
			PlayerPrefConstants.ResetTAO();
		}
		else if(PlayerPrefs.GetInt(PlayerPrefConstants.sPrefVersion) < GameStatic.GameVersion)
		{
			PlayerPrefConstants.ResetTAO();
		}
		
		bool bActive = PlayerPrefConstants.EvaluateSet(PlayerPrefConstants.sPrefTAOActive);
		
		if(bActive)
		{
			ShowContinue();
		}
		else
		{
			ShowSelectOpponent();
		}
		
	}
	
	public override void Disable()
	{
		if(uiParent != null) uiParent.SetActive(false);
	}

	public void ContinueClicked()
	{
		PlayerPrefConstants.LoadGameTAO();
	}
	
	/// <summary>
	/// Starting a new game here only reopens the picker and does not clear the saved game.
	/// </summary>
	public void NewGameClicked()
	{
		ShowSelectOpponent();
	}
	
	public void ShowContinue()
	{
		osSelector.gameObject.SetActive(false);
		mbContinue.gameObject.SetActive(true);
	}
	
	public void ShowSelectOpponent()
	{
		mbContinue.gameObject.SetActive(false);
		osSelector.gameObject.SetActive(true);
		osSelector.Initialise();
	}
}
