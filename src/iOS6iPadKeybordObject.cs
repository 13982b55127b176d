using UnityEngine;

/// <summary>
/// Text input of an iPad on iOS 6, whose keyboard the screens wait for here. Elsewhere
/// (isUse false) the screens open TouchScreenKeyboard themselves.
/// </summary>
public class iOS6iPadKeybordObject
{
    public delegate void Callback(string str);

    private static TouchScreenKeyboard s_key;
    private static Callback s_callback;

    public static bool isUse()
    {
        return false;
    }

    public static void open(string text, int type, Callback callback)
    {
        s_key = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default);
        s_callback = callback;
    }

    /// <summary>Hands the text over and closes once the keyboard is done.</summary>
    public static void waitmain()
    {
        if (s_key != null && s_key.done)
        {
            if (s_callback != null)
            {
                s_callback(s_key.text);
            }
            close();
        }
    }

    public static bool isOpen()
    {
        return s_key != null;
    }

    public static void close()
    {
        s_key = null;
        s_callback = null;
    }
}
