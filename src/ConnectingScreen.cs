/*
 * A panel shown while the challenge server is being contacted; enabled shows or hides it.
 */
using UnityEngine;

using GameServer.Common;
using GameServer.Common.APIInterface;

public class ConnectingScreen : MonoBehaviour {

	public void enabled(bool bEnabled){
		NGUITools.SetActive(this.gameObject,bEnabled);
	}
}
