/// <summary>
/// chn, jpn and twn fall back to eng when the data has no text for them.
/// </summary>
public class LocalizationDataRow
{
    public string str_id;
    public string eng;
    public string kor;
    string m_chn;
    string m_jpn;
    string m_twn;

    public string chn { get { return m_chn ?? eng; } set { m_chn = value; } }
    public string jpn { get { return m_jpn ?? eng; } set { m_jpn = value; } }
    public string twn { get { return m_twn ?? eng; } set { m_twn = value; } }
}
