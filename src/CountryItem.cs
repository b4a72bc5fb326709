/*
 * Shows one country name by writing the given string into its label.
 */
using UnityEngine;

public class CountryItem : MonoBehaviour
{
	public UILabel uilCountry;

	public void SetString(string sCountry)
	{
		uilCountry.text = sCountry;
	}
}
