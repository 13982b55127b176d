// Stand-in for the Unity engine (UnityEngine.WWW): src/ makes no request through it and only
// escapes text for a URL with it.
using System.Text;

namespace UnityEngine
{
    public static class WWW
    {
        /// <summary>Percent-encodes as Unity does: UTF-8, spaces as '+'.</summary>
        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            StringBuilder b = new StringBuilder();
            foreach (byte c in Encoding.UTF8.GetBytes(s))
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
                {
                    b.Append((char)c);
                }
                else if (c == ' ') b.Append('+');
                else b.Append('%').Append(c.ToString("x2"));
            }
            return b.ToString();
        }
    }
}
