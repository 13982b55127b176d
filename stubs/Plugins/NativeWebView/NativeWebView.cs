// Stand-in for the device's native web view: no page is loaded or drawn, and no script runs. It
// keeps the page that is open (its URL, shown or hidden) and hands the app the messages that the
// page would send, which the host feeds through SendFromPage.
using System;
using UnityEngine;

public class NativeWebView : MonoBehaviour
{
    /// <summary>Called with the URL of each page that opens.</summary>
    public static Action<string> Opened;

    Action<string> m_onMessage;

    /// <summary>The URL of the open page; null while no page is open.</summary>
    public string Url { get; private set; }

    public bool Visible { get; private set; }

    /// <summary>Whether the page failed to load: pages are not loaded here, so none fails.</summary>
    public bool LoadFailed { get { return false; } }

    /// <summary>onMessage gets each message that the page sends to the app.</summary>
    public void Init(Action<string> onMessage)
    {
        m_onMessage = onMessage;
    }

    public void Open(string url, Rect rect, bool closeButton)
    {
        Url = url;
        Visible = true;
        if (Opened != null)
        {
            Opened(url);
        }
    }

    public void Close()
    {
        Url = null;
        Visible = false;
    }

    public void SetVisible(bool visible)
    {
        Visible = visible;
    }

    /// <summary>No page runs here, so the script has nothing to run in.</summary>
    public void EvaluateJavaScript(string script)
    {
    }

    /// <summary>The open page sends message to the app; false when no page is open.</summary>
    public bool SendFromPage(string message)
    {
        if (Url == null || m_onMessage == null)
        {
            return false;
        }
        m_onMessage(message);
        return true;
    }
}
