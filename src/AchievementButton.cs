/*
 * Recolours an achievement button each time it is enabled, using the saved result for its
 * achievement.
 */
using UnityEngine;

public class AchievementButton : MonoBehaviour
{
	public PlayerPrefConstants.enumAchievements sAch;
	public Color cActive;
	public Color cInactive;
	public UISprite uisBackground;
	public UILabel uilLabel;

	void OnEnable ()
	{
		Debug.Log ("On Enable");
		bool bActive = false;
	
		bActive = PlayerPrefConstants.EvaluateAchievement(sAch);
		
		// The inactive colour is set first, so an achievement that is not met keeps it.
		uisBackground.color = cInactive;
		uilLabel.color = cInactive;
		
		if(bActive)
		{
			uisBackground.color = cActive;
			uilLabel.color = cActive;
		}
	}
}
