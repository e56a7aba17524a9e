/*
 * Shows a bottom row of slot buttons for either the consumable items or the equipped items held in
 * GlobalApp's m_lsd lists, and handles the taps that add items to or remove them from those lists.
 * Each refresh first returns every "btn_"-named child of m_grp_item_slot to the pool. It then
 * creates one pooled button per slot entry, laid out left to right from x = -130 in steps of 90.
 * After a wear-on or wear-off changes a list, the matching row is rebuilt and GuiMgr is asked to
 * update the item panel. OnEnable replays a slide-up entrance and sets the localized label.
 */
using UnityEngine;

public class CommonCenterBottomPanel : PanelBase {
    public GameObject m_grp_item_slot;
    /// <summary>
    /// Rest position captured in Awake. Each entrance resets to it before tweening.
    /// </summary>
    public Vector3 m_v3_grp_items_org_pos;

    public BOTTOM_PANEL_TAB m_focus_tab;

    private void Awake()
    {
        m_v3_grp_items_org_pos = m_grp_item_slot.transform.localPosition;
    }

    void OnEnable()
    {
        StartBeginDirect();

        UpdateBtnLocale();
    }

    void StartBeginDirect()
    {
        // MoveFrom animates from the given y back to the current position. Restoring the saved
        // position first makes the end point the rest position.
        m_grp_item_slot.transform.localPosition = m_v3_grp_items_org_pos;

        // The row slides up from 200 units below, after a 0.2 s delay, over 0.3 s.
        iTween.MoveFrom(m_grp_item_slot, iTween.Hash(
            "delay", 0.2f, "time", 0.3f, "easeType", "spring",
            "islocal", true,
            "y", m_grp_item_slot.transform.localPosition.y - 200
        ));
    }

    /// <summary>
    /// Only children named with the "btn_" prefix go back to the pool. This covers both consume and
    /// equip buttons and leaves other children such as lbl_name in place.
    /// </summary>
    private void InitItemBtns()
    {
        foreach (Transform t in m_grp_item_slot.transform)
        {
            if (t.name.StartsWith("btn_"))
            {
                SingleTon<GameObjectPoolMgr>.inst.Destroy(t.gameObject);
            }
        }
    }

    #region Consume Item
    public void RefreshConsumeItemBtns()
    {
        InitItemBtns();

        // With four slots, the buttons land at x = -130, -40, 50 and 140.
        float f_x = -130f;
        float f_y = -12.4f;
        foreach (ITEM_ID item_id in SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots)
        {
            // The item id is cast to an index into l_own_class_items, so each slotted id must be a
            // valid index there.
            int n_cnt = (int)SingleTon<GlobalApp>.inst.m_lsd.l_own_class_items[(int)item_id].n_cnt;

            GameObject grp_icon = SingleTon<GameObjectPoolMgr>.inst.Create(
                "btn_consume_item",
                Vector3.zero, Quaternion.identity, m_grp_item_slot.transform);
            // UpdateConsumeItemBtn and GetConsumeItemBtnPos find these buttons by the
            // "btn_consume_" prefix and then match them by m_item_id.
            grp_icon.name += ("_" + item_id);
            grp_icon.transform.localPosition = new Vector3(f_x, f_y, 0);
            f_x += 90;

            grp_icon.transform.localScale = new Vector3(1, 1, 1);

            BtnConsumeItem bci = grp_icon.GetComponent<BtnConsumeItem>();
            bci.Open(item_id, n_cnt);
        }
    }

    /// <summary>
    /// Every consume button whose m_item_id matches gets the new count. If the item is not slotted,
    /// nothing changes.
    /// </summary>
    public void UpdateConsumeItemBtn(ITEM_ID up_item_id, int n_cnt)
    {
        foreach (Transform t in m_grp_item_slot.transform)
        {
            if (t.name.StartsWith("btn_consume_"))
            {
                BtnConsumeItem bci = t.gameObject.GetComponent<BtnConsumeItem>();
                if (bci.m_item_id == up_item_id)
                {
                    bci.updateItemValueWithDirect(n_cnt);
                }
            }
        }
    }

    /// <summary>
    /// Returns the button's world position, or Vector3.zero when no consume button holds the item.
    /// </summary>
    public Vector3 GetConsumeItemBtnPos(ITEM_ID item_id)
    {
        Vector3 ret = Vector3.zero;
        foreach (Transform t in m_grp_item_slot.transform)
        {
            if (t.name.StartsWith("btn_consume_"))
            {
                BtnConsumeItem bci = t.gameObject.GetComponent<BtnConsumeItem>();
                if (bci.m_item_id == item_id)
                {
                    ret = bci.transform.position;
                    break;
                }
            }
        }
        return ret;
    }

    public void OnBtnConsumeItemWearOn(ITEM_ID item_id)
    {
        SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap");

        // Four is the slot cap. At four, the tap is logged and ignored.
        if (SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.Count == 4)
        {
            Debug.Log("CommonCenterBottomPanel::OnBtnConsumeItemWearOn, consume item slot is full");
            return;
        }

        // Duplicates are ignored. Only an item not yet slotted is added, and then both the row and
        // the item panel's wear buttons are updated.
        if (SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.IndexOf(item_id) < 0)
        {
            SingleTon<GlobalApp>.inst.AddConsumeItemOnSlot(item_id);
            RefreshConsumeItemBtns();
            SingleTon<GuiMgr>.inst.UpdateItemPanelWearBtns();
        }
    }

    public void OnBtnConsumeItemWearOff(ITEM_ID item_id)
    {
        SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap");

        if (SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.Count == 0)
        {
            Debug.Log("CommonCenterBottomPanel::OnBtnWearOff, consume item slot is empty");
            return;
        }

        // The item is removed only if it is present in the slots. A tap for an unslotted item does
        // nothing after the sound.
        if (SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.IndexOf(item_id) >= 0)
        {
            SingleTon<GlobalApp>.inst.DelConsumeItemOnSlot(item_id);
            RefreshConsumeItemBtns();
            SingleTon<GuiMgr>.inst.UpdateItemPanelWearBtns();
        }
    }
    #endregion

    #region Equip Item
    public void OnBtnEquipItemWearOn(string item_uid)
    {
        SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap");

        // Uses the same cap of four. The uid is passed to TakeOnEquipItem without a duplicate
        // check here.
        if (SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots.Count == 4)
        {
            Debug.Log("CommonCenterBottomPanel::OnBtnEquipItemWearOn, equip item slot is full");
            return;
        }
        SingleTon<GlobalApp>.inst.TakeOnEquipItem(item_uid);

        RefreshEquipItemBtns();
        SingleTon<GuiMgr>.inst.RefreshItemPanelGrid(ITEM_PANEL_TAB.equip);
    }

    public void OnBtnEquipItemWearOff(string item_uid)
    {
        SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap");

        if (SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots.Count == 0)
        {
            Debug.Log("CommonCenterBottomPanel::OnBtnEquipItemWearOn, equip item slot is empty");
            return;
        }

        SingleTon<GlobalApp>.inst.TakeOffEquipItem(item_uid);

        RefreshEquipItemBtns();
        SingleTon<GuiMgr>.inst.RefreshItemPanelGrid(ITEM_PANEL_TAB.equip);
    }

    public void RefreshEquipItemBtns()
    {
        InitItemBtns();

        float f_x = -130f;
        float f_y = -12.4f;
        foreach (OwnItemObscured item in SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots)
        {
            GameObject grp_icon = SingleTon<GameObjectPoolMgr>.inst.Create(
                "btn_equip_item",
                Vector3.zero, Quaternion.identity, m_grp_item_slot.transform);
            grp_icon.name += ("_" + item.item_id.ToString());
            grp_icon.transform.localPosition = new Vector3(f_x, f_y, 0);
            f_x += 90;

            grp_icon.transform.localScale = new Vector3(1, 1, 1);

            // The click delegate passes this item's uid to OnBtnEquipItemWearOff, so tapping an
            // equipped button unequips it. Set replaces any handler left on a pooled button.
            UIButton btn = grp_icon.gameObject.GetComponent<UIButton>();
            EventDelegate on_click = new EventDelegate();
            on_click.target = this;
            on_click.methodName = "OnBtnEquipItemWearOff";
            on_click.parameters[0].value = item.uid;
            on_click.parameters[0].expectedType = typeof(string);
            // Set replaces any earlier handler of a pooled button.
            EventDelegate.Set(btn.onClick, on_click);

            UISprite icon = grp_icon.gameObject.GetComponent<UISprite>();
            icon.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(item.item_id);

            // The level label is optional. It is filled only when a "lbl_item_lv" descendant
            // exists.
            Transform t_lvl = grp_icon.transform.FindRecursively("lbl_item_lv");
            if (t_lvl != null)
            {
                UILabel item_lbl_lvl = t_lvl.gameObject.GetComponent<UILabel>();
                item_lbl_lvl.text = SingleTon<DbMgr>.inst.GetItemLevelString((int)item.n_lv);
            }
        }
    }
    #endregion Equip Item

    /// <summary>
    /// Any tab other than consume or equip leaves the row unchanged.
    /// </summary>
    public void SetFocusTab(BOTTOM_PANEL_TAB bpt)
    {
        if (bpt == BOTTOM_PANEL_TAB.consume)
        {
            RefreshConsumeItemBtns();
        }
        else if (bpt == BOTTOM_PANEL_TAB.equip)
        {
            RefreshEquipItemBtns();
        }
    }

    private void UpdateBtnLocale()
    {
        // Expects a direct child named "lbl_name" under m_grp_item_slot.
        UILabel lbl = m_grp_item_slot.transform.FindChild("lbl_name").gameObject.GetComponent<UILabel>();
        lbl.text = SingleTon<LocaleMgr>.inst.Get("ITEM");
    }
}
