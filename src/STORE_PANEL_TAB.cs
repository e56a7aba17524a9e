/// <summary>
/// Store tabs; ItemMgr opens gold for Prompt_Cart and diamond for Prompt_Gamble.
/// </summary>
public enum STORE_PANEL_TAB
{
    diamond,
    gold,
    bluestar
}
