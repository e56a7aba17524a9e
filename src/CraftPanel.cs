/*
 * Runs a three-slot crafting screen. Tapping an ingredient slot records its index and opens a
 * dialog grid of the player's owned object items, and picking one puts its uid into that craft
 * slot in GlobalApp. Crafting requires all three slots filled and at least one Bluestar; it spends
 * one Bluestar and starts an animation with input disabled. When the third slot's tween completes,
 * StartCraftEndDirect grants the crafted item, clears the slots and shows a notice. The notice's
 * callback, OnEndCraftEndDirect, restores the buttons and input. Slot icons are redrawn from
 * l_craft_item_slots after every change.
 */
using UnityEngine;

public class CraftPanel : PanelBase {
    public GameObject m_grp_object_item_dlg;
    public GameObject m_grp_widgets;

    public UITexture m_tex_bg;

    public UIGrid m_grd_object_item;
    public UIButton m_btn_ingredient_1;
    public UIButton m_btn_ingredient_2;
    public UIButton m_btn_ingredient_3;

    /// <summary>
    /// Rest positions captured in Awake. Both the entrance and the post-craft restore put the
    /// buttons back here.
    /// </summary>
    public Vector3 m_v3_btn_ingredient_1_org_lpos;
    public Vector3 m_v3_btn_ingredient_2_org_lpos;
    public Vector3 m_v3_btn_ingredient_3_org_lpos;

    /// <summary>
    /// -1 means no slot has been picked. OnBtnObjectItemClick refuses to place an item until a slot
    /// button sets 0, 1 or 2.
    /// </summary>
    private int m_n_focus_slot = -1;

    private void Awake()
    {
        m_v3_btn_ingredient_1_org_lpos = m_btn_ingredient_1.transform.localPosition;
        m_v3_btn_ingredient_2_org_lpos = m_btn_ingredient_2.transform.localPosition;
        m_v3_btn_ingredient_3_org_lpos = m_btn_ingredient_3.transform.localPosition;
    }

    void OnEnable()
    {
        StartBeginDirect();
        UpdateCraftSlotIcons();
        UpdateBtnLocale();
    }

    void StartBeginDirect()
    {
        // The background fades from 0 to 0.7 alpha over 0.3 s. Then the widgets scale up from
        // zero, and each slot drops in from y = 1000 after the same 0.3 s delay.
        m_tex_bg.alpha = 0.0f;
        TweenAlpha ta = TweenAlpha.Begin(m_tex_bg.gameObject, 0.3f, 0.7f);
        ta.from = 0;
        ta.method = UITweener.Method.EaseInOut;

        m_grp_widgets.transform.localScale = new Vector3(1, 1, 1);
        iTween.ScaleFrom(m_grp_widgets, iTween.Hash(
            "delay", 0.3f, "time", 0.1f, "easeType", "spring",
            "scale", new Vector3(0, 0, 0)
        ));

        m_btn_ingredient_1.transform.localPosition = m_v3_btn_ingredient_1_org_lpos;
        iTween.MoveFrom(m_btn_ingredient_1.gameObject, iTween.Hash(
            "delay", 0.3f, "time", 0.1f, "easeType", "spring",
            "islocal", true,
            "y",  1000
        ));
        m_btn_ingredient_2.transform.localPosition = m_v3_btn_ingredient_2_org_lpos;
        iTween.MoveFrom(m_btn_ingredient_2.gameObject, iTween.Hash(
            "delay", 0.3f, "time", 0.1f, "easeType", "spring",
            "islocal", true,
            "y", 1000
        ));
        m_btn_ingredient_3.transform.localPosition = m_v3_btn_ingredient_3_org_lpos;
        iTween.MoveFrom(m_btn_ingredient_3.gameObject, iTween.Hash(
            "delay", 0.3f, "time", 0.1f, "easeType", "spring",
            "islocal", true,
            "y", 1000
        ));

        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_widget_appear", 0.3f);
    }

    public void OnBtnIngredient1()
    {
        m_n_focus_slot = 0;

        OpenOwnObjectItemGrid();
    }

    public void OnBtnIngredient2()
    {
        m_n_focus_slot = 1;

        OpenOwnObjectItemGrid();
    }

    public void OnBtnIngredient3()
    {
        m_n_focus_slot = 2;

        OpenOwnObjectItemGrid();
    }

    public void OnBtnCraft()
    {
        // Crafting needs three filled slots; with fewer, an OK popup is shown and nothing is
        // spent.
        if (SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots.Count < 3)
        {
            SingleTon<PopupDlgMgr>.inst.ShowOkDlg(SingleTon<LocaleMgr>.inst.Get("HopeFullCraftSlots"));
            return;
        }

        if (SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar) < 1)
        {
            // The store popup's callback preselects the diamond tab of the store panel.
            SingleTon<PopupDlgMgr>.inst.ShowStoreNoDlg(SingleTon<LocaleMgr>.inst.Get("LackOfBluestar"),
            delegate {
                SingleTon<GuiMgr>.inst.SetStorePanelFirstTab(STORE_PANEL_TAB.diamond);
            }
            );
            return;
        }

        // AddOwnClassItemValue with -1 returns the new count, which is passed to GuiMgr so the
        // displayed Bluestar total matches.
        SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Bluestar, 
            SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Bluestar, -1));

        StartCraftBeginDirect();
    }

    public void StartCraftBeginDirect()
    {
        // Input stays disabled until OnEndCraftEndDirect, which runs only after the notice
        // callback.
        SingleTon<GlobalApp>.inst.inputEnabled = false;

        float f_dur = 3f;
        m_grp_widgets.GetComponent<UIWidget>().alpha = 1;
        TweenAlpha ta = TweenAlpha.Begin(m_grp_widgets, 0.5f, 0.0f);
        ta.method = UITweener.Method.EaseInOut;

        // Slots 1 and 3 slide to x = 0 over 3 s while slot 2 stays put. Only slot 3's tween
        // carries oncomplete, so the end step runs once.
        iTween.MoveTo(m_btn_ingredient_1.gameObject, iTween.Hash(
            "time", f_dur, "easeType", "easeInBack",
            "islocal", true,
            "x", 0
        ));
        iTween.MoveTo(m_btn_ingredient_3.gameObject, iTween.Hash(
            "time", f_dur, "easeType", "easeInBack",
            "islocal", true,
            "x", 0,
            "oncomplete", "StartCraftEndDirect",
            "oncompletetarget", gameObject
        ));

        m_btn_ingredient_1.isEnabled = false;
        m_btn_ingredient_2.isEnabled = false;
        m_btn_ingredient_3.isEnabled = false;

        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_MAGIC_SPELL_Metallic_Rain_Up");
    }

    /// <summary>
    /// Called back by NoticeGetItem. It reactivates the buttons hidden in StartCraftEndDirect and
    /// moves them back, because the tween left slots 1 and 3 at x = 0. It also restores the widget
    /// alpha that was faded to 0.
    /// </summary>
    public void OnEndCraftEndDirect()
    {
        m_btn_ingredient_1.gameObject.SetActive(true);
        m_btn_ingredient_2.gameObject.SetActive(true);
        m_btn_ingredient_3.gameObject.SetActive(true);

        m_btn_ingredient_1.isEnabled = true;
        m_btn_ingredient_2.isEnabled = true;
        m_btn_ingredient_3.isEnabled = true;

        m_btn_ingredient_1.transform.localPosition = m_v3_btn_ingredient_1_org_lpos;
        m_btn_ingredient_2.transform.localPosition = m_v3_btn_ingredient_2_org_lpos;
        m_btn_ingredient_3.transform.localPosition = m_v3_btn_ingredient_3_org_lpos;

        m_grp_widgets.GetComponent<UIWidget>().alpha = 1;

        SingleTon<GlobalApp>.inst.inputEnabled = true;
    }

    public void StartCraftEndDirect()
    {
        // The result is read from DbMgr and granted before the slots are cleared.
        ITEM_ID item_id = SingleTon<DbMgr>.inst.GetCraftedItem();
        int n_lv_idx = SingleTon<DbMgr>.inst.GetCraftedItemLevel();
        SingleTon<GlobalApp>.inst.AddOwnObjectItem(item_id, n_lv_idx);

        SingleTon<GlobalApp>.inst.ClearCraftSlot();
        UpdateCraftSlotIcons();


        // The slot buttons stay hidden while the notice is shown.
        m_btn_ingredient_1.gameObject.SetActive(false);
        m_btn_ingredient_2.gameObject.SetActive(false);
        m_btn_ingredient_3.gameObject.SetActive(false);

        SingleTon<SoundMgr>.inst.StopSound("snd_efx_MAGIC_SPELL_Metallic_Rain_Up");
        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_MUSIC_EFFECT_Orchestral_Brass_Positive_09");

        SingleTon<NoticeMgr>.inst.NoticeGetItem(item_id, n_lv_idx, 0.4f,
            OnEndCraftEndDirect);
    }

    public void OnBtnReset()
    {
        SingleTon<GlobalApp>.inst.ResetCraftSlot();

        UpdateCraftSlotIcons();
    }

    public void OnBtnObjectItemClick(ItemScrollItem isi)
    {
        // Guards against a click before any slot button has set the focus index.
        if (m_n_focus_slot < 0)
        {
            Debug.LogError("focused button is not ready.");
            return;
        }

        // Stores the picked uid into the focused slot. The grid is then rebuilt and the dialog
        // closes.
        SingleTon<GlobalApp>.inst.PutCraftSlot(m_n_focus_slot, isi.m_item_uid);
        UpdateCraftSlotIcons();

        UpdateOwnObjectItemGrid();
        CloseOwnObjectItemGrid();
    }

    public void OnBtnCloseObjectItemGrid()
    {
        CloseOwnObjectItemGrid();
    }

    /// <summary>
    /// Each button shows the icon of the list entry at its index, or hides its sprite when the list
    /// is shorter. For example, with two entries, slots 1 and 2 show icons and slot 3's sprite is
    /// disabled.
    /// </summary>
    void UpdateCraftSlotIcons()
    {
        if (SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots.Count > 0)
        {
            OwnItemObscured oio = SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots[0];

            UISprite us = m_btn_ingredient_1.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
            us.enabled = true;
            us.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(oio.item_id);
        }
        else
        {
            UISprite us = m_btn_ingredient_1.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
            us.enabled = false;
        }

        if (SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots.Count > 1)
        {
            OwnItemObscured oio = SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots[1];

            UISprite us = m_btn_ingredient_2.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
            us.enabled = true;
            us.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(oio.item_id);
        }
        else
        {
            UISprite us = m_btn_ingredient_2.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
            us.enabled = false;
        }

        if (SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots.Count > 2)
        {
            OwnItemObscured oio = SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots[2];

            UISprite us = m_btn_ingredient_3.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
            us.enabled = true;
            us.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(oio.item_id);
        }
        else
        {
            UISprite us = m_btn_ingredient_3.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
            us.enabled = false;
        }
    }

    void UpdateOwnObjectItemGrid()
    {
        foreach (Transform t in m_grd_object_item.transform)
        {
            // Uses plain Destroy, unlike other grids that return items to the pool. Hidden first, so
            // the grid leaves it out of the layout until the end of the frame.
            t.gameObject.SetActive(false);
            // Items are first created under GuiMgr's transform and then moved into the grid by
            // AddChild; scale is reset to one after the move.
            Destroy(t.gameObject);
        }

        // The n_idx suffix gives each grid item a distinct name.
        int n_idx = 0;
        foreach (OwnItemObscured oio in SingleTon<GlobalApp>.inst.m_lsd.l_own_object_items)
        {
            GameObject grp_item = SingleTon<GameObjectPoolMgr>.inst.Create(
                "sitem_craft_object_item",
                Vector3.zero, Quaternion.identity, 
                SingleTon<GuiMgr>.inst.gameObject.transform);
            ItemScrollItem isi = grp_item.GetComponent<ItemScrollItem>();
            isi.Open(oio.item_id, (int)oio.n_cnt, oio.uid);

            UIButton btn = grp_item.GetComponent<UIButton>();
            EventDelegate on_click = new EventDelegate();
            on_click.target = this;
            on_click.methodName = "OnBtnObjectItemClick";
            // The click passes this ItemScrollItem, and the handler reads m_item_uid from it.
            on_click.parameters[0].value = isi;
            on_click.parameters[0].expectedType = typeof(ItemScrollItem);
            EventDelegate.Set(btn.onClick, on_click);

            grp_item.name += ("_" + n_idx);

            m_grd_object_item.AddChild(grp_item.transform);
            grp_item.transform.localScale = new Vector3(1, 1, 1);

            n_idx++;
        }
    }

    void OpenOwnObjectItemGrid()
    {
        UpdateOwnObjectItemGrid();

        // The dialog is activated, then pops in from zero scale after a 0.3 s delay over 0.1 s.
        m_grp_object_item_dlg.SetActive(true);
        m_grp_object_item_dlg.transform.localScale = new Vector3(1, 1, 1);
        iTween.ScaleFrom(m_grp_object_item_dlg, iTween.Hash(
            "delay", 0.3f, "time", 0.1f, "easeType", "EaseInOut",
            "scale", new Vector3(0, 0, 0)
        ));

        SingleTon<SoundMgr>.inst.PlaySound("snd_gui_button_cute_05", 0.3f);
    }

    /// <summary>
    /// Hides the dialog at once. CloseOwnObjectItemGrid calls it directly, without a closing tween.
    /// </summary>
    public void _OnCompleteCloseOwnObjectItemGrid() {
        m_grp_object_item_dlg.SetActive(false);
    }

    void CloseOwnObjectItemGrid()
    {
        _OnCompleteCloseOwnObjectItemGrid();

        SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap");
        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_WHOOSH_Fast_01");
    }

    private void UpdateBtnLocale()
    {
        string[] btn_list = {  
                            "btn_craft",
                            "btn_reset"
                        };
        // Localizes the craft and reset buttons under m_grp_widgets.
        Utility.UpdateBtnLocale(m_grp_widgets.transform, btn_list);
    }
}
