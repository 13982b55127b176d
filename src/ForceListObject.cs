/*
 * Builds and runs a sliding, tabbed panel that holds up to five lists (units, characters, ships,
 * option parts, items) and shows one at a time, chosen by m_category. createObject builds the
 * requested lists and their tag buttons. main then steps a mode value each frame: 0 slides the
 * panel in, 1 runs the shown list, 2 slides it out, and 3 ends and reports the last id picked in
 * any list through the Callback. draw places everything with the same m_offset that main animates,
 * and it also advances the close-button press animation that main waits on.
 * ForceListObject_overlap wraps the panel for the scene object framework, forwarding frames to it
 * and rebuilding it on restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ForceListObject
{

	/// <summary>
	/// Used two ways: as the number of frames a slide takes (each frame moves by offset / SPEED)
	/// and as the left margin in pixels of the first tag.
	/// </summary>
	private const int SPEED = 15;
	protected MenuScene m_manager;

	//**戻るボタンの有効・無効
	public bool m_close_active;

	//**戻るボタン
	private IResTouchButton m_close = new IResTouchButton ();

	//**押した時のアニメーション
	public SpriteAnimeObject m_push_anim;

	//**ベース画像
	public IRes_AnimeObject LM_base = new IRes_AnimeObject (new IRes.Math.Vector3 (0, 0, 0),
		new IRes.Math.Vector3 (1, 1, 1), 0, "menu/data/anim/list2.bytes",
		new Color (1, 1,  1, 1), 71);

	/// <summary>
	/// Per-frame step of the slide, set in createObject to offset / SPEED: 720 / 15 = 48 on x and
	/// 100 / 15 ≈ 6.67 on y.
	/// </summary>
	private Vector2 m_speed = new Vector2 (0, 0);
	/// <summary>
	/// Current slide distance, where x = 720 is fully slid out and 0 is in place. It is copied into
	/// each list's m_anim_offset.x and added to the tag, base and close-button positions.
	/// </summary>
	private Vector2 m_offset = new Vector2 (0, 0);

	/// <summary>
	/// A finished press animation starts closing only while this is 0; it is set to 0 when the
	/// close button is pressed.
	/// </summary>
	private byte m_button_action;

	/// <summary>
	/// Set in mode 3. Once it is true, main and draw return at once, so the callback fires at most
	/// once.
	/// </summary>
	private bool m_end;

	//*****共通項目*****
	//**モードごとの制御
	private int m_mode;

	/// <summary>
	/// Last id that any list reported through its callback, with "-1" ignored. Empty means there is
	/// nothing to report at the end.
	/// </summary>
	private string m_save_data = string.Empty;
	private List<string> m_save_data_list;

	//**リストのタグ
	private List<IResTouchButton> m_tags = new List<IResTouchButton> ();

	//**リスト
	private UnitList2 m_mslistobj;
	private CharaList2 m_charalistobj;
	private WarShipList2 m_shiplistobj;
	private OptionPartsList2 m_oplistobj;
	private ItemList2 m_itemlistobj;


	private bool m_objActive;

	//表示してるリストのID
	public int m_category = -1;

	//コールバックアクセス変数
	public Callback m_callId;

	/// <summary>
	/// Does nothing when no callback has been set.
	/// </summary>
	public void Call (string id)
	{
		if (m_callId != null) {
			m_callId (id);
		}
	}

	public void setCallBack (Callback call)
	{
		m_callId = call;
	}

	//モード終了

	public void endMode ()
	{
		// If any list is still busy, this only force-closes detail screens and leaves the mode
		// unchanged, so the caller must call again to start the slide-out. Otherwise mode 2 begins
		// closing on the next main.
		if (!isEndList ()) {
			endDetaileObj ();
			return;
		}

		m_mode = 2;

	}

	//モード終了?
	public bool isEnd ()
	{
		return m_end;
	}

	//リストモードで十分か
	public bool isEndList ()
	{

		//リストが非表示になる条件を満たしてるか
		if (m_mslistobj != null) {
			// Absent lists are skipped, so with no lists this returns true. A single unfinished
			// list blocks tag switching, the close button and endMode.
			if (!m_mslistobj.isListEnd ()) {
				return false;
			}
		}
		if (m_charalistobj != null) {
			if (!m_charalistobj.isListEnd ()) {
				return false;
			}
		}
		if (m_shiplistobj != null) {
			if (!m_shiplistobj.isListEnd ()) {
				return false;
			}
		}
		if (m_oplistobj != null) {
			if (!m_oplistobj.isListEnd ()) {
				return false;
			}
		}
		if (m_itemlistobj != null) {
			if (!m_itemlistobj.isListEnd ()) {
				return false;
			}
		}
		return true;
	}

	public bool isAllSelectMode ()
	{
		// Returns true as soon as the unit, character, ship or option-part list reports all-select
		// mode; the item list is not consulted.
		if (m_mslistobj != null) {
			if (m_mslistobj.isAllSelectMode ()) {
				return true;
			}
		}
		if (m_charalistobj != null) {
			if (m_charalistobj.isAllSelectMode ()) {
				return true;
			}
		}
		if (m_shiplistobj != null) {
			if (m_shiplistobj.isAllSelectMode ()) {
				return true;
			}
		}
		if (m_oplistobj != null) {
			if (m_oplistobj.isAllSelectMode ()) {
				return true;
			}
		}
		return false;
	}

	//詳細画面を強制終了
	public void endDetaileObj ()
	{
	
		// Asks the open detail screen of each existing list to exit.
		if (m_mslistobj != null) {
			if (m_mslistobj.m_detaileObj != null) {
				m_mslistobj.m_detaileObj.exitForcing ();
			}
		}
		if (m_charalistobj != null) {
			if (m_charalistobj.m_detaileObj != null) {
				m_charalistobj.m_detaileObj.exitForcing ();
			}
		}
		if (m_shiplistobj != null) {
			if (m_shiplistobj.m_detaileObj != null) {
				m_shiplistobj.m_detaileObj.exitForcing ();
			}
		}
		if (m_oplistobj != null) {
			if (m_oplistobj.m_detaileObj != null) {
				m_oplistobj.m_detaileObj.exitForcing ();
			}
		}
		if (m_itemlistobj != null) {
			if (m_itemlistobj.m_detaileObj != null) {
				m_itemlistobj.m_detaileObj.exitForcing ();
			}
		}

	}

	//アイテムリストに適用するIDを入れる
	public void setUpItemList (int[] itemlist, int index)
	{
		// Ignored when there is no item list or the array is empty. The ids are passed on as a
		// List together with index.
		if (m_itemlistobj != null && 0 < itemlist.Length) {
			m_itemlistobj.setUpItemSetting (itemlist.ToList (), index);

		}
	}

	//生成メソッド
	/// <summary>
	/// 強化リストオブジェクトを生成
	/// </summary>
	/// <param name="manager">MenuSceneを引き渡してください。</param>
	/// <param name="ms">MSリストを表示するならば、「1」を入れてください。</param>
	/// <param name="chara">キャラクターリストを表示するならば、「1」を入れてください。</param>
	/// <param name="ship">WSリストを表示するならば、「1」を入れてください。</param>
	/// <param name="op">OPリストを表示するならば、「1」を入れてください。</param>
	/// <param name="item">アイテムリストを表示するならば、「1」を入れてください。</param>
	/// <param name="calltype">リスト呼び出し時にデータタイプを指定</param>
	public static ForceListObject createObject (MenuScene manager, byte ms, byte chara, byte ship, byte op, byte item,
	                                            int calltype = 0, int force_offset = -1, int force_index = -1, byte sub_seat_attach = 0, List<string> strengthenlist = null, bool suicide_flag = false)
	{
	
		// Each flag equal to 1 builds that list. m_category becomes the first one built, in the
		// order unit 0, character 1, ship 2, option parts 3, item 4. A slot that is not built gets
		// a null tag, so a tag's index in m_tags matches its category number. Returns null when
		// all five flags are 0.
		ForceListObject obj = new ForceListObject ();
		obj.m_manager = manager;
		obj.m_mode = 0;
		obj.m_category = -1;
		obj.m_save_data = string.Empty;

		if (ms == 1) {
			if (obj.m_category == -1)
				obj.m_category = 0;
			//リストオブジェクト
			obj.m_mslistobj = UnitList2.create (obj.m_manager, calltype, strengthenlist, force_offset, force_index, suicide_flag);
			// Each list's callback stores the chosen id for delivery in mode 3. "-1" is skipped,
			// so it never overwrites an earlier pick.
			obj.m_mslistobj.setCallBack ((id) => {
				if (id != "-1") {
					obj.m_save_data = id;
				}
			});
			//タグ
			SpriteAnimeObject sa = new SpriteAnimeObject ();
			sa.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			// Tag sequences are even (44, 46, 48, 50, 52). The odd sequence just before each one
			// is its selected look, used for the shown category.
			sa.ChangeSeq (44);

			IResTouchButton tb = new IResTouchButton ();
			tb.Width = 100;
			tb.Height = 40;
			tb.setSpriteAnime (sa, 0, 0, false, false);
			//タグは反転しない
			tb.noTouchIndex = 44;
			tb.onTouchIndex = 44;
			tb.Pos = new Vector3 (15, 5, 0);
			tb.m_touchSe = 1;
			obj.m_tags.Add (tb);
		} else {
			//nullを挿入
			obj.m_tags.Add (null);
		}


		if (chara == 1) {
			if (obj.m_category == -1)
				obj.m_category = 1;
			//リストオブジェクト
			obj.m_charalistobj = CharaList2.create (obj.m_manager, calltype, null, force_offset, force_index, sub_seat_attach, suicide_flag);
			obj.m_charalistobj.setCallBack ((id) => {
				if (id != "-1") {
					obj.m_save_data = id;
				}
			});
			//タグ
			SpriteAnimeObject sa = new SpriteAnimeObject ();
			sa.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			sa.ChangeSeq (46);

			IResTouchButton tb = new IResTouchButton ();
			tb.Width = 100;
			tb.Height = 40;
			tb.setSpriteAnime (sa, 0, 0, false, false);
			//タグは反転しない
			tb.noTouchIndex = 46;
			tb.onTouchIndex = 46;
			// The initial x counts null placeholders too (e.g. ship with no character list: 15 + 2
			// * 100 = 215), but draw recomputes positions from visible tags only on each frame.
			tb.Pos = new Vector3 (SPEED + obj.m_tags.Count * 100, 5, 0);
			tb.m_touchSe = 1;
			obj.m_tags.Add (tb);
		} else {
			//nullを挿入
			obj.m_tags.Add (null);
		}

		if (ship == 1) {
			if (obj.m_category == -1)
				obj.m_category = 2;
			//リストオブジェクト
			obj.m_shiplistobj = WarShipList2.create (obj.m_manager, calltype, strengthenlist, force_offset, force_index, suicide_flag);
			obj.m_shiplistobj.setCallBack ((id) => {
				if (id != "-1") {
					obj.m_save_data = id;
				}
			});
			//タグ
			SpriteAnimeObject sa = new SpriteAnimeObject ();
			sa.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			sa.ChangeSeq (48);

			IResTouchButton tb = new IResTouchButton ();
			tb.Width = 100;
			tb.Height = 40;
			tb.setSpriteAnime (sa, 0, 0, false, false);
			//タグは反転しない
			tb.noTouchIndex = 48;
			tb.onTouchIndex = 48;
			tb.Pos = new Vector3 (SPEED + obj.m_tags.Count * 100, 5, 0);
			tb.m_touchSe = 1;
			obj.m_tags.Add (tb);
		} else {
			//nullを挿入
			obj.m_tags.Add (null);
		}

		if (op == 1) {
			if (obj.m_category == -1)
				obj.m_category = 3;
			//リストオブジェクト
			obj.m_oplistobj = OptionPartsList2.create (obj.m_manager, calltype, null, force_offset, force_index);
			obj.m_oplistobj.setCallBack ((id) => {
				if (id != "-1") {
					obj.m_save_data = id;
				}
			});
			//タグ
			SpriteAnimeObject sa = new SpriteAnimeObject ();
			sa.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			sa.ChangeSeq (50);

			IResTouchButton tb = new IResTouchButton ();
			tb.Width = 100;
			tb.Height = 40;
			tb.setSpriteAnime (sa, 0, 0, false, false);
			//タグは反転しない
			tb.noTouchIndex = 50;
			tb.onTouchIndex = 50;
			tb.Pos = new Vector3 (SPEED + obj.m_tags.Count * 100, 5, 0);
			tb.m_touchSe = 1;
			obj.m_tags.Add (tb);
		} else {
			//nullを挿入
			obj.m_tags.Add (null);
		}

		if (item == 1) {
			if (obj.m_category == -1)
				obj.m_category = 4;
			//リストオブジェクト
			obj.m_itemlistobj = ItemList2.create (obj.m_manager, calltype);
			obj.m_itemlistobj.setCallBack (delegate(string id) {
				if (id != "-1") {
					obj.m_save_data = id;
				}
			});
			//タグ
			SpriteAnimeObject sa = new SpriteAnimeObject ();
			sa.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			sa.ChangeSeq (52);

			IResTouchButton tb = new IResTouchButton ();
			tb.Width = 100;
			tb.Height = 40;
			tb.setSpriteAnime (sa, 0, 0, false, false);
			//タグは反転しない
			tb.noTouchIndex = 52;
			tb.onTouchIndex = 52;
			tb.Pos = new Vector3 (SPEED + obj.m_tags.Count * 100, 5, 0);
			tb.m_touchSe = 1;
			obj.m_tags.Add (tb);
		} else {
			//nullを挿入
			obj.m_tags.Add (null);
		}

		if (ms == 0 && chara == 0 && ship == 0 && op == 0 && item == 0) {
			return null;
		}

		//ボタンの反転化
		if (0 < obj.m_tags.Count) {
			// Switches the starting tag to its selected sequence, e.g. 44 to 43 for the unit tag.
			// Both touch indices are pinned to it so that a tap does not change its look.
			obj.m_tags [obj.m_category].m_object.ChangeSeq ((short)(obj.m_tags [obj.m_category].m_object.GetSeqIndex () - 1));
			obj.m_tags [obj.m_category].onTouchIndex = obj.m_tags [obj.m_category].noTouchIndex = (short)obj.m_tags [obj.m_category].m_object.GetSeqIndex ();
		} else {
			return null;
		}

		//アニメーションスピード設定
		obj.m_offset.x = 720;
		obj.m_offset.y = 100;

		// The slide takes 15 frames: 720 / 15 = 48 px per frame on x and 100 / 15 ≈ 6.67 on y.
		obj.m_speed.x = obj.m_offset.x / SPEED;
		obj.m_speed.y = obj.m_offset.y / SPEED;

		// Lists start at the origin and are pushed right by the full offset, so they slide in
		// together with the panel.
		if (obj.m_mslistobj != null) {
			obj.m_mslistobj.m_pos.Set (0, 0, 0);
			obj.m_mslistobj.m_anim_offset.x = obj.m_offset.x;
		}
		if (obj.m_charalistobj != null) {
			obj.m_charalistobj.m_pos.Set (0, 0, 0);
			obj.m_charalistobj.m_anim_offset.x = obj.m_offset.x;
		}
		if (obj.m_shiplistobj != null) {
			obj.m_shiplistobj.m_pos.Set (0, 0, 0);
			obj.m_shiplistobj.m_anim_offset.x = obj.m_offset.x;
		}
		if (obj.m_oplistobj != null) {
			obj.m_oplistobj.m_pos.Set (0, 0, 0);
			obj.m_oplistobj.m_anim_offset.x = obj.m_offset.x;
		}
		if (obj.m_itemlistobj != null) {
			obj.m_itemlistobj.m_pos.Set (0, 0, 0);
			obj.m_itemlistobj.m_anim_offset.x = obj.m_offset.x;
		}


		// Close button at (664, 43) scaled to 0.75; draw moves it with the slide offset. It is
		// drawn and handled only while m_close_active is set by the caller.
		SpriteAnimeObject sao = new SpriteAnimeObject ();
		sao.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
		sao.ChangeSeq (0);
		sao.m_scale.Set (0.75f, 0.75f, 0.75f);
		obj.m_close = new IResTouchButton ();
		obj.m_close.setSpriteAnime (sao, 0, 0, false, false);
		obj.m_close.noTouchIndex = 0;
		obj.m_close.onTouchIndex = 0;
		obj.m_close.m_touchSe = 4;
		obj.m_close.Width = 45;
		obj.m_close.Height = 45;
		obj.m_close.Pos.Set (664, 43, 0);

		obj.m_end = false;
		return obj;
	}



	public void main (IResInput input)
	{

		if (m_end)
			return;

		//**押された演出
		if (m_push_anim != null) {
			// While the close press animation exists, nothing else in main runs. Once the
			// animation ends, it is dropped and the panel starts sliding out in mode 2.
			if (m_push_anim.isEnd () && m_button_action == 0) {
				m_push_anim = null;
				m_mode = 2;
			}
			return;
		}

		//**アニメーション(モード0)
		if (m_mode == 0) {
			// Moves the panel in by one step, clamped between 0 and 720: starting from 720 at 48
			// per frame, x reaches 0 after 15 frames. y shrinks alongside, but only x is passed to
			// the lists.
			m_offset.x = IRes.Math.Common.CLAMP (720, 0, m_offset.x - m_speed.x);
			m_offset.y = IRes.Math.Common.CLAMP (100, 0, m_offset.y - m_speed.y);
	
			if (m_mslistobj != null) {
				m_mslistobj.m_anim_offset.x = m_offset.x;
			}
			if (m_charalistobj != null) {
				m_charalistobj.m_anim_offset.x = m_offset.x;
			}
			if (m_shiplistobj != null) {
				m_shiplistobj.m_anim_offset.x = m_offset.x;
			}
			if (m_oplistobj != null) {
				m_oplistobj.m_anim_offset.x = m_offset.x;
			}
			if (m_itemlistobj != null) {
				m_itemlistobj.m_anim_offset.x = m_offset.x;
			}
			// Mode 0 returns early, so tags and the close button cannot be pressed during the
			// slide-in.
			if (m_offset.x <= 0) {
				m_mode = 1;
			}
			return;
		}

		//**リスト稼働中(モード1)
		if (m_mode == 1) {

			//どのリストを表示しているのか。
			switch (m_category) {
			//MS表示
			case 0:
				m_mslistobj.main (input);
				if (m_mslistobj.m_isEnd) {
					m_mode = 2;
				}
				break;	
			//キャラ表示
			case 1:
				m_charalistobj.main (input);
				if (m_charalistobj.m_isEnd) {
					m_mode = 2;
				}
				break;
			//WS表示
			case 2:
				m_shiplistobj.main (input);
				if (m_shiplistobj.m_isEnd) {
					m_mode = 2;
				}
				break;
			//OP表示
			case 3:
				m_oplistobj.main (input);
				if (m_oplistobj.m_isEnd) {
					m_mode = 2;
				}
				break;
			//アイテム表示
			case 4:

				m_itemlistobj.main (input);
				if (m_itemlistobj.m_isEnd) {
					m_mode = 2;
				}
				break;
			}

		} else if (m_mode == 2) {
			//**閉じるアニメーション
			m_offset.x = IRes.Math.Common.CLAMP (720, 0, m_offset.x + m_speed.x);
		
			if (m_mslistobj != null) {
				m_mslistobj.m_anim_offset.x = m_offset.x;
			}
			if (m_charalistobj != null) {
				m_charalistobj.m_anim_offset.x = m_offset.x;
			}
			if (m_shiplistobj != null) {
				m_shiplistobj.m_anim_offset.x = m_offset.x;
			}
			if (m_oplistobj != null) {
				m_oplistobj.m_anim_offset.x = m_offset.x;
			}
			if (m_itemlistobj != null) {
				m_itemlistobj.m_anim_offset.x = m_offset.x;
			}
			if (m_offset.x >= 720) {
				m_mode = 3;
			}
		} else if (m_mode == 3) {
			// Ends the panel and delivers the saved id, if there is one. m_end makes later calls
			// to main return at once.
			m_end = true;
			if (m_save_data != string.Empty) {
				Call (m_save_data);
			}
		}

		if (LM_base != null) {
			LM_base.main (null);
		}

		// While a list is in all-select mode, tapping any other tag shows a caution dialog and
		// stops the frame instead of switching. The dialog's callback clears the scene's caution
		// reference.
		if (isAllSelectMode ()) {
			for (int i = 0; i < m_tags.Count; i++) {
				if (m_tags [i] != null) {
					if (m_tags [i].isTouchUp (input)) {
						if (m_category != i) {
							IResFontSystem.IResStringData[] text = {
								GameParameter.T ("一括選択中は、切り替えできません。"),
							};
							CautionObjectOk.CallBack cra = delegate {
								MenuScene.m_instance.m_cautionObject = null;
							};
							CautionObjectOk.createAddObject (cra, text);
							return;
						}
					}
				}
			}
		}

		//リスト表示中に出てくる各カテゴリーボタンの処理
		if (isEndList ()) {
			// Tag switching runs only when every list is idle. Tapping a different tag makes it
			// the shown category: any tag on an odd (selected) sequence moves back up by one, then
			// the new tag moves down by one, e.g. 46 to 45 for characters.
			for (int i = 0; i < m_tags.Count; i++) {
				if (m_tags [i] != null) {
					if (m_tags [i].isTouchUp (input)) {
						if (m_category != i) {
							m_category = i;	
							for (int j = 0; j < m_tags.Count; j++) {
								if (m_tags [j] != null) {
									if (m_tags [j].m_object.GetSeqIndex () % 2 != 0) {
										m_tags [j].m_object.ChangeSeq ((short)(m_tags [j].m_object.GetSeqIndex () + 1));
										m_tags [j].onTouchIndex = m_tags [j].noTouchIndex = (short)m_tags [j].m_object.GetSeqIndex ();
									}
								}
							}
							m_tags [m_category].m_object.ChangeSeq ((short)(m_tags [m_category].m_object.GetSeqIndex () - 1));
							m_tags [m_category].onTouchIndex = m_tags [m_category].noTouchIndex = (short)m_tags [m_category].m_object.GetSeqIndex ();
							// Stops at the first switched tag, so at most one change happens per
							// frame.
							break;
						}
					}
				}
			}
		}
		if (m_close_active) {
			//**閉じるボタンの押下
			if (m_close.isTouchUp (input) && isEndList ()) {
				m_push_anim = new SpriteAnimeObject ();
				m_push_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
				m_push_anim.ChangeSeq (1);
				m_push_anim.m_speed = GameParameter.button_effect_speed;
				m_push_anim.m_scale.Set (0.75f, 0.75f, 1f);
				m_push_anim.m_pos.Set (664, 43, 0);
				m_button_action = 0;
			}
		}
	}

	public void draw ()
	{
		if (m_end)
			return;

		//タグ
		int i = 0;
		// i counts only non-null tags, so visible tags pack to the left: with only the ship and
		// item lists, they sit at x 15 and 115 plus the slide offset.
		foreach (IResTouchButton tb in m_tags) {
			if (tb != null) {
				tb.Pos.Set (SPEED + i * 100 + m_offset.x, 5 + m_offset.y, 0);
				tb.draw ();
				i++;
			}
		}

		//ベース
		if (LM_base != null) {
			LM_base.pos.set (0f + m_offset.x, 0f, 0f);
			LM_base.draw ();
		}

		//☓ボタン
		if (m_close_active) {
			if (m_close != null) {
				m_close.Pos.Set (664 + m_offset.x, 43, 0);
				m_close.draw ();
			}
		}

		//押された演出
		if (m_push_anim != null) {
			// The press animation is advanced here, not in main, so main's isEnd check on it
			// depends on draw being called.
			m_push_anim.Update ();
			m_push_anim.Draw ();
		}
		// Only the shown list is drawn.
		switch (m_category) {
		case 0:
			{
				m_mslistobj.draw ();
				break;	
			}
		case 1:
			{
				m_charalistobj.draw ();
				break;	
			}
		case 2:
			{
				m_shiplistobj.draw ();
				break;	
			}
		case 3:
			{
				m_oplistobj.draw ();
				break;	
			}
		case 4:
			{
				m_itemlistobj.draw ();
				break;	
			}
		}

	
	}

	/// <summary>
	/// Receives the id stored from a list's callback when the panel finishes.
	/// </summary>
	public delegate void Callback (string id);
}



/// <summary>
/// Adapts ForceListObject to the GGeneObjectInterface frame hooks. It keeps the creation arguments
/// so that the panel can be rebuilt on restore.
/// </summary>
public class ForceListObject_overlap:GGeneObjectInterface{
	public ForceListObject obj;
	MenuScene m;
	byte ms;
	byte chara;
	byte ship;
	byte op;
	byte item;
	int calltype, force_offset, force_index;
	byte sub_seat_attach;
	List<string> strengthenlist;
	bool g_menu;

	public ForceListObject_overlap (MenuScene _m, byte _ms, byte _chara, byte _ship, byte _op, byte _item,
	                                int _calltype=0, int _force_offset=-1, int _force_index=-1,
	                                byte _sub_seat_attach=0,
	                                List<string> _strengthenlist = null, bool _g_menu = false, bool _suicide_flag = false)
	{
		m = _m;
		ms = _ms;
		chara = _chara;
		ship = _ship;
		op = _op;
		item = _item;
		calltype = _calltype;
		force_offset = _force_offset;
		force_index = _force_index;
		sub_seat_attach = _sub_seat_attach;
		strengthenlist = _strengthenlist;
		g_menu = _g_menu;

		// Builds the panel immediately. The arguments stored above are reused by
		// _restoreAnimeStartFunc.
		obj = ForceListObject.createObject (m, ms, chara, ship, op, item, 
		                                    calltype, force_offset, force_index,
		                                    sub_seat_attach, strengthenlist, _suicide_flag);
	}

	public override bool _isInOutAnimetionEnd()
	{
		bool ret = true;
		// During a return or add-scene-out transition, the transition counts as finished only once
		// the panel has slid out and ended; otherwise the base rule applies.
		if(m_return_end_mode || m_add_scene_out_mode)
		{
			return obj.isEnd() == ret;
		}
		return base._isInOutAnimetionEnd();
	}

	public override void _init() {
		// When g_menu is set, marks the menu as on while this object runs; _main clears the flag
		// once the panel ends.
		if (g_menu) {
			MenuScene.m_instance.on_menu = true;		
		}
	}

	//フレーム処理メソッド　（継承先でメソッド名固定）
	public override void _main(IResInput input){
		obj.main (input);
		// Ends this object on the frame the panel reports its end, which comes after the panel
		// fired its callback in mode 3.
		if (obj.isEnd ()) {
			m_end = true;
			if (g_menu) {
				MenuScene.m_instance.on_menu=false;
			}
			return;
		}
	}

	public override void _draw(){
		obj.draw ();
	}


	//戻る時のアニメーション開始
	public override void _returnAnimeStartFunc(){
		// Starts the panel's slide-out, or only closes detail screens if a list is busy.
		obj.endMode ();
		base._returnAnimeStartFunc ();
	}


	//演出中でも可視領域の指示
	public override int getDrawState() 
	{
		return 16;
	}

	public override void _restoreAnimeStartFunc () {
		// Rebuilds a fresh panel from the stored arguments, so its mode, selection and saved id
		// start over. The suicide flag is passed as false here.
		obj = ForceListObject.createObject (m, ms, chara, ship, op, item, 
		                                   calltype, force_offset, force_index, sub_seat_attach, strengthenlist,
		                                   false);
		base._restoreAnimeStartFunc ();
	}


	//**案内メソッド
	public override string getGuidanceText ()
	{
		// The guidance text follows the shown category and is empty for any other value.
		if (obj.m_category == 0) {
			return "あなたが所持している「モビルスーツ（ＭＳ）」のリストです。";	
		}
		if (obj.m_category == 1) {
			return "あなたが所持している「キャラクター」のリストです。";	
		}
		if (obj.m_category == 2) {
			return "あなたが所持している「戦艦」のリストです。";	
		}
		if (obj.m_category == 3) {
			return "あなたが所持している「オプションパーツ（ＯＰ）」のリストです。";	
		}
		if (obj.m_category == 4) {
			return "あなたが所持している「アイテム」のリストです。";	
		}
		return String.Empty;
	}
}
