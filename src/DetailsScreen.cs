/*
 * The challenge details form. AttemptStart passes the name, surname and email label texts to
 * ChallengeScreens.AttemptStart, and EnableLegalList toggles the legal list that the popup hides
 * while it plays.
 */
using UnityEngine;

using GameServer.Common;
using GameServer.Common.Response.Production;

using GameServer.Common.APIInterface;

public class DetailsScreen : MonoBehaviour {
	public UILabel lEmail;
	public UILabel lName;
	public UILabel lSurname;

	public GameObject goLegalList;

	public ChallengeScreens csChallengeScreens;

	public bool bOK;

	public void enabled(bool bEnabled){
		NGUITools.SetActive(this.gameObject,bEnabled);
	}

	public void EnableLegalList(bool bShow)
	{
		NGUITools.SetActive(goLegalList.gameObject,bShow);
	}

	public void AttemptStart()
	{
		csChallengeScreens.AttemptStart(lName.text,lSurname.text,lEmail.text);
	}
}
