/*
 * Offers a rewarded video ad: on enable it slides in, picks a random reward and shows it. Playing
 * the video registers reward callbacks with UnityAdsMgr, starts the ad and returns to the lobby;
 * the reward chosen on enable is granted when the rewarded callback fires.
 */
using UnityEngine;
using System;

public class VideoAdPanel : PanelBase 
{
    public UILabel m_lbl_msg;
    public UITexture m_tex_stripe;
    public GameObject m_grp_buttons;
    public UISprite m_spr_item_icon;
    public UILabel m_lbl_item_value;

    public ITEM_ID m_item_id;
    public int m_item_value;

    void OnEnable()
    {
        StartBeginDirect();
        UpdateItem();
        UpdateMsg();
    }

    void StartBeginDirect()
    {
        transform.localPosition = Vector3.zero;

        m_grp_buttons.transform.localScale = new Vector3(1,1,1);
        m_tex_stripe.width = Screen.width;

        // Slides in from one screen width to the left over 0.3 s; the buttons then pop up from
        // zero scale once the slide ends.
        iTween.MoveFrom(gameObject, iTween.Hash("time", 0.3f, "easeType", "easeOutQuad",
            "islocal", true, "position", new Vector3(-Screen.width, 0, 0)));

        iTween.ScaleFrom(m_grp_buttons, iTween.Hash("delay", 0.3f, "time", 0.1f, "easeType", "spring",
            "scale", new Vector3(0,0,0)));

        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_button_appear", 0.3f);
    }


    void UpdateItem()
    {
        // Two independent rolls: gold when the first passes; otherwise blue star when the second
        // passes; diamond only when both fail.
        if (SingleTon<DbMgr>.inst.GetProbOfPercent(90))
        {
            m_item_id = ITEM_ID.Wealth_Gold;
            m_item_value = SingleTon<DbMgr>.inst.GetVideoPlayRewardItemValue(m_item_id);
        }
        else if (SingleTon<DbMgr>.inst.GetProbOfPercent(95))
        {
            m_item_id = ITEM_ID.Wealth_Bluestar;
            m_item_value = SingleTon<DbMgr>.inst.GetVideoPlayRewardItemValue(m_item_id);
        }
        else
        {
            m_item_id = ITEM_ID.Wealth_Diamond;
            m_item_value = SingleTon<DbMgr>.inst.GetVideoPlayRewardItemValue(m_item_id);
        }
        // The sprite name comes from the enum name in lower case, e.g. Wealth_Gold gives
        // icon_item_wealth_gold.
        m_spr_item_icon.spriteName = "icon_item_" + m_item_id.ToString().ToLower();
        // Groups thousands, e.g. 12345 shows as 12,345, with the separator taken from the current
        // culture.
        m_lbl_item_value.text = m_item_value.ToString("#,##0");
    }

    void UpdateMsg()
    {
        m_lbl_msg.text = SingleTon<LocaleMgr>.inst.Get("GREAT_CHANCE");
    }

    public void OnRewardedVideoAd()
    {
        SingleTon<GuiMgr>.inst.UpdateAndNoticeReward(m_item_id, m_item_value);
    }

    public void OnFinishedVideoAd()
    {

    }

    public void OnBtnPlayVideo()
    {
        SingleTon<UnityAdsMgr>.inst.RegisterHandler(OnRewardedVideoAd, OnFinishedVideoAd);
        SingleTon<UnityAdsMgr>.inst.ShowRewardedVideoAd();
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
    }

    public void OnBtnCancel()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
    }
}
