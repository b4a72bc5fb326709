/*
 * Shows the result of sending a challenge score: success gives a congratulation with only the OK
 * button, and failure gives an error message with Retry and Cancel in place of OK.
 */
using UnityEngine;

public class SaveChallengeScores : MonoBehaviour
{
	public UISprite uisBackground;
	public UILabel uilLabel;
	public UIButton uibRetryButton;
	public UIButton uibCancelButton;
	public UIButton uibOKButton;

	
	public void Show(bool bSuccess)
	{
		if(bSuccess == true)
		{
			uilLabel.text = "Congratulations! \n \n Your score has been sent. \n Good Luck!";
			NGUITools.SetActive(uibRetryButton.gameObject,false);
			NGUITools.SetActive(uibCancelButton.gameObject,false);
			NGUITools.SetActive(uibOKButton.gameObject,true);
		}
		else
		{
			uilLabel.text = "We could not send your score. Please check that you are online and try again.";
			NGUITools.SetActive(uibRetryButton.gameObject,true);
			NGUITools.SetActive(uibCancelButton.gameObject,true);
			NGUITools.SetActive(uibOKButton.gameObject,false);
		}

	}
}
