using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings screen with three tab views (main, language, credits); only one is active at a time,
/// chosen through ShowTabView.
/// </summary>
public class SettingPanel : PanelBase
{
    public enum SETTING_VIEW_TYPE
    {
        /// <summary>
        /// Keep None as the first member so the default value of a field of this enum is None
        /// rather than a real view.
        /// </summary>
        None,   //!=null으로 사용하지 말아야 에디터 컴포넌트 버그 사라짐 
        Main,
        Language,
        Credits,
    }

    public GameObject m_tbv_main;
    public GameObject m_tbv_language;
    public GameObject m_tbv_credits;

    public UIToggle m_tbtn_efx_on;
    public UIToggle m_tbtn_bgm_on;
    public UIToggle m_tbtn_push_on;

    public UISlider m_sld_efx_vol;
    public UISlider m_sld_bgm_vol;

    public GameObject m_btn_restore_purchase;


    public List<GameObject> m_l_tab_views = new List<GameObject>();

    void Awake()
    {
        // Cleared first so a repeated Awake never registers the same tab view twice, which would
        // leave HideAllTabViews with duplicate entries.
        m_l_tab_views.Clear();
        // Views assigned in the inspector are kept and registered; only missing ones are looked up
        // by name, so the names must match the child objects or FindRecursively's result is
        // dereferenced as null.
        m_tbv_main = RegisterTabView(m_tbv_main, "tbv_setting_main");
        m_tbv_language = RegisterTabView(m_tbv_language, "tbv_setting_language");
        m_tbv_credits = RegisterTabView(m_tbv_credits, "tbv_setting_credits");
    }

    void OnEnable()
    {
        // The main tab is forced on every enable, so reopening the screen never lands on the
        // language or credits tab left from the last visit.
        ShowTabView(SETTING_VIEW_TYPE.Main);

        // Setting toggle and slider values here can fire their change callbacks; those write back
        // the same values, so the round trip leaves the stored settings unchanged.
        m_tbtn_efx_on.value = SingleTon<GlobalApp>.inst.efxAudioOn;
        m_tbtn_bgm_on.value = SingleTon<GlobalApp>.inst.bgmAudioOn;
        m_tbtn_push_on.value = SingleTon<GlobalApp>.inst.localPushNoti;
        m_sld_efx_vol.value = SingleTon<GlobalApp>.inst.efxAudioVol;
        m_sld_bgm_vol.value = SingleTon<GlobalApp>.inst.bgmAudioVol;

        UpdateBtnLocale();
    }

    /// <summary>
    /// Finds a child view by name unless one is given, adds it to the list HideAllTabViews walks,
    /// and returns it for the matching field.
    /// </summary>
    GameObject RegisterTabView(GameObject tab_view, string tbv_name)
    {
        if (tab_view == null) { tab_view = transform.FindRecursively(tbv_name).gameObject; }
        m_l_tab_views.Add(tab_view);
        return tab_view;
    }

    /// <summary>
    /// Hides every registered view before showing one; None shows nothing, leaving all tabs hidden.
    /// </summary>
    void ShowTabView(SETTING_VIEW_TYPE svt)
    {
        HideAllTabViews();
        if (svt == SETTING_VIEW_TYPE.Main) { m_tbv_main.SetActive(true); }
        else if (svt == SETTING_VIEW_TYPE.Language) { m_tbv_language.SetActive(true); }
        else if (svt == SETTING_VIEW_TYPE.Credits) { m_tbv_credits.SetActive(true); }
    }
    /// <summary>
    /// Hides the views registered in Awake.
    /// </summary>
    void HideAllTabViews()
    {
        foreach (GameObject tab_view in m_l_tab_views)
        {
            tab_view.SetActive(false);
        }
    }

    public void OnBtnHome()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
    }

    public void OnBtnSettingMain()
    {
        ShowTabView(SETTING_VIEW_TYPE.Main);
    }

    public void OnBtnSettingLanguage()
    {
        ShowTabView(SETTING_VIEW_TYPE.Language);
    }

    public void OnBtnSettingCredits()
    {
        ShowTabView(SETTING_VIEW_TYPE.Credits);        
    }

    public void OnChangeEfxVolume()
    {
        // current is only set while NGUI dispatches a slider change, so a call from anywhere else
        // is ignored.
        if (UIProgressBar.current == null) { return; }
        // The live volume is applied first and then stored in GlobalApp, so the setting survives
        // the panel closing.
        SingleTon<SoundMgr>.inst.SetSoundVolume(UIProgressBar.current.value);
        SingleTon<GlobalApp>.inst.efxAudioVol = UIProgressBar.current.value;
    }

    public void OnChangeBgmVolume()
    {
        if (UIProgressBar.current == null) { return; }
        SingleTon<SoundMgr>.inst.SetBgmVolume(UIProgressBar.current.value);
        SingleTon<GlobalApp>.inst.bgmAudioVol = UIProgressBar.current.value;
    }

    /// <summary>
    /// 터치하여 값이 변경되었을 때 넘어옴.
    /// </summary>
    public void OnBtnEfxAudio()
    {
        // Same guard as the sliders: without a toggle dispatching, UIToggle.current is null.
        if (UIToggle.current == null) { return; }
        SingleTon<GlobalApp>.inst.efxAudioOn = UIToggle.current.value;
        SingleTon<SoundMgr>.inst.SetSoundOn(SingleTon<GlobalApp>.inst.efxAudioOn);
    }

    public void OnBtnBgmAudio()
    {
        if (UIToggle.current == null) { return; }
        SingleTon<GlobalApp>.inst.bgmAudioOn = UIToggle.current.value;
        SingleTon<SoundMgr>.inst.SetBgmOn(SingleTon<GlobalApp>.inst.bgmAudioOn);
    }

    public void OnBtnPushNoti()
    {
        if (UIToggle.current == null) { return; }
        SingleTon<GlobalApp>.inst.localPushNoti = UIToggle.current.value;     //푸쉬 on property
        // Turning push off also drops local notifications already scheduled; turning it on
        // schedules nothing here.
        if (!UIToggle.current.value)                                          //푸쉬가 꺼진 경우라면.. local 푸쉬 예약해둔 것도 취소.
        {
            SingleTon<PlatformMgr>.inst.CancelScheduledLocalPushNoti();
        }
    }


    public void OnBtnRestorePurchase()
    {
        SingleTon<PlatformMgr>.inst.RestorePurchase();
        // The notice reports only that a restore was started; the outcome is not awaited.
        SingleTon<NoticeMgr>.inst.Notice(SingleTon<LocaleMgr>.inst.Get("RestorePurchaseTry"), 0.0f);
    }

    //현재 국가 코드에 맞는 스트링 가져오기..
    void UpdateBtnLocale()
    {
        // Child names under the main tab whose labels are replaced with the string for the current
        // locale.
        string[] locale_btn_names = 
        { 
            "btn_credits", "btn_language", "btn_restorepurchase", 
            "cbtn_bgm", "cbtn_pushnotification", "cbtn_sound", "spr_settings" 
        };

        Utility.UpdateBtnLocale(m_tbv_main.transform, locale_btn_names);
    }

}
