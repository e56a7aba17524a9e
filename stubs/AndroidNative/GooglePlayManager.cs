// Stand-in for the Android Native plugin: GooglePlayManager (leaderboard/achievement requests are recorded), written for this project.
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayManager
{
	public static GooglePlayManager instance = new GooglePlayManager();
	public List<string> requests = new List<string>();

	public void ShowLeaderBoardsUI() { Record("ShowLeaderBoardsUI"); }
	public void ShowAchievementsUI() { Record("ShowAchievementsUI"); }
	public void SubmitScore(string leaderboardId, long score) { Record("SubmitScore " + leaderboardId + " " + score); }

	void Record(string request)
	{
		requests.Add(request);
		Debug.Log("GooglePlayManager: " + request + " (stand-in)");
	}
}
