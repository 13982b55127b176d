/*
 * Counts down a time limit given as an HHMMSS string, subtracting the wall-clock time that passes
 * between successive Update calls and raising a time-up flag once less than one whole second
 * remains. Update must be called repeatedly, and the getters then report the remaining time. A
 * limit that is zero, empty or not numeric turns counting off entirely.
 */
using UnityEngine;
using System;

namespace ALVEDEX.Scene.Common.Timer
{
    public class CountTimer
    {

        private DateTime m_startTime;
        private TimeSpan m_time;

        private bool m_isTimeUp;
        /// <summary>
        /// When false, Update does nothing and m_time stays at its default of zero, so GetTime()
        /// reports "000000".
        /// </summary>
        private bool m_isTimeLimit = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="time">制限時間[HHMMSS]</param>
        public CountTimer(string time)
        {
            // GetTime(string) returns 0 for null, empty or non-numeric text, so those inputs turn
            // off the limit just as "000000" does.
            int t = GetTime(time);
            if (t <= 0)
            {
                m_isTimeLimit = false;
                return;
            }

            m_isTimeLimit = true;
            m_isTimeUp = false;
            m_startTime = System.DateTime.Now;

            // Takes two decimal digits per pass, starting from the right. "013000" parses to
            // 13000, which gives seconds 0, minutes 30 and hours 1. Digits beyond the sixth are
            // dropped, and TimeSpan carries out-of-range values, so "000090" becomes 1 minute 30
            // seconds.
            int[] l = new int[3];
            for(int i = 0;i < l.Length;i++){
                l[i] = (t - (t / 100 ) * 100);
                t /= 100;
            }
            m_time = new TimeSpan(l[2], l[1], l[0]);
        }

        public int hours
        {
            get { return m_time.Hours; }
            private set { }
        }
        public int minutes
        {
            get { return m_time.Minutes; }
            private set { }
        }
        public int seconds
        {
            get { return m_time.Seconds; }
            private set { }
        }
        private int GetTime(string time)
        {
            if (string.IsNullOrEmpty(time))
            {
                return 0;
            }

            try
            {
                return int.Parse(time);
            }
            catch (System.FormatException)
            {
            }

            return 0;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            if (!m_isTimeLimit || m_isTimeUp)
            {
                return;
            }

            DateTime now = DateTime.Now;
            TimeSpan span = now - m_startTime;

            // Only the interval since the previous call is subtracted. Moving m_startTime to now
            // afterwards keeps the next call from counting the same interval twice.
            m_time -= span;

            m_startTime = now;

            // Milliseconds are not checked, so 0.4 s remaining already counts as time up. The span
            // is then clamped to exactly zero.
            if (m_time.Days <= 0 && m_time.Hours <= 0 && m_time.Minutes <= 0 && m_time.Seconds <= 0)
            {
                m_time = new TimeSpan(0, 0, 0);
                m_isTimeUp = true;
            }
        }

        /// <summary>
        /// 時間を取得
        /// </summary>
        /// <returns>HHMMSS</returns>
        public string GetTime()
        {
            // Each component is formatted as two digits. Hours excludes whole days, so a span of
            // exactly 48 hours formats as "000000".
            return m_time.Hours.ToString("D2") + m_time.Minutes.ToString("D2") + m_time.Seconds.ToString("D2");
        }
        public TimeSpan GetTimeSpan()
        {
            return m_time;
        }

        public bool IsTimeLimit()
        {
            return m_isTimeLimit;
        }

        /// <summary>
        /// 時間切れか
        /// </summary>
        /// <returns>true:経過</returns>
        public bool IsTimeUp()
        {
            return m_isTimeUp;
        }
    }
}
