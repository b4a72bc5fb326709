/*
 * Holds the values that describe one shot and flattens them into the server's DemoGamePlayData
 * record.
 */
using GameServer.Common.APIInterface;
using UnityEngine;
using System;

public class ShotData
{
	/// <summary>
	/// Casts the tournament and club type to int and splits each vector into separate coordinates;
	/// CurrentPlayersGolfClub must be set before the call, since its type is read.
	/// </summary>
	public DemoGamePlayData GetShotArray()
	{
		DemoGamePlayData dgpData = 
			new DemoGamePlayData
			{
				ID = this.ID,
				Tournament = (int)this.CurrentTournament,
				ClubType = (int)this.CurrentPlayersGolfClub.type,
				HoleIndex = this.iHoleIndex,
				Power = this.fShootPower,
				Accuracy = this.fShootAccuracy,
				PosX = this.v3Position.x,
				PosY = this.v3Position.y,
				PosZ = this.v3Position.z,
				RotX = this.v3Rotation.x,
				RotY = this.v3Rotation.y,
				RotZ = this.v3Rotation.z,
				FinalPosX = this.v3FinalPosition.x,
				FinalPosY = this.v3FinalPosition.y,
				FinalPosZ = this.v3FinalPosition.z,
			};
		return dgpData;
	}

	public String ID = String.Empty;
	public GameStatic.Tournament CurrentTournament;
	public int iHoleIndex;
	public GolfClubData CurrentPlayersGolfClub;
	public float fShootPower;
	public float fShootAccuracy;
	public Vector3 v3Position;
	public Vector3 v3Rotation;
	public Vector3 v3FinalPosition;

}
