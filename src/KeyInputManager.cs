/*
 * Runs one on-screen text entry session. The constructor opens either the iOS6iPadKeybordObject
 * keyboard or Unity's TouchScreenKeyboard with a copy of the starting text. The caller then polls
 * main() each frame until isEnd() turns true, and the callback receives the finished text. Static
 * helpers strip or test nickname characters against one shared character class.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class KeyInputManager
{
    public delegate void KeyCallback(string str);

    private KeyInputManager.KeyCallback m_callback;

    private bool m_isEnd;

    private TouchScreenKeyboard m_key;

    public KeyInputManager(string base_str, TouchScreenKeyboardType type, KeyInputManager.KeyCallback call)
    {
        this.m_callback = call;
        string text = string.Copy(base_str);
        if (iOS6iPadKeybordObject.isUse())
        {
            iOS6iPadKeybordObject.open(text, 0, (string str) => {
                if (this.m_callback != null)
                {
                    this.m_callback(str);
                }
            });
            // Returning here leaves m_key null, so main() depends on iOS6iPadKeybordObject.isUse()
            // giving the same answer on every later call.
            return;
        }
        this.m_key = TouchScreenKeyboard.Open(text, type);
    }

    public void main()
    {
        if (iOS6iPadKeybordObject.isUse())
        {
            iOS6iPadKeybordObject.waitmain();
            if (!iOS6iPadKeybordObject.isOpen())
            {
                this.m_isEnd = true;
                return;
            }
        }
        else if (this.m_key.done)
        {
            if (this.m_callback != null)
            {
                this.m_callback(string.Copy(this.m_key.text));
            }
            this.m_isEnd = true;
            return;
        }
        else if (!this.m_key.active)
        {
            // The keyboard closed without done, as on a cancel, so the session ends without
            // calling the callback.
            this.m_isEnd = true;
            return;
        }
    }

    public bool isEnd()
    {
        return this.m_isEnd;
    }

    public static bool isFont(string s)
    {
        char[] array = s.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
        }
        return true;
    }

    public static string convertNickname(string s)
    {
        // This removes every character outside ASCII and full-width Latin letters, the long-vowel
        // mark, hiragana, full- and half-width katakana, and the listed CJK ideograph blocks.
        Regex regex = new Regex("[^a-zA-Zａ-ｚＡ-Ｚーぁ-ゖァ-ヺｧ-ﾝ一-鿏豈-\ufaff㐀-䶿]");
        return regex.Replace(s, string.Empty);
    }

    public static bool isNickname(string s)
    {
        int length = s.Length;
        Regex regex = new Regex("[^a-zA-Zａ-ｚＡ-Ｚーぁ-ゖァ-ヺｧ-ﾝ一-鿏豈-\ufaff㐀-䶿]");
        // Example: "abc1" loses the "1", so 3 != 4 and the result is false.
        return regex.Replace(s, string.Empty).Length == length;
    }
}
