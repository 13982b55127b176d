/*
 * Static store for the login count and for the bonus item ids and amounts that the login bonus
 * popup reads.
 */
using UnityEngine;

public class LoginBonusData_V3 : MonoBehaviour {
    public static bool flag = false;
    public static short continuation_num = 0;

    public static int c_num = 0;
    public static string[] c_app_id_array;
    public static int[] c_app_num_array;
}
