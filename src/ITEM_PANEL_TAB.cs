/// <summary>
/// Item panel tabs; ItemMgr opens the panel on equip for Prompt_Inventory.
/// </summary>
public enum ITEM_PANEL_TAB
{
    consume,
    equip,
    quest
}
