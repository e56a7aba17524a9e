/// <summary>
/// A skill's row: its id, prefab name and name.
/// </summary>
public class SkillDataRow
{
    public int n_id;
    public string prf_name;
    public string name;
}
