/*
 * Holds BP counts, the max-time string and the last connection time.
 */
using System;

/// <summary>
/// BP(スタミナ)情報
/// </summary>
public class BpData
{
    public short bp_max;
    public short bp_now;
    public string bp_max_time;
    /// <summary>サーバーから受け取った端末時刻</summary>
    public DateTime lastConnectedTime;
}
