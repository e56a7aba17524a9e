/// <summary>
/// Stats are in table units: cpr and avoidance rate in hundredths of a percent, ranges, times and
/// move speed in hundredths.
/// </summary>
public class CharStatBaseDataRow
{
    /// <summary>
    /// XmlSerializer fills these public fields by name when Scenes.LoadTable reads
    /// CharStatBaseDataTable.xml, so renaming one changes the XML element it expects.
    /// </summary>
    public int n_id;
    public string classname;
    public int n_ap;
    public int n_dp;
    public int n_hp;
    public int n_cpr;
    public int n_ms;
    public int n_avoidance_rate;
    public int n_chase_range_r;
    public int n_skill_1_id;
    public int n_skill_2_id;
    public int n_skill_3_id;
    public int n_skill_1_id_when_boss;
    public int n_skill_2_id_when_boss;
    public int n_skill_3_id_when_boss;
    public int n_skill_cooltime;
    public int n_skill_range_x;
    public int n_skill_range_z;
    public int n_skill_ready_time;
    public int n_skill_cc_time;

    /// <summary>
    /// Copies all twenty fields from src onto this row and returns this, so new
    /// CharStatBaseDataRow().Copy(row) gives a separate row whose changes leave the table's row
    /// alone; both share the classname string, which cannot be changed in place.
    /// </summary>
    public CharStatBaseDataRow Copy(CharStatBaseDataRow src)
    {
        n_id = src.n_id;
        classname = src.classname;
        n_ap = src.n_ap;
        n_dp = src.n_dp;
        n_hp = src.n_hp;
        n_cpr = src.n_cpr;
        n_ms = src.n_ms;
        n_avoidance_rate = src.n_avoidance_rate;
        n_chase_range_r = src.n_chase_range_r;
        n_skill_1_id = src.n_skill_1_id;
        n_skill_2_id = src.n_skill_2_id;
        n_skill_3_id = src.n_skill_3_id;
        n_skill_1_id_when_boss = src.n_skill_1_id_when_boss;
        n_skill_2_id_when_boss = src.n_skill_2_id_when_boss;
        n_skill_3_id_when_boss = src.n_skill_3_id_when_boss;
        n_skill_cooltime = src.n_skill_cooltime;
        n_skill_range_x = src.n_skill_range_x;
        n_skill_range_z = src.n_skill_range_z;
        n_skill_ready_time = src.n_skill_ready_time;
        n_skill_cc_time = src.n_skill_cc_time;
        return this;
    }
}
