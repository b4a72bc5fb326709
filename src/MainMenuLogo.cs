/*
 * Show turns the goLogo, goOpen and goTA objects on or off together.
 */
using UnityEngine;

public class MainMenuLogo : MonoBehaviour {

	public GameObject goLogo;
	public GameObject goOpen;
	public GameObject goTA;

	public void Show(bool bShow)
	{
		NGUITools.SetActive(goLogo,bShow);
		NGUITools.SetActive(goOpen,bShow);
		NGUITools.SetActive(goTA,bShow);
	}
}
