// Stand-in for the Steam store's SteamManager: an earned achievement's id is recorded and printed, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	public readonly List<string> earned = new List<string>();

	public void EarnSteamAchievement(string id)
	{
		earned.Add(id);
		Debug.Log("Steam achievement earned: " + id);
	}
}
