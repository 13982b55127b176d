// Stand-in for the device's native web view: no page is loaded or drawn. It keeps the page that
// is open (its URL, its rectangle, shown or hidden, the scripts run in it) and hands the app the
// messages that the page would send, which the host feeds through SendFromPage.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativeWebView : MonoBehaviour
{
    /// <summary>Called with the URL of each page that opens.</summary>
    public static Action<string> Opened;

    Action<string> m_onMessage;

    /// <summary>The URL of the open page; null while no page is open.</summary>
    public string Url { get; private set; }

    /// <summary>Where the page shows, in screen pixels.</summary>
    public Rect Rect { get; private set; }

    public bool Visible { get; private set; }

    /// <summary>Whether the page shows its own close button.</summary>
    public bool CloseButton { get; private set; }

    /// <summary>The scripts run in the open page, oldest first.</summary>
    public List<string> Scripts { get; private set; }

    /// <summary>Whether the page failed to load: pages are not loaded here, so none fails.</summary>
    public bool LoadFailed { get { return false; } }

    /// <summary>onMessage gets each message that the page sends to the app.</summary>
    public void Init(Action<string> onMessage)
    {
        m_onMessage = onMessage;
        Scripts = new List<string>();
    }

    public void Open(string url, Rect rect, bool closeButton)
    {
        Url = url;
        Rect = rect;
        CloseButton = closeButton;
        Visible = true;
        Scripts.Clear();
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

    public void EvaluateJavaScript(string script)
    {
        if (Url != null)
        {
            Scripts.Add(script);
        }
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
