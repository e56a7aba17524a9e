/// <summary>
/// One chapter ending at its boss stage; the table is sorted by n_boss_stage_num. Enemy ids are
/// picked with Random.Range(min, max), so max is exclusive.
/// </summary>
public class StageDataRow
{
    public int n_id;
    public int n_boss_stage_num;
    public int n_boss_char_id;
    public int n_enemy_1_min_char_id;
    public int n_enemy_1_max_char_id;
    public int n_enemy_2_min_char_id;
    public int n_enemy_2_max_char_id;
    public int n_enemy_3_min_char_id;
    public int n_enemy_3_max_char_id;
    public string stage_icon_name;
    public string name_locale;
    public string desc_locale;
}
