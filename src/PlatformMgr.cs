/*
 * Gathers store, social and Google Play actions in one place. The rate, like and follow pages open
 * their URL fields through Application.OpenURL. The leaderboard and achievement screens and score
 * submission go through GooglePlayManager. Shares send a localized caption and message, filled
 * with the best reward gold text, to the package given. A purchase restore reports its result as a
 * notice, and scheduled local notifications are cancelled by id.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Store pages, Google Play services, sharing, purchases restore and local push, through the
/// Android Native plugin.
/// </summary>
public class PlatformMgr : SingleTon<PlatformMgr>
{
	public string m_str_rate_url = "market://details?id=com.company.app";
	public string m_str_facebook_like_url = "https://www.facebook.com/";
	public string m_str_twitter_follow_url = "https://twitter.com/";
	public string m_str_leaderboard_id = "leaderboard_best_reward_gold";

	public void GotoRatePage()
	{
		Application.OpenURL(m_str_rate_url);
	}

	public void GotoFacebookLikePage()
	{
		Application.OpenURL(m_str_facebook_like_url);
	}

	public void GotoTwitterFollow()
	{
		Application.OpenURL(m_str_twitter_follow_url);
	}

	public bool AosIsGPlaySvcConnected()
	{
		// Only STATE_CONNECTED counts; a connection still in progress reads as not connected.
		return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
	}

	public void AosGPlaySvcConnect()
	{
		GooglePlayConnection.instance.connect();
	}

	public void AosGPlaySvcDisconnect()
	{
		GooglePlayConnection.instance.disconnect();
	}

	public void ShowLeaderBoard()
	{
		GooglePlayManager.instance.ShowLeaderBoardsUI();
	}

	public void ShowAchievement()
	{
		GooglePlayManager.instance.ShowAchievementsUI();
	}

	/// <summary>
	/// Scores are sent only while signed in.
	/// </summary>
	public void SubmitLeaderBoardScore(long n_score)
	{
		if (!AosIsGPlaySvcConnected())
			return;
		GooglePlayManager.instance.SubmitScore(m_str_leaderboard_id, n_score);
	}

	public void ShareFacebook()
	{
		Share("facebook.katana");
	}

	public void ShareTwitter()
	{
		Share("com.twitter.android");
	}

	public void ShareNative()
	{
		Share("");
	}

	void Share(string package_name_pattern)
	{
		// SHARE_MSG is a format string whose {0} receives the best reward gold text.
		AndroidSocialGate.StartShareIntent(SingleTon<LocaleMgr>.inst.Get("SHARE_CAPTION"),
			string.Format(SingleTon<LocaleMgr>.inst.Get("SHARE_MSG"), SingleTon<GlobalApp>.inst.GetBestRewardGoldString()),
			package_name_pattern);
	}

	public void RestorePurchase()
	{
		// The notice shows when the plugin calls back, with the ok or fail text.
		AndroidInAppPurchaseManager.instance.RestorePurchases(delegate(bool b_ok)
		{
			SingleTon<NoticeMgr>.inst.Notice(SingleTon<LocaleMgr>.inst.Get(b_ok ? "RestorePurchaseOk" : "RestorePurchaseFail"));
		});
	}

	public void CancelScheduledLocalPushNoti()
	{
		// The ids are copied first, so cancelling can drop entries from the scheduled list without
		// breaking the loop.
		foreach (int id in new List<int>(AndroidNotificationManager.scheduled))
		{
			AndroidNotificationManager.CancelLocalNotification(id);
		}
	}
}
