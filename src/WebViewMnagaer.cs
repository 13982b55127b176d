/// <summary>
/// Web view bridge of the V2 and V3 web pages. The page's messages to the app come through
/// getMessage one at a time. Where no native web view exists (isWebview false), no page runs: no
/// message or error comes, and WebMenu closes on a tap.
/// </summary>
public class WebViewMnagaer
{
    public static void init()
    {
    }

    /// <summary>Whether a native web view shows the pages.</summary>
    public static bool isWebview()
    {
        return false;
    }

    public static void OpenWebView(string url, int x, int y, int w, int h, bool button)
    {
    }

    public static void CloseWebView()
    {
    }

    public static void hideView(bool hide)
    {
    }

    public static void javascriptCall(string script)
    {
    }

    /// <summary>The next message of the page, or null.</summary>
    public static string getMessage()
    {
        return null;
    }

    public static bool isError()
    {
        return false;
    }
}
