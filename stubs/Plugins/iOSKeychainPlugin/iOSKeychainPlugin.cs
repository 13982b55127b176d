// Stand-in for the iOS keychain plug-in: the items are kept in the data folder (PlayerPrefs, keys
// "keychain." + name), so they outlast a run as the keychain outlasts the app. Only the members
// that src/ calls.
using UnityEngine;

public static class iOSKeychainPlugin
{
    const string PREFIX = "keychain.";

    public static void setKeychainItem(string key, string value) { PlayerPrefs.SetString(PREFIX + key, value); }

    public static void deleteKeychainItem(string key) { PlayerPrefs.SetString(PREFIX + key, string.Empty); }

    /// <summary>The item's value, or null when there is none.</summary>
    public static string getKeychainItem(string key)
    {
        string value = PlayerPrefs.GetString(PREFIX + key, string.Empty);
        return value.Length == 0 ? null : value;
    }
}
