/*
 * Holds the server's competition info and the player's stored name, surname and email, which
 * default to empty strings.
 */
using UnityEngine;

using GameServer.Common;
using GameServer.Common.Response.Production;
using GameServer.Common.APIInterface;

public class ChallengeData{
	public CompetitionInfo CompetitionInfo;
	public string sName = string.Empty;
	public string sSurname = string.Empty;
	public string sEmail = string.Empty;
}
