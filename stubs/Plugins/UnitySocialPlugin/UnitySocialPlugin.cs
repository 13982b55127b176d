// Stand-in for the social-sharing plug-in: no other app is installed here and nothing is posted.
// Only the members that src/ calls.
public static class UnitySocialPlugin
{
    public static bool isApplcation(string scheme) { return false; }

    public static void openApplaction(string url) { }

    public static void postTwitter(string text) { }

    public static void postLine(string text) { }

    public static void postFaceBook(string text) { }
}
