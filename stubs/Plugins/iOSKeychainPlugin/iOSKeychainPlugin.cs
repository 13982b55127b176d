// Stand-in for the iOS keychain plug-in: items live in memory for the run. Only the members that
// src/ calls.
using System.Collections.Generic;

public static class iOSKeychainPlugin
{
    static Dictionary<string, string> s_items = new Dictionary<string, string>();

    public static void setKeychainItem(string key, string value) { s_items[key] = value; }

    public static void deleteKeychainItem(string key) { s_items.Remove(key); }
}
