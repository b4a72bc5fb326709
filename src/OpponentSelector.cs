/*
 * Lets the player pick opponents of several kinds before a new game, showing three at a time
 * through a sliding window over per-kind selection flags. The current kind and the window start,
 * iCurrentPos, decide which flags the three buttons show and toggle, and every change to either is
 * followed by SetButtons. NextClicked turns the flags into index lists and starts the game. A
 * fading popup gives feedback when a kind is unavailable or no local player is chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OpponentSelector : MonoBehaviour
{
	public enum OpponentType {Local, AI, Facebook, None}
	
	public OpponentType cotCurrentType;
	
	public UISprite uisComingSoonBackground;
	public UILabel uilComingSoonLabel;
	public UISprite uisSelectLocalBackground;
	public UILabel uilSelectLocalLabel;
	
	public static GameStatic.Tournament tournament;
	
	public TypeToggleButton ttbAI;
	public TypeToggleButton ttbLocal;
	public TypeToggleButton ttbFacebook;
	
	/// <summary>
	/// Each array's length equals that kind's iMaxPos + 3. Local has 4 flags with iMaxPos 1 and AI
	/// has 5 with iMaxPos 2, so the third visible button at the last position reads index 3 or 4,
	/// the final flag.
	/// </summary>
	private bool[] bSelectedAI = new bool[5];
	private bool[] bSelectedLocal = new bool[4];
	private bool[] bSelectedFacebook = new bool[0];
	
	public int iCurrentPos;	
	public int iMaxPos;
	
	public OpponentSelectorButton[] osbButtons;
	public UISprite uisRight;
	public UISprite uisLeft;
	
	public Color cActive;
	public Color cInactive;

	// Use this for initialization
	public void Initialise()
	{
		// Clears every choice, leaves local player 0 preselected, then shows the Local list from
		// its first position.
		iCurrentPos = 0;
		bInShow = false; // a popup stopped by Back never ended its show
		for(int i=0; i<bSelectedAI.Length; i++)
		{
			bSelectedAI[i] = false;
		}
		
		for(int i=0; i<bSelectedLocal.Length; i++)
		{
			bSelectedLocal[i] = false;
		}

		for(int i=0; i<bSelectedFacebook.Length; i++)
		{
			bSelectedFacebook[i] = false;
		}

		bSelectedLocal[0] = true;
		
		SetTypeLocal();
	}
	
	/// <summary>
	/// Fills the three buttons from iCurrentPos onward, so AI at position 2 shows golfers 2, 3 and
	/// 4. It then greys the arrow at whichever end of the 0 to iMaxPos range is reached.
	/// </summary>
	public void SetButtons()
	{
		osbButtons[0].SetGolfer(iCurrentPos+0,cotCurrentType);
		osbButtons[1].SetGolfer(iCurrentPos+1,cotCurrentType);
		osbButtons[2].SetGolfer(iCurrentPos+2,cotCurrentType);

		bool[] bSelected = GetSelectedByType(cotCurrentType);
		
		osbButtons[0].SetSelected(bSelected[iCurrentPos  ]);
		osbButtons[1].SetSelected(bSelected[iCurrentPos+1]);
		osbButtons[2].SetSelected(bSelected[iCurrentPos+2]);
		
		if(iCurrentPos == 0)
		{
			uisLeft.color = cInactive;
		}
		else 
		{
			uisLeft.color = cActive;
		}
		
		if(iCurrentPos == iMaxPos)
		{
			uisRight.color = cInactive;
		}
		else 
		{
			uisRight.color = cActive;
		}
	}
	
	/// <summary>
	/// Returns the indices of set flags in ascending order, so Local flags true, false, true, false
	/// give {0, 2}. Counting first lets the result array be sized exactly.
	/// </summary>
	public int[] GetSelected(OpponentType cot)
	{
		int iNoSelected = GetNoSelected(cot);
		
		bool[] bSelected = GetSelectedByType(cot);
		
		int[] iReturn = new int[iNoSelected];
		int iCounter = 0;
		
		for(int i=0; i<bSelected.Length; i++)
		{
			if(bSelected[i])
			{
				iReturn[iCounter] = i;
				iCounter ++;
			}
		}
	
		return iReturn;
	}

	public int GetNoSelected(OpponentType cot)
	{
		int iReturn = 0;
		
		bool[] bSelected = GetSelectedByType(cot);
		
		for(int i=0; i<bSelected.Length; i++)
		{
			if(bSelected[i]) iReturn++;
		}
		
		return iReturn;
	}
	
	/// <summary>
	/// The arrows move the window by one and ignore clicks that would leave the 0 to iMaxPos range,
	/// with no redraw in that case.
	/// </summary>
	public void AddOne()
	{
		if(iCurrentPos<iMaxPos)
		{
			iCurrentPos++;
			SetButtons();
		}
	}
	
	public void SubtractOne()
	{
		if(iCurrentPos>0)
		{
			iCurrentPos--;
			SetButtons();
		}
	}
	
	/// <summary>
	/// Switching kind resets the window to 0 through SetToggleValues but keeps earlier choices for
	/// every kind.
	/// </summary>
	public void SetTypeLocal()
	{
		cotCurrentType = OpponentType.Local;
		iMaxPos = 1;
		SetToggleValues();
		SetButtons();
	}
	
	public void SetTypeAI()
	{
		cotCurrentType = OpponentType.AI;
		iMaxPos = 2;
		SetToggleValues();
		SetButtons();
	}

	/// <summary>
	/// The Facebook kind is never selected here; the click only plays the coming-soon popup.
	/// </summary>
	public void SetTypeFacebook()
	{
		StartCoroutine(ShowPopUp(uisComingSoonBackground,uilComingSoonLabel));
	}
	
	private bool bInShow = false;
	
	/// <summary>
	/// Fades both widgets in over one second, holds for one second, fades out over one second, and
	/// ends fully transparent. Because of the one-frame wait before the bInShow check, a call made
	/// during a show returns without restarting it.
	/// </summary>
	private IEnumerator ShowPopUp(UISprite uisBG, UILabel uilLabel)
	{
		Debug.Log("ShowPopUp");
		yield return null;
		if(bInShow)
		{
			yield break;
		}
		
		bInShow = true;
		float fFadeSeconds = 1.0f;
		float fStaySeconds = 1.0f;
		Color cCurrentColour = new Color(1.0f,1.0f,1.0f,0.0f);
		uisBG.color = cCurrentColour;
		uilLabel.color = cCurrentColour;
		
		float fStartTime = Time.time;
		float fDifference = 0.0f;
		while(fDifference < fFadeSeconds)
		{
			yield return null;
			// The 0.01 s offset keeps the alpha slightly ahead of elapsed time, reaching 0.5 after
			// 0.49 s, and ends the loop after 0.99 s.
			float fCurrentTime = Time.time + 0.01f;
			fDifference = fCurrentTime - fStartTime;
			cCurrentColour.a = fDifference / fFadeSeconds;
			uisBG.color = cCurrentColour;
			uilLabel.color = cCurrentColour;
		}
		
		yield return new WaitForSeconds(fStaySeconds);
		
		fStartTime = Time.time;
		fDifference = 0.0f;
		while(fDifference < fFadeSeconds)
		{
			yield return null;
			float fCurrentTime = Time.time + 0.01f;
			fDifference = fCurrentTime - fStartTime;
			cCurrentColour.a = 1.0f - (fDifference / fFadeSeconds);
			uisBG.color = cCurrentColour;
			uilLabel.color = cCurrentColour;
		}
		
		cCurrentColour.a = 0.0f;
		uisBG.color = cCurrentColour;
		uilLabel.color = cCurrentColour;
		
		bInShow = false;
	
	}
	
	private void SetToggleValues()
	{
		iCurrentPos = 0;
		ttbAI.SetSelected(false);
		ttbLocal.SetSelected(false);
		ttbFacebook.SetSelected(false);
		
		switch (cotCurrentType)
		{
		case OpponentType.AI:
			ttbAI.SetSelected(true);
			break;
		case OpponentType.Local:
			ttbLocal.SetSelected(true);
			break;
		case OpponentType.Facebook:
			ttbFacebook.SetSelected(true);
			break;
		}
	}
	
	/// <summary>
	/// Each Clicked handler toggles the flag under its button, at iCurrentPos plus 0, 1 or 2 for
	/// the current kind, then redraws.
	/// </summary>
	public void Clicked1()
	{
		switch (cotCurrentType)
		{
		case OpponentType.AI:
			bSelectedAI[iCurrentPos] = !bSelectedAI[iCurrentPos];
			break;
		case OpponentType.Local:
			bSelectedLocal[iCurrentPos] = !bSelectedLocal[iCurrentPos];
			break;
		case OpponentType.Facebook:
			bSelectedFacebook[iCurrentPos] = !bSelectedFacebook[iCurrentPos];
			break;
		}
		
		SetButtons();
	}
	
	public void Clicked2()
	{
		switch (cotCurrentType)
		{
		case OpponentType.AI:
			bSelectedAI[iCurrentPos+1] = !bSelectedAI[iCurrentPos+1];
			break;
		case OpponentType.Local:
			bSelectedLocal[iCurrentPos+1] = !bSelectedLocal[iCurrentPos+1];
			break;
		case OpponentType.Facebook:
			bSelectedFacebook[iCurrentPos+1] = !bSelectedFacebook[iCurrentPos+1];
			break;
		}
		
		SetButtons();
	}
	
	public void Clicked3()
	{
		switch (cotCurrentType)
		{
		case OpponentType.AI:
			bSelectedAI[iCurrentPos+2] = !bSelectedAI[iCurrentPos+2];
			break;
		case OpponentType.Local:
			bSelectedLocal[iCurrentPos+2] = !bSelectedLocal[iCurrentPos+2];
			break;
		case OpponentType.Facebook:
			bSelectedFacebook[iCurrentPos+2] = !bSelectedFacebook[iCurrentPos+2];
			break;
		}
		
		SetButtons();
	}
	
	/// <summary>
	/// Only local players are required. With none chosen, the popup plays, the view returns to
	/// Local and no game starts.
	/// </summary>
	public void NextClicked()
	{
		int iNoOpponents = GetNoSelected(OpponentType.Local);
		
		if(iNoOpponents<1)
		{
			//Must select at least one opponent
			StartCoroutine(ShowPopUp(uisSelectLocalBackground,uilSelectLocalLabel));
			SetTypeLocal();
			return;
		}
		
		MainMenuManager.Instance.GoToMenuScreen(MainMenuManager.MenuScreens.LoadingScreen);
		
		// Each kind is passed as a sorted index list, and the zero-length Facebook array always
		// yields an empty one.
		GameStatic.StartNewTAO(GetSelected(OpponentType.Local),GetSelected(OpponentType.AI),GetSelected(OpponentType.Facebook));

		this.gameObject.SetActive(false);
	}
	
	public void BackClicked()
	{
		MainMenuManager.Instance.GoToMenuScreen(MainMenuManager.MenuScreens.MainMenu);
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Returns the live array rather than a copy, so toggles are seen by later callers; None gets a
	/// new empty array.
	/// </summary>
	private bool[] GetSelectedByType(OpponentType cot)
	{
		bool[] bReturn = new bool[0];
		switch (cot)
		{
		case OpponentType.AI:
			bReturn = bSelectedAI;
			break;
		case OpponentType.Local:
			bReturn = bSelectedLocal;
			break;
		case OpponentType.Facebook:
			bReturn = bSelectedFacebook;
			break;
		}
		
		return bReturn;
	}
}
