/*
 * Shows the given club's name on its label.
 */
using UnityEngine;

public class ClubIndicator : MonoBehaviour
{
	public UILabel uilClubName;

	public void SetClubIndicator(GolfClubData clubData)
	{
		uilClubName.text = clubData.name;
	}
}
