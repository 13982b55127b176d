using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Web view bridge of the V2 and V3 web pages over the device's native web view. init makes the
/// view once; the page's messages to the app are queued and come through getMessage one at a
/// time.
/// </summary>
public class WebViewMnagaer
{
    static NativeWebView s_view;
    static Queue<string> s_messages = new Queue<string>();

    /// <summary>Makes the native web view if there is none (it stays across scene loads).</summary>
    public static void init()
    {
        if (s_view != null)
        {
            return;
        }
        GameObject obj = new GameObject("NativeWebView");
        Object.DontDestroyOnLoad(obj);
        s_view = obj.AddComponent<NativeWebView>();
        s_messages.Clear();
        s_view.Init(message => s_messages.Enqueue(message));
    }

    /// <summary>Whether a native web view shows the pages.</summary>
    public static bool isWebview()
    {
        return s_view != null;
    }

    /// <summary>Opens url at (x, y), w by h; button gives the page its own close button.</summary>
    public static void OpenWebView(string url, int x, int y, int w, int h, bool button)
    {
        if (s_view != null)
        {
            s_view.Open(url, new Rect(x, y, w, h), button);
        }
    }

    public static void CloseWebView()
    {
        if (s_view != null)
        {
            s_view.Close();
        }
    }

    public static void hideView(bool hide)
    {
        if (s_view != null)
        {
            s_view.SetVisible(!hide);
        }
    }

    public static void javascriptCall(string script)
    {
        if (s_view != null)
        {
            s_view.EvaluateJavaScript(script);
        }
    }

    /// <summary>The next message of the page, or null.</summary>
    public static string getMessage()
    {
        return s_messages.Count > 0 ? s_messages.Dequeue() : null;
    }

    /// <summary>Whether the open page failed to load.</summary>
    public static bool isError()
    {
        return s_view != null && s_view.Url != null && s_view.LoadFailed;
    }
}
