/// <summary>
/// One item's data row; NoticeMgr reads its name, localized, and its icon_name for get-item
/// notices.
/// </summary>
public class ItemDataRow
{
    public ITEM_ID n_id;
    public ITEM_TYPE n_type;
    public int n_rarity;
    public string name;
    public string icon_name;
    public string desc_locale;
    public int n_ap;
    public int n_dp;
    public int n_hp;
    public int n_ms;
    public int n_cpr;
    public int n_avoidance_rate;
    public int n_chase_range_r;
    public int n_sell_price;
}
