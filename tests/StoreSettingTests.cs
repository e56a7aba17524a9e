/*
 * Covers the store, the settings panel and the reward actions. It checks purchases paid in
 * diamonds or refused in cash, and settings that reach SoundMgr, notifications, billing and the
 * locale. It also checks one-time rewards for watching an ad and for rating, liking and following.
 * RestartToSettings reboots on the same save and returns the settings text, so saved toggles can
 * be checked.
 */
using UnityEngine;
using Xunit;

public class StoreSettingTests : GameTest
{
	[Fact]
	public void StoreRefusesUnpaidCashAndSellsForDiamonds()
	{
		BootToLobby();
		GlobalApp app = Find<GlobalApp>();
		Run("tap btn_store");
		Run("wait 4");
		Run("tap sitem_store_diamond_1");
		// A cash purchase is refused, since no payment completes.
		Assert.Contains("The purchase did not go through.", Run("show"));

		Run("tap tbtn_bluestar");
		Run("tap sitem_store_bluestar_1");
		Assert.Equal(10, app.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
		// The first bluestar pack trades 10 diamonds for 10 bluestars: 55 - 10 = 45.
		Assert.Equal(45, app.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));

		Run("tap tbtn_gold");
		Run("tap sitem_store_gold_3");
		Assert.Contains("dialog dlg_popup: Not enough diamonds", Run("show"));
		// Yes on the shortfall prompt opens the store on its diamond tab.
		Run("tap btn_dlg_yes");
		Assert.Contains("panel pnl_store: [x] tbtn_diamond", Run("show"));
		NoErrors();
	}

	string RestartToSettings()
	{
		RestartToLobby();
		Run("tap btn_settings");
		return Run("show");
	}

	[Fact]
	public void SettingsReachSoundMgrPushNoticesBillingAndLocale()
	{
		BootToLobby();
		GlobalApp app = Find<GlobalApp>();
		SoundMgr sm = Find<SoundMgr>();
		sm.PlayBgm("snd_bgm_battle");
		AndroidNotificationManager.ScheduleLocalNotification("title", "msg", 60);
		Run("tap btn_settings");
		Assert.Contains("[x] Sound <cbtn_sound> | [x] Music <cbtn_bgm> | [x] Push Notices <cbtn_pushnotification>", Run("show"));

		Run("tap sld_efx_vol set_value 0.25");
		Run("tap sld_bgm_vol set_value 0.5");
		// The music slider sets the volume of the manager's own source, and the sound slider sets
		// the volume of every child source.
		Assert.Equal(0.5f, sm.GetComponent<AudioSource>().volume);
		foreach (Transform t in sm.transform)
			Assert.Equal(0.25f, t.GetComponent<AudioSource>().volume);
		Run("tap cbtn_bgm");
		Assert.False(sm.GetComponent<AudioSource>().isPlaying);
		Run("tap cbtn_sound");
		sm.PlaySound("snd_gui_probe");
		// With sound off, playing an effect adds no child source.
		Assert.Null(sm.transform.FindChild("snd_gui_probe"));
		Assert.False(app.efxAudioOn || app.bgmAudioOn);
		Run("tap cbtn_pushnotification");
		Assert.False(app.localPushNoti);
		// Turning push notices off drops the notification scheduled earlier.
		Assert.Empty(AndroidNotificationManager.scheduled);
		// the toggles come back as saved after a restart, the push toggle too
		Assert.Contains("| Sound <cbtn_sound> | Music <cbtn_bgm> | Push Notices <cbtn_pushnotification>", RestartToSettings());
		Run("tap cbtn_pushnotification");
		Assert.Contains("| Sound <cbtn_sound> | Music <cbtn_bgm> | [x] Push Notices <cbtn_pushnotification>", RestartToSettings());

		Run("wait 2");
		Run("tap btn_restorepurchase");
		Assert.Contains("There are no purchases to restore.", Run("show"));

		Run("tap btn_language");
		Assert.DoesNotContain("cbtn_sound", Run("show"));
		Run("tap rbtn_kor");
		// The language panel replaces the settings list until back is tapped, and the settings
		// text then appears in Korean.
		Run("tap tbv_setting_language/btn_back");
		Assert.Contains("설정", Run("show"));
		Run("tap btn_credits");
		Assert.Contains("작은 팀이 만들었습니다", Run("show"));
		Run("tap btn_homepage");
		Assert.Contains("https://sites.google.com/site/examplestudio/", Engine.OpenedUrls);
		NoErrors();
	}

	[Fact]
	public void VideoAdAndActionRewardsPayThroughTheirStandIns()
	{
		BootToLobby();
		GlobalApp app = Find<GlobalApp>();
		int ads = Advertisement.shown.Count;
		Run("tap btn_video_ad");
		VideoAdPanel va = Find<VideoAdPanel>();
		ITEM_ID id = va.m_item_id;
		int before = app.GetOwnClassItemValue(id);
		Run("tap btn_play_video");
		Run("wait 1.5");
		Assert.Equal(ads + 1, Advertisement.shown.Count);
		// The ad pays the item and the amount that the panel chose.
		Assert.Equal(before + va.m_item_value, app.GetOwnClassItemValue(id));

		Run("tap btn_rate");
		Run("tap btn_ok");
		Assert.True(app.rewardedFirstRate);
		Run("tap btn_like");
		Run("tap btn_ok");
		Run("tap btn_follow");
		Assert.Contains("Follow us on Twitter", Run("show"));
		Run("tap btn_ok");
		Run("wait 1.5");
		Assert.True(app.rewardedFacebookLike && app.rewardedTwitterFollow);
		// Rating, liking and following add 20 bluestars together, on top of any bluestars the ad
		// paid.
		int bluestar = (id == ITEM_ID.Wealth_Bluestar ? before + va.m_item_value : 0) + 20;
		Assert.Equal(bluestar, app.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));

		// a second like or follow, in this run or after a restart, opens the page and pays nothing
		Run("tap btn_like");
		Run("tap btn_ok");
		Run("wait 1.5");
		Assert.Equal(bluestar, app.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
		// Every action opens its page in tap order, the second like included.
		Assert.Equal(new[] { "market://details?id=com.company.app", "https://www.facebook.com/", "https://twitter.com/", "https://www.facebook.com/" }, Engine.OpenedUrls.ToArray());
		NoErrors();
		RestartToLobby();
		Run("tap btn_follow");
		Run("tap btn_ok");
		Run("wait 1.5");
		Assert.DoesNotContain("bluestars", Run("show"));
		Assert.Equal(bluestar, Find<GlobalApp>().GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
		// The list of opened pages starts empty again after the reboot. The follow opens its page
		// but pays nothing, because the reward flag was saved.
		Assert.Equal(new[] { "https://twitter.com/" }, Engine.OpenedUrls.ToArray());
		NoErrors();
	}
}
