/*
 * Fills one item row in a scroll list, either a class item identified only by its ITEM_ID or an
 * object item that also carries a UID. Open stores both identifiers first, because IsClassItem
 * reads the UID and every later update reads the stored ID. It then looks up the owned level and
 * passes it to the level label, rarity stars and description. Class items wire both wear buttons
 * to the shared bottom panel, while object items wire only wear-on. StartUpgradeDirect plays a
 * short glow pulse on demand.
 */
using UnityEngine;

public class ItemScrollItem : MonoBehaviour
{
    public ITEM_ID m_item_id;
    public UISprite m_spr_item_icon;
    public UILabel m_lbl_item_value;
    public UILabel m_lbl_desc;
    public UIButton m_btn_wear_on;
    public UIButton m_btn_wear_off;

    public UILabel m_lbl_item_level;
    public GameObject m_grp_rarity_bar;
    public UIPanel m_uip_glow;

    public UILabel m_lbl_own_item_label;
    public UILabel m_lbl_wear_on;
    public UILabel m_lbl_wear_off;

    public string m_item_uid = string.Empty;

    public void Open(ITEM_ID item_id, int item_value, string item_uid)
    {
        m_item_id = item_id;
        m_item_uid = item_uid;

        // An empty or null UID means a class item, whose level is looked up by ID; otherwise the
        // level is looked up by UID.
        int n_item_level = IsClassItem() ?
            SingleTon<GlobalApp>.inst.GetOwnClassItemLevel(item_id) : SingleTon<GlobalApp>.inst.GetOwnObjectItemLevel(m_item_uid);

        UpdateItemIcon(SingleTon<DbMgr>.inst.GetIconItemSpriteName(item_id));
        UpdateItemValue(item_value);
        UpdateItemOnClickHandler();
        UpdateLevelBar(n_item_level);
        UpdateRarityBar(n_item_level);
        UpdateDesc(n_item_level);
        // Hides any glow left over from an upgrade pulse before this row was reused.
        m_uip_glow.alpha = 0.0f;


        UpdateLocaleLabel();
    }

    void UpdateItemOnClickHandler()
    {
        // Both branches bind a method on this panel by name with one argument. Class items pass
        // their ITEM_ID to wear-on and wear-off, object items pass their UID to wear-on only.
        CommonCenterBottomPanel ccbp =
            SingleTon<GuiMgr>.inst.m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>();

        if (IsClassItem())
        {
            UpdateClassItemHandler(m_btn_wear_on, "OnBtnConsumeItemWearOn", ccbp, m_item_id);
            UpdateClassItemHandler(m_btn_wear_off, "OnBtnConsumeItemWearOff", ccbp, m_item_id);
        }
        else
        {
            UpdateObjectItemHandler(m_btn_wear_on, "OnBtnEquipItemWearOn", ccbp, m_item_uid);
        }
    }

    void UpdateClassItemHandler(UIButton btn, string str_func_name, CommonCenterBottomPanel ccbp, ITEM_ID item_id)
    {
        EventDelegate _eds = new EventDelegate();
        _eds.target = ccbp;
        _eds.methodName = str_func_name;
        _eds.parameters[0].value = item_id;
        _eds.parameters[0].expectedType = typeof(ITEM_ID);
        // Set replaces the handlers already on the button, so a reused row does not also call the
        // previous item's method.
        EventDelegate.Set(btn.onClick, _eds);
    }

    void UpdateObjectItemHandler(UIButton btn, string str_func_name, CommonCenterBottomPanel ccbp, string item_uid)
    {
        EventDelegate _eds = new EventDelegate();
        _eds.target = ccbp;
        _eds.methodName = str_func_name;
        _eds.parameters[0].value = item_uid;
        _eds.parameters[0].expectedType = typeof(string);
        EventDelegate.Set(btn.onClick, _eds);
    }

    public void UpdateItemValue(int n_value)
    {
        // Adds group separators with no decimals, so 1234567 shows as "1,234,567" and 0 shows as
        // "0".
        m_lbl_item_value.text = n_value.ToString("#,##0");
    }

    void UpdateItemIcon(string sprite_name)
    {
        m_spr_item_icon.spriteName = sprite_name;
        m_spr_item_icon.MakePixelPerfect();
    }

    public void UpdateLevelBar(int n_item_level)
    {
        m_lbl_item_level.text = SingleTon<DbMgr>.inst.GetItemLevelString(n_item_level);
    }

    public void UpdateRarityBar(int n_item_level)
    {
        // Each ten levels add one star: levels 0 to 9 give 1 and level 25 gives 3.
        int n_rairty_level = (n_item_level / 10) + 1;
        SingleTon<GuiMgr>.inst.UpdateRarityStars(m_grp_rarity_bar, n_rairty_level);
    }

    public bool IsClassItem()
    {
        return string.IsNullOrEmpty(m_item_uid);
    }

    public void _OnUpgradeDirectFinished()
    {
        // Second half of the pulse: the glow fades back to 0 over 0.2 seconds.
        TweenAlpha ta = TweenAlpha.Begin(m_uip_glow.gameObject, 0.2f, 0.0f);
        ta.method = UITweener.Method.EaseIn;
    }

    public void StartUpgradeDirect()
    {
        // Starts from 0 and fades to 0.5 over 0.2 seconds. The finish handler then fades it back,
        // so the whole flash takes about 0.4 seconds.
        m_uip_glow.alpha = 0.0f;
        TweenAlpha ta = TweenAlpha.Begin(m_uip_glow.gameObject, 0.2f, 0.5f);
        ta.method = UITweener.Method.EaseIn;
        EventDelegate.Set(ta.onFinished, _OnUpgradeDirectFinished);
    }

    public void UpdateDesc(int n_item_level)
    {
        ItemDataRow idr = SingleTon<DbMgr>.inst.GetItemDataRow(m_item_id);
        string str_name = SingleTon<LocaleMgr>.inst.Get(idr.name);
        string str_desc = SingleTon<LocaleMgr>.inst.Get(idr.desc_locale);

        // Consume items take their description from a static GetItemDesc on a class found by name.
        // Equip items take a level-dependent description. Other types keep the localized text.
        if (SingleTon<DbMgr>.inst.GetItemType(m_item_id) == ITEM_TYPE.Consume)
        {
            // Uses the second underscore-separated part of the enum name, so a value named A_B
            // would look up ConsumeItemUseHandleB.
            string class_name = "ConsumeItemUseHandle" + m_item_id.ToString().Split('_')[1];
            System.Type t = System.Type.GetType(class_name);
            if (t == null)
            {
                Debug.LogError("There is no class, name: " + class_name);
                // Returns before writing the label, so it keeps whatever text it showed before.
                return;
            }

            System.Reflection.MethodInfo m = t.GetMethod("GetItemDesc");
            str_desc = (string)m.Invoke(null, null);
        }
        else if (SingleTon<DbMgr>.inst.GetItemType(m_item_id) == ITEM_TYPE.Equip)
        {
            str_desc = SingleTon<DbMgr>.inst.GetEquipItemDesc(m_item_id, n_item_level);
        }

        m_lbl_desc.text = str_name + "\n" + str_desc;
    }

    void UpdateLocaleLabel()
    {
        // Each label is optional, and only the assigned ones are localized.
        if (m_lbl_own_item_label != null)
        {
            m_lbl_own_item_label.text = SingleTon<LocaleMgr>.inst.Get("OWN");
        }

        if (m_lbl_wear_on != null)
        {
            m_lbl_wear_on.text = SingleTon<LocaleMgr>.inst.Get("WEAR_ON");
        }

        if (m_lbl_wear_off != null)
        {
            m_lbl_wear_off.text = SingleTon<LocaleMgr>.inst.Get("WEAR_OFF");
        }
    }
}
