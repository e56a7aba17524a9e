/*
 * Shows the revive prompt. Each enable slides the panel in from the left, pops its buttons in,
 * enables either the diamond button or the store button according to the owned diamond count, and
 * sets the localized message. Spending a diamond revives the player and re-enters the stage state;
 * cancelling goes to the stage result panel.
 */
using UnityEngine;

public class ReviveChoosePanel : PanelBase
{
    //======================================
    public UILabel m_lbl_msg;
    public UIButton m_btn_store;
    public UIButton m_btn_diamond;
    public UITexture m_tex_stripe;
    public GameObject m_grp_buttons;

    //======================================
    void OnEnable()
    {
        StartBeginDirect();
        UpdateButtons();
        UpdateMsg();
    }

    //======================================
    void StartBeginDirect()
    {
        // Position and scale are reset before the From tweens, so every enable animates to the
        // same resting layout. The panel slides in from one screen width to the left over 0.3 s,
        // then the buttons grow from zero scale in 0.1 s after a 0.3 s delay.
        gameObject.transform.localPosition = Vector3.zero;
        m_grp_buttons.transform.localScale = new Vector3(1, 1, 1);

        // The stripe is stretched to the current screen width each time the panel opens.
        m_tex_stripe.width = Screen.width;
        iTween.MoveFrom(gameObject, iTween.Hash(
            "time", 0.3f,
            "easeType", "easeOutQuad",
            "islocal", true,
            "position", new Vector3(-Screen.width, 0, 0)
            ));
        iTween.ScaleFrom(m_grp_buttons, iTween.Hash(
            "delay", 0.3f,
            "time", 0.1f,
            "easeType", "spring",
            "scale", new Vector3(0, 0, 0)
            ));

        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_button_appear", 0.3f);
    }

    //======================================
    private void UpdateButtons()
    {
        // Exactly one button is usable: the diamond button when at least one diamond is owned, the
        // store button otherwise.
        if (SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond) > 0)
        {
            m_btn_diamond.isEnabled = true;
            m_btn_store.isEnabled = false;
        }
        else
        {
            m_btn_diamond.isEnabled = false;
            m_btn_store.isEnabled = true;
        }
    }

    //======================================
    private void UpdateMsg()
    {
        m_lbl_msg.text = SingleTon<LocaleMgr>.inst.Get("Revive???");
    }

    //======================================
    public void OnBtnStore()
    {
        SingleTon<GuiMgr>.inst.PushPanel(GuiMgr.GAME_PANEL_TYPE.Store);
    }

    //======================================
    public void OnBtnDiamond()
    {
        // Costs one diamond, and UpdateButtons enables this button only when the count is above
        // zero.
        SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Diamond, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Diamond, -1));

        //==============================
        // Revive
        //==============================
        SingleTon<GlobalApp>.inst.m_n_cur_stage_number--;
        // RevivePlayer, the switch to the battle panel and ForwardState all follow the stage
        // number decrement, so StageState is re-entered with that number one lower than before.
        SingleTon<FieldCharacterMgr>.inst.RevivePlayer();
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StageBattle);
        SingleTon<GameStateMgr>.inst.ForwardState(GAME_STATE_TYPE.StageState, true);
    }

    //======================================
    public void OnBtnCancel()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StageResult);
    }
}
