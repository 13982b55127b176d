using System;
using System.Collections.Generic;
using System.Threading;
using PrilaLio;
using PrilaLio.GameConnect;
using UnityEngine;

/// <summary>
/// One queued request: connectSetup builds the request, connectSuccess and connectError take
/// the outcome. The queues (MenuScene, NetworkManager_V3) call start once and then update each
/// frame until it returns true; the callbacks run inside that update call. The request is built
/// (connectSetup) and sent on a worker thread.
/// </summary>
public class NetworkThreadObject
{
    public delegate GssProtocolBase connectSetup();
    public delegate void connectSuccess(GssProtocolBase r);
    public delegate void connectError(ErrorType type, string message, int number, string connect_string, NetworkThreadObject state);

    public enum ErrorType
    {
        ElseError,
        TimeOutError,
    }

    public connectSetup m_setup;
    public connectSuccess m_success;
    public connectError m_error;

    /// <summary>
    /// A dummy connect sends nothing: after m_dummytime milliseconds it answers success with a
    /// null response, or the error m_dummycode when that is not 0.
    /// </summary>
    public bool m_dummy;
    public int m_dummytime;
    public int m_dummycode;
    /// <summary>
    /// Text the error popup adds to the error message.
    /// </summary>
    public string m_message;
    /// <summary>
    /// Seconds the request may take.
    /// </summary>
    public int m_timeOut;

    /// <summary>
    /// After an error, the error popup returns to the title.
    /// </summary>
    public bool errorToTop;
    /// <summary>
    /// A ticket error of this request is not shown.
    /// </summary>
    public bool ticket_error_skip;
    /// <summary>
    /// Error number of the last error (also set by error callbacks).
    /// </summary>
    public int error_code;
    /// <summary>
    /// Size of the buffer the request is encoded into.
    /// </summary>
    public int m_bytesize = 1024;
    /// <summary>
    /// Error numbers handed to the error callback alone; m_isSkip tells the callback that the
    /// last error was one of them, and the queue's own error handling stays out.
    /// </summary>
    public List<int> m_skipErrorNumber;
    public bool m_isSkip;

    private volatile bool m_done;
    private bool m_end;
    private bool m_isDummyRun;
    private DateTime m_dummyEnd;
    private GssProtocolBase m_result;
    private int m_code;
    private string m_errorMessage = string.Empty;
    private string m_url = string.Empty;

    public NetworkThreadObject(connectSetup setup, connectSuccess success, connectError error, bool dummy = false,
        int dummytime = 200, int dummycode = 0, bool isonly = false, string message = "",
        int timeOut = 30, bool isDateEndDevNull = false, bool forced = false, bool isThroughErrCheckFunc = true)
    {
        m_setup = setup;
        m_success = success;
        m_error = error;
        m_dummy = dummy;
        m_dummytime = dummytime;
        m_dummycode = dummycode;
        errorToTop = isonly;
        m_message = message;
        m_timeOut = timeOut;
    }

    /// <summary>
    /// Builds the request and sends it, both on a worker thread: a setup may wait there for a
    /// callback that the main thread runs (IResSceneManager.m_callBack). The call waits a moment
    /// for the setup, so that one which needs nothing else is done at once. A setup that returns
    /// null sends nothing and answers success with a null response.
    /// </summary>
    public void start()
    {
        m_done = false;
        m_end = false;
        m_result = null;
        m_code = 0;
        m_errorMessage = string.Empty;
        m_url = string.Empty;
        m_isSkip = false;
        m_isDummyRun = m_dummy;
        m_dummyEnd = DateTime.Now.AddMilliseconds(m_dummytime);

        ManualResetEvent setupDone = new ManualResetEvent(false);
        Thread thread = new Thread(() =>
        {
            GssProtocolBase send;
            try
            {
                send = (m_setup != null) ? m_setup() : null;
            }
            catch (Exception e)
            {
                // A request that cannot be built fails like one that cannot be read.
                Debug.LogError(e);
                m_isDummyRun = false;
                m_code = (int)GameConnectError.FAILED_ERR;
                m_done = true;
                setupDone.Set();
                return;
            }
            if (m_dummy || send == null)
            {
                m_code = m_dummy ? m_dummycode : 0;
                m_done = true;
                setupDone.Set();
                return;
            }
            m_url = send.getURL();
            setupDone.Set();
            string msg;
            GssProtocolBase r = send.connect(m_bytesize, m_timeOut, out msg);
            m_result = r;
            m_code = (r != null) ? 0 : (int)send._error;
            m_errorMessage = msg;
            m_done = true;
        });
        thread.IsBackground = true;
        thread.Start();
        setupDone.WaitOne(20);
    }

    /// <summary>
    /// False while the answer is awaited; once it is in, calls the success or error callback
    /// and returns true (also on the calls after a callback threw).
    /// </summary>
    public bool update()
    {
        if (m_end)
        {
            return true;
        }
        if (!m_done || (m_isDummyRun && DateTime.Now < m_dummyEnd))
        {
            return false;
        }
        m_end = true;

        if (m_code == 0)
        {
            if (m_success != null) { m_success(m_result); }
            return true;
        }

        error_code = m_code;
        m_isSkip = m_skipErrorNumber != null && m_skipErrorNumber.Contains(m_code);
        ErrorType type = (m_code == (int)GameConnectError.TIME_OUT) ? ErrorType.TimeOutError : ErrorType.ElseError;
        if (m_error != null) { m_error(type, m_errorMessage, m_code, m_url, this); }
        return true;
    }
}
