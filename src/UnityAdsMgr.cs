/*
 * Shows Unity Ads in two zones and passes the outcome to the callbacks stored by RegisterHandler,
 * which replaces both on each call.
 */
using UnityEngine;

public class UnityAdsMgr : SingleTon<UnityAdsMgr> {

	bool	testmode = false;
	string defaultVideoAndPictureZone = "defaultVideoAndPictureZone";
	string rewardedVideoZone = "rewardedVideoZone";
	public System.Action m_act_on_rewarded_video_ad = null;
	public System.Action m_act_on_finished_video_ad = null;

	// Use this for initialization
	void Start () {

	}

	public void RegisterHandler( System.Action cb_on_rewarded, System.Action cb_on_finished = null ) {
		m_act_on_rewarded_video_ad = cb_on_rewarded;
		m_act_on_finished_video_ad = cb_on_finished;
	}

	public void ShowVideoPictureAd() {
		// The finished callback runs whatever the result is.
		Advertisement.Show(defaultVideoAndPictureZone, b => { if (m_act_on_finished_video_ad != null) m_act_on_finished_video_ad(); });
	}

	public void ShowRewardedVideoAd() {
		// The rewarded callback runs only when b is true; the finished callback runs after it in
		// every case.
		Advertisement.Show(rewardedVideoZone, b => { if (b && m_act_on_rewarded_video_ad != null) m_act_on_rewarded_video_ad(); if (m_act_on_finished_video_ad != null) m_act_on_finished_video_ad(); });
	}

}
