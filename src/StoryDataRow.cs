/// <summary>
/// A story table row that carries nothing but its n_id.
/// </summary>
public class StoryDataRow
{
    public int n_id;
}
