using System.Collections.Generic;

/// <summary>
/// Web view bridge of the V2 and V3 web pages. The page's messages to the app come through
/// getMessage one at a time. Where no native web view exists (isWebview false), the pages are
/// only recorded: WebMenu then closes on a tap.
/// </summary>
public class WebViewMnagaer
{
    private static string s_url;
    private static bool s_open;
    private static bool s_hide;
    private static bool s_error;
    private static Queue<string> s_messages = new Queue<string>();

    public static void init()
    {
        s_messages.Clear();
        s_error = false;
    }

    /// <summary>Whether a native web view shows the pages.</summary>
    public static bool isWebview()
    {
        return false;
    }

    public static void OpenWebView(string url, int x, int y, int w, int h, bool button)
    {
        s_url = url;
        s_open = true;
        s_hide = false;
    }

    public static void CloseWebView()
    {
        s_open = false;
    }

    public static void hideView(bool hide)
    {
        s_hide = hide;
    }

    public static void javascriptCall(string script)
    {
    }

    /// <summary>The next message of the page, or null.</summary>
    public static string getMessage()
    {
        return s_messages.Count > 0 ? s_messages.Dequeue() : null;
    }

    public static bool isError()
    {
        return s_error;
    }
}
