/*
 * Runs the challenge sign-up flow inside the main menu. DetailsScreen passes the typed name,
 * surname and email to AttemptStart, which checks them with CheckInput, stores trimmed copies in
 * GameStatic.cdChallengeData and starts _AttemptConnection. That coroutine asks the server for the
 * current competition and switches to the competition details, email-used or not-online panel.
 * SetChallengeScreen is the single switch between the five child panels. Invalid input instead
 * fades in a message through ShowPopUp, which hides the details form's legal list while the
 * message plays.
 */
using UnityEngine;
using System.Collections;

using GameServer.Common;
using GameServer.Common.Response.Production;

using GameServer.Common.APIInterface;

public class ChallengeScreens : UIScreen {

	public enum ChallengeScreenType {None, Details, EmailUsed, NotOnline, Connecting, ChallengeDetails, FinishedChallenge};

	// This is a redundant class but I want to 
	// make sure that eveything must go throug this one.
	public MainMenuManager MainMenu;

	public ConnectingScreen csConnecting;
	public DetailsScreen dsDetailsScreen;
	public ChallengeDetailsScreen cdsChallengeDetails;
	public NotAvailableScreen nasNotAvailable;
	public EmailUsedScreen eusEmailUsed;

	public UISprite uisPopupBackground;
	public UILabel uilPopupLabel;

	public override void Enable()
	{
		Debug.Log("INSIDE ENABLE");
		if (uiParent != null) {
			uiParent.SetActive(true);
			SetChallengeScreen(ChallengeScreenType.Details);
		}
	}

	public override void Disable()
	{
		Debug.Log("INSIDE DISABLE");
		if (uiParent != null) {
			SetChallengeScreen(ChallengeScreenType.None);
			uiParent.SetActive(false);
		}
	}

	public void GoToChallenge()
	{
		SetChallengeScreen(ChallengeScreenType.None);
		MainMenuManager.Instance.GoToMenuScreen(MainMenuManager.MenuScreens.LoadingScreen);
		GameStatic.StartNewChallenge();
	}

	public void CancelClicked()
	{
		MainMenu.BackClicked();
	}

	/// <summary>
	/// Every panel is hidden first, so only the chosen one stays visible; None and
	/// FinishedChallenge have no case and leave all of them hidden.
	/// </summary>
	public void SetChallengeScreen(ChallengeScreenType csScreen)
	{
		csConnecting.enabled(false);
		dsDetailsScreen.enabled(false);
		cdsChallengeDetails.enabled(false);
		nasNotAvailable.enabled(false);
		eusEmailUsed.enabled(false);	

		switch (csScreen) {
		case ChallengeScreenType.Connecting:
			csConnecting.enabled(true);
			break;
		case ChallengeScreenType.Details:
			Debug.Log("Enabling");
			dsDetailsScreen.enabled(true);
			break;
		case ChallengeScreenType.ChallengeDetails:
			cdsChallengeDetails.enabled(true);
			// RefreshDetails reads GameStatic.cdChallengeData.CompetitionInfo, so that must be
			// stored before this case is chosen, as _AttemptConnection does.
			cdsChallengeDetails.RefreshDetails();
			break;
		case ChallengeScreenType.NotOnline:
			nasNotAvailable.enabled(true);
			break;
		case ChallengeScreenType.EmailUsed:
			eusEmailUsed.enabled(true);
			break;
		}
	}


	IEnumerator _AttemptConnection()
	{
		// Yielding once lets the Connecting panel show for a frame before the server call, which
		// returns its result directly and so holds the frame until it finishes.
		yield return null;

		ProductionClientInterface client = new ProductionClientInterface ( EPlatform.IOS,
		                                                                  string.Empty,
		                                                                  new System.Uri(GameStatic.ConnectionURI));


		try {

			CompetitionInfo ServerResponse = client.GetCurrentCompetition(GameStatic.cdChallengeData.sEmail); 
			Debug.Log("CONNECTED");

			// When CanPlay is false, the email-used panel is shown and the competition info is not
			// stored.
			if(ServerResponse.CanPlay)
			{
				GameStatic.cdChallengeData.CompetitionInfo = ServerResponse;
				SetChallengeScreen(ChallengeScreenType.ChallengeDetails);
			}
			else {
				SetChallengeScreen(ChallengeScreenType.EmailUsed);
			}

		}
		catch 
		{
			// Any exception from the request or from handling its response ends up here and shows
			// the not-online panel.
			Debug.Log("NOT CONNECTED");
			SetChallengeScreen(ChallengeScreenType.NotOnline);
		}
	}

	public void AttemptStart(string sName, string sSurname, string sEmail)
	{
		int iError = CheckInput(sName,sSurname,sEmail);

		if(iError == 0)
		{
			GameStatic.cdChallengeData = new ChallengeData();
			// One trailing '|' is removed from each field, so 'Ann|' becomes 'Ann' and 'Ann||'
			// becomes 'Ann|'. CheckInput trimmed only its own local copies, so the trim is done
			// again for the stored values.
			GameStatic.cdChallengeData.sName = sName.EndsWith("|") ? sName.Remove(sName.Length-1,1) : sName;
			GameStatic.cdChallengeData.sSurname = sSurname.EndsWith("|") ? sSurname.Remove(sSurname.Length-1,1) : sSurname;
			GameStatic.cdChallengeData.sEmail = sEmail.EndsWith("|") ? sEmail.Remove(sEmail.Length-1,1) : sEmail;

			SetChallengeScreen(ChallengeScreenType.Connecting);

			Debug.Log ("Attempting connect");
			StartCoroutine(_AttemptConnection());
		}
		else{

			// This is the fallback text for a non-zero code. CheckInput returns only 1 to 3 here,
			// so one of the checks below always replaces it.
			string sText = "Please fill in your details";

			if(iError == 1)
			{
				sText = "Please fill in your NAME";
			}
			
			if(iError == 2)
			{
				sText = "Please fill in your SURNAME";
			}
			
			if(iError == 3)
			{
				sText = "Please enter a valid EMAIL";
			}
			
			StartCoroutine(ShowPopUp(uisPopupBackground,uilPopupLabel,sText));
		}
	}

	// 0 if we can continue
	// 1 if we need to fill in name
	// 2 if we need to fill in surname
	// 3 if we need to enter a valid email
	public int CheckInput(string sName, string sSurname, string sEmail)
	{
		// The trims below change only local copies, and the caller's strings stay as they are. The
		// fields are checked in the order name, surname, email, so the first failing field decides
		// the code: an empty name together with a bad email returns 1.
		try{
			if(sName.EndsWith("|"))
			{
				sName = sName.Remove(sName.Length-1,1);
			}
		}
		catch{

		}

		try{
			if(sSurname.EndsWith("|"))
			{
				sSurname = sSurname.Remove(sSurname.Length-1,1);
			}
		}
		catch{
			
		}

		try{
			if(sEmail.EndsWith("|"))
			{
				sEmail = sEmail.Remove(sEmail.Length-1,1);
			}
		}
		catch{
			
		}

		if(sName.Length < 1)
		{
			return 1;
		}

		if(sSurname.Length < 1)
		{
			return 2;
		}

		if(!StaticDemo.IsValidEmail(sEmail))
		{
			return 3;
		}

		return 0;
	}

	/// <summary>
	/// Set while a popup is fading. A second call during that time only changes the label text and
	/// lets the fade already running carry it.
	/// </summary>
	bool bInShow;
	IEnumerator ShowPopUp(UISprite uisBG, UILabel uilLabel, string sText)
	{
		Debug.Log("ShowPopUp");
		yield return null;

		// Hides the details form's legal list for the length of the popup. The list is shown again
		// only when a full fade run finishes.
		dsDetailsScreen.EnableLegalList(false);

		uilLabel.text = sText;

		if(bInShow)
		{
			yield break;
		}

		bInShow = true;

		// One second fading in, one second fully visible and one second fading out, about three
		// seconds in all.
		float fFadeSeconds = 1f;
		float fStaySeconds = 1f;

		Color cCurrentColour = new Color(1,1,1,0);
		uisBG.color = cCurrentColour;
		uilLabel.color = cCurrentColour;

		float fStartTime = Time.time;
		float fDifference = 0;

		while(fDifference < fFadeSeconds)
		{
			yield return null;
			// The 0.01 offset is added to every elapsed-time reading. For example, after 0.5 s the
			// alpha is 0.51, and the loop ends once the real elapsed time reaches 0.99 s.
			float fCurrentTime = Time.time + 0.01f;
			fDifference = fCurrentTime - fStartTime;

			cCurrentColour.a = fDifference / fFadeSeconds;
			
			uisBG.color = cCurrentColour;
			uilLabel.color = cCurrentColour;
		}

		yield return new WaitForSeconds(fStaySeconds);

		fStartTime = Time.time;
		fDifference = 0;

		while(fDifference < fFadeSeconds)
		{
			yield return null;
			float fCurrentTime = Time.time + 0.01f;
			fDifference = fCurrentTime - fStartTime;
			
			cCurrentColour.a = 1 - fDifference / fFadeSeconds;
			
			uisBG.color = cCurrentColour;
			uilLabel.color = cCurrentColour;
		}

		// The last fade-out frame can leave alpha slightly below zero, so it is set to exactly 0
		// here.
		cCurrentColour.a = 0f;
		uisBG.color = cCurrentColour;
		uilLabel.color = cCurrentColour;
		
		bInShow = false;

		dsDetailsScreen.EnableLegalList(true);
	}
}
