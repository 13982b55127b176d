/// <summary>
/// Plain data record of public fields; m_name starts as an empty string and every other field
/// starts at zero.
/// </summary>
public class ColiseumUserData
{
    public ColiseumUserData()
    { }

    public short m_class;
    public int m_param;
    public string m_name = string.Empty;
    public int m_unit_id;
    public int m_char_id;
    public int m_num;
    public int user_id;
};
