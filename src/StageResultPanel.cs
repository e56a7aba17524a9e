/*
 * Shows the stage result and pays out the reward gold in a timed sequence. StartBeginDirect runs
 * once per StageState, disables the buttons, scales the dialogs in, sets the WIN or LOSE text and
 * schedules punch-scale tweens. The start callbacks of those tweens, OnStartBestDirect,
 * OnStartRewardDirect and OnStartTotalDirect, update GlobalApp in that order. The last callback
 * pays nothing more, re-enables the buttons and zeroes the pending reward. Share buttons show the
 * share reward, and using any one disables all three.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class StageResultPanel : PanelBase
{
    public GameObject m_grp_btns;

    public UITexture m_tex_bg;

    public List<GameObject> m_l_grp_dlgs;

    public UILabel m_lbl_best;
    public UILabel m_lbl_current;
    public UILabel m_lbl_total;

    public UILabel m_lbl_result_txt;

    void OnEnable()
    {
        StartBeginDirect();

        UpdateShareReward();
    }


    void StartBeginDirect()
    {
        // The cast to StageState below relies on this check.
        if (SingleTon<GameStateMgr>.inst.CurState != GAME_STATE_TYPE.StageState) 
            return;

        StageState ss = (StageState)SingleTon<GameStateMgr>.inst.GetCurStateBase();

        // The flag lives on the StageState, so re-enabling the panel within the same stage does
        // not replay or pay out again.
        if (ss.m_b_result_showed) { return; }     //한번만 보여지도록..
        ss.m_b_result_showed = true;

        // Buttons stay disabled until OnStartTotalDirect, after the gold has been paid out; a
        // panel enabled again after the reveal, or outside a stage, keeps them as they are.
        EnableBtns(m_grp_btns.transform, false);        //모든 버튼들은 2 step부터.

        foreach (GameObject go in m_l_grp_dlgs)
        {
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            iTween.ScaleFrom(go, iTween.Hash("delay", 0.3f, "time", 0.1f, "easeType", "spring",
                                                            "scale", new Vector3(0.0f, 0.0f, 0.0f)));
        }

        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_widget_appear", 0.3f);


        // Delays: with a new best, the best board fires at 1.0 s, the current reward at 1.5 s and
        // the total at 2.0 s; without one, the current reward fires at 1.0 s and the total at 1.5
        // s.
        float f_delay_time = 1.0f;

        m_lbl_best.text = SingleTon<GlobalApp>.inst.GetBestRewardGoldString(); 
        if (ss.m_battle_result == StageState.BATTLE_RESULT.LOSE)
        {
            m_lbl_result_txt.text = SingleTon<LocaleMgr>.inst.Get("LOSE");
            // The reduced amount replaces the pending reward before the best check below, so a
            // loss can only set a best with the reduced gold.
            SingleTon<GlobalApp>.inst.m_n_cur_reward_gold = SingleTon<DbMgr>.inst.GetLoseReward(SingleTon<GlobalApp>.inst.m_n_cur_reward_gold);        //보상 차등 지급.
        }
        else
        {
            m_lbl_result_txt.text = SingleTon<LocaleMgr>.inst.Get("WIN");
        }

        // The comparison is strict, so a reward equal to the current best neither punches the
        // board nor submits a score.
        if (SingleTon<GlobalApp>.inst.userBestRewardGold < SingleTon<GlobalApp>.inst.m_n_cur_reward_gold)
        {
            PunchScaleBoard(m_lbl_best.transform.parent.gameObject, f_delay_time, "OnStartBestDirect");
            f_delay_time += 0.5f;
        }

        m_lbl_current.text = "0";
        PunchScaleBoard(m_lbl_current.transform.parent.gameObject, f_delay_time, "OnStartRewardDirect");
        f_delay_time += 0.5f;

        // The total shows the gold from before the payout until OnStartTotalDirect refreshes it.
        m_lbl_total.text = SingleTon<GlobalApp>.inst.GetUserGoldString();
        PunchScaleBoard(m_lbl_total.transform.parent.gameObject, f_delay_time, "OnStartTotalDirect");

        SingleTon<SoundMgr>.inst.StopBgm();
        if (ss.m_battle_result == StageState.BATTLE_RESULT.WIN)
        {
            SingleTon<SoundMgr>.inst.PlaySound("snd_efx_MUSIC_EFFECT_Space_Synth_Positive_01_stereo", 0.0f);
        }
        else
        {
            SingleTon<SoundMgr>.inst.PlaySound("snd_efx_MUSIC_EFFECT_Space_Synth_Negative_01a_stereo", 0.0f);
        }
    }

    public void GoHome()
    {
        SingleTon<GameStateMgr>.inst.BackwardState(true);         
    }
    public void OnVideoPiacutreAdFinished()
    {
        // Like the home button, this goes home through the modal loading screen, but it does not
        // turn input off first.
        SingleTon<GuiMgr>.inst.ShowModalLoadingScreen(delegate() { GoHome(); });
    }

    public void OnBtnHome()
    {
        SingleTon<GlobalApp>.inst.inputEnabled = false;
        SingleTon<GuiMgr>.inst.ShowModalLoadingScreen(delegate() { GoHome(); });
    }

    void PunchScaleBoard(GameObject go, float f_delay, string str_func_name)
    {
        // iTween sends the named message to this object when the tween starts, after the delay, so
        // each string must match a public method of this component.
        iTween.PunchScale(go, iTween.Hash("delay", f_delay, "time", 0.3f, "amount", new Vector3(1.0f, 1.0f, 1.0f),
                                                "onstarttarget", this.gameObject,
                                                "onstart", str_func_name
                                                ));
    }

    public void OnStartBestDirect()
    {
        SingleTon<SoundMgr>.inst.PlaySound("snd_gui_balloon", 0.0f);

        // The pending reward is still set here, because it is only zeroed in OnStartTotalDirect,
        // which is always scheduled last.
        SingleTon<GlobalApp>.inst.userBestRewardGold = SingleTon<GlobalApp>.inst.m_n_cur_reward_gold;
        m_lbl_best.text = SingleTon<GlobalApp>.inst.GetBestRewardGoldString();        
        SingleTon<PlatformMgr>.inst.SubmitLeaderBoardScore(SingleTon<GlobalApp>.inst.userBestRewardGold);
    }

    public void OnStartRewardDirect()
    {
        SingleTon<SoundMgr>.inst.PlaySound("snd_gui_balloon", 0.0f);

        // Gold is credited at this point, once per result, because StartBeginDirect schedules this
        // callback once per StageState.
        SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, 
                                                        SingleTon<GlobalApp>.inst.m_n_cur_reward_gold,  true);
        m_lbl_current.text = SingleTon<GlobalApp>.inst.GetCurRewardGoldString();
    }

    public void OnStartTotalDirect()
    {
        SingleTon<SoundMgr>.inst.PlaySound("snd_gui_pause", 0.0f);

        // The current label returns to 0 because its amount is now part of the total shown below.
        m_lbl_current.text = "0";

        m_lbl_total.text = SingleTon<GlobalApp>.inst.GetUserGoldString();

        //stage에서 change된 item을 전달해주기.         
        SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Gold, SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Gold));

        // Re-enables every btn_ child, share buttons included, now that the payout is finished.
        EnableBtns(m_grp_btns.transform, true);

        //다시 home을 갔을 때, 보상이 반복됨을 방지..
        SingleTon<GlobalApp>.inst.m_n_cur_reward_gold = 0;
        // Zeroing the pending reward on both GlobalApp and the GUI keeps a later return home from
        // paying it again.
        SingleTon<GuiMgr>.inst.SetRewardGold(0);

        StageState ss = (StageState)SingleTon<GameStateMgr>.inst.GetCurStateBase();
        if (ss.m_battle_result == StageState.BATTLE_RESULT.WIN)
        {
            SingleTon<EffectMgr>.inst.PlayEffect("eff_confetti", 
                                                new Vector3(0.0f, 0.0f, 0.5f), 
                                                SingleTon<CameraMgr>.inst.m_main_camera.transform, true);
        }
        else
        {
            SingleTon<EffectMgr>.inst.PlayEffect("eff_deathExplosion", 
                                                new Vector3(0.0f, 0.0f, 1.0f), 
                                                SingleTon<CameraMgr>.inst.m_main_camera.transform, true);
        }
    }

    /// <summary>
    /// Only direct children whose names start with btn_ are touched, and each of them must carry a
    /// UIButton.
    /// </summary>
    void EnableBtns(Transform tf_parent, bool b_enable)
    {
        foreach (Transform tf in tf_parent)
        {
            if (tf.name.StartsWith("btn_"))
            {
                UIButton btn = tf.gameObject.GetComponent<UIButton>();
                btn.isEnabled = b_enable;
            }
        }
    }

    /// <summary>
    /// This is a prefix match, so every child whose name begins with btn_name is switched.
    /// </summary>
    void EnableShareBtn(string btn_name, bool b_enable)
    {
        foreach (Transform tf in m_grp_btns.transform)
        {
            if (tf.name.StartsWith(btn_name))
            {
                UIButton btn = tf.gameObject.GetComponent<UIButton>();
                btn.isEnabled = b_enable;
            }
        }
    }


    public void OnBtnFacebookShare()
    {
        SingleTon<PlatformMgr>.inst.ShareFacebook();
        DrawShareReward("btn_facebook");
    }

    public void OnBtnTwitterShare()
    {
        SingleTon<PlatformMgr>.inst.ShareTwitter(); 
        DrawShareReward("btn_twitter");
    }

    public void OnBtnNativeShare()
    {
        SingleTon<PlatformMgr>.inst.ShareNative();
        DrawShareReward("btn_native");
    }

    /// <summary>
    /// The platform share call runs first. If the named button exists, the DbMgr share reward is
    /// granted, and then all three share buttons are disabled until something enables the buttons
    /// again.
    /// </summary>
    void DrawShareReward(string btn_name)
    {
        Transform tf_btn = m_grp_btns.transform.FindChild(btn_name);
        if (tf_btn != null)
        {
            ITEM_ID gained_item = ITEM_ID.NONE;
            int n_gained_value = 0;

            SingleTon<DbMgr>.inst.GetShareRewardItem(ref gained_item, ref n_gained_value);

            SingleTon<GuiMgr>.inst.UpdateAndNoticeReward(gained_item, n_gained_value);

            EnableShareBtn("btn_facebook", false);
            EnableShareBtn("btn_twitter", false);
            EnableShareBtn("btn_native", false);
        }
    }



    /// <summary>
    /// One reward is read and shown on all three share buttons, so each button shows the same item
    /// and amount.
    /// </summary>
    void UpdateShareReward()
    {
        ITEM_ID gained_item = ITEM_ID.NONE;
        int n_gained_value = 0;

        SingleTon<DbMgr>.inst.GetShareRewardItem(ref gained_item, ref n_gained_value);

        UpdateBtnShareReward("btn_facebook", gained_item, n_gained_value);
        UpdateBtnShareReward("btn_twitter", gained_item, n_gained_value);
        UpdateBtnShareReward("btn_native", gained_item, n_gained_value);
    }

    void UpdateBtnShareReward(string btn_name, ITEM_ID item_id, int n_item_value)
    {
        Transform tf_btn = m_grp_btns.transform.FindChild(btn_name);
        if (tf_btn != null)
        {
            // Both children must exist under the button, because their components are dereferenced
            // without checks.
            Transform tf_lbl_reward = tf_btn.transform.FindRecursively("lbl_reward_price");
            Transform tf_spt_reward = tf_btn.transform.FindRecursively("spr_reward_icon");

            UILabel lbl_reward = tf_lbl_reward.gameObject.GetComponent<UILabel>();
            UISprite spt_reward = tf_spt_reward.gameObject.GetComponent<UISprite>();

            // The #,##0 format turns 12345 into 12,345 and 0 into 0.
            lbl_reward.text = n_item_value.ToString("#,##0");
            // For example, ITEM_ID.Wealth_Gold gives the sprite name icon_item_wealth_gold.
            spt_reward.spriteName = "icon_item_" + item_id.ToString().ToLower();
        }
        
    }
}
