/// <summary>
/// Serializable item record; Copy takes id, level, count and uid from the obscured form and returns
/// itself.
/// </summary>
[System.Serializable]
public class OwnItem
{
    public ITEM_ID item_id;
	public int	n_cnt;
    public int n_lv = 1;
    public string uid = string.Empty;

    public OwnItem Copy(OwnItemObscured src)
    {
        this.item_id = src.item_id;
        this.n_lv = src.n_lv;
        this.n_cnt = src.n_cnt;
        this.uid = src.uid;
        return this;
    }
};
