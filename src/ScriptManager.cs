/*
 * Loads a battle event script from a UTF-16 CSV file and turns it into named labels, each holding
 * a queue of script events that play one after another across frames. The constructor splits the
 * file into tokens and reads top-level blocks such as label, break_unit and skill_comb.
 * LabelObject.createObject turns one block's tokens into event objects. Callers then drive a label
 * by name through main and draw each frame. Events share state through the LabelObject passed to
 * them: the window slide offset, which side the window is on, the target unit and the cursor flag.
 * Some events also add effects to BattleScene's effect list, where they stay until a later event
 * removes them.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using System.Collections.Generic;
using System.Text;


public class ScriptManager
{
	/// <summary>
	/// One playable script block: the message window animation, speaker name and portrait, the
	/// camera seed data, and the queue of events still to run.
	/// </summary>
	public class LabelObject
	{           // ラベルごとの情報

		/// <summary>
		/// ScriptManager looks labels up by this name, and CameraEvent treats the name "game_start"
		/// as always allowed to move the camera.
		/// </summary>
		public string m_name = string.Empty;
		public string m_charaName = string.Empty;
		/// <summary>
		/// Chosen from the target unit's y position (above 760 means upper). It moves the window
		/// animation, name text, portrait and message text to the top half of the screen.
		/// </summary>
		public bool window_upper = false;
		public CameraData m_cameraData = null;      // ラベルごとのカメラ位置情報
		// テキストの方向情報
		public int m_target_id = -1;

		public bool m_cursor = false;
		/// <summary>
		/// Resolved lazily in main from m_target_id. It is used for the selection cursor and to
		/// pick the window side.
		/// </summary>
		public BattleUnit m_targetUnit = null;
		/// <summary>
		/// Copy of manager.m_offset taken each main call, so draw can turn the unit's world y into
		/// screen y for the cursor.
		/// </summary>
		public float m_cameraOffset = 0;

		public int m_corsorTarget = -1;

		/// <summary>
		/// Window frame animation; its x follows offset and its y follows window_upper.
		/// </summary>
		public SpriteAnimeObject m_anim = new SpriteAnimeObject();
		/// <summary>
		/// Portrait texture path, set by MessageOpenEvent from the character id.
		/// </summary>
		public string path = string.Empty;
		/// <summary>
		/// Horizontal slide position of the window: 720 is fully off to the right, 0 is fully
		/// shown. draw skips everything while it is 720 or more.
		/// </summary>
		public float offset = 720f; // ウィンドウのx到達点

		/// <summary>
		/// Pending events; the head is the one currently running, and finished events are removed
		/// from the front.
		/// </summary>
		private List<ScriptEventBase> m_list = new List<ScriptEventBase>();   // 処理内容
		
		/// <summary>
		/// Starts the window animation at x = 720, so a new label begins with its window off-screen
		/// until a MessageOpenEvent slides it in.
		/// </summary>
		public LabelObject( string name, List<ScriptEventBase> list, CameraData camera )
		{
			m_name = name;
			m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
			m_anim.ChangeSeq(0);
			m_anim.m_pos.x = offset;
			m_anim.Update();
			m_cameraData = camera;
			this.m_list = list;
		}
		public void addEvent( ScriptEventBase sv )
		{
			this.m_list.Add(sv);
		}

		/// <summary>
		/// True once every queued event has finished; ScriptManager.main then drops the label.
		/// </summary>
		public bool isEnd()
		{
			return this.m_list.Count == 0;
		}

		/// <summary>
		/// Consumes tokens from strs (the list is emptied) and builds the event queue. exid is the
		/// unit id used by explosion events. With skip set, window, message, explosion and cursor
		/// commands are parsed but not queued, while camera, sound, wait, fade and image commands
		/// are still queued.
		/// </summary>
		public static LabelObject createObject( string name , List<string> strs, int exid, bool skip = false )
		{
			try
			{

				List<ScriptEventBase> list = new List<ScriptEventBase>();
				CameraData camera_info = null;
				bool move_camera = false;

				// ラベル内文章を順番に見ていく
				while ( strs.Count > 0 )
				{

					// 0 means unconditional; an activecheck prefix sets 1 (run only while the
					// unit's HP is above 0) or 2 (run only when its HP is 0 or less).
					byte checkType = 0;
					int checkID = -1;

					string buff = strs[0];
					strs.RemoveAt(0);

					// もし該当のユニットが生きているかの判定
					if (buff == "activecheck")
					{
						// Example: tokens activecheck, 5, no, msg, Hello make the msg event run
						// only if unit 5 has HP 0 or less. If neither yes nor no follows,
						// checkType stays 0 and the condition is ignored.
						checkID = int.Parse(strs[0]);
						strs.RemoveAt(0);

						if( strs[0] == "no" )
						{
							checkType = 2;
							strs.RemoveAt(0);
						}
						else if (strs[0] == "yes")
						{
							checkType = 1;
							strs.RemoveAt(0);
						}

						// The token after the condition is the real command, handled by the
						// branches below.
						buff = strs[0];
						strs.RemoveAt(0);

					}

					// ウィンドウ出現情報
					if ( buff == "window_in" )
					{

						// The character id argument is removed even when skipping, so the token
						// stream stays aligned.
						if (!skip)
						{
							list.Add(new MessageOpenEvent(int.Parse(strs[0])));
							list[list.Count - 1].checkType = checkType;
							list[list.Count - 1].checkUnitID = checkID;
						}
						strs.RemoveAt(0);
					}
					// メッセージ情報
					else if ( buff == "msg" )
					{
						if (!skip)
						{
                            list.Add(new MessageDrawEvent(strs[0]));
                            list[list.Count - 1].checkType = checkType;
                            list[list.Count - 1].checkUnitID = checkID;
						}
                        strs.RemoveAt(0);

					}
					// ウィンドウ終了情報
					else if ( buff == "window_out" )
					{
						if (!skip)
						{
							list.Add(new MessageCloseEvent());
                            list[list.Count - 1].checkType = checkType;
                            list[list.Count - 1].checkUnitID = checkID;
						}
					}

					// カメラ移動(座標遷移) 
					else if ( buff == "camera" )
					{
						// Takes two floats read with invariant culture. No event is queued: the
						// values only seed camera_info, when it is still unset, with target -1 and
						// offset equal to the second number.
						CameraEvent ce = new CameraEvent(float.Parse(strs[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(strs[1], System.Globalization.CultureInfo.InvariantCulture));
						if (camera_info == null)
						{
							camera_info = new CameraData();
							camera_info.target = ce.target_id;
							camera_info.offset = ce.m_height;
						}
						strs.RemoveAt(0);
						strs.RemoveAt(0);
					}
					// カメラ移動(ターゲット固定) 
					else if ( buff == "camera_id" )
					{
                        // move_camera is false for the first camera_id in a label and true for
                        // later ones. So the first one moves the camera only in the "game_start"
                        // label, while later ones always move it.
                        CameraEvent ce = new CameraEvent(int.Parse(strs[0]), move_camera);
						move_camera = true;
                        list.Add(ce);
                        list[list.Count - 1].checkType = checkType;
                        list[list.Count - 1].checkUnitID = checkID;

						if (camera_info == null)
						{
							camera_info = new CameraData();
							camera_info.target = ce.target_id;
							camera_info.offset = ce.m_height;
						}
                        strs.RemoveAt(0);
					}
					// BGM再生
					else if ( buff == "play_bgm" )
					{
						list.Add(new BGMPlayEvent(int.Parse(strs[0])));
                        list[list.Count - 1].checkType = checkType;
                        list[list.Count - 1].checkUnitID = checkID;

                        strs.RemoveAt(0);
					}
					// SE再生
					else if (buff == "play_se")
					{
						list.Add(new SEPlayEvent(int.Parse(strs[0])));
                        list[list.Count - 1].checkType = checkType;
                        list[list.Count - 1].checkUnitID = checkID;

                        strs.RemoveAt(0);
					}
					// 指定秒数止める
					else if ( buff == "wait" )
					{
						// The argument is scaled by WaitEvent's constructor, not used as a raw
						// frame count.
						list.Add(new WaitEvent(int.Parse(strs[0])));
                        list[list.Count - 1].checkType = checkType;
                        list[list.Count - 1].checkUnitID = checkID;

                        strs.RemoveAt(0);
					}
					// 爆破エフェクト
					else if (buff == "explosion")
					{
						if (!skip)
						{
							// Every explosion in a label targets the exid passed in, not an id
							// from the script line.
							list.Add(new ExplosionEvent( exid ));
                            list[list.Count - 1].checkType = checkType;
                            list[list.Count - 1].checkUnitID = checkID;

                        }
					}

					// 選択カーソル
					else if (buff == "cursor_on")
					{
						if ( ! skip)
						{
							list.Add(new CursorEvent(true));
                            list[list.Count - 1].checkType = checkType;
                            list[list.Count - 1].checkUnitID = checkID;

                        }
					}
					// 選択カーソル
					else if (buff == "cursor_off")
					{
						if (!skip)
						{
							list.Add(new CursorEvent(false));
                            list[list.Count - 1].checkType = checkType;
                            list[list.Count - 1].checkUnitID = checkID;

                        }
					}
					// エフェクトのフェードインを追加
					else if (buff == "fade_in")
					{
						FadeInEvent fo = new FadeInEvent();

						list.Add(fo);
                        list[list.Count - 1].checkType = checkType;
                        list[list.Count - 1].checkUnitID = checkID;
                    }
					// エフェクトのフェードアウトを追加
					else if (buff == "fade_out")
					{
						FadeOutEvent fo = new FadeOutEvent(int.Parse(strs[0]));

						list.Add(fo);
                        list[list.Count - 1].checkType = checkType;
                        list[list.Count - 1].checkUnitID = checkID;
                    }
					// 演出描画追加(描画開始)
					else if (buff == "image_in")
					{
                        // The image number both selects the file and tags the effect, so image_out
                        // with the same number can remove it.
                        ImageDrawEvent fo = new ImageDrawEvent(int.Parse(strs[0]));
						strs.RemoveAt(0);
						list.Add(fo);
                        list[list.Count - 1].checkType = checkType;
                        list[list.Count - 1].checkUnitID = checkID;
                    }
					// 演出描画追加(描画終了)
					else if (buff == "image_out")
					{
                        ImageDrawOutEvent fo = new ImageDrawOutEvent(int.Parse(strs[0]));
						strs.RemoveAt(0);
						list.Add(fo);
                        list[list.Count - 1].checkType = checkType;
                        list[list.Count - 1].checkUnitID = checkID;
                    }

					else
					{
                        // Unknown tokens are dropped and parsing carries on with the next token.
                        continue;
					}
				}

				// camera_info may still be null if the label has no camera or camera_id line.
				return new LabelObject(name, list, camera_info);
			}
			catch ( System.Exception e )
			{
			}
			// Reached when parsing throws, for example on a bad number or a missing argument at
			// the end of the block. The caller then leaves the label out.
			return null;
		}


		/// <summary>
		/// Per-frame update. It returns true while an event is still running, and false once the
		/// queue is empty.
		/// </summary>
		public bool main( IResInput input, UnitManager manager)
		{

			
			// While the window is on screen or sliding, its animation is moved to the current side
			// and slide position.
			if ( offset < 720f )
			{
				if ( window_upper )
				{
					m_anim.m_pos.y = -240f;
				}
				else
				{
					m_anim.m_pos.y = 0;
				}

				m_anim.m_pos.x = offset;
				m_anim.Update();
			}


			// 論理上オフスを計算
			m_cameraOffset = manager.m_offset;

			// スクリプトカーソルのターゲットが指定されているなら
			if ( m_targetUnit == null && m_target_id != -1 )
			{
				// Looks in army 1 first and falls back to army 0, the same order used by
				// activeCheck and CameraEvent.
				m_targetUnit = manager.getUnitToID(1, m_target_id);
				if ( m_targetUnit == null )
				{
					

					m_targetUnit = manager.getUnitToID(0, m_target_id);
				}
			}
			else if ( m_targetUnit != null)
			{
				// A target whose m_state is 4 is dropped along with its id, which hides the
				// cursor. Otherwise the window side follows the unit's height.
				if ( m_targetUnit.m_state == 4)
				{
					m_target_id = -1;
					m_targetUnit = null;
				}
				else if ( m_targetUnit.m_pos.y > 760f )
				{
					window_upper = true;
				}
				else
				{
					window_upper = false;
				}
			}

			// Runs events from the head. Each one that reports done is removed and the next runs
			// in the same frame, including events appended meanwhile by addEvent.
			for (int i = 0; i < m_list.Count; i++)
			{
				ScriptEventBase obj = m_list[i];

				// イベント処理
				if (obj.main(input, manager, this))
				{
					m_list.RemoveAt(0);
					i--;
				}
				else
				{
					// The head event is still busy; the remaining events wait for later frames.
					return true;
				}
			}


			return false;
		}

		/// <summary>
		/// Draws the head event's content, the cursor, the window frame, the name and the portrait
		/// for the current side and slide position.
		/// </summary>
		public void draw()
		{
			// ウィンドウが飛んでいる時描画しない
			if ( offset >= 720f )
			{
				return ;
			}
            // 通常描画
            if (m_list.Count > 0)
            {
                // Only the head event draws, so a message shows only while it is the running
                // event.
                m_list[0].draw();
            }

			// カーソルがONだったら選択カーソル描画
			if (m_cursor && m_targetUnit != null)
			{
				BattleUnit unit = m_targetUnit;
				// Places the cursor 40 pixels above the target unit, with the camera offset
				// subtracted to convert from world to screen y.
				IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/cursor.png", -16, -40 , 16,0, 0, Matrix44.createTranslate(unit.m_pos.x, unit.m_pos.y - 40 - m_cameraOffset, 0), 1, 1, 1, 1, 0, 0, 1, 1);
			}

			m_anim.Draw();

			// ボード上部にいるときは顔アイコンとテキストも上に
			if ( window_upper )
			{
				// Black text one pixel right and down, then white text on top, gives the name a
				// drop shadow.
				IRes2DManager.drawText(m_charaName, offset + 36, 96, -1, Color.black, 10, 10, TextAnchor.UpperLeft);
				IRes2DManager.drawText(m_charaName, offset + 35, 95, -1, Color.white, 10, 10, TextAnchor.UpperLeft);
				// The portrait moves with offset, so it slides in together with the window.
				IRes2DManager.drawSprite(path, -240f, -240f, 0, 0, -1, Matrix44.createTranslate(offset + 720f, 230f, 0), 1, 1, 1, 1, 0, 0, 1, 1);
			}
			else
			{
				IRes2DManager.drawText(m_charaName, offset + 36, 336, -1, Color.black, 10, 10, TextAnchor.UpperLeft);
				IRes2DManager.drawText(m_charaName, offset + 35, 335, -1, Color.white, 10, 10, TextAnchor.UpperLeft);
				IRes2DManager.drawSprite(path, -240f, -240f, 0, 0, -1, Matrix44.createTranslate(offset + 720f, 470f, 0), 1, 1, 1, 1, 0, 0, 1, 1);
			}




		}


		public CameraData getCameraData()
		{
			return m_cameraData;
		}

		/// <summary>
		/// Initial camera data for a label, taken from the first camera or camera_id line.
		/// </summary>
		public class CameraData
		{
			public int target = -1;
			public float offset;
		}
		// それぞれの処理
		public class ScriptEventBase
		{
            /// <summary>
            /// Set by createObject from an activecheck prefix; see activeCheck.
            /// </summary>
            public byte checkType = 0;
            public int checkUnitID = -1;
            
			/// <summary>
			/// Returns false only when the condition unit exists and fails the HP test. Each
			/// event's main treats false as "finish at once without acting".
			/// </summary>
			public virtual bool activeCheck( UnitManager manager)
			{
				if (checkType == 0 || checkUnitID == -1)
				{
					return true;
				}

                BattleUnit unit = manager.getUnitToID(1, checkUnitID);
                if (unit == null)
                {
                    unit = manager.getUnitToID(0, checkUnitID);
                }
                if ( unit == null)
                {
                    // A condition naming a unit found in neither army passes.
                    return true;
                }
				if ( checkType == 1)
				{
					return unit.getNowHP() > 0;
				}
				else if ( checkType == 2)
				{
					return unit.getNowHP() <= 0;
				}

				return true;

			}

			/// <summary>
			/// Returning true means done; the default event finishes immediately and draws nothing.
			/// </summary>
			public virtual bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				// trueで終了
				return true;
			}
            
            // 描画メソッド
            public virtual void draw()
            {
            }

		}

	   
		// シーン中のカメラを移動させるイベント
		public class CameraEvent : ScriptEventBase
		{
			public float m_width;
			public float m_height;
			public int target_id = -1;
			/// <summary>
			/// When true, the camera moves even outside the "game_start" label.
			/// </summary>
			public bool m_enable = false;
		
			public CameraEvent(int target,bool en)
			{
				target_id = target;
				m_enable = en; 
			}

			public CameraEvent( float w, float h )
			{
				m_width = w;
				m_height = h;
			}

			/// <summary>
			/// Points the label at target_id for cursor and window placement. When allowed, it
			/// moves manager.m_offset and queues a CameraEvent_Add that takes the previous offset.
			/// </summary>
			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
				scrip.m_targetUnit = null;

				// ラベル情報からカメラ移動の調整
				scrip.m_target_id = target_id;

				if (manager == null)
				{

					return true;
				}

				// For other labels where m_enable is false, only the target id changes and the
				// camera stays still.
				if (scrip.m_name == "game_start" || m_enable)
				{
					// マネージャーから現在のカメラアドレスを指定、移動を管理するにゃん
					if (target_id > -1)
					{

						// The new offset is unit y minus 240, put through Common.CLAMP with bounds
						// 480 and 0. For example, a unit at y 400 gives 160.
						BattleUnit unit = manager.getUnitToID(1, target_id);
						if (unit == null)
						{
							unit = manager.getUnitToID(0, target_id);
						}
						// 目標ユニットが登録されている場合はキャラクター位置から移動場所を指定
						if (unit != null)
						{
							// 移動先までのオフセット位置
							float offsetY = manager.m_offset;

							// カメラが画面外にはみ出ない制限
							manager.m_offset = Common.CLAMP(480f, 0, unit.m_pos.y - 240f);

							// ウィンドウを上か下にするかの調整
							if (unit.m_pos.y > 760f)
							{
								scrip.window_upper = true;
							}
							else
							{
								scrip.window_upper = false;
							}

							// Appended to the end of the queue, so it runs after the events
							// already queued, using the offset from before the move.
							scrip.addEvent(new CameraEvent_Add(offsetY, -1, 0, false));
						}
					}
					else
					{
						// 移動先までのオフセット位置
						float offsetY = manager.m_offset;

						// With no target, the stored height becomes the camera offset directly,
						// and the window goes to the lower side.
						manager.m_offset = m_height;

						scrip.addEvent(new CameraEvent_Add(offsetY, -1, 0, false));
						scrip.window_upper = false;
					}
				}
				return true;
			}

		}

		// ウィンドウスライドを含むメッセージウィンドウの表示
		public class MessageOpenEvent : ScriptEventBase
		{
			private int m_chara_id;
			private int m_counter;
			/// <summary>
			/// Guards the one-time setup on the first call.
			/// </summary>
			private bool one = false;

			public MessageOpenEvent(int chara_id)
			{
				m_chara_id = chara_id;
			}

			/// <summary>
			/// Slides the window in over 12 calls. The first call reloads the frame animation and
			/// sets the portrait and speaker name.
			/// </summary>
			public override bool main(IResInput input, UnitManager manager, LabelObject script)
			{
				if (!activeCheck(manager))
				{
					return true;
				}

				// 開始時の初期化

				if (!one)
				{
					one = true;
					script.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
					script.m_anim.ChangeSeq(0);
					script.m_anim.Update();

					// For example, character 3 uses battle/chara/bcon_3.png.
					script.path = GameResourcesRoot.TEXTURE_PATH + "battle/chara/bcon_" + m_chara_id + ".png";

					DataBaseChara.CharaInfo info = DataBaseChara.searchIDInfo(m_chara_id);
					// An ID of 0 clears the name. If no info is found, the name from the previous
					// window is kept.
					if (info != null)
					{
						if (info.ID != 0)
						{
							script.m_charaName = info.Name;
						}
						else
						{
							script.m_charaName = string.Empty;
						}
					}


					m_counter = 0;
					script.offset = 720f;
				}

				m_counter++;


				// Example: the 6th call gives 720 × 0.5 = 360, and the 12th gives exactly 0.
				script.offset = 720f * (1.0f - m_counter / 12f);




				return script.offset == 0;
			}
		}


		// メッセージウィンドウの表示
		public class MessageDrawEvent : ScriptEventBase
		{
			private string m_message = string.Empty;
			private float m_timer;
			/// <summary>
			/// Number of characters currently revealed, from 0 up to m_max.
			/// </summary>
			private int m_num;
			private int m_max;
			/// <summary>
			/// Set on touch-down, so a release counts only after a touch seen by this event.
			/// </summary>
			private bool isTouch = false;

			/// <summary>
			/// Window side copied in main for use in draw.
			/// </summary>
			private bool upper;
			public MessageDrawEvent(string str)
			{
				m_message = str;
				m_max = str.Length;
			}
			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
				upper = scrip.window_upper;

				// Adds 1 per frame, so one more character appears each frame until the whole
				// message shows.
				m_timer += 1;	// 表示文字数もフレーム数合わせで調整する

				if (m_timer >= 1.0f)
				{
					int plus = (int)m_timer;
					m_timer -= plus;
					m_num = Mathf.Min(m_max, m_num + plus);
				}

				// The first release reveals the whole message. A release after that ends the
				// event, so a long message takes two taps to skip.
				if( input.getState(0) == IResInput.InputTouchState.INPUT_STATE_TOUCH)
				{
					isTouch = true;
				}
				else if( input.getState(0) == IResInput.InputTouchState.INPUT_STATE_UP && isTouch)
				{
					// 表示文字数が限界ならスキップ
					if (m_max <= m_num)
					{
						return true;
					}
					m_num = m_max;
				}


				return false;
			}
			/// <summary>
			/// Draws the first m_num characters with a one-pixel black shadow, at the top or the
			/// bottom to match the window.
			/// </summary>
			public override void draw()
			{
				if ( upper )
				{
					IRes2DManager.drawText(m_num, 41, 131f, -1, TextAnchor.UpperLeft, IResFontSystem.IResStringData.createObject(m_message, 1.0f, Color.black));
					IRes2DManager.drawText(m_num, 40, 130f, -1, TextAnchor.UpperLeft, IResFontSystem.IResStringData.createObject(m_message, 1.0f, Color.white));
				}
				else
				{
					IRes2DManager.drawText(m_num, 41, 371f, -1, TextAnchor.UpperLeft, IResFontSystem.IResStringData.createObject(m_message, 1.0f, Color.black));
					IRes2DManager.drawText(m_num, 40, 370f, -1, TextAnchor.UpperLeft, IResFontSystem.IResStringData.createObject(m_message, 1.0f, Color.white));
				}
			}
		}



		// ウィンドウスライドを含むメッセージウィンドウの表示
		public class MessageCloseEvent : ScriptEventBase
		{
			private int m_counter = 0;
			public MessageCloseEvent()
			{
			}

			public override bool main(IResInput input, UnitManager manager, LabelObject script)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
				m_counter++;
				// Slides the window out over 12 calls. For example, the 6th call gives 360, and
				// the 12th gives 720, which also hides it in draw.
				script.offset = 720f * (m_counter) / 12f;

				return script.offset >= 720f;
			}
		}


		// BGM再生するだけ
		public class BGMPlayEvent : ScriptEventBase
		{
			private int m_id;
			public BGMPlayEvent( int id )
			{
				m_id = id;
			}
			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
		
				// The current BGM is stopped before the new one starts; the event finishes in the
				// same frame.
				IResSceneManager.m_soundManager.stopBGM();
               
				IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(m_id));
				
				

				return true;
			}

		}


		// SE再生するだけ
		public class SEPlayEvent : ScriptEventBase
		{
			private int m_id;
			public SEPlayEvent(int id)
			{
				m_id = id;
			}
			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
				// Fire-and-forget; the event does not wait for the sound.
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(m_id), 0);
				return true;
			}

		}

		// 指定秒数待つだけ
		public class WaitEvent : ScriptEventBase
		{
			public int wait_frame;
			public WaitEvent(int frame)
			{
				// The argument is scaled by 0.3 and truncated. For example, 100 gives 30 frames,
				// and 3 gives 0, so the event ends on its first call.
				wait_frame = (int)(frame * 0.3f);
			}
			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
				wait_frame--;

				// A touch ends the wait at once.
				if ( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH )
				{
					wait_frame = 0;
				}
				return wait_frame <= 0;
			}

		}

		// 爆発させるだけ
		public class ExplosionEvent : ScriptEventBase
		{
			public int target;
			/// <summary>
			/// Cached unit; the death state is set only on the first call.
			/// </summary>
			private BattleUnit temp;
			public ExplosionEvent()
			{
			}

			public ExplosionEvent(int id)
			{
				target = id;
			}

			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}

				if (temp == null)
				{
					// Looks only in army 1. If no unit has that id, the event ends without an
					// explosion.
					temp = manager.getUnitToID(1, target);
					if ( temp == null )
					{
						return true;
					}
					temp.setDedState();
				}

				// Keeps the queue waiting until the unit's death animation reports done.
				return temp.updateDedAnim();
			}
		}


		// カメラ移動を含むシーンスクリプト移動
		public class CameraEvent_Add : ScriptEventBase
		{
			public float m_height;
			public int target_id = -1;
			public byte m_army;

			/// <summary>
			/// Passed on to ReturnCameraObject; CameraEvent queues this with false.
			/// </summary>
			public bool m_touch_wait = true;

			public CameraEvent_Add(float h, int id, byte army, bool wait = true)
			{
				m_height = h;
				target_id = id;
				m_touch_wait = wait;
				m_army = army;
			}

			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (manager == null)
				{
					return true;
				}

				if (!activeCheck(manager))
				{
					return true;
				}
				// 他の命令でカメラ移動が決定されている場合以降の計算は省く
				scrip.m_target_id = -1;
				// Hands the camera return to the battle event manager and finishes in the same
				// frame. Clearing m_target_id stops main from looking up a new target.
				BattleScene.getEventManager().setEventObject(ReturnCameraObject.createObject(manager, m_height, target_id, m_army , m_touch_wait, 800));

				return true;
			}

		}

		// カーソルを作る
		public class CursorEvent : ScriptEventBase
		{
			public bool m_flag;
			public CursorEvent( bool on)
			{
				m_flag = on;
			}
			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
				// Turns the label's cursor on or off; draw shows it only while a target unit is
				// set.
				scrip.m_cursor = m_flag;
				return true;
			}


		}


		// エフェクトのフェードアウトを表示。最初の色を指定
		public class EffectDrawEvent : ScriptEventBase
		{
			private int effect_type;
			private EventFadeOut effect;
			/// <summary>
			/// Registers the effect with BattleScene as soon as the event is constructed, not when
			/// it first runs.
			/// </summary>
			public EffectDrawEvent(int type)
			{
				effect_type = type;
				effect = new EventFadeOut();
				// 1 starts from transparent black and 2 from transparent white. Any other value
				// keeps the default color.
				switch(type)
				{
					case 0:
						break;
					case 1:
						effect.color = new Color(0, 0, 0, 0);
						break;
					case 2:
						effect.color = new Color(1, 1, 1, 0);
						break;


				
				}

				BattleScene.addBattleEffect(effect);


			}

			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
				if (effect == null)
				{
					return true;
				}
				return effect.main();
			}


			// フェードアウト
			public class EventFadeOut : BattleScene.EventEffectBaseObject
			{
				/// <summary>
				/// Step of 1/60 per call, so main reaches alpha 1 after 60 calls.
				/// </summary>
				private float update_param = 0.016666668f;
				private float count = 0.0f;
				public Color color = new Color();

				/// <summary>
				/// Raises alpha each call and reports done once it reaches 1.
				/// </summary>
				public bool main()
				{
					count += update_param;

					color.a = count;

					if (count >= 1.0f)
					{
						return true;
					}

					return false;
				}

				public override void draw()
				{
					// Fills a 720 × 960 area with the current color.
					IRes2DManager.drawSprite(string.Empty, 0, 0, 720f, 960f, 0, Matrix44.identity(), color, 0, 0, 0, 0);
				}

				public override bool exit()
				{
					return base.exit();
				}
			}

		}

		// 演出画像の描画
		public class ImageDrawEvent : ScriptEventBase
		{
			private ImageDraw effect;
			public ImageDrawEvent(int image)
			{
				effect = new ImageDraw();
				effect.number = image;
				// The number is padded to three digits; for example, 7 gives
				// battle/image/battle_image_007.png.
				effect.image_name = GameResourcesRoot.TEXTURE_PATH + "battle/image/battle_image_" + string.Format("{0:000}",image) + ".png";

			}
			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
				// Finishes at once. The image stays in BattleScene's effect list until an
				// ImageDrawOutEvent with the same number removes it.
				BattleScene.addBattleEffect(effect);
				return true;
			}


			public class ImageDraw : BattleScene.EventEffectBaseObject
			{
				public int number = 0;
				public string image_name = string.Empty;
				public ImageDraw()
				{

				}
				public override void draw()
				{
					
					// Draws a 720 × 480 image shifted by the camera's y offset, so it stays fixed
					// on screen.
					IRes2DManager.drawSprite(image_name, 0, 0, 720f, 480f, 0, Matrix44.createTranslate(0, IResSceneManager.getCameraOffset().y, 0), Color.white, 0, 0, 1, 1);
				}

				public override bool exit()
				{
					return base.exit();
				}

				// どのタイミングで描画するかの優先度
				public override int priority()
				{
					// Draw-order priority reported to BattleScene.
					return 10;
				}
			}
		



		}

		// 演出画像の描画
		public class ImageDrawOutEvent : ScriptEventBase
		{
			private int number;
			public ImageDrawOutEvent(int image)
			{
				number = image;

			}
			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}

				// 指定番号の描画をカット
				List<BattleScene.EventEffectBaseObject> list = BattleScene.getEventEffectList();
				for (int i = 0; i < list.Count; i++)
				{
					// Matches on the exact type and number, and removes every matching image, not
					// just the first.
					if ( list[i].GetType() == typeof(ImageDrawEvent.ImageDraw) && ((ImageDrawEvent.ImageDraw) list[i]).number ==  number)
					{
						list.RemoveAt(i);
						i--;
					}
				}

				return true;
			}

		}


		// フェードアウトさせる
		public class FadeOutEvent : ScriptEventBase
		{
			private FadeDraw effect;
			private bool addFlag;
			/// <summary>
			/// 1 gives white and 2 gives black; other values keep the default Color.
			/// </summary>
			public FadeOutEvent(int image)
			{
				effect = new FadeDraw();

				switch (image)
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
			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
				// The effect is added once, on the first call that passes activeCheck.
				if ( !addFlag )
				{
					BattleScene.addBattleEffect(effect);
					addFlag = true;
				}

				if(input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
				{
					// A touch sets time to 1, so the following effect.main pushes it past 1 and
					// the fade ends in this frame.
					effect.time = 1.0f;
				}


				// The overlay stays in the effect list after this returns true, covering the
				// screen until a FadeInEvent removes it.
				return effect.main();
			}


			// フェードアウト
			public class FadeDraw : BattleScene.EventEffectBaseObject
			{
				public Color color;
				/// <summary>
				/// Opacity in seconds elapsed: 0 is clear, 1 is fully covered. FadeOutEvent raises
				/// it and FadeInEvent lowers it.
				/// </summary>
				public float time;

				public FadeDraw()
				{

				}

				public override void draw()
				{
					// Alpha is taken from time on every draw, so changes made by either event show
					// directly.
					color.a = time;

					IRes2DManager.drawSprite(string.Empty, 0, 0, 720f, 480f, -1, Matrix44.createTranslate(0, IResSceneManager.getCameraOffset().y, 0), color, 0, 0, 1, 1);
				}

				public bool main()
				{

					// Uses real frame time, so the fade lasts about one second at any frame rate.
					time += Time.deltaTime;
					if (time > 1.0f)
					{
						time = 1.0f;
						return true;
					}
					return false;
				}

				public override bool exit()
				{
					return base.exit();
				}
			}
		}

		// 画面を戻す
		public class FadeInEvent : ScriptEventBase
		{
			/// <summary>
			/// The FadeDraw left behind by an earlier FadeOutEvent; it is found on the first call.
			/// </summary>
			private FadeOutEvent.FadeDraw fadeEffect;
			public FadeInEvent()
			{

			}
			public override bool main(IResInput input, UnitManager manager, LabelObject scrip)
			{
				if (!activeCheck(manager))
				{
					return true;
				}
				if (fadeEffect == null)
				{
					// フェードアウトエフェクトを探す
					List<BattleScene.EventEffectBaseObject> list = BattleScene.getEventEffectList();
					for (int i = 0; i < list.Count; i++)
					{
						// Takes the first FadeDraw in the list. If there is none, the event ends
						// at once.
						if (list[i].GetType() == typeof(FadeOutEvent.FadeDraw))
						{
							fadeEffect = (FadeOutEvent.FadeDraw)list[i];
							break;
						}
					}
				}

				if (fadeEffect == null)
				{
					return true;
				}

				// Lowers opacity by frame time, so a full overlay clears in about one second; a
				// touch clears it at once.
				fadeEffect.time -= Time.deltaTime;

				if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
				{
					fadeEffect.time = 0.0f;
				}

				if (fadeEffect.time <= 0.0f)
				{
					fadeEffect.time = 0;

					// The overlay is removed from the effect list once it is fully clear.
					BattleScene.getEventEffectList().Remove(fadeEffect);
					return true;
				}

				return false;
			}

		

		}

	}

	/// <summary>
	/// Text read from the win_text and lose_text lines of the script.
	/// </summary>
	public string win_text;
    public string lose_text;

	/// <summary>
	/// Labels in file order; lookups by name use the first match, and finished labels are removed.
	/// </summary>
	protected List<LabelObject> m_labelObjects = new List<LabelObject>();
	// デフォルトイベント用のアレです

	public string m_mapImage = string.Empty;
	/// <summary>
	/// Default of 120 unless the script has a game_time line.
	/// </summary>
	public int game_time = 120;

	public ScriptManager()
	{

	}

	/// <summary>
	/// Parses the whole script. If FileLoader.load gives null, the manager stays empty with default
	/// values.
	/// </summary>
	public ScriptManager(string csv, bool skip = false)
	{

		byte[] csvData = FileLoader.load(csv);
		if(csvData == null)
			return;

		// Skips the first two bytes, the size of a UTF-16 byte order mark, and decodes the rest as
		// little-endian UTF-16.
		string dataString = Encoding.Unicode.GetString(csvData, 2, csvData.Length - 2);
		dataString = dataString.Replace("\"", string.Empty);

		// Commas and line breaks both split tokens, so each CSV cell becomes one token and row
		// boundaries are lost.
		List<string> strs = new List<string>(dataString.Split(new char[] { ',', '\r', '\n' }));

		// 空白や改行を無視したリストを作る
		for (int i = 0; i < strs.Count; i++)
		{
			if (strs[i].Length == 0)
			{
				strs.RemoveAt(i);
				i--;
			}
			else
			{
				strs[i] = strs[i].Replace("\\n", "\n");
				// Escaped \n sequences become real line breaks, and any token containing // is
				// dropped as a comment.
				if (strs[i].Contains("//"))
				{
					strs.RemoveAt(i);
					i--;
				}
			}
		}


		// Reads top-level blocks until no tokens remain. Each branch removes the tokens it uses.
		while (strs.Count != 0)
		{
			string s = strs[0];

			// ラベルなら
			if( s == "label")
			{
				List<string> labelStrs = new List<string>();

				// 1つ目を削除
				strs.RemoveAt(0);
				// The token after label is the label's name; all tokens up to label_end become its
				// body.
				string name = strs[0];
				strs.RemoveAt(0);


				// 次のラベルの始まりに合う迄ループ
				while( strs.Count != 0)
				{
					string buff = strs[0];
					strs.RemoveAt(0);

					// このラベルは終了
					if ( buff == "label_end" )
					{
						// Added only if createObject succeeds. If label_end is missing, the rest
						// of the file is consumed and the label is lost.
						LabelObject lo = LabelObject.createObject(name, labelStrs, 0, skip);
						if ( lo != null)
						{
							this.m_labelObjects.Add(lo);
						}
						
						break;
					}
					else
					{
						labelStrs.Add(buff);
					}
				}

			}
			else if (s == "break_unit")
			{
				List<string> labelStrs = new List<string>();

				// 1つ目を削除
				strs.RemoveAt(0);
				// The one number after break_unit gives the explosion id, the target id and the
				// name; for example, 7 gives "break_unit_07".
				int explosion_id = int.Parse(strs[0]);

				string name = "break_unit_" + string.Format("{0:00}", int.Parse(strs[0]));

				int target_id = int.Parse(strs[0]);
				strs.RemoveAt(0);


				// 次のラベルの始まりに合う迄ループ
				while (strs.Count != 0)
				{
					string buff = strs[0];
					strs.RemoveAt(0);

					// このラベルは終了
					if (buff == "break_unit_end")
					{
						LabelObject lo = LabelObject.createObject(name, labelStrs, explosion_id, skip);
						if (lo != null)
						{
							lo.m_target_id = target_id;
						}

						// With skip set, break_unit labels are left out entirely rather than only
						// trimmed.
						if (lo != null && !skip)
						{
							this.m_labelObjects.Add(lo);
						}
						break;
					}
					else
					{
						labelStrs.Add(buff);
					}
				}

			}
			else if ( s == "skill_comb")
			{
				List<string> labelStrs = new List<string>();

				// 1つ目を削除
				strs.RemoveAt(0);

				// 次のラベルの始まりに合う迄ループ
				while (strs.Count != 0)
				{
					string buff = strs[0];
					strs.RemoveAt(0);

					// このラベルは終了
					if (buff == "skill_comb_end")
					{

						// The raw tokens between skill_comb and skill_comb_end go to BattleScene
						// unparsed.
						BattleScene.setEnemySkillCombination(labelStrs);

						break;
					}
					else
					{
						labelStrs.Add(buff);
					}
				}
			}
			// マップimage
			else if (s == "map_image")
			{
				strs.RemoveAt(0);

				m_mapImage = strs[0];
				strs.RemoveAt(0);
			}
			// 勝利文章
			else if (s == "win_text")
			{
				strs.RemoveAt(0);

			   win_text = strs[0];
				strs.RemoveAt(0);
			}
			// 敗北文章
			else if (s == "lose_text")
			{
				strs.RemoveAt(0);

				lose_text = strs[0];
				strs.RemoveAt(0);
			}
			// ゲーム時間。プレイヤー側はプレイヤーが設定できるようにすんにゃん
			else if (s == "game_time")
			{
				strs.RemoveAt(0);

				// Overrides the default 120.
				game_time = int.Parse (strs[0]);
				strs.RemoveAt(0);
			}
			else
			{
				// Unrecognised top-level tokens are dropped one at a time.
				strs.RemoveAt(0);
			}
		}
	}

	// ラベルを渡すとそこの処理か終了したかを送る
	public bool main(string label , IResInput input, UnitManager manager)
	{
		// Runs the first label with this name. It returns true while that label is busy, and false
		// once it has finished (the label is then removed) or if no such label exists.
		for (int i = 0; i < this.m_labelObjects.Count; i++)
		{
			if ( m_labelObjects[i].m_name == label )
			{
				if (m_labelObjects[i].main(input, manager))
				{
					return true;
				}
				
				// An empty label is removed, so later isLabel and isActive calls for that name
				// return false.
				if (m_labelObjects[i].isEnd())
				{
					this.m_labelObjects.RemoveAt(i);
					return false;
				}

				return false;
			}
		}

		return false;
	}
	/// <summary>
	/// Draws the first label with this name; it does nothing if there is none.
	/// </summary>
	public void draw( string label )
	{
		for (int i = 0; i < this.m_labelObjects.Count; i++)
		{
			if (this.m_labelObjects[i].m_name == label)
			{
				this.m_labelObjects[i].draw();
				return;
			}
		}
	}

	/// <summary>
	/// True only for an existing label that still has events queued.
	/// </summary>
	public bool isActive( string label )
	{
		for( int i = 0; i < this.m_labelObjects.Count; i++ )
		{
			if( this.m_labelObjects[i].m_name == label )
			{
				return !this.m_labelObjects[i].isEnd();
			}
		}
		return false;
	}

	/// <summary>
	/// Null when the label is missing or had no camera lines.
	/// </summary>
	public LabelObject.CameraData getCameraInfo( string label )
	{
		for (int i = 0; i < this.m_labelObjects.Count; i++)
		{
			if (m_labelObjects[i].m_name == label)
			{
				return m_labelObjects[i].m_cameraData;
			}
		}

		return null;
	}

	/// <summary>
	/// Appends to the first matching label's queue; it is ignored if the name is not found.
	/// </summary>
	public void addScriptEvent(string label, LabelObject.ScriptEventBase ev)
	{
		for (int i = 0; i < this.m_labelObjects.Count; i++)
		{
			if (m_labelObjects[i].m_name == label)
			{
				m_labelObjects[i].addEvent(ev);
				return;
			}
		}
		return;
	}

	// ラベル名チェック
	public bool isLabel( string label )
	{
		// Finished labels have been removed, so this reports only labels not yet completed.
		for(int i = 0; i < this.m_labelObjects.Count; i++)
		{
			if(m_labelObjects[i].m_name == label)
			{
				return true;
			}
		}
		return false;
	}



}
