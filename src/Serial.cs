/*
 * Collects text from a touch keyboard, reduces it to an uppercase alphanumeric code, and builds
 * and draws one reward entry for a present. KeyInputManager_serial opens either
 * iOS6iPadKeybordObject or a Unity TouchScreenKeyboard in its constructor; the caller then calls
 * main each frame until isEnd is true, and the entered text reaches the KeyCallback.
 * serialGetItemObject is made by createObject from a PresentData. Its update, on its first call,
 * loads the animation and picks a thumbnail, name and description from m_type. Its draw does
 * nothing until update has run, then draws everything at offsets from m_pos.
 */
using UnityEngine;
using System;

public class KeyInputManager_serial
{
	public delegate void KeyCallback( string str );
	/// <summary>
	/// Set only on the TouchScreenKeyboard path and stays null otherwise, so main relies on isUse()
	/// giving the same answer it gave in the constructor.
	/// </summary>
	private TouchScreenKeyboard m_key;

	/// <summary>
	/// Once true it is never reset, so one instance serves a single keyboard session.
	/// </summary>
	private bool m_isEnd;
	private KeyCallback m_callback = null;
	
	public KeyInputManager_serial( string base_str, TouchScreenKeyboardType type, KeyCallback call )
	{
		m_callback = call;

		string tmpstr = string.Copy( base_str );

		if ( iOS6iPadKeybordObject.isUse() ) {
			// The delegate reads the field m_callback when it is called, not the constructor
			// argument, so it forwards the text to whatever callback is stored at that moment.
			iOS6iPadKeybordObject.open( tmpstr, 0, delegate( string str ){
				if ( m_callback != null ){
					m_callback( str );
				}
			} );
		}else{
			m_key = TouchScreenKeyboard.Open ( tmpstr, type );
		}

	}
	
	/// <summary>
	/// Meant to be polled once per frame after construction; it only sets the end flag and, on the
	/// TouchScreenKeyboard path, fires the callback.
	/// </summary>
	public void main()
	{
		if ( iOS6iPadKeybordObject.isUse() ) {
			iOS6iPadKeybordObject.waitmain();
			
			if ( !iOS6iPadKeybordObject.isOpen() ){
				m_isEnd = true;
			}
		}else{
			// done is tested before active. A finished keyboard delivers its text, while one that
			// stops being active without done ends the session without calling the callback.
			if ( m_key.done ){
				if ( m_callback != null ){
					// The callback gets a copy of the keyboard text rather than the keyboard's own
					// string.
					m_callback(string.Copy( m_key.text ));
				}
				m_isEnd = true;
			}else{
				if ( !m_key.active ){
					m_isEnd = true;
				}
			}
		}
	}

	public bool isEnd()
	{
		return m_isEnd;
	}

	public static bool isFont( string s )
	{
		char[] charList = s.ToCharArray();
		
		for( int i = 0; i < charList.Length ; i++ ){
		}

		return true;
	}

	/// <summary>
	/// Strips every character outside ASCII letters and digits, including spaces and non-ASCII
	/// letters, then uppercases the rest. For example "ab-12 cd" becomes "AB12CD", and input with
	/// no such characters gives an empty string.
	/// </summary>
	public static string convertSerialCode ( string s )
	{
		System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex( "[^0-9a-zA-Z]" );
		
		string tmpStr = re.Replace( s , string.Empty  );
		tmpStr = tmpStr.ToUpper();

		return tmpStr;
	}
}

internal class serialGetItemObject
{
	/// <summary>
	/// Created lazily by update; while it is null, update has not run yet and draw returns at once.
	/// </summary>
	public SpriteAnimeObject m_base;
	public ThumbnailObject m_thumbnailObj;
	public PresentsList.PresentData m_presentData;
	public string m_cardName;
	public string m_explanatoryText;

	public Vector2 m_pos;

	public serialGetItemObject()
	{
		m_thumbnailObj = new ThumbnailObject();
		m_presentData = new PresentsList.PresentData();
		m_cardName = string.Empty;
		m_explanatoryText = string.Empty;

		m_pos = new Vector2( 0, 0 );
	}

	public static serialGetItemObject createObject( PresentsList.PresentData presentData )
	{
		serialGetItemObject result = new serialGetItemObject();

		result.m_presentData = presentData;

		return result;
	}

	/// <summary>
	/// All work happens on the first call, while m_base is null, and later calls do nothing.
	/// Changing m_presentData after that does not refresh the thumbnail or texts.
	/// </summary>
	public void update()
	{
		if ( m_base == null ) {
			m_base = new SpriteAnimeObject();
			m_base.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/serial.bytes" );
			m_base.ChangeSeq(5);

			// Types 4 to 16 each choose a thumbnail and texts. Any other type keeps the blank
			// ThumbnailObject and empty strings set by the constructor.
			if ( m_presentData.m_type == 4 ){
				OpObject op = OpObject.createObjectNoSave( ( int )m_presentData.m_cord_id, 0 );
				
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createOptionPartThumbnailPath( m_presentData.m_cord_id, false ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = op.getName();
				m_explanatoryText = op.getDescription();
			
			}else if ( m_presentData.m_type == 5 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createItemThumbnailPath( m_presentData.m_cord_id ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				// The new ItemInfo is replaced at once by the searchIDInfo result.
				DataBaseItem.ItemInfo itemdb = new DataBaseItem.ItemInfo();
				itemdb = DataBaseItem.searchIDInfo( m_presentData.m_cord_id );
				
				m_cardName = itemdb.Name;
				m_explanatoryText = itemdb.Description;
			}else if ( m_presentData.m_type == 6 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 7 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );

				// For types 6, 8, 12, 13, 15 and 16, m_value is joined into the name, so the shown
				// label carries the quantity.
				m_cardName = m_presentData.m_value + "キャピタル";
				m_explanatoryText = "強化、開発に必要なゲーム内通貨";
			}else if ( m_presentData.m_type == 7 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 8 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = "GP";
				m_explanatoryText = string.Empty;

			}else if ( m_presentData.m_type == 8 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 2 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = "Gコロシアムチケット" + m_presentData.m_value + "枚";
				m_explanatoryText = "1枚で1回、Ｇコロシアムでバトル可能";
				
			}else if ( m_presentData.m_type == 9 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 3 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = "フリーガシャ券";
				m_explanatoryText = "フリーガシャができる券";

			}else if ( m_presentData.m_type == 10 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 0 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = "ノーマルガシャ券";
				m_explanatoryText = string.Empty;

			}else if ( m_presentData.m_type == 11 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 4 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = "ゴールドガシャ券";
				m_explanatoryText = "フリーガシャ券より価値の高いガシャ券";

			}else if ( m_presentData.m_type == 12 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 5 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = "設計図" + m_presentData.m_value + "枚";
				m_explanatoryText = "設計実行に必要なアイテム";
				
			}else if ( m_presentData.m_type == 13 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 1 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = "クエストキー" + m_presentData.m_value + "個";
				m_explanatoryText = "一定数集めて新しいクエストを開放";
				
			}else if ( m_presentData.m_type == 14 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 6 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = "リビルドガシャ券";
				m_explanatoryText = "リビルドガシャができる券";
				
			}else if ( m_presentData.m_type == 15 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 9 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = "無料フリマチケット" + m_presentData.m_value + "枚";
				m_explanatoryText = "フリーマーケットができるチケット";
				
			}else if ( m_presentData.m_type == 16 ){
				m_thumbnailObj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( 10 ), false, 0 );
				m_thumbnailObj.setImageSize( 100, 100 );
				
				m_cardName = "フリマチケット" + m_presentData.m_value + "枚";
				m_explanatoryText = "フリーマーケットができるチケット";
				
			}
		}
	}

	/// <summary>
	/// Has no visible effect until update has created m_base.
	/// </summary>
	public void draw()
	{


		if ( m_base == null ) {
			return;
		}

		m_base.m_pos = new Vector3( m_pos.x, m_pos.y, 0 );
		m_base.Update();		
		m_base.Draw();

		// Tests the same set of types that update handles; for any other type only the base
		// animation is drawn.
		if ( m_presentData.m_type == 4 || m_presentData.m_type == 5 || m_presentData.m_type == 6 || m_presentData.m_type == 7 || m_presentData.m_type == 8 ||
		     m_presentData.m_type == 9 || m_presentData.m_type == 10 || m_presentData.m_type == 11 || m_presentData.m_type == 12 || m_presentData.m_type == 13 ||
		     m_presentData.m_type == 14 || m_presentData.m_type == 15 || m_presentData.m_type == 16 ){
			

			m_thumbnailObj.m_pos = new Vector2( m_pos.x+34, m_pos.y+25);
			m_thumbnailObj.draw();
			
			// The name is capped at width 380 and the description, below, at 310; both use size
			// 12.
			float textWidth = IRes2DManager.getStringSafeSize_Width( m_cardName, 12, 380 );
			
			// Each text is drawn twice: first black, shifted 2 right and 2 down, then white on
			// top, so the black copy shows as a shadow. Reversing the order would hide the white
			// text.
			IRes2DManager.drawText( m_cardName, m_pos.x+162, m_pos.y+16, 0, new Color(0,0,0), textWidth, 12 );
			IRes2DManager.drawText( m_cardName, m_pos.x+160, m_pos.y+14, 0, new Color(1,1,1), textWidth, 12 );
			
			textWidth = IRes2DManager.getStringSafeSize_Width( m_explanatoryText, 12, 310 );

			IRes2DManager.drawText( m_explanatoryText, m_pos.x+232, m_pos.y+67, 0, new Color(0,0,0), textWidth, 12 );
			IRes2DManager.drawText( m_explanatoryText, m_pos.x+230, m_pos.y+65, 0, new Color(1,1,1), textWidth, 12 );
		}

	}

}
