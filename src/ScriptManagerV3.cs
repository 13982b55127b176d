/*
 * Turns a comma-separated UTF-16 script file into named labels, each a queue of script events,
 * plus map and battle settings, and runs a chosen label frame by frame. The constructor splits the
 * file into tokens, drops empty and comment tokens, then dispatches on keywords. The label and
 * break_unit blocks gather tokens up to their end keyword and hand them to
 * LabelObjectV3.createObject, which turns each command into an event object. Each call to
 * main(label, ...) runs that label's events from the head: a finished event is removed and the
 * next runs in the same frame, while an unfinished one halts the queue until the next call. Events
 * share state through the LabelObjectV3 passed to them (window slide offset, window_upper, target
 * id, cursor flag), and a label whose queue has drained is removed from m_label.
 */
using System;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using UnityEngine;

public class ScriptManagerV3 : ScriptManager
{
	/// <summary>
	/// Set by the map_object_x and map_object_y commands; both stay 0 when the script omits them.
	/// </summary>
	public int				m_mapObjectX=0;
	public int				m_mapObjectY=0;
	/// <summary>
	/// Filled by the win_text and lose_text commands; both stay null if the script lacks them.
	/// </summary>
	public string			win_text;
	public string			lose_text;
	///////////////////////////////////////

	public class	LabelObjectV3
	{
		/// <summary>
		/// Camera settings recorded from the first camera or camera_id command of a label. A target
		/// of -1 means no unit.
		/// </summary>
		public class	CameraDataV3
		{
			public float	offset=0;
			public int		target=-1;
		}
		////////////////////////////////////////////
		public class	ScriptEventBaseV3 : ScriptManager.LabelObject.ScriptEventBase
		{
			public byte	checkType = 0;		//0 常時  1 生存中 のみ 2 死亡中 のみ
			/// <summary>
			/// Unit whose HP decides activeCheck. The value -1 turns the check off, as does
			/// checkType 0.
			/// </summary>
			public int	checkUnitID = -1;

			/// <summary>
			/// Returns true when the check is off, when the unit is in neither group 1 nor group 0,
			/// or when its HP matches checkType. Any checkType other than 1 or 2 also passes. Every
			/// event's main returns true (finished) when this is false, so a failed check skips the
			/// event rather than blocking the queue.
			/// </summary>
			public override bool	activeCheck( UnitManager manager )
			{
				if( checkType == 0 || checkUnitID == -1 )		return true;
				
				// Group 1 is searched first and group 0 only if that fails, so an id present in
				// both resolves to group 1.
				BattleUnitV3	unit = (BattleUnitV3)((UnitManagerV3)manager).getUnitToID(1, checkUnitID);
				if( unit == null )	unit = (BattleUnitV3)((UnitManagerV3)manager).getUnitToID(0, checkUnitID);
				// A unit that cannot be found counts as active, so the event still runs.
				if( unit == null )	return true;
				
				if( checkType == 1 )
				{
					return unit.getNowHP() > 0;
				}
				else
				if( checkType == 2 )
				{
					return unit.getNowHP() <= 0;
				}
				return true;
			}
			/// <summary>
			/// The result is read by LabelObjectV3.main: true removes the event from the queue, and
			/// false keeps it at the head to run again next frame.
			/// </summary>
			public virtual bool	main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				return true;
			}
			/// <summary>
			/// Only the head event of a label is drawn, through LabelObjectV3.draw.
			/// </summary>
			public override void	draw()
			{
			}
		}
		////////////////////////////////////////////
		///////////////カメラ移動/////////////////////
		//移動対象、速度、高さ
		public class	CameraEventV3 : ScriptEventBaseV3
		{
			/// <summary>
			/// m_height becomes the manager offset when no target id is given. m_enable comes from
			/// the camera_id constructor and lets the event act outside the "game_start" label.
			/// </summary>
			public float m_width;
			public float m_height;
			public bool	m_enable;
			public int	target_id = -1;

			/// <summary>
			/// Used for camera_id commands. width and height stay 0.
			/// </summary>
			public	CameraEventV3( int target, bool en )
			{
				target_id = target;
				m_enable = en;
			}
			/// <summary>
			/// Used for camera commands. target_id stays -1.
			/// </summary>
			public	CameraEventV3( float w, float h )
			{
				m_width = w;
				m_height = h;
			}

			/// <summary>
			/// Stores the target id on the label, then may move the camera to a unit or to
			/// m_height. It queues a CameraEvent_AddV3 holding the previous offset, so the camera
			/// is restored after the rest of the label's queue.
			/// </summary>
			public override bool main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				UnitManagerV3	manager3 = (UnitManagerV3)manager;
				if( activeCheck( manager3 ) == false )		return true;
				
				// Clearing the cached unit while setting m_target_id makes LabelObjectV3.main look
				// the unit up again on its next frame.
				scrip.m_targetUnit = null;
				scrip.m_target_id = target_id;            

				if( manager3 == null )	return true;
				
				// createObject gives the first camera_id of a label m_enable false and later ones
				// true. So outside "game_start", the first camera_id only records the target id
				// for window placement.
				if( scrip.m_name == "game_start" || m_enable == true )
				{
					if( target_id > -1 )
					{
						BattleUnitV3	unit = (BattleUnitV3)(manager3.getUnitToID( 1, target_id ));
						if( unit == null )		unit = (BattleUnitV3)(manager3.getUnitToID( 0, target_id ));
						
						if( unit != null )
						{
							manager3.setCameraTargetForV3( unit, true );

							float		pos = manager3.m_offset;
							// Subtracting 240 centres the view on the unit. For example, a unit at
							// y 400 gives 160, which lies inside both bounds 0 and 480 passed to
							// Common.CLAMP.
							manager3.m_offset = Common.CLAMP( 480, 0, unit.m_pos.y - 240 );

							// LabelObjectV3.draw and main shift the window by -240 when
							// window_upper is set, moving it to the upper position for units lower
							// than y 760.
							if( unit.m_pos.y > 760 )
							{
								scrip.window_upper = true;
							}
							else
							{
								scrip.window_upper = false;
							}

							// The return event is appended at the end of this label's list, so it
							// runs only after every event already queued. It uses army 0 and has
							// no touch wait.
							scrip.addEvent( new CameraEvent_AddV3( pos, -1, 0, false ) );
						}
					}
					else
					{
						// With no target, the offset jumps straight to m_height and the old offset
						// is queued for return.
						float	pos = manager3.m_offset;
						manager3.m_offset = m_height;
						scrip.addEvent( new CameraEvent_AddV3( pos, -1, 0, false ) );
						scrip.window_upper = false;
					}
				}

				return true;
			}
		}
		///////////////カメラ復帰/////////////////////
		public class	CameraEvent_AddV3 : ScriptEventBaseV3
		{
			public float	m_height;
			public byte		m_army;
			public int		target_id = -1;
			public bool		m_touch_wait = true;
			
			/// <summary>
			/// h is the offset to return to, and id the unit to aim at (-1 for none). wait defaults
			/// to true when omitted.
			/// </summary>
			public	CameraEvent_AddV3(float h, int id, byte army, bool wait=true)
			{
				m_height = h;
				target_id = id;
				m_touch_wait = wait;
				m_army = army;
			}

			/// <summary>
			/// Hands a ReturnCameraObjectV3, built from the stored values and 800, to the event
			/// manager and finishes in the same frame. The return itself runs outside this queue.
			/// </summary>
			public override bool main(IResInput input, UnitManager manager, LabelObjectV3 scrip)
			{
				if (manager == null)
				{
					return true;
				}
				if (activeCheck(manager) == false)		return true;
				
				
				// Only the id is reset. A cached m_targetUnit on the label is left in place.
				scrip.m_target_id = -1;
				((EventManagerV3)BattleScene.getEventManager()).setEventObject(
					ReturnCameraObjectV3.createObject( manager, m_height, target_id, m_army, m_touch_wait, 800 ) );
				
				return true;
			}
		}
		///////////////カメラ復帰/////////////////////
		
		//メッセージ表示
		//入力待ち
		//メッセージ非表示
		public class	MessageOpenEventV3 : ScriptEventBaseV3
		{
			/// <summary>
			/// Guards the one-time setup on the first call.
			/// </summary>
			private bool	one = false;
			private int		m_chara_id;
			private int		m_counter = 0;

			public	MessageOpenEventV3(int chara_id)
			{
				m_chara_id = chara_id;
			}

			/// <summary>
			/// The first call loads the window animation, the portrait path and the name. Each call
			/// then slides offset from 720 to 0 over 12 calls: call 1 gives 660, call 6 gives 360,
			/// and call 12 gives exactly 0, which finishes the event.
			/// </summary>
			public override bool main(IResInput input, UnitManager manager, LabelObjectV3 script)
			{
				if (activeCheck(manager) == false)
				{
					return true;
				}

				if( one == false )
				{
					one = true;
				
					script.m_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");      
					script.m_anim.ChangeSeq(0);
					script.m_anim.Update();
					
					// Portrait file name built from the character id, e.g. id 12 gives
					// bcon_12.png.
					script.path = GameResourcesRoot.TEXTURE_PATH + "battle/chara/bcon_" + m_chara_id + ".png";
					
					DataBaseChara.CharaInfo	ino = (DataBaseChara.searchIDInfo( m_chara_id ));
					if( ino != null )
					{
						// ID 0 yields an empty name. If no info is found, the name from an earlier
						// window is kept.
						if( ino.ID != 0 )
						{
							script.m_charaName = ino.Name;
						}
						else
						{
							script.m_charaName = string.Empty;
						}
					}
					
					m_counter = 0;
					script.offset = 720;
				}
				
				m_counter++;
				script.offset = 720 * (1 - m_counter/12.0f);
				
				if( script.offset == 0 )		return true;
				
				return false;
			}
		}
		//メッセージ表示
		public class	MessageDrawEventV3 : ScriptEventBaseV3
		{
			private string	m_message = string.Empty;
			private bool	isTouch = false;
			/// <summary>
			/// Grows by 1 per call, so num is 1 each time and one character is revealed per frame.
			/// A 30-character message is fully shown after 30 frames.
			/// </summary>
			private float	m_timer = 0;
			private int		m_num = 0;
			/// <summary>
			/// Upper bound for m_num, the count of characters drawn.
			/// </summary>
			private int		m_max = 0;
			private bool	upper = false;

			
			////////////
			public	MessageDrawEventV3( string str )
			{
				m_message = str;
				m_max = str.Length;
			}

			/// <summary>
			/// A release after a press jumps to the full text if it is still typing, or ends the
			/// event if the text is complete. So the first tap reveals everything and the next one
			/// closes. A release with no press seen by this event is ignored.
			/// </summary>
			public override bool main(IResInput input, UnitManager manager, LabelObjectV3 scrip)
			{
				if (activeCheck(manager) == false)
				{
					return true;
				}

				// Copied here because draw takes no label argument.
				upper = scrip.window_upper;
				
				m_timer ++;
				if( m_timer >= 1 )
				{
					int	num = (int)m_timer;
					m_timer -= num;
					m_num = Mathf.Min( m_max, m_num+num );
				}
				
				if( input.getState(0) == IResInput.InputTouchState.INPUT_STATE_TOUCH )
				{
					isTouch = true;
				}
				else
				if( input.getState(0) == IResInput.InputTouchState.INPUT_STATE_UP )
				{
					if( isTouch == false )		return false;
					if( m_max <= m_num )		return true;
					m_num = m_max;
				}
				return false;
			}

			/// <summary>
			/// Draws the first m_num characters twice, a black copy shifted by one pixel and white
			/// on top. The upper row sits at y 130 and the lower at 370, the same 240 gap the
			/// window uses.
			/// </summary>
			public override void	draw()
			{
				if( upper )
				{
					// Same horizontal base the label uses for the window animation, so the text
					// moves with the window.
					int		offset = (BattleSceneV3.v3_width - 720+80);
					IRes2DManager.drawText(m_num, 41 + offset, 131, -51, TextAnchor.UpperLeft,
						IResFontSystem.IResStringData.createObject( m_message, 1, Color.black ) );
					IRes2DManager.drawText(m_num, 40 + offset, 130, -51, TextAnchor.UpperLeft,
						IResFontSystem.IResStringData.createObject( m_message, 1, Color.white ) );
				}
				else
				{
					int		offset = (BattleSceneV3.v3_width - 720+80);
					IRes2DManager.drawText(m_num, 41 + offset, 371, -51, TextAnchor.UpperLeft,
						IResFontSystem.IResStringData.createObject( m_message, 1, Color.black ) );
					IRes2DManager.drawText(m_num, 40 + offset, 370, -51, TextAnchor.UpperLeft,
						IResFontSystem.IResStringData.createObject( m_message, 1, Color.white ) );
				}
			}
		}

		/// <summary>
		/// Reverses MessageOpenEventV3: offset climbs from 0 to 720 over 12 calls (call 6 gives
		/// 360). At 720 the event ends and LabelObjectV3.draw stops drawing the window.
		/// </summary>
		public class	MessageCloseEventV3 : ScriptEventBaseV3
		{
			private int		m_counter = 0;

			////////////
			public	MessageCloseEventV3()
			{
			}

			public override bool main(IResInput input, UnitManager manager, LabelObjectV3 script)
			{
				if (activeCheck(manager) == false)
				{
					return true;
				}

				m_counter++;
				
				script.offset = 720 * (m_counter/12.0f);
				
				return script.offset >= 720;
			}
		}
		////////////////////
		////////////////////	音楽再生
		////////////////////
		public class	BGMPlayEventV3 : ScriptEventBaseV3
		{
			private int m_id = 0;
			
			public	BGMPlayEventV3( int id )
			{
				m_id = id;
			}
			
			/// <summary>
			/// Stops the current BGM before starting the track whose path is built from m_id, then
			/// finishes in the same frame.
			/// </summary>
			public override bool main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				if (activeCheck(manager) == false)
				{
					return true;
				}

				IResSceneManager.m_soundManager.stopBGM();
				IResSceneManager.m_soundManager.playBGM( GameParameter.createBGMPath( m_id ) );
				return true;
			}
		}
		////////////////////	SE再生
		////////////////////
		public class	SEPlayEventV3 : ScriptEventBaseV3
		{
			private int m_id = 0;
			
			public	SEPlayEventV3( int id )
			{
				m_id = id;
			}
			
			/// <summary>
			/// Plays the sound once and finishes immediately, without waiting for the sound.
			/// </summary>
			public override bool main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				if (activeCheck(manager) == false)
				{
					return true;
				}
				IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( m_id ), 0 );
				return true;
			}
		}
		/////////////////////wait//////////////////////
		public class	WaitEventV3 : ScriptEventBaseV3
		{
			/// <summary>
			/// Remaining frames, counted down in main.
			/// </summary>
			public int	wait_frame = 0;

			/////////////
			public	WaitEventV3( int frame )
			{
				// The script value is scaled by 0.3 and truncated. For example, 100 gives 30
				// frames, while 3 gives 0 and the event ends on its first call.
				wait_frame = (int)(frame*0.3f);
			}

			/// <summary>
			/// Counts down once per call, and a touch ends the wait at once.
			/// </summary>
			public override bool main(IResInput input, UnitManager manager, LabelObjectV3 scrip)
			{
				if (activeCheck(manager) == false)
				{
					return true;
				}

				wait_frame--;
				
				if( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH )
				{
					wait_frame = 0;
				}
				return wait_frame <= 0;
			}
		}
		///////////////場所指定爆発/////////////////////
		public class	ExplosionEventV3 : ScriptEventBaseV3
		{
			/// <summary>
			/// createObject passes exid: the break_unit id, or 0 for plain labels.
			/// </summary>
			public int	target = 0;
			private BattleUnitV3	temp = null;
			
			
			public	ExplosionEventV3()
			{
			
			}
			
			public	ExplosionEventV3( int id )
			{
				target = id;
			}
			
			/// <summary>
			/// The first call finds the unit, group 1 before group 0, and puts it into its dead
			/// state. Later calls return updateDedAnim until it reports done. An id found in
			/// neither group ends the event at once.
			/// </summary>
			public override bool main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				if (activeCheck(manager) == false)
				{
					return true;
				}

				// Caching the unit in temp makes setDedState run only once.
				if( temp == null )
				{
					temp = (BattleUnitV3)((UnitManagerV3)manager).getUnitToID( 1, target );
					if( temp == null )
					{
						temp = (BattleUnitV3)((UnitManagerV3)manager).getUnitToID( 0, target );
						if( temp == null )		return true;
						temp.setDedState();
					}
					else
					{
						temp.setDedState();
					}
				}
				
				return temp.updateDedAnim();
			}
		}
		///////////////////////////////////////////////
		///////////////カーソル表示・非表示/////////////////////
		public class	CursorEventV3 : ScriptEventBaseV3
		{
			public bool	m_flag;

			public	CursorEventV3( bool on )
			{
				m_flag = on;
			}

			/// <summary>
			/// Sets the label's cursor flag and finishes in the same frame.
			/// </summary>
			public override bool	main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				if (activeCheck(manager) == false)
				{
					return true;
				}
				scrip.m_cursor = m_flag;
				return true;
			}
		}
		/// <summary>
		/// Fades a full-screen color in. The effect is registered in the constructor, before main
		/// ever runs, and main only advances its alpha.
		/// </summary>
		public class	EffectDrawEventV3 : ScriptEventBaseV3
		{
			private EventFadeOutV3	effect;
			private int		effect_type;
			public	class	EventFadeOutV3 : BattleScene.EventEffectBaseObject
			{
				/// <summary>
				/// count rises by about 1/60 per main call, so the alpha reaches 1 after about 60
				/// calls.
				/// </summary>
				float		count = 0;
				float		update_param = 0.016666668f;
				public	Color	color;
				
				public bool		main()
				{
					count += update_param;
					color.a = count;
					if( count >= 1 )		return true;
					return false;
				}
				
				public override void	draw()
				{
					IRes2DManager.drawSprite( "", 0, 0, IResSceneManager.DrawWindowWidth, IResSceneManager.DrawWindowHeight, 0, Matrix44.identity(), color, 0, 0, 0, 0 );
				}
				public override bool exit()
				{
					return base.exit();
				}
			}
			
			/// <summary>
			/// Type 1 gives black and type 2 white. Other types keep the default color, whose
			/// channels are zero, and main sets only the alpha.
			/// </summary>
			public	EffectDrawEventV3( int type )
			{
				effect_type = type;
				
				effect = new EventFadeOutV3();

				switch( type )
				{
				case 0:
					break;
				case 1:
					effect.color = new Color( 0, 0, 0, 0 );
					break;
				case 2:
					effect.color = new Color( 1, 1, 1, 0 );
					break;
				}
				
				BattleScene.addBattleEffect( effect );
			}

			public override bool main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				if( activeCheck( manager ) == false )		return true;
				
				if( effect == null )	return true;
				return effect.main();
			}
		}
		/// <summary>
		/// Shows a 720x480 picture as a battle effect with priority 10. It stays on screen until an
		/// ImageDrawOutEventV3 with the same number removes it.
		/// </summary>
		public class	ImageDrawEventV3 : ScriptEventBaseV3
		{
			private ImageDrawV3	effect;
			
			public	class	ImageDrawV3 : BattleScene.EventEffectBaseObject
			{
				public int		number = 0;
				public string	image_name = string.Empty;

				public override void	draw()
				{
					// Translating by the camera's y offset keeps the picture fixed on screen as
					// the view scrolls.
					IRes2DManager.drawSprite( image_name,
					                         0, 0,
					                         720,
					                         480,
					                         0,
					                         Matrix44.createTranslate( 0, IResSceneManager.getCameraOffset().y, 0 ), 
					                         Color.white,
					                         0,
					                         0,
					                         1,
					                         1 );

				}
				public override bool exit()
				{
					return base.exit();
				}
				public override int priority()
				{
					return 10;
				}
			}
			
			public	ImageDrawEventV3( int image )
			{
				effect = new ImageDrawV3();
				effect.number = image;
				// The number is zero-padded to three digits, e.g. 7 gives battle_image_007.png.
				effect.image_name = GameResourcesRoot.TEXTURE_PATH + "battle/image/battle_image_" + string.Format( "{0:000}", image ) + ".png";
			}

			/// <summary>
			/// Adds the effect each time main runs and finishes at once.
			/// </summary>
			public override bool main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				if( activeCheck( manager ) == false )		return true;
				
				BattleScene.addBattleEffect( effect );
				
				return true;
			}
		}

		public class	ImageDrawOutEventV3 : ScriptEventBaseV3
		{
			private int		number = 0;
			
			public	ImageDrawOutEventV3( int image )
			{
				number = image;
			}
			
			public override bool main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				if( activeCheck( manager ) == false )		return true;

				List<BattleScene.EventEffectBaseObject>	list = BattleScene.getEventEffectList();
				
				// Removes every matching picture, not just the first. The i-- after RemoveAt keeps
				// the index on the element that shifted down.
				for( int i=0; i<list.Count; i++ )
				{
					// Compares the exact type, so subclasses of ImageDrawV3 are not matched.
					if( list[i].GetType() == typeof( ImageDrawEventV3.ImageDrawV3 ) &&
					   ((ImageDrawEventV3.ImageDrawV3)list[i]).number == number )
					{
						list.RemoveAt( i );
						i--;
					}
				}
				
				return true;
			}
		}
		/// <summary>
		/// Fades an overlay in over about one second of real time, or at once on touch. The overlay
		/// stays in the effect list when finished, so a later FadeInEventV3 can find it and fade it
		/// back out.
		/// </summary>
		public class	FadeOutEventV3 : ScriptEventBaseV3
		{
			private FadeOutEventV3.FadeDrawV3	effect;
			private bool						addFlag = false;
			
			public	class	FadeDrawV3 : BattleScene.EventEffectBaseObject
			{
				public Color	color;
				public float	time = 0;

				/// <summary>
				/// The alpha is rewritten from time on every draw, so setting time is enough to
				/// change the overlay.
				/// </summary>
				public override void	draw()
				{
					color.a = time;
					IRes2DManager.drawSprite( "",
					                         0,
					                         0,
					                         IResSceneManager.DrawWindowWidth,
					                         IResSceneManager.DrawWindowWidth,
					                         -1,
					                         Matrix44.createTranslate( IResSceneManager.getCameraOffset().x+IResSceneManager.DrawWindowWidth, IResSceneManager.getCameraOffset().y+IResSceneManager.DrawWindowHeight, 0 ), 
					                         color,
					                         0,
					                         0,
					                         1,
					                         1 );
				}
				
				/// <summary>
				/// Advances by real frame time and clamps at 1, reporting done on the frame it
				/// passes 1.
				/// </summary>
				public bool main()
				{
					time+= Time.deltaTime;
					if( time > 1 )
					{
						time = 1;
						return true;
					}
					return false;
				}
				public override bool exit()
				{
					return base.exit();
				}
			}
			
			public	FadeOutEventV3( int image )
			{
				effect = new FadeOutEventV3.FadeDrawV3();
				// 1 gives white and 2 black. Other values keep the default color with zero RGB,
				// which draw makes opaque black as time rises.
				switch( image )
				{
				case 0:
					break;
				case 1:
					effect.color = Color.white;
					break;
				case 2:
					effect.color = Color.black;
					break;
				}
			}
			
			public override bool main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				if( activeCheck( manager ) == false )		return true;
				
				// addFlag makes sure the overlay is registered once, even though main runs every
				// frame.
				if( addFlag==false )
				{
					BattleScene.addBattleEffect( effect );
					addFlag = true;
				}
				
				// Setting time to 1 means the following effect.main pushes it past 1, so the fade
				// finishes this frame.
				if( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH )
				{
					effect.time = 1;
				}

				return effect.main();
			}
		}
		
		/// <summary>
		/// Undoes FadeOutEventV3: lowers the first FadeDrawV3's time by frame time, or zeroes it on
		/// touch, and at 0 removes the overlay. With no overlay in the list, the event finishes at
		/// once.
		/// </summary>
		public class	FadeInEventV3 : ScriptEventBaseV3
		{
			private FadeOutEventV3.FadeDrawV3	fadeEffect;
			
			public override bool main( IResInput input, UnitManager manager, LabelObjectV3 scrip )
			{
				if( activeCheck( manager ) == false )		return true;
				
				if( fadeEffect == null )
				{
					List<BattleScene.EventEffectBaseObject>	list = BattleScene.getEventEffectList();
					
					for( int i=0; i<list.Count; i++ )
					{
						// Exact type match. Only the first overlay found is faded.
						if( list[i].GetType() == typeof( ScriptManagerV3.LabelObjectV3.FadeOutEventV3.FadeDrawV3 ) )
						{
							fadeEffect = (FadeOutEventV3.FadeDrawV3)list[i];
							break;
						}
					}
				}
				
				if( fadeEffect == null )	return true;
				
				fadeEffect.time -= Time.deltaTime;
				
				if( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH )
				{
					fadeEffect.time = 0;
				}

				if( fadeEffect.time <= 0 )
				{
					fadeEffect.time = 0;
					BattleScene.getEventEffectList().Remove( fadeEffect );
					return true;
				}
				return false;
			}
		}
		
		//////////////////////////////////////////
		public SpriteAnimeObject		m_anim = new SpriteAnimeObject();
		/// <summary>
		/// Portrait texture path, set by MessageOpenEventV3.
		/// </summary>
		public string					path = string.Empty;
		/// <summary>
		/// Horizontal slide of the message window: 720 is hidden, 0 is fully shown, and draw skips
		/// everything at 720 or more.
		/// </summary>
		public float					offset = 720;
		public bool						window_upper = false;	//ウィンドウの表示位置をうえにうつす。
		/// <summary>
		/// Null when the label had no camera or camera_id command.
		/// </summary>
		public CameraDataV3				m_cameraData;
		
		//ラベルオブジェクトの作成
		public	LabelObjectV3( string name, List<ScriptEventBaseV3> list, CameraDataV3 camera )
		{
			// Loads the window animation and places it at the hidden offset, shifted by the same
			// base used in main and draw, at depth -20.
			m_name = name;
			m_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");      
			m_anim.ChangeSeq(0);
			m_anim.m_pos.x = offset;
			m_anim.m_pos.x += (BattleSceneV3.v3_width - 720+80);
			m_anim.m_pos.z = -20;
			m_anim.Update();
			m_cameraData = camera;
			m_list = list;
		}
		
		/// <summary>
		/// Appended events run after all events already queued.
		/// </summary>
		public void	addEvent( ScriptEventBaseV3 sv )
		{
			m_list.Add( sv );
		}

		////////////////
		public bool	isEnd()
		{
			// An empty queue means the label is finished. ScriptManagerV3.main then removes it.
			return m_list.Count == 0;
		}
		////////////////
		public string	m_name = string.Empty;
		
		public string	m_charaName = string.Empty;
		
		/// <summary>
		/// Unit the label follows to choose the window position, -1 for none. break_unit labels
		/// start with their unit id here.
		/// </summary>
		public int		m_target_id = -1;

		public int		m_corsorTarget = -1;
		/// <summary>
		/// Set by cursor_on and cursor_off.
		/// </summary>
		public bool		m_cursor = false;
		public BattleUnitV3	m_targetUnit;
		/// <summary>
		/// Copied from the manager on every main call.
		/// </summary>
		public float	m_cameraOffset = 0;

		private	List<ScriptEventBaseV3>	m_list = new List<ScriptEventBaseV3>();

		/// <summary>
		/// Consumes strs destructively: each command removes itself and its arguments. A bad number
		/// or running out of tokens throws, and the whole label becomes null. With skip, window,
		/// message, explosion and cursor commands are dropped, while camera, sound, wait, fade and
		/// image events are still built.
		/// </summary>
		static public	LabelObjectV3 createObject( string name, List<string> strs, int exid, bool skip=false )
		{
			try
			{
			{
				List<ScriptEventBaseV3>	list = new List<ScriptEventBaseV3>();
				CameraDataV3			data = null;
				// False until the first camera_id, so only that first one is built with m_enable
				// false.
				bool					set = false;

				byte					activeType = 0;
				int						activeID = -1;
				
				while( strs.Count > 0 )
				{
					string	command = strs[0];
					strs.RemoveAt(0);
					
					// Reset for each command, so an activecheck prefix applies only to the command
					// right after it.
					activeType = 0;
					activeID = -1;

					// Syntax is activecheck, id, optional yes or no, then the command. yes gives
					// type 1 (alive only) and no gives type 2 (dead only). Without either, type
					// stays 0 and the check is off. For example, "activecheck,5,no,msg,Hi" shows
					// Hi only while unit 5 has HP of 0 or less.
					if( command == "activecheck" )
					{
						activeID = int.Parse( strs[0] );
						strs.RemoveAt(0);
						if( strs[0] == "no" )
						{
							activeType = 2;
							strs.RemoveAt(0);
						}
						else
						if( strs[0] == "yes" )
						{
							activeType = 1;
							strs.RemoveAt(0);
						}
						command = strs[0];
						strs.RemoveAt(0);
					}
					
					if (command == "window_in")
					{
						if( skip == false )
						{
							list.Add( new MessageOpenEventV3(int.Parse(strs[0])) );
							list[list.Count-1].checkType = activeType;
							list[list.Count-1].checkUnitID = activeID;
						}
						strs.RemoveAt(0);
					}
					else
					if (command == "msg")
					{
						if( skip == false )
						{
							list.Add( new MessageDrawEventV3(strs[0]) );
							list[list.Count-1].checkType = activeType;
							list[list.Count-1].checkUnitID = activeID;
						}
						strs.RemoveAt(0);
					}
					else
					if (command == "window_out")
					{
						if( skip == false )
						{
							list.Add( new MessageCloseEventV3() );
							list[list.Count-1].checkType = activeType;
							list[list.Count-1].checkUnitID = activeID;
						}
					}
					else
					if (command == "camera")
					{
						// Two floats read in invariant culture, width then height. Only the
						// label's camera data is seeded here, with target -1 and offset equal to
						// the height. No event is queued.
						CameraEventV3	ev = new CameraEventV3(float.Parse(strs[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(strs[1], System.Globalization.CultureInfo.InvariantCulture));
									
						if( data == null )
						{
							data = new CameraDataV3();
							data.target = ev.target_id;
							data.offset = ev.m_height;
						}

						strs.RemoveAt(0);
						strs.RemoveAt(0);
					}
					else
					if (command == "camera_id")
					{
						// Queued as an event. Camera data seeded here gets the unit id and an
						// offset of 0, since this constructor leaves m_height unset.
						CameraEventV3	ev = new CameraEventV3(int.Parse(strs[0]), set );
						set = true;
						
						list.Add( ev );
						list[list.Count-1].checkType = activeType;
						list[list.Count-1].checkUnitID = activeID;
						

						if( data == null )
						{
							data = new CameraDataV3();
							data.target = ev.target_id;
							data.offset = ev.m_height;
						}

						strs.RemoveAt(0);
					}
					else
					if (command == "play_bgm")
					{
						list.Add( new BGMPlayEventV3( int.Parse(strs[0]) ) );
						list[list.Count-1].checkType = activeType;
						list[list.Count-1].checkUnitID = activeID;
						strs.RemoveAt(0);
					}
					else
					if (command == "play_se")
					{
						list.Add( new SEPlayEventV3( int.Parse(strs[0]) ) );
						list[list.Count-1].checkType = activeType;
						list[list.Count-1].checkUnitID = activeID;
						strs.RemoveAt(0);
					}
					else
					if (command == "wait")
					{
						list.Add( new WaitEventV3( int.Parse(strs[0]) ) );
						list[list.Count-1].checkType = activeType;
						list[list.Count-1].checkUnitID = activeID;
						strs.RemoveAt(0);
					}
					else
					if (command == "explosion")
					{
						if( skip == false )
						{
							// Takes no argument: the unit comes from exid.
							ExplosionEventV3	expode = new ExplosionEventV3( exid );
							list.Add( expode );
							list[list.Count-1].checkType = activeType;
							list[list.Count-1].checkUnitID = activeID;
						}
					}
					else
					if (command == "cursor_on")
					{
						if( skip == false )
						{
							list.Add( new CursorEventV3( true ) );
							list[list.Count-1].checkType = activeType;
							list[list.Count-1].checkUnitID = activeID;
						}
					}
					else
					if (command == "cursor_off")
					{
						if( skip == false )
						{
							list.Add( new CursorEventV3( false ) );
							list[list.Count-1].checkType = activeType;
							list[list.Count-1].checkUnitID = activeID;
						}
					}
					else
					if (command == "fade_in")
					{
						FadeInEventV3	basic = new FadeInEventV3();
						list.Add( basic );
						list[list.Count-1].checkType = activeType;
						list[list.Count-1].checkUnitID = activeID;
					}
					else
					if (command == "fade_out")
					{
						FadeOutEventV3	basic = new FadeOutEventV3(int.Parse(strs[0]));
						list.Add( basic );
						list[list.Count-1].checkType = activeType;
						list[list.Count-1].checkUnitID = activeID;
					}
					else
					if (command == "image_in")
					{
						ImageDrawEventV3	basic = new ImageDrawEventV3(int.Parse(strs[0]));
						strs.RemoveAt(0);
						list.Add( basic );
						list[list.Count-1].checkType = activeType;
						list[list.Count-1].checkUnitID = activeID;
					}
					else
					if (command == "image_out")
					{
						ImageDrawOutEventV3	basic = new ImageDrawOutEventV3(int.Parse(strs[0]));
						strs.RemoveAt(0);
						list.Add( basic );
						list[list.Count-1].checkType = activeType;
						list[list.Count-1].checkUnitID = activeID;
					}
				}
				return new LabelObjectV3(name, list, data );
			}
			}
			catch( System.Exception )
			{
			// Any parse error discards the whole label. The constructor skips null results.
			return null;
			}
		}
		
		/// <summary>
		/// Places the window animation while it is visible, copies the camera offset, resolves or
		/// tracks the target unit, then runs events from the head. Returns true while an event
		/// still needs frames, and false once the queue has emptied during this call.
		/// </summary>
		public bool		main(IResInput input, UnitManager manager )
		{
			if( offset < 720 )
			{
				if( window_upper )
				{
					// -240 matches the upper text rows drawn by MessageDrawEventV3 and draw.
					m_anim.m_pos.y = -240;
				}
				else
				{
					m_anim.m_pos.y = 0;
				}
				m_anim.m_pos.x = offset;
				m_anim.m_pos.x += (BattleSceneV3.v3_width - 720+80);
				m_anim.Update();
			}
			
			m_cameraOffset = manager.m_offset;
			
			// The unit is resolved lazily, group 1 before group 0, and looked up again each frame
			// until found.
			if( m_targetUnit == null && m_target_id != -1 )
			{
				m_targetUnit = (BattleUnitV3)(((UnitManagerV3)manager).getUnitToID( 1, m_target_id ));
				if( m_targetUnit == null )	m_targetUnit = (BattleUnitV3)(((UnitManagerV3)manager).getUnitToID( 0, m_target_id ));
			}
			else
			if( m_targetUnit != null )
			{
				// A unit in state 4 drops the target, and window_upper keeps its last value.
				if( m_targetUnit.m_state == 4 )
				{
					m_target_id = -1;
					m_targetUnit = null;
				}
				else
				if( m_targetUnit.m_pos.y > 760 )
				{
					window_upper = true;
				}
				else
				{
					window_upper = false;
				}
			}
			
			// Finished events are removed and the loop goes on in the same frame, so a run of
			// instant events (sound, cursor, image) all complete at once. The first unfinished
			// event returns true and blocks everything behind it.
			for( int i=0; i<m_list.Count; i++ )
			{
				if( m_list[i].main( input, manager,this ) )
				{
					m_list.RemoveAt( i );
					i--;
				}
				else
				{
					return true;
				}
			}
			return false;
		}
		
		public void		draw()
		{
			// The whole window, including head-event text, is hidden while offset is 720 or more.
			if( offset >= 720 )		return;
			
			// Only the head event draws, so message text shows only while a MessageDrawEventV3 is
			// first in line.
			if( m_list.Count > 0 )		m_list[0].draw();
			
			m_anim.Draw();
			int		add = 0;
			
			// The name and portrait move up 240 together with the window.
			if( window_upper )		add = -240;
			int	ofs = (BattleSceneV3.v3_width - 720+80);
			IRes2DManager.drawText( m_charaName, offset + ofs + 36, 336+add, -51, Color.black, 10, 10, TextAnchor.UpperLeft );
			IRes2DManager.drawText( m_charaName, offset + ofs + 35, 335+add, -51, Color.white, 10, 10, TextAnchor.UpperLeft );
			IRes2DManager.drawSprite( path, -240, -240, 0, 0, -20, Matrix44.createTranslate( offset + 720 + ofs-80, 470+add, 0 ), 1, 1, 1, 1, 0, 0, 1, 1 );
		}


		////////////////////
		////////////////////
		public CameraDataV3	getCameraData()
		{
			return m_cameraData;
		}
	}

	/// <summary>
	/// Labels in file order. Lookups by name always use the first match, so duplicate names beyond
	/// the first are never run.
	/// </summary>
	protected List<ScriptManagerV3.LabelObjectV3>	m_label = new List<ScriptManagerV3.LabelObjectV3>();
	public string m_mapImage = string.Empty;
	public string m_mapImageObject = string.Empty;
	/// <summary>
	/// Default battle time unless a game_time command overrides it.
	/// </summary>
	public int game_time = 180;

	////////////――――――――｜
	////////////			｜スクリプトファイルを解析し、内容をマップに記録
	////////////――――――――｜
	public ScriptManagerV3(){
	}

	//csv : CSVファイル。　
	public ScriptManagerV3( string csv, bool skip = false )
	{
		// A null file leaves the manager with no labels and default settings.
		byte[]			array = FileLoader.load( csv );
		if( array == null )		return;
		
		// Skips the first two bytes (the UTF-16 byte order mark) and decodes the rest as
		// little-endian UTF-16.
		string				str = System.Text.Encoding.Unicode.GetString( array, 2, array.Length-2 );
		str = str.Replace( "\"", string.Empty );
		// Quotes are removed first, then each cell and line break becomes its own token, so a
		// comma inside a quoted cell also splits it.
		List<string>			strs = new List<string>( str.Split( new char[]{',','\r','\n'} ) );
		for( int i=0; i<strs.Count; i++ )
		{
			// CRLF line ends leave empty tokens between \r and \n, and these are removed here.
			if( strs[i].Length == 0 )
			{
				strs.RemoveAt( i );
				i--;
				continue;
			}
			
			// A literal backslash-n in the file becomes a real line break for message text.
			strs[i] = strs[i].Replace( "\\n", "\n" );

			// Only the token containing "//" is dropped, not the rest of its line.
			if( strs[i].Contains( "//" ) )
			{
				strs.RemoveAt(i);
				i--;
			}
		}
		while( strs.Count != 0 )
		{
			string	command = strs[0];
			// Form is label, name, commands, then label_end. Without label_end the gathered tokens
			// are discarded and the outer loop ends on the empty list.
			if( command == "label" )
			{
				List<string>			strs2 = new List<string>();
				strs.RemoveAt(0);
				string foo = strs[0];

				strs.RemoveAt(0);
				while( strs.Count != 0 )
				{
					string	com2 = strs[0];
					strs.RemoveAt(0);
					
					if( com2 == "label_end" )
					{
						LabelObjectV3	foo1 = LabelObjectV3.createObject(foo, strs2, 0, skip );
						if( foo1 != null )
						{
							m_label.Add(foo1);
						}
						break;
					}
					else
					{
						strs2.Add(com2);
					}
				}
			}
			else
			if( command == "break_unit" )
			{
				List<string>			strs2 = new List<string>();
				strs.RemoveAt(0);
				int		explid = int.Parse( strs[0] );
				string	foo = "break_unit_" + string.Format( "{0:00}", (int.Parse( strs[0] )) );
				int		id = int.Parse( strs[0] );

				strs.RemoveAt(0);
				while( strs.Count != 0 )
				{
					string	com2 = strs[0];
					strs.RemoveAt(0);
					
					if( com2 == "break_unit_end" )
					{
						LabelObjectV3	foo1 = LabelObjectV3.createObject(foo, strs2, explid, skip );
						if( foo1 != null )		foo1.m_target_id = id;
						if( foo1 != null && skip == false )		m_label.Add(foo1);
						break;
					}
					else
					{
						strs2.Add(com2);
					}
				}
			}
			else
			if( command == "skill_comb" )
			{
				// Tokens up to skill_comb_end go to BattleScene.setEnemySkillCombination. Without
				// the end keyword it is never called.
				List<string>	dataArray = new List<string>();

				strs.RemoveAt(0);
				while( 0 != strs.Count )
				{
					string str2 = strs[0];
					strs.RemoveAt(0);
					if( str2 == "skill_comb_end" )
					{
						BattleScene.setEnemySkillCombination( dataArray );
						break;
					}
					dataArray.Add(str2);
				}
			}
			else
			if( command == "map_image" )
			{
				// Single-value settings consume the keyword, then take the next token as the
				// value.
				strs.RemoveAt(0);
				m_mapImage = strs[0];
				strs.RemoveAt(0);
			}
			else
			if( command == "map_object_name" )
			{
				strs.RemoveAt(0);
				m_mapImageObject = strs[0];
				strs.RemoveAt(0);
			}
			else
			if( command == "map_object_x" )
			{
				strs.RemoveAt(0);
				m_mapObjectX = int.Parse( strs[0] );
				strs.RemoveAt(0);
			}
			else
			if( command == "map_object_y" )
			{
				strs.RemoveAt(0);
				m_mapObjectY = int.Parse( strs[0] );
				strs.RemoveAt(0);
			}
			else
			if( command == "win_text" )
			{
				strs.RemoveAt(0);
				win_text = strs[0];
				strs.RemoveAt(0);
			}
			else
			if( command == "lose_text" )
			{
				strs.RemoveAt(0);
				lose_text = strs[0];
				strs.RemoveAt(0);
			}
			else
			if( command == "game_time" )
			{
				strs.RemoveAt(0);
				game_time = int.Parse( strs[0] );
				strs.RemoveAt(0);
			}
			else
			{
				// Unknown tokens are skipped one at a time, so stray text between blocks is
				// ignored.
				strs.RemoveAt(0);
				continue;
			}
		}	
	}
	////////////――――――――｜
	public bool		main( string label, IResInput input, UnitManager manager )
	{
		// Runs the first label with this name. Returns true while it still needs frames. When it
		// finishes with an empty queue, the label is removed, so isLabel and isActive then report
		// false for that name. An unknown name returns false.
		for( int i=0; i<m_label.Count; i++ )
		{
			if( m_label[i].m_name == label )
			{
				if( m_label[i].main(input,manager) )	return true;
				if( m_label[i].isEnd() )
				{
					m_label.RemoveAt(i);
					return false;
				}
				return false;
			}
		}
		return false;
	}
	////////////――――――――｜
	public void		draw( string label )
	{
		// Draws only the first label with this name, and does nothing if none exists.
		for( int i=0; i<m_label.Count; i++ )
		{
			if( m_label[i].m_name == label )
			{
				m_label[i].draw();
				return;
			}
		}
	}
	////////////
	////////////
	////////////
	public bool		isActive( string label )
	{
		// False both for an unknown name and for a label whose queue is empty.
		for( int i=0; i<m_label.Count; i++ )
		{
			if( m_label[i].m_name == label )
			{
				return m_label[i].isEnd() == false;
			}
		}
		return false;
	}
	////////////
	////////////
	////////////
	public LabelObjectV3.CameraDataV3		getCameraInfo( string label )
	{
		// Null when no label has this name or the label had no camera command.
		for( int i=0; i<m_label.Count; i++ )
		{
			if( m_label[i].m_name == label )
			{
				return m_label[i].m_cameraData;
			}
		}
		return null;
	}
	////////////
	////////////
	////////////
	public void				addScriptEvent( string label, LabelObjectV3.ScriptEventBaseV3 ev )
	{
		// Appends to the first label with this name. The event is dropped when no label matches.
		for( int i=0; i<m_label.Count; i++ )
		{
			if( m_label[i].m_name == label )
			{
				m_label[i].addEvent( ev );
				return;
			}
		}
	}
	////////////
	////////////
	////////////
	public bool		isLabel( string label )
	{
		// True only while a label with this name is still stored. Finished labels are removed by
		// main.
		for( int i=0; i<m_label.Count; i++ )
		{
			if( m_label[i].m_name == label )	return true;
		}
		return false;
	}
}
