// Stand-in for the device's local notifications: nothing is shown. It keeps each notification
// scheduled (its message and time) until all are cancelled.
using System;
using System.Collections.Generic;

public static class LocalNotification
{
    public class Notification
    {
        public string Message;
        public DateTime Time;
    }

    static readonly List<Notification> s_scheduled = new List<Notification>();

    /// <summary>The notifications scheduled, in the order they were scheduled.</summary>
    public static IList<Notification> Scheduled { get { return s_scheduled.AsReadOnly(); } }

    public static void Schedule(string message, DateTime time)
    {
        s_scheduled.Add(new Notification { Message = message, Time = time });
    }

    public static void CancelAll()
    {
        s_scheduled.Clear();
    }
}
