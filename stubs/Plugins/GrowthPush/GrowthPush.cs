// Stand-in for the GrowthPush push-notification SDK: tags are kept in memory and sent nowhere.
// Only the members that src/ calls.
using System.Collections.Generic;

public class GrowthPush
{
    static GrowthPush s_instance;
    Dictionary<string, string> m_tags = new Dictionary<string, string>();

    public static GrowthPush GetInstance()
    {
        if (s_instance == null) s_instance = new GrowthPush();
        return s_instance;
    }

    public void SetTag(string name, string value) { m_tags[name] = value; }
}
