/*
 * Draws an immediate-mode debug GUI. While there is a current player, a bottom-left button named
 * after the current club opens a row of buttons, one per club. Picking one sets the player's club
 * index, spawns that club in the character's hands and closes the row. A bottom-right button loads
 * the menu scene.
 */
using UnityEngine;

public class InGameDebugMenu : MonoBehaviour 
{
	private bool golfClubMenuOpen = false;
	
    // --------------------------------------------------------------------------------

	void OnGUI() 
	{
		if( Singleton<GameManager>.Instance.CurrentPlayerCharacter != null) 
		{
			var buttonY = Screen.height - 35;

			if(!golfClubMenuOpen) 
			{
				// Button width is 11 pixels for each character of the club name.
				if(GUI.Button( new Rect( 5, buttonY, (Singleton<GameManager>.Instance.CurrentPlayersGolfClub.name.Length * 11), 30) , Singleton<GameManager>.Instance.CurrentPlayersGolfClub.name)) 
				{
					golfClubMenuOpen = true;
				}
			}
			
			
			else {
				int buttonX = 5;
				for(int i = 0; i < Singleton<GolfClubs>.Instance.clubs.Count; i ++) 
				{
					if(GUI.Button ( new Rect( buttonX, buttonY, (Singleton<GolfClubs>.Instance.clubs[i].name.Length * 11), 30) ,Singleton<GolfClubs>.Instance.clubs[i].name))
					 {
						 Singleton<GameManager>.Instance.CurrentPlayerCharacter.currentGolfClubIndex = i;
						 Singleton<GameUtilities>.Instance.SpawnClubInPlayersHands(Singleton<GameManager>.Instance.CurrentPlayerCharacter, Singleton<GameManager>.Instance.CurrentPlayersGolfClub);
						 golfClubMenuOpen = false;
					 }
					// Buttons sit edge to edge, each one advanced by the width of the one before.
					buttonX += Singleton<GolfClubs>.Instance.clubs[i].name.Length * 11;
				}
				
			}
		}
				
		// Drawn even when there is no current player.
		if(GUI.Button(new Rect(Screen.width - 80, Screen.height - 35, 75, 30), "Main Menu")) 
		{
			GameStatic.LoadMenuScene();
		}
	}
}
