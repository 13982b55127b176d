/*
 * Shows a detail panel for one item or option part: a background sprite, a thumbnail, name and
 * description text, up to three action buttons and a close button, which slide in and out
 * together. createObject builds and configures an instance. The owner then calls exec once per
 * frame, calls draw after it, and polls endCheck to learn when the panel has finished leaving.
 * exec runs a mode state machine (INIT, slide-in, main input loop, slide-out); when a button is
 * tapped it plays a push effect first and calls the matching callback only once that effect ends.
 * The slide animation writes its offset into m_basePos, and each frame's layout adds that offset
 * to m_pos and fixed per-element offsets.
 */
using IRes;
using IRes.Math;

public class DetaileObject4
{
	/// <summary>
	/// Offsets from the panel origin for buttons 1, 2 and 3; exec adds m_pos and the slide offset
	/// to these each frame. The push-effect positions in exec repeat these same numbers, so
	/// changing one means changing the other too.
	/// </summary>
	public UnityEngine.Vector3[] ButtonPos = new UnityEngine.Vector3[] { new UnityEngine.Vector3( 140.0f, 273.0f , 0.0f), new UnityEngine.Vector3( 380.0f, 273.0f, 0.0f), new UnityEngine.Vector3(480.0f, 273.0f, 0.0f)} ;

	//タッチボタン
	public IResTouchButton m_button1 = new IResTouchButton();
	public IResTouchButton m_button2 = new IResTouchButton();
	public IResTouchButton m_button3 = new IResTouchButton();
	/// <summary>
	/// Built in the constructor and never cleared, so in FAST_MAIN it is always tested for taps.
	/// Buttons 1-3, by contrast, are tested, updated and drawn only when their callback is
	/// non-null.
	/// </summary>
	public IResTouchButton m_close = new IResTouchButton();

	/// <summary>
	/// Background sprite; createObject picks its sequence by data type (27 for option parts, 26 for
	/// items).
	/// </summary>
	private SpriteAnimeObject m_base_anim = new SpriteAnimeObject();

	/// <summary>
	/// Holds the slide-in and slide-out animations; FAST_STRAT, FORCING_END and PROCESS_END each
	/// step it once per exec and wait for isAllEnd.
	/// </summary>
	private IResAnimObjManager m_animManager = new IResAnimObjManager();

	/// <summary>
	/// Receives the current slide offset through updateAnim; it stays at zero for a FADE start, so
	/// the panel then sits at m_pos.
	/// </summary>
	private TransObject m_basePos = new TransObject();

	/// <summary>
	/// START value given at creation; it picks both the slide-in direction and the matching
	/// slide-out.
	/// </summary>
	private int m_startWork;
	/// <summary>
	/// Current MODE stored as int; endCheck and getInitMoveEnd read it.
	/// </summary>
	public int m_mode;

	//データタイプ
	private int m_type;
	private string m_value;
	/// <summary>
	/// Option id or item id resolved in createObject; 0 selects the placeholder thumbnail and makes
	/// draw skip the item text.
	/// </summary>
	private int m_id;
	private UnityEngine.Vector3 m_pos;

	//ボタン
	private byte m_leftbutton;
	/// <summary>
	/// Button enums stored as bytes; setAnimButton chooses sprites from them, and exec skips a
	/// callback whose value is END.
	/// </summary>
	private byte m_centerbutton;
	private byte m_rightbutton;
	//コールバック
	public Callback[] m_callbacks;
	//プッシュアニメ
	public SpriteAnimeObject m_push_anim;
	//ボタンアクション
	private byte m_button_action;

	//静的クラス用データ
	private OpObject m_opobj;
	/// <summary>
	/// Thumbnail for the shown entry, created in createObject for item and option types only;
	/// otherwise it stays null and is neither placed nor drawn.
	/// </summary>
	private ThumbnailObject m_icon;

	public enum START : int
	{
		FADE = 0,
		SLIDE_UP ,
		SLIDE_DOWN ,
		SLIDE_LEFT ,
		SLIDE_RIGHT ,
		END
	}

	public enum LEFT_BUTTON : int
	{
		USE = 0,
		END
	}

	public enum CENTER_BUTTON : int
	{
		SALE = 0,
		END
	}

	public enum RIGHT_BUTTON : int
	{
		ALL_SALE = 0,
		SALE,
		DECISION,	//決定
		RECEIVE,	//受け取り
		END
	}

	public enum DATATYPE : int
	{
		INDEX_ITEM = 0,
		INDEX_OP,
		INDEX_ITEM_NO_NUM,	//個数の概念がないアイテム
		END
	}
	/// <summary>
	/// Normal path: INIT, then FAST_STRAT, then FAST_MAIN; exitForcing switches to FORCING_END,
	/// which leads to END. FAST_END leads to PROCESS_END, which also ends in END.
	/// </summary>
	public enum MODE : int
	{
		INIT = 0,
		FAST_STRAT,
		FAST_MAIN,
		FAST_END,
		FAST_NEXT,
		FORCING_END,
		PROCESS_END,
		END
	}
	public delegate void Callback();

	/// <summary>
	/// Loads the three button sprites and the background from status2.bytes and the close sprite
	/// from close.bytes. The positions set here use m_basePos and m_pos before createObject assigns
	/// m_pos; exec recomputes every position each frame.
	/// </summary>
	public DetaileObject4()
	{
		//トランジションオブジェクト
		//ここからボタン処理

		//臨時
		m_type = 1;
		m_value = "0";

		//あらかじめ作っておく
		m_mode = 0;

		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
		anim.ChangeSeq( 28 );
		m_button1.Width = 90;
		m_button1.Height = 40;
		m_button1.setSpriteAnime( anim , 0 , 0 , false , false );
		m_button1.noTouchIndex = 28;
		m_button1.onTouchIndex = 28;
		m_button1.Pos = new UnityEngine.Vector3(m_basePos.m_pos.x + ButtonPos[0].x, m_basePos.m_pos.y + ButtonPos[0].y, m_pos.z);
		m_button1.m_touchSe = 4;

		SpriteAnimeObject anim2 = new SpriteAnimeObject();
		anim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
		anim2.ChangeSeq(30);
		m_button2.Width = 90;
		m_button2.Height = 40;
		m_button2.setSpriteAnime(anim2, 0, 0, false, false);
		m_button2.noTouchIndex = 30;
		m_button2.onTouchIndex = 30;
		m_button2.Pos = new UnityEngine.Vector3(m_basePos.m_pos.x + ButtonPos[1].x, m_basePos.m_pos.y + ButtonPos[1].y, m_pos.z);
		m_button2.m_touchSe = 4;

		SpriteAnimeObject anim3 = new SpriteAnimeObject();
		anim3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
		anim3.ChangeSeq(31);
		m_button3.Width = 90;
		m_button3.Height = 40;
		m_button3.setSpriteAnime(anim3, 0, 0, false, false);
		m_button3.noTouchIndex = 31;
		m_button3.onTouchIndex = 31;
		m_button3.Pos = new UnityEngine.Vector3(m_basePos.m_pos.x + ButtonPos[2].x, m_basePos.m_pos.y + ButtonPos[2].y, m_pos.z);
		m_button3.m_touchSe = 4;

		m_base_anim = new SpriteAnimeObject();
		m_base_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
		m_base_anim.ChangeSeq(26);
		m_base_anim.m_scale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
		m_base_anim.m_pos = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);

		SpriteAnimeObject anim_close = new SpriteAnimeObject();
		anim_close.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
		anim_close.ChangeSeq(0);
		anim_close.m_scale.Set(0.75f, 0.75f, 0.75f);
		m_close = new IResTouchButton();
		m_close.setSpriteAnime( anim_close , 0 , 0 , false , false );
		m_close.noTouchIndex = 0;
		m_close.onTouchIndex = 0;
		m_close.m_touchSe = 4;
		m_close.Width = 45;
		m_close.Height = 45;

		// Base close position; exec adds m_pos and the slide offset to these same numbers.
		m_close.Pos.Set(568.0f,126.0f,0.0f);
	}
	/// <summary>
	/// Builds a panel and resolves value according to type. On the item paths and the option
	/// fallback, value goes through int.Parse, which throws if value is not numeric. A type outside
	/// these branches leaves m_id at 0 and m_icon null. A null callback hides its button and makes
	/// it ignore taps.
	/// </summary>
	public static DetaileObject4 createObject(UnityEngine.Vector3 pos, START start,DATATYPE type, string value , LEFT_BUTTON upbutton, CENTER_BUTTON centerbutton, RIGHT_BUTTON rightbutton , Callback call1 , Callback call2 , Callback call3  )
	{
		{
		DetaileObject4 obj = new DetaileObject4();
		obj.m_pos = pos;
		obj.m_startWork = (int)start;
		obj.m_type = (int)type;
		obj.m_value = value;
		obj.m_id = 0;
		obj.m_leftbutton = (byte)upbutton;
		obj.m_centerbutton = (byte)centerbutton;
		obj.m_rightbutton = (byte)rightbutton;
		obj.m_opobj = null;

		if( obj.m_type == (int)DATATYPE.INDEX_OP )
		{
				// If value is a saved option key, m_id takes the saved id and the OpObject is
				// built from the key; otherwise value must parse as an option id, and an unsaved
				// OpObject is built from it.
				if (GlobalDatas.m_userdata.searchItemIDOpSaveData(obj.m_value) != null)
				{
					//オプションの場合はinstanceidから探して、instance_idを入れる
					obj.m_id = GlobalDatas.m_userdata.searchItemIDOpSaveData(obj.m_value).id;
					obj.m_opobj = OpObject.createObject(obj.m_value);
				}
				else
				{
					//専用り
					obj.m_id = int.Parse(obj.m_value);
					obj.m_opobj = OpObject.createObjectNoSave(obj.m_id, 0);
				}

				// An id of 0 uses the unit thumbnail path for 0 instead of an option thumbnail.
				if (obj.m_id == 0)
				{
					obj.m_icon = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0), false , 0);
				}
				else
				{
					obj.m_icon = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(obj.m_id, false), false , 0);
				}
				// The thumbnail's own button is deactivated, and the image is sized to 80x80.
				obj.m_icon.m_button.m_active = false;
				obj.m_icon.setImageSize(80, 80);

				obj.m_base_anim.ChangeSeq(27);
			}
		else if ((obj.m_type == (int)DATATYPE.INDEX_ITEM || obj.m_type == (int)DATATYPE.INDEX_ITEM_NO_NUM))
		{
			//アイテムの場合はmasterからidをそのまま掘ってくる
			obj.m_id = int.Parse(obj.m_value);
			if( obj.m_id == 0 )
			{
				obj.m_icon = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0) , false , 0);
			}
			else
			{
				obj.m_icon = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(obj.m_id), false , 0);
			}
			obj.m_icon.m_button.m_active = false;
			obj.m_icon.setImageSize(80, 80);

			obj.m_base_anim.ChangeSeq(26);
		}
		// Index order is fixed: 0 left, 1 center, 2 right. exec and draw index this array
		// directly, so it must hold three entries.
		obj.m_callbacks = new Callback[] { call1, call2,call3 };
		obj.setAnimButton();

		return obj;
		}
	}

	/// <summary>
	/// Re-applies each button's sprite after creation. With the sequences the constructor already
	/// set, only the right button can change: ALL_SALE keeps 31, SALE uses 30, DECISION 25 and
	/// RECEIVE 33. A button with a null callback keeps the constructor's sprite.
	/// </summary>
	public void setAnimButton()
	{
		if (m_callbacks[0] != null && ( LEFT_BUTTON )m_leftbutton == LEFT_BUTTON.USE )
		{
			m_button1.noTouchIndex = 28;
			m_button1.onTouchIndex = 28;
			m_button1.m_object.ChangeSeq(m_button1.noTouchIndex);
		}
		if (m_callbacks[1] != null && (CENTER_BUTTON)m_centerbutton == CENTER_BUTTON.SALE )
		{
			m_button2.noTouchIndex = 30;
			m_button2.onTouchIndex = 30;
			m_button2.m_object.ChangeSeq(m_button2.noTouchIndex);
		}

		if (m_callbacks[2] != null)
		{
			if ((RIGHT_BUTTON)m_rightbutton == RIGHT_BUTTON.ALL_SALE)
			{
				m_button3.noTouchIndex = 31;
				m_button3.onTouchIndex = 31;
				m_button3.m_object.ChangeSeq(m_button3.noTouchIndex);
			}
			else if ((RIGHT_BUTTON)m_rightbutton == RIGHT_BUTTON.SALE)
			{
				m_button3.noTouchIndex = 30;
				m_button3.onTouchIndex = 30;
				m_button3.m_object.ChangeSeq(m_button3.noTouchIndex);
			}
			else if ((RIGHT_BUTTON)m_rightbutton == RIGHT_BUTTON.DECISION )
			{
				m_button3.noTouchIndex = 25;
				m_button3.onTouchIndex = 25;
				m_button3.m_object.ChangeSeq(m_button3.noTouchIndex);
			}
			else if ((RIGHT_BUTTON)m_rightbutton == RIGHT_BUTTON.RECEIVE)
			{
				// Sequence 33 is also what draw checks to force the shown item count to 1.
				m_button3.noTouchIndex = 33;
				m_button3.onTouchIndex = 33;
				m_button3.m_object.ChangeSeq(m_button3.noTouchIndex);
			}
		}
	}

	//更新
	public void exec(IResInput input, bool tutorial = false)
	{
		//モード更新
		if (m_push_anim != null)
		{
			// While a push effect exists, exec returns before the mode step and layout, so input
			// is ignored until the effect ends. The effect advances only in draw, so this end
			// check depends on draw running every frame. When it ends, m_button_action picks the
			// action: 0-2 call the matching callback unless that button's enum is END, and any
			// other value (3, the close button) starts exitForcing.
			if (m_push_anim.isEnd())
			{
				if ( m_button_action == 0 )
				{
					if (m_callbacks[0] != null && ( LEFT_BUTTON )m_leftbutton != LEFT_BUTTON.END )
					{
						m_callbacks[0]();
					}
					m_button_action = 0;
				}
				else if (m_button_action == 1)
				{
					if (m_callbacks[1] != null && (CENTER_BUTTON)m_centerbutton != CENTER_BUTTON.END)
					{
						m_callbacks[1]();
					}
					m_button_action = 0;
				}
				else if (m_button_action == 2)
				{
					if (m_callbacks[2] != null && (RIGHT_BUTTON)m_rightbutton != RIGHT_BUTTON.END )
					{
						m_callbacks[2]();
					}
					m_button_action = 0;
				}
				else
				{
					exitForcing();
					m_button_action = 0;
				}
				// Clearing the effect lets the next exec resume the mode machine.
				m_push_anim = null;
			}
			return;
		}
		switch ((MODE)m_mode)
		{

			// Queues the slide-in for the chosen direction; FADE queues nothing. Either way the
			// mode then moves to FAST_STRAT.
			case MODE.INIT:
				switch ((START)m_startWork)
				{
					case START.FADE:
						break;
					case START.SLIDE_UP:
						// The first three numbers are the start offset and the last three the end
						// offset, reached at key frame 10. SLIDE_UP slides from (0,-500) to (0,0).
						setAnimetionObject_pos(0.0f, -500.0f, 0.0f, 10, 0.0f, 0.0f, 0.0f);
						break;
					case START.SLIDE_DOWN:
						setAnimetionObject_pos(0.0f, 500.0f, 0.0f, 10, 0.0f, 0.0f, 0.0f);
						break;
					case START.SLIDE_LEFT:
						setAnimetionObject_pos(-900.0f, 0.0f, 0.0f, 10, 0.0f, 0.0f, 0.0f);
						break;
					case START.SLIDE_RIGHT:
						setAnimetionObject_pos(900.0f, 0.0f, 0.0f, 10, 0.0f, 0.0f, 0.0f);
						break;
				}
				m_mode = (int)MODE.FAST_STRAT;
				break;

			case MODE.FAST_STRAT:
				m_animManager.update();
				if (!m_animManager.isAllEnd())
				{
					break;
				}
				m_mode = (int)MODE.FAST_MAIN;
				break;

			// Buttons are checked in a fixed order: left, center, right, close. Only the first hit
			// in a frame starts an effect, and a button whose callback is null is never tested.
			case MODE.FAST_MAIN:
				//ヌルポチェック
				if (m_callbacks[0] != null && m_button1.isTouchUp(input))
				{
					m_push_anim = new SpriteAnimeObject();
					m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					m_push_anim.ChangeSeq(1);
					m_push_anim.m_speed = GameParameter.button_effect_speed;
					// The effect uses the fixed ButtonPos[0] offset without m_pos or the slide
					// offset; the same holds for the other two buttons.
					m_push_anim.m_pos.Set(140.0f, 273.0f, m_pos.z);
					m_button_action = 0;
				}
				else if (m_callbacks[1] != null && m_button2.isTouchUp(input))
				{
					m_push_anim = new SpriteAnimeObject();
					m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					m_push_anim.ChangeSeq(1);
					m_push_anim.m_speed = GameParameter.button_effect_speed;
					m_push_anim.m_pos.Set(380.0f, 273.0f, m_pos.z);
					m_button_action = 1;
				}
				else if (m_callbacks[2] != null && m_button3.isTouchUp(input))
				{
					m_push_anim = new SpriteAnimeObject();
					m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					m_push_anim.ChangeSeq(1);
					m_push_anim.m_speed = GameParameter.button_effect_speed;
					m_push_anim.m_pos.Set(480.0f, 273.0f, m_pos.z);
					m_button_action = 2;
				}
				else if (m_close != null && m_close.isTouchUp(input))
				{
					// The close effect uses close.bytes and the close button's 0.75 scale, so it
					// lines up with the close sprite.
					m_push_anim = new SpriteAnimeObject();
					m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
					m_push_anim.ChangeSeq(1);
					m_push_anim.m_speed = GameParameter.button_effect_speed;
					m_push_anim.m_scale.Set(0.75f, 0.75f, 1.0f);
					m_push_anim.m_pos.Set(568.0f, 126.0f, 0.0f);
					m_button_action = 3;
				}
				break;

			// Queues the slide-out that mirrors the start direction, then waits in PROCESS_END.
			case MODE.FAST_END:
				switch ((START)m_startWork)
				{
					case START.FADE:
						break;
					case START.SLIDE_UP:
						setAnimetionObject_pos(0.0f, 0.0f, 0.0f, 10, 0.0f, -500.0f, 0.0f);
						break;
					case START.SLIDE_DOWN:
						setAnimetionObject_pos(0.0f, 0.0f, 0.0f, 10, 0.0f, 500.0f, 0.0f);
						break;
					case START.SLIDE_LEFT:
						setAnimetionObject_pos(0.0f, 0.0f, 0.0f, 10, -900.0f, 0.0f, 0.0f);
						break;
					case START.SLIDE_RIGHT:
						setAnimetionObject_pos(0.0f, 0.0f, 0.0f, 10, 900.0f, 0.0f, 0.0f);
						break;
				}
				m_mode = (int)MODE.PROCESS_END;
				break;

			// Reached through exitForcing, which has already queued the slide-out; once that ends,
			// endCheck turns true.
			case MODE.FORCING_END:
				m_animManager.update();
				if (!m_animManager.isAllEnd())
				{
					break;
				}
				m_mode = (int)MODE.END;
				break;

			case MODE.PROCESS_END:
				m_animManager.update();
				if (!m_animManager.isAllEnd())
				{
					break;
				}
				m_mode = (int)MODE.END;
				break;
		}

		//背景
		if (m_base_anim != null)
		{
			// Layout runs after the mode step, so the slide offset moves every element together.
			// The background uses only the slide offset and ignores m_pos.
			m_base_anim.m_pos.Set(m_basePos.m_pos.x, m_basePos.m_pos.y, 0.0f);
			m_base_anim.Update();
		}
		//ボタン
		if (m_button1 != null && m_callbacks[0] != null )
		{
			// Example: with m_pos at (0,0) and no slide offset, button 1 sits at (140,273).
			m_button1.Pos.Set(m_pos.x + m_basePos.m_pos.x + ButtonPos[0].x, m_pos.y + m_basePos.m_pos.y + ButtonPos[0].y, m_pos.z);
			m_button1.m_object.Update();
		}
		if (m_button2 != null && m_callbacks[1] != null)
		{
			m_button2.Pos.Set(m_pos.x + m_basePos.m_pos.x + ButtonPos[1].x, m_pos.y + m_basePos.m_pos.y + ButtonPos[1].y, m_pos.z);
			m_button2.m_object.Update();
		}
		if (m_button3 != null && m_callbacks[2] != null)
		{
			m_button3.Pos.Set(m_pos.x + m_basePos.m_pos.x + ButtonPos[2].x, m_pos.y + m_basePos.m_pos.y + ButtonPos[2].y, m_pos.z);
			m_button3.m_object.Update();
		}

		if (m_close != null)
		{
			m_close.Pos.Set(m_pos.x + m_basePos.m_pos.x + 568.0f, m_pos.y + m_basePos.m_pos.y + 126.0f, 0);
			m_close.m_object.Update();
		}

		if (m_icon != null)
		{
		    // The icon sits at offset (145,175) from the panel origin; it has no z here.
		    m_icon.m_pos.Set(m_pos.x + m_basePos.m_pos.x + 145.0f , m_pos.y + m_basePos.m_pos.y + 175.0f);
        }
	}

	/// <summary>
	/// Draws nothing while in INIT, so the frame right after creation is blank. Elements are drawn
	/// back to front: background, buttons, close button, push effect, icon, then text. Each text is
	/// drawn twice: a black shadow shifted by one or two pixels, then white on top.
	/// </summary>
	public void draw()
	{
		//描画モード
		if ((MODE)m_mode == MODE.INIT)
		{
			return;
		}

		if (m_base_anim != null)
		{
			m_base_anim.Draw();
		}

		if( m_button1 != null && m_callbacks[0] != null)
		{
			m_button1.draw();
		}
		if( m_button2 != null && m_callbacks[1] != null)
		{
			m_button2.draw();
		}
		if( m_button3 != null && m_callbacks[2] != null)
		{
			m_button3.draw();
		}
		if( m_close != null)
		{
			m_close.draw();
		}

		//プッシュアニメ
		if (m_push_anim != null)
		{
			// The push effect advances here rather than in exec; exec relies on this Update to
			// reach isEnd.
			m_push_anim.Update();
			m_push_anim.Draw();
		}

		//アイコン
		if (m_icon != null)
		{
			m_icon.draw();
			m_icon.drawIcon();
		}

		if ((DATATYPE)m_type == DATATYPE.INDEX_OP)
		{
			if (m_opobj != null)
			{
				// Cost is right-aligned, with the shadow one pixel right and down of the white
				// text.
				IRes2DManager.drawText(m_opobj.getCost().ToString(), m_pos.x + m_basePos.m_pos.x + 221.0f, m_pos.y + m_basePos.m_pos.y + 262.0f, 0, new UnityEngine.Color(0, 0, 0), 8, 8, UnityEngine.TextAnchor.UpperRight);
				IRes2DManager.drawText(m_opobj.getCost().ToString(), m_pos.x + m_basePos.m_pos.x + 220.0f, m_pos.y + m_basePos.m_pos.y + 261.0f, 0, new UnityEngine.Color(1, 1, 1), 8, 8, UnityEngine.TextAnchor.UpperRight);

				// The width-limited size returned for limit 340 is used as the draw size for both
				// layers, so the shadow and the text match.
				float size = IRes2DManager.getStringSafeSize_Width(m_opobj.getName(), 10, 340);
				IRes2DManager.drawText(m_opobj.getName(), m_pos.x + m_basePos.m_pos.x + 252, m_pos.y + m_basePos.m_pos.y + 177, 0, new UnityEngine.Color(0, 0, 0), size, 10, UnityEngine.TextAnchor.UpperLeft);
				IRes2DManager.drawText(m_opobj.getName(), m_pos.x + m_basePos.m_pos.x + 250, m_pos.y + m_basePos.m_pos.y + +175, 0, new UnityEngine.Color(1, 1, 1), size, 10, UnityEngine.TextAnchor.UpperLeft);

				size = IRes2DManager.getStringSafeSize_Width(m_opobj.getDescription(), 9, 340);
				IRes2DManager.drawText(m_opobj.getDescription(), m_pos.x + m_basePos.m_pos.x + 251, m_pos.y + m_basePos.m_pos.y + 211, 0, new UnityEngine.Color(0, 0, 0), size, 9, UnityEngine.TextAnchor.UpperLeft);
				IRes2DManager.drawText(m_opobj.getDescription(), m_pos.x + m_basePos.m_pos.x + 250, m_pos.y + m_basePos.m_pos.y + +210, 0, new UnityEngine.Color(1, 1, 1), size, 9, UnityEngine.TextAnchor.UpperLeft);
			}
		}
		else if ((DATATYPE)m_type == DATATYPE.INDEX_ITEM)
		{
			if (m_id != 0)
			{
				// Text is drawn only if the user's save data holds this item; otherwise only the
				// icon and frame show.
				ItemData data = GlobalDatas.m_userdata.searchItemIDItemSaveData(m_id);
				if (data != null)
				{
					string num = data.m_num.ToString();
					//プレゼントボックスだったら
					if (m_button3.m_object.GetSeqIndex() == 33)
					{
						num = "1";	//プレゼントボックスからアイテムを受け取ったら、所持数が常に１個しかないので、表示は１個で固定にする。毎回+1個されていってしまう
					}

					// Produces text such as "name × 3", where the count comes from save data
					// unless the RECEIVE case forced it to 1.
					float size = IRes2DManager.getStringSafeSize_Width(DataBaseItem.searchIDInfo(m_id).name + " × " + num, 10, 340);
					IRes2DManager.drawText(DataBaseItem.searchIDInfo(m_id).name + " × " + num, m_pos.x + m_basePos.m_pos.x + 252, m_pos.y + m_basePos.m_pos.y + 177, 0, new UnityEngine.Color(0, 0, 0), size, 10, UnityEngine.TextAnchor.UpperLeft);
					IRes2DManager.drawText(DataBaseItem.searchIDInfo(m_id).name + " × " + num, m_pos.x + m_basePos.m_pos.x + 250, m_pos.y + m_basePos.m_pos.y +  175, 0, new UnityEngine.Color(1, 1, 1), size, 10, UnityEngine.TextAnchor.UpperLeft);

					size = IRes2DManager.getStringSafeSize_Width(DataBaseItem.searchIDInfo(m_id).description, 9, 340);
					IRes2DManager.drawText(DataBaseItem.searchIDInfo(m_id).description, m_pos.x + m_basePos.m_pos.x + 251, m_pos.y +m_basePos.m_pos.y +  211, 0, new UnityEngine.Color(0, 0, 0), size, 9, UnityEngine.TextAnchor.UpperLeft);
					IRes2DManager.drawText(DataBaseItem.searchIDInfo(m_id).description, m_pos.x + m_basePos.m_pos.x + 250, m_pos.y + m_basePos.m_pos.y + +210, 0, new UnityEngine.Color(1, 1, 1), size, 9, UnityEngine.TextAnchor.UpperLeft);
				}
			}
		}
		else if ((DATATYPE)m_type == DATATYPE.INDEX_ITEM_NO_NUM)
		{
			if (m_id != 0)
			{
				// Same layout as INDEX_ITEM but without the count, for items that have no
				// quantity.
				ItemData data = GlobalDatas.m_userdata.searchItemIDItemSaveData(m_id);
				if (data != null)
				{
					float size = IRes2DManager.getStringSafeSize_Width(DataBaseItem.searchIDInfo(m_id).name, 10, 340);
					IRes2DManager.drawText(DataBaseItem.searchIDInfo(m_id).name, m_pos.x + m_basePos.m_pos.x + 252, m_pos.y + m_basePos.m_pos.y +  177, 0, new UnityEngine.Color(0, 0, 0), size, 10, UnityEngine.TextAnchor.UpperLeft);
					IRes2DManager.drawText(DataBaseItem.searchIDInfo(m_id).name, m_pos.x + m_basePos.m_pos.x + 250, m_pos.y + m_basePos.m_pos.y + 175, 0, new UnityEngine.Color(1, 1, 1), size, 10, UnityEngine.TextAnchor.UpperLeft);

					size = IRes2DManager.getStringSafeSize_Width(DataBaseItem.searchIDInfo(m_id).description, 9, 340);
					IRes2DManager.drawText(DataBaseItem.searchIDInfo(m_id).description, m_pos.x + m_basePos.m_pos.x + 251, m_pos.y + m_basePos.m_pos.y + 211, 0, new UnityEngine.Color(0, 0, 0), size, 9, UnityEngine.TextAnchor.UpperLeft);
					IRes2DManager.drawText(DataBaseItem.searchIDInfo(m_id).description, m_pos.x + m_basePos.m_pos.x + 250, m_pos.y + m_basePos.m_pos.y + 210, 0, new UnityEngine.Color(1, 1, 1), size, 9, UnityEngine.TextAnchor.UpperLeft);
				}
		}
	}
	}

	//終了チェック
	public bool endCheck()
	{
		// END is reached only after a slide-out finishes, through FORCING_END or PROCESS_END.
		if ((MODE)m_mode == MODE.END)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Can be called in any mode, including from the close button or the owning scene. It switches
	/// to FORCING_END and queues a slide from offset (0,0,0) outward. Unlike FAST_END, FADE falls
	/// to the default case and slides up by 500.
	/// </summary>
	public void exitForcing()
	{
		m_mode = (int)MODE.FORCING_END;
		switch ((START)m_startWork)
		{
			case START.SLIDE_UP:
				setAnimetionObject_pos(0.0f, 0.0f, 0.0f, 10, 0.0f, -500.0f, 0.0f);
				break;
			case START.SLIDE_DOWN:
				setAnimetionObject_pos(0.0f, 0.0f, 0.0f, 10, 0.0f, 500.0f, 0.0f);
				break;
			case START.SLIDE_LEFT:
				setAnimetionObject_pos(0.0f, 0.0f, 0.0f, 10, -900.0f, 0.0f, 0.0f);
				break;
			case START.SLIDE_RIGHT:
				setAnimetionObject_pos(0.0f, 0.0f, 0.0f, 10, 900.0f, 0.0f, 0.0f);
				break;
			default:
				setAnimetionObject_pos(0.0f, 0.0f, 0.0f, 10, 0.0f, -500.0f, 0.0f);
				break;
		}
	}

	/// <summary>
	/// True only while the panel is in FAST_MAIN, meaning the slide-in has finished and no exit has
	/// started.
	/// </summary>
	public bool getInitMoveEnd()
	{
		if ((MODE)m_mode == MODE.FAST_MAIN)
		{
			return true;
		}

		return false;
	}
	//オブジェクトのアニメーション制御【POS型】
	private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
	{
		//キー作成
		IResAnimetionObject animObj = new IResAnimetionObject(new Vector4(px, py, pz, 1.0f), new Vector4(0.0f, 0.0f, 0.0f, 0.0f), new Vector4(1.0f, 1.0f, 1.0f, 1.0f), new Vector4(0.5f, 0.5f, 0.5f, 1.0f));
		// One key at the given frame holds the end offset; the start offset comes from the first
		// vector in the constructor above. For SLIDE_LEFT, INIT passes start (-900,0,0) and end
		// (0,0,0) at frame 10.
		animObj.addTransAnim(new IResAnimetionObject.KeyState(frame, new Vector4(ex, ey, ez, 0.0f)));
		// Linking makes the animation report to m_basePos through updateAnim, which is how the
		// offset reaches the layout.
		animObj.m_linkObject = m_basePos;
		animObj.isLoop = false;
		m_animManager.addObject(new IResAnimObjManager.ListObject(animObj, true));

		m_animManager.linkUpdate();
	}

	//トランジション用
	class TransObject : IResAnimetionObject.IResAnimObjLinkInterface
	{
		public Vector3 m_pos = new Vector3();
		//アニメーションコントロール用
		public void updateAnim(IResAnimetionObject obj)
		{
			// Copies the animation's vector 0 into m_pos; exec reads it as the slide offset.
			m_pos = obj.getIResVector3(0);
		}
	}
}
