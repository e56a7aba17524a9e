/// <summary>
/// A store product: n_item_value of item_id for n_cost_value of cost_id (Cash in cents).
/// </summary>
public class ShopItemDataRow
{
    public StorePanel.STORE_ITEM_ID n_id;
    public ITEM_ID item_id;
    public int n_item_value;
    public COST_ID cost_id;
    public int n_cost_value;
    public string astore_key;
}
