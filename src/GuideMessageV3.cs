/*
 * Draws the on-screen guide message for V3 battles and queues new messages with a font size
 * measured for the window. The draw method reads three countdown values kept by the base class:
 * m_baseTimer sizes a translucent black strip, m_timeOut fades out the previous message, and
 * m_timer slides the current message in. Messages are queued by add and read from the front of
 * m_messages.
 */
using UnityEngine;
using IRes;
using IRes.Math;

/// <summary>
/// 画面メッセージV3用
/// </summary>
public class GuideMessageV3 : GuideMessage
{

	/// <summary>
	/// 画面メッセージを描画する
	/// </summary>
	public void draw()
	{
		// Nothing is drawn while m_baseTimer is 0.
		if( m_baseTimer == 0 ){
			return;
		}
		float x = 0f;
		float y = IResSceneManager.getCameraOffset().y;
		float z = 0f;

		x = IResSceneManager.getCameraOffset().x;
		z = -30f;

		// The strip height rises as m_baseTimer grows. 15 gives timer 0 and height 30, while 5
		// gives timer 2/3 and height 30·(1−4/9) ≈ 16.7.
		float timer = 1f-((float)m_baseTimer/15f);
		float gh = 30f * (1f-timer*timer);

		//ガイドメッセージの背景描画
		IRes2DManager.drawSprite(string.Empty, x, y, 852f+x, y+gh, 0, 0, 0, 0, 0.7f, 0, 0, 0, 0);

		//フェード
		if( m_timeOut > 0 ){
			// An m_timeOut of 15 draws the fading message fully opaque, and lower values draw it
			// fainter.
			float alpha = ((float)m_timeOut/15f);
			float fs = m_fadeOut.m_width;
			IRes2DManager.drawText( m_fadeOut.m_msg, (BattleSceneV3.v3_width/2)+x, 28f+y, z, new Color(1f, 1f, 1f, alpha), fs, fs, TextAnchor.LowerCenter);
		}

		if( m_timer > 0 ){
			// An m_timer of 45 puts the text at y. An m_timer of 15 or below gives timer2 0, which
			// puts it at y+28, the same height as the fading message.
			float timer2 = 1f - (Mathf.Min( 45-m_timer, 30 ) / 30f); 
			float gy = y + ((1f-timer2*timer2)*28f);
			//ガイドメッセージ描画
			GuideMessage.MsgInfo info = m_messages.Peek();
			float ss = info.m_width;
			IRes2DManager.drawText( info.m_msg, (BattleSceneV3.v3_width/2)+x, gy, z, Color.white, ss, ss, TextAnchor.LowerCenter);
		}
	}

	/// <summary>
	/// 画面メッセージの追加
	/// </summary>
	public new void add( string msg )
	{
		//文字サイズを計算
		float size = 12f;	
		// The measured width replaces the default of 12 and is later passed as both text size
		// arguments in draw. Because add is declared with new, calls made through a GuideMessage
		// reference still reach the base add.
		size = IRes2DManager.getStringSafeSize_Width( msg, 12, IResSceneManager.WINDOW_WIDTH);
		m_messages.Enqueue( new MsgInfo {m_msg = msg, m_width = size} );
	}
}
