/// <summary>
/// Four item ids per row, read from CraftDataTable.xml by XmlSerializer by field name.
/// </summary>
public class CraftDataRow
{
    public ITEM_ID item_id_1;
    public ITEM_ID item_id_2;
    public ITEM_ID item_id_3;
    public ITEM_ID item_id_crafted;
}
