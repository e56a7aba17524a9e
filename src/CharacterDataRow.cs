/// <summary>
/// A character row; CallAlly picks one by prf_name and spawns its n_id.
/// </summary>
public class CharacterDataRow
{
    public int n_id;
    public int n_stat_base_id;
    public string name;
    public string prf_name;
    public int n_rarity;
    public int n_property;
}
