/*
 * Shows a scrollable information message until the player taps it away, and remembers the last
 * dismissed text. Text comes from setingState or from the server request in getServerInformation,
 * and recreateMessage turns inline ＠ tags into coloured and sized segments in tempMessage. init
 * compares the message with the saved copy read through FileLoader.loadFile3Des to decide whether
 * it was already seen and, if not, sizes the scroll frame. Each frame, main handles the dismiss
 * tap and closing effect, draw paints base, effect and frame, and the frame calls frame_draw for
 * the text.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

// インフォメーションBOX
public class InfomationObject
{
	private IResWindowFrame m_frame = new IResWindowFrame();

	private string m_message = string.Empty;
	/// <summary>
	/// Set from the server flag, where any nonzero value gives true; setingState and a null reply
	/// set it true. It is not read in this class.
	/// </summary>
	public bool next = true;
	
	/// <summary>
	/// True once the message is dismissed, already seen or empty; frame_draw then draws nothing and
	/// the wrapper stops updating.
	/// </summary>
	public bool m_isEnd = false;
	public IRes_Object	Infomation	= new IRes_Object	( new IRes.Math.Vector3(0.0f	, 0.0f, 0.0f),new IRes.Math.Vector3(1.0f, 1.0f, 1.0f),0.0f);
	public IRes_AnimeObject effect = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f	, 0.0f, 0.0f),new IRes.Math.Vector3(1.0f, 1.0f, 1.0f),0.0f,"menu/data/anim/main2.bytes",Color.white , 55);
	public IRes_AnimeObject m_base = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/main2.bytes", Color.white, 54);
	public IRes_UnityTouchState touch = new IRes_UnityTouchState	( new IRes.Math.Vector3(248.0f	, 382.0f, 0.0f),new IRes.Math.Vector3(1.0f, 1.0f, 1.0f),0.0f,new Vector2(112.0f,22.0f),-1,
		new Vector2[] {
			new Vector2(0.0f	,    0.0f),
			new Vector2(225.0f	,    0.0f),
			new Vector2(225.0f	,    45.0f),
			new Vector2(0.0f	,    45.0f)});
	/// <summary>
	/// Set by the first tap or back key; while set, further taps are ignored and effect plays until
	/// it ends.
	/// </summary>
	private bool touchFlag = false;
	
	public void	init(bool check = true)
	{
		// These parent links make effect, m_base and, through m_base, touch follow Infomation's
		// position, which the wrapper animates.
		effect.root = Infomation;
		m_base.root = Infomation;
		touch.root = m_base;
			
		if ( check ) {
			// The cache is filled from the saved file only while it is empty; with no file it
			// stays empty.
			if ( LocalSaveData.cashMessage == string.Empty ) {
				if (FileLoader.isFile(GameResourcesRoot.INFO_SAVE_FILE_PATH)) {
					byte[] data = FileLoader.loadFile3Des( GameResourcesRoot.INFO_SAVE_FILE_PATH );
					LocalSaveData.cashMessage = Encoding.Unicode.GetString( data );
				}
			}
			// Text equal to the last dismissed one counts as already seen, so the box ends without
			// showing. If both are empty this check matches first, so the delete below is skipped.
			if( m_message.Equals( LocalSaveData.cashMessage ) ) {
				
					m_isEnd = true;
					
				return;
			} else 	if ( string.IsNullOrEmpty( m_message ) ) {
				if (FileLoader.isFile(GameResourcesRoot.INFO_SAVE_FILE_PATH)) {
					File.Delete( GameResourcesRoot.INFO_SAVE_FILE_PATH );
				}
				m_isEnd = true;
				return;
			}
		} else {
			// Without the seen check an empty message still opens the box, showing a fixed black
			// line instead.
			if ( string.IsNullOrEmpty( m_message ) ) {
				tempMessage = new IResFontSystem.IResStringData[] {
						IResFontSystem.IResStringData.createObject("特に情報はありません。",1.0f,Color.black)
					};
			}
		}
		m_frame.m_pos.set	( 60.0f, 96.0f, 0.0f);
		// Content height is measured with the same 5,5 inset and 590-wide rect that frame_draw
		// uses, and 5 more is added for the frame size.
		float height = IRes2DManager.getStringHeight(5.0f,5.0f,new Rect(0.0f,0.0f,590.0f,256.0f),tempMessage);
		m_frame.setWindowSize( 590, 256
			, 590, height + 5.0f );

		m_frame.drawBackSprite = false;
		// The vertical scroll bar appears only when the frame's HeightMax and Height, set from the
		// measured content height, differ.
		if ( m_frame.HeightMax == m_frame.Height ) {
			m_frame.drawScrollBerHeight = false;
		} else {
			m_frame.drawScrollBerHeight = true;
		}

		m_frame.drawScrollBerWidth = false;
		// The frame calls frame_draw to draw the message text.
		m_frame.addObject( new IResCallBackObject(null,frame_draw ));
		
	}
	
	public void main( IResInput input )
	{
		// After the tap, effect advances each frame; when it ends, the message goes to
		// LocalSaveData.cashMessage and to the saved file, so the next init with check finds it
		// equal and ends at once.
		if ( touchFlag ) {
			effect.main(null);
			if ( effect.isEnd() ) {
				effect.reset();
				touchFlag = false;
				m_isEnd = true;
				LocalSaveData.cashMessage = m_message;
				FileWriter.fileWriter3Des( Encoding.Unicode.GetBytes(LocalSaveData.cashMessage), GameResourcesRoot.INFO_SAVE_FILE_PATH );
			}
		}
		m_base.main(null);
		if ( !touchFlag ) {
			if (( touch.isTouchUp( input ) )||( input.isBackKey() )) {
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath( 4 ),0);
				touchFlag = true;
			}
		}
		// The frame position follows Infomation every frame because the slide animation moves it;
		// 60,96 is the frame's offset inside the box.
		m_frame.m_pos.set	( Infomation.pos.x + 60.0f, Infomation.pos.y + 96.0f, Infomation.pos.z);
		m_frame.main(input);
	}

	public void draw( bool back = true)
	{
		m_base.draw();
		if ( touchFlag ) {
			effect.draw();
		}
		m_frame.m_pos.set	( Infomation.pos.x + 60.0f, Infomation.pos.y + 96.0f, Infomation.pos.z);
		m_frame.draw();
	}
	
	/// <summary>
	/// Built once from tempMessage on first draw and reused afterwards; nothing in this class
	/// clears it, so later tempMessage changes show only if it is set back to null.
	/// </summary>
	public List<IResUnityFontObject.FontSplite> messageData;
	
	public void frame_draw( IRes.Math.Vector3 s )
	{
		if (m_isEnd) {
			return;
		}
		if ( messageData == null ) {
			messageData = IRes2DManager.cashTextInsideData( 5.0f, 5.0f, 0.0f, TextAnchor.UpperLeft, new Rect(0.0f,0.0f,590.0f,256.0f),tempMessage);
		}
		IRes2DManager.drawTextInside(5.0f,5.0f,0.0f,TextAnchor.UpperLeft,new Rect(0.0f,0.0f,590.0f,256.0f),messageData);
	}

	public IResFontSystem.IResStringData[] tempMessage;

	/// <summary>
	/// Splits mes at ＠ tags into segments in tempMessage and returns mes unchanged, tags included,
	/// so m_message keeps the raw text used for the seen check. A tag is ＠ plus 赤, 青, 緑, 黄 or 黒 for
	/// colour, or 大 for size 1.25 and 小 for 1.0; text starts white at size 1.0.
	/// </summary>
	private string recreateMessage( string mes )
	{
		if ( mes == null ) return string.Empty;

		string message = mes;

		List<IResFontSystem.IResStringData> _tempData = new List<IResFontSystem.IResStringData>();
		float sMode = 1.0f;
		Color cMode = Color.white;
		
		List<char> room = new List<char>(message.ToCharArray());
		List<char> pRoom = new List<char>();

		Color nextColor = Color.white;
		float nextSize = 1.0f;
		
		while( room.Count > 0 ) {
			bool init = false;
			// Example: "ab＠赤cd" gives "ab" in white, then "cd" in red. An unknown or trailing ＠
			// stays as a literal character, and the next character is handled on the following
			// pass.
			if (room[0] == '＠') {
				if (room.Count > 1) {
					switch (room[1]) {
					case '赤':
						nextColor = new Color(1.0f, 0.0f, 0.0f);
						room.RemoveAt(0);
						room.RemoveAt(0);
						init = true;
						break;
					case '青':
						nextColor = new Color(0.0f, 0.0f, 1.0f);
						room.RemoveAt(0);
						room.RemoveAt(0);
						init = true;
						break;
					case '緑':
						nextColor = new Color(0.0f, 0.32941176f, 0.0f);
						room.RemoveAt(0);
						room.RemoveAt(0);
						init = true;
						break;
					case '黄':
						nextColor = new Color(1.0f, 0.26862746f, 0.0f);
						room.RemoveAt(0);
						room.RemoveAt(0);
						init = true;
						break;
					case '黒':
						nextColor = new Color(0.0f,0.0f, 0.0f);
						room.RemoveAt(0);
						room.RemoveAt(0);
						init = true;
						break;
					case '大':
						nextSize = 1.25f;
						room.RemoveAt(0);
						room.RemoveAt(0);
						init = true;
						break;
					case '小':
						nextSize = 1.0f;
						room.RemoveAt(0);
						room.RemoveAt(0);
						init = true;
						break;
					default:
						pRoom.Add (room[0]);
						room.RemoveAt(0);
						break;
					}
				} else {
					pRoom.Add (room[0]);
					room.RemoveAt(0);
				}
			} else {
				pRoom.Add (room[0]);
				room.RemoveAt(0);
			}
			// On a tag, text gathered so far is closed with the old style before the new one
			// applies; consecutive tags produce no empty segment.
			if( init ) {
				if ( pRoom.Count > 0 ) {
					_tempData.Add (IResFontSystem.IResStringData.createObject(new string(pRoom.ToArray()),sMode,cMode));
					pRoom.Clear();
				}
				cMode = nextColor;
				sMode = nextSize;
			}
		}
		// The last run is flushed with the latest tag style; an empty mes leaves tempMessage
		// empty.
		if (pRoom.Count > 0) {
			cMode = nextColor;
			sMode = nextSize;
			_tempData.Add (IResFontSystem.IResStringData.createObject(new string(pRoom.ToArray()),sMode,cMode));
			pRoom.Clear();
		}
		tempMessage = _tempData.ToArray();

		return message;

	}
	
	/// <summary>
	/// Parses the text into tempMessage and keeps the raw text; call it before init.
	/// </summary>
	public void setingState( string message )
	{
		next = true;
		m_message = message;

		m_message = recreateMessage( m_message );
	}

	/// <summary>
	/// The success callback replaces m_message and tempMessage but does not call init, so init must
	/// run after the reply to use the new text. The error callback does nothing, leaving the
	/// previous message.
	/// </summary>
	public NetworkThreadObject getServerInformation(MenuScene m_manager, bool dummy = true)
	{
		return new NetworkThreadObject(
			delegate()
			{
				PrilaLio.GameConnectProt.server_information_Q q = new PrilaLio.GameConnectProt.server_information_Q();
				q.dummy = 1;
				return q;
			}, 
			m_manager.createSuccessCall(
			delegate(GssProtocolBase r)
			{
				// A null reply falls back to a fixed built-in message with next set true.
				if (r == null)
				{
					m_message = "＠大サーバーからの文字列を表示する場所です。\n\n＠赤＠小現在ユーザー数１００万人突破！！\n\n＠青改行テスト\n\n\n\n＠黄アプリとリソースのバージョンを間違えて、＠緑アプリのバージョンを上げてしまうことがある、＠赤これは結構心臓に悪いし、＠黒夏なので、嫌な汗が出て気持ち悪くなる・・・\n\nデバッグアプリだと、テストバトルからユニットなどを選択する画面で強化先や、設計先など、詳細情報が出るように改良されているのですが、だれか気づいてくれたのだろうか・・・";
					m_message = recreateMessage(m_message);
					next = true;
					return;
				}
				PrilaLio.GameConnectProt.server_information_R param = (PrilaLio.GameConnectProt.server_information_R)r;
				next = (param.flag != 0);
				m_message = param.information;
				m_message = recreateMessage( m_message );
			}),
			m_manager.createErrorCall(
			delegate()
			{
			}),
			dummy
		);	
	}
}
