public class StoryDataRow
{
    public int n_id;
    public string desc_locale;
}
