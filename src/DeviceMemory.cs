using System.IO;
using UnityEngine;

/// <summary>
/// 端末情報: the terminal kind the server is told (os_type) and the device's own id.
/// </summary>
public class DeviceMemory
{
    /// <summary>os_type of the requests: 1 iOS, 2 Android (the regulation links' os_type=2).</summary>
    public static byte getTermType()
    {
        return 2;
    }

    /// <summary>The device's id (IDFV on iOS, the Android id): a random id kept in PlayerPrefs.</summary>
    public static string getIDFV()
    {
        string id = PlayerPrefs.GetString("device_id", string.Empty);
        if (string.IsNullOrEmpty(id))
        {
            id = System.Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString("device_id", id);
            PlayerPrefs.Save();
        }
        return id;
    }

    /// <summary>Whether the device is rooted: an su command is on the system.</summary>
    public static bool checkAndroidSUCommand()
    {
        return File.Exists("/system/bin/su") || File.Exists("/system/xbin/su");
    }
}
