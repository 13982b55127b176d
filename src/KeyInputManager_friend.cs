/*
 * Gathers one piece of text from either iOS6iPadKeybordObject, when it reports use, or the
 * touch-screen keyboard, and passes the result to one callback. The caller calls main each frame
 * until isEnd is true, and may call close to stop early. Static helpers strip unwanted characters
 * from friend names and IDs.
 */
using UnityEngine;

public class KeyInputManager_friend {
	public delegate void KeyCallback( string str );

	private KeyCallback m_callback = null;
	private bool m_isEnd = false;
	private TouchScreenKeyboard m_key = null;

	public KeyInputManager_friend( string base_str , TouchScreenKeyboardType type , KeyCallback call ){
		m_callback = call;
		string work = string.Copy( base_str );
		if( iOS6iPadKeybordObject.isUse() == true ){
			// On this path the helper object's delegate delivers the text, so main only watches
			// for it closing.
			iOS6iPadKeybordObject.open( work , 0 , delegate( string str ){
				if( m_callback != null ){
					m_callback( str );
				}
			} );
		}else{
			m_key = TouchScreenKeyboard.Open( work , type );
		}
	}

	public void main(){
		if( iOS6iPadKeybordObject.isUse() == true ){
			iOS6iPadKeybordObject.waitmain();
			if( iOS6iPadKeybordObject.isOpen() == false ){
				m_isEnd = true;
			}
		}else{
			// A done keyboard sends a copy of its text; one that goes inactive without done ends
			// input with no callback.
			if( m_key.done == true ){
				if( m_callback != null ){
					m_callback( string.Copy( m_key.text ) );
				}
				m_isEnd = true;
			}else if( m_key.active == false ){
				m_isEnd = true;
			}
		}
	}

	public bool isEnd(){
		return m_isEnd;
	}

	public static bool isFont( string s ){
		char[] arr = s.ToCharArray();
		for( int i = 0 ; i < arr.Length ; i++ ){
		}
		return true;
	}

	public static string convertFriendName( string s ){
		// Keeps only ASCII and full-width Latin letters, the long-vowel mark, kana and CJK
		// ideograph ranges, so "Ab1!" becomes "Ab".
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[^a-zA-Zａ-ｚＡ-Ｚーぁ-ゖァ-ヺｧ-ﾝ一-鿏豈-\uFAFF㐀-䶿]");
		return regex.Replace( s , string.Empty );
	}

	public static string convertFriendId( string s ){
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[^0-9]");
		return regex.Replace( s , string.Empty );
	}

	public void close(){
		if( iOS6iPadKeybordObject.isUse() == true ){
			iOS6iPadKeybordObject.close();
		}else{
			m_key.active = false;
		}
		m_isEnd = true;
	}
}
