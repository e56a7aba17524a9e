/// <summary>
/// Offsets, speed and damping in hundredths.
/// </summary>
public class CameraFollowPresetDataRow
{
    public string preset_name;
    public int n_pos_offset_x;
    public int n_pos_offset_y;
    public int n_pos_offset_z;
    public int n_rot_offset_x;
    public int n_rot_offset_y;
    public int n_rot_offset_z;
    public int n_follow_speed;
    public int n_rotate_damping;
}
