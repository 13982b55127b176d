using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;




namespace PrilaLio
{
    /// <summary>
    /// Numbers jump from 3 to 10 and 99; an integer cast to this enum keeps values outside the
    /// named list.
    /// </summary>
    public enum GameConnectError
    {
        SUCCESS = 0, //业务成功
        PARAM_ERR = 1, //参数错误
        CONN_ERR = 2, //网络连接错误
        TIME_OUT = 3, //网络超时
        OPERATE_ERR = 10, //业务操作失败
        OPERATE_ERR2 = 11,  //站点操作错误
        SERVER_ERR = 12, //服务器错误，或者用户其他人登录了
        FAILED_ERR = 99, //未知错误

    }

}
