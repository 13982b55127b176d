using UnityEngine;

namespace IRes_Animetion
{
    /// <summary>
    /// 播放方式
    /// </summary>
    public enum PlayType
    {
        /// <summary>
        /// Zero is Normal, so an unassigned PlayType plays once.
        /// </summary>
        Normal = 0,     //一次
        Loop = 1,       //循环
        RoundTrip = 2,  //往返
    }
}
