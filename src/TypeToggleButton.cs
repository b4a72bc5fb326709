/*
 * Colours a kind toggle's background and label together, white when selected and grey when not;
 * both colours can be changed in the inspector.
 */
using UnityEngine;

public class TypeToggleButton : MonoBehaviour
{
	public UISprite uiBackground;
	public UILabel uiLabel;
	public Color cSelected = new Color(1.0f,1.0f,1.0f);
	public Color cUnSelected = new Color(0.6f,0.6f,0.6f);
	
	public void SetSelected(bool bTrue)
	{
		if(bTrue)
		{
			uiBackground.color = cSelected;
			uiLabel.color = cSelected;
		}
		else
		{
			uiBackground.color = cUnSelected;
			uiLabel.color = cUnSelected;
		}
	}
}
