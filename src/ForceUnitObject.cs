/*
 * Manages one slot of the formation screen: a unit with its pilot character, option part or sub
 * character, cost text, level badges and suicide-attack icons, all hung under one root object.
 * init links the display objects into a parent tree. setup loads a MachineParameter for a force
 * row and slot and rebuilds paths, badges and icon lists. After that, main handles input and draw
 * renders each frame. Touches on the three images open detail panels or selection lists; their
 * callbacks write the chosen ID into GlobalDatas.m_userdata.m_force and then invoke the caller's
 * clear and call(false). draw also drives a 60-frame cycle that alternates cost and suicide-point
 * display, with LocalSaveData.m_force_suicide_state and the private UnitStates flags deciding
 * which pattern runs.
 */
using System;
using System.Collections.Generic;
using ALVEDEX.Common.Define;
using IRes;
using IRes.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

//------------------------------------------------------------------------------
//  編成ページのユニットオブジェクトが持つイベントの処理
//  説明：編成ページの各ユニットオブジェクトのイベント処理をまとめたクラス
//------------------------------------------------------------------------------

public class ForceUnitObject
{	//自爆アタックの種類
	
	/// <summary>
	/// Suicide-attack and suicide-point data for the slot; the power fields start at 100 and are
	/// overwritten only by setSuicideAttack and setSuicidePoint for valid types.
	/// </summary>
	public class SUICIDE_DATA
	{
		public int suicide_type;
		public int point_ms_type;
		public int point_chara_type;
		public int point_sub_type;
		
		public int suicide_atk  = 100;
		public int suicide_def  = 100;
		public int suicide_abs  = 100;
		
		public int point_ms_pow  = 100;
		public int point_chara_pow  = 100;
		public int point_sub_pow  = 100;
	}

	public delegate void SetDetaile3(DetaileObject3 obj);

	public delegate void SetDetaile4(DetaileObject4 obj);

	//オブジェクトクリック時のデリゲート
	public delegate void SetForceListObject(ForceListObject obj);

	//詳細のセットアップ用デリゲート
	public delegate void SetupCallback(bool flag);

	//画像クリア用のデリゲート
	public delegate void DetaileClear();

	/// <summary>
	/// Icon mode index in which a guest slot shows its guest mark and blank cost; it coincides with
	/// the cost pattern at index 0 of m_mainList.
	/// </summary>
	const int GUEST_MODE = 0;
	public IRes_Object ForceUnit = new IRes_Object(0, 0);

	public IRes_AnimeObject UnitOp = new IRes_AnimeObject(122, -19, "menu/data/anim/hensei2.bytes", 6);
	/// <summary>
	/// Starts on INFO_INDEXS[1]; for guests the sequence is switched to INFO_INDEXS[m_icon_mode] so
	/// the info frame follows the icon cycle. The static array is initialized before any instance
	/// field, so reading it here works despite its later declaration.
	/// </summary>
	public IRes_AnimeObject UnitInfo = new IRes_AnimeObject(0, 0, "menu/data/anim/hensei2.bytes", INFO_INDEXS[1]);
    /// <summary>
    /// One sequence per icon mode, indexed by m_icon_mode, so it needs at least as many entries as
    /// m_mainList has patterns.
    /// </summary>
    private static readonly short[] INFO_INDEXS = new short[] { 80, 5 };
	public IRes_TextObject UnitCost = new IRes_TextObject(new IRes.Math.Vector3(107, 71, 0), new IRes.Math.Vector3(1, 1, 1), 0, "999", new Color(1, 1, 1, 1), new Vector2(10, 10), TextAnchor.MiddleRight);

	/// <summary>
	/// SubTexture and SubTexture2 swap paths on a flick, so one shows the option part and the other
	/// the sub character, depending on subTouch.
	/// </summary>
	public IRes_Sprite SubTexture2 = new IRes_Sprite(140, -11, "tex/tip/chara/ct_0.png", 60, 60);


	public IRes_Sprite CharaTexture = new IRes_Sprite(60, 0, "tex/tip/chara/ct_0.png", 60, 60);


	public IRes_Sprite UnitTexture = new IRes_Sprite(0, 0, "tex/tip/unit/mst_0.png", 60, 60);


	public IRes_AnimeObject UnitLeader = new IRes_AnimeObject(70, -17, "menu/data/anim/hensei2.bytes", 4);


	public IRes_Sprite SubTexture = new IRes_Sprite(124, 12, "tex/tip/chara/ct_0.png", 60, 60);

	/// <summary>
	/// Each touch area is a 60x60 square parented in init to its image, so it moves with that
	/// image.
	/// </summary>
	public IRes_UnityTouchState UnitTextureTouch = new IRes_UnityTouchState(0f, 0f, 30f, 30f, new Vector2[]
	{
		new Vector2(0f, 0f),
		new Vector2(60f, 0f),
		new Vector2(60f, 60f),
		new Vector2(0f, 60f)
	});

	public IRes_UnityTouchState SubTextureTouch = new IRes_UnityTouchState(0f, 0f, 30f, 30f, new Vector2[]
	{
		new Vector2(0f, 0f),
		new Vector2(60f, 0f),
		new Vector2(60f, 60f),
		new Vector2(0f, 60f)
	});

	public IRes_UnityTouchState CharaTextureTouch = new IRes_UnityTouchState(0f, 0f, 30f, 30f, new Vector2[]
	{
		new Vector2(0f, 0f),
		new Vector2(60f, 0f),
		new Vector2(60f, 60f),
		new Vector2(0f, 60f)
	});

	public IRes_AnimeObject wakeError = new IRes_AnimeObject(0, 5, "menu/data/anim/hensei2.bytes", 48);

	/// <summary>
	/// Rooted to CharaTexture in setup and drawn only while setVoiceIcon has set isVoice.
	/// </summary>
	private IRes_AnimeObject iconVoice = new IRes_AnimeObject(0, 0, "menu/data/anim/lv_num2.bytes", 59);

	/// <summary>
	/// Small marker on the sub image telling which of option or sub character is in front;
	/// setOpMode and setSubMode pick the sequence, and init must run first so the animation hangs
	/// from sub_icon.
	/// </summary>
	public class SubOpIcon
	{
		public IRes_Object sub_icon = new IRes_Object(0, 0);

		private IRes_AnimeObject anim = new IRes_AnimeObject(40, 20, "menu/data/anim/lv_num2.bytes", 45);


		public SubOpIcon()
			: base()
		{

		}

		public void init()
		{
			anim.root = sub_icon;
		}

		public void main(IResInput input)
		{
			anim.main(null);
		}

		public void draw()
		{
			anim.draw();
		}

		public void setOpMode()
		{
			anim.anim.ChangeSeq(45);
		}

		public void setSubMode()
		{
			anim.anim.ChangeSeq(44);
		}
	}

	public SubOpIcon icon = new SubOpIcon();

	public IRes_AnimeObject down_mark = new IRes_AnimeObject(0, 0, "menu/data/anim/lv_num2.bytes", 20);

	/// <summary>
	/// Background for the suicide-point display, drawn by drawPattern2 in point mode outside auto
	/// sortie.
	/// </summary>
	public IRes_AnimeObject m_point_base = new IRes_AnimeObject(3, 61, "menu/data/anim/hensei2.bytes", 56);
	/* :自爆必要条件用 */

	public SUICIDE_DATA m_suicide = new SUICIDE_DATA();


	/// <summary>
	/// Set by setup; main, draw and most getters dereference it, so setup must run before them.
	/// </summary>
	public MachineParameter machine;

	public bool leader;

	private int m_offset = 0;

	private int m_index = 0;

	/// <summary>
	/// Per-mode update callbacks; m_icon_mode indexes this list and m_drawList, both filled in
	/// iconSetup.
	/// </summary>
	private List<IconFunction> m_mainList = new List<IconFunction>();

	private List<IconFunction> m_drawList = new List<IconFunction>();

	/// <summary>
	/// True when SubTexture shows the sub character and SubTexture2 the option part; toggled by a
	/// flick and reset in setup.
	/// </summary>
	public bool subTouch;

	/// <summary>
	/// Lets the sub frame swap and keep a sub character even when the machine has no sub sheets.
	/// </summary>
	public bool subCharaFlag;

	public ThumbnailLevelObject ms_lv;

	public ThumbnailLevelObject cahra_lv;

	public ThumbnailLevelObject sub_chara_lv;

	public bool ng_loc;

	/// <summary>
	/// Set after an option or sub character choice when isCheckWake reports that needed wake
	/// exceeds the reached wake.
	/// </summary>
	public bool wake_error_flag;

	private bool isVoice;

	/// <summary>
	/// Sum of suicide-point powers from unit, character and sub character, shown with a percent
	/// sign in point mode.
	/// </summary>
	public int m_total_point;

	public int m_total_cost;

	public bool m_suicie_flag;

	/// <summary>
	/// Copy of LocalSaveData.m_force_suicide_state when m_suicie_flag is set, else 0; 1 pins the
	/// point pattern and 2 stops mainPattern2 from writing text.
	/// </summary>
	public byte m_force_suicide;

	public int m_icon_mode;

	/// <summary>
	/// Frame counter; reaching 60 advances m_icon_mode.
	/// </summary>
	public int m_icon_alpha;

	/// <summary>
	/// Last seen global suicide state, so UpdateSwitchAnimation can detect a change.
	/// </summary>
	public byte m_prev_mode;

	/// <summary>
	/// Created by setSuicidePoint or setSuicideAttack and nulled at the start of each setup; null
	/// means the icon is not drawn.
	/// </summary>
	public IRes_AnimeObject iconPointMs;
	public IRes_AnimeObject iconPointChara;
	public IRes_AnimeObject iconPointSub;
	public IRes_AnimeObject iconSuicide;

	/// <summary>
	/// Combination of UnitStates bits; starts empty and is changed by setup, SetAutoSortieMode and
	/// SetFriend.
	/// </summary>
	private UnitStates m_unitFlags = ForceUnitObject.UnitStates.Non;

	/// <summary>
	/// Created only by SetFriend for guests; draw touches it only while the Guest bit is set.
	/// </summary>
	private IRes_AnimeObject m_guestMark;

	/// <summary>
	/// Runs once per draw call. A change in the global suicide state restarts the cycle and
	/// recomputes m_force_suicide. Every 60 calls the mode advances modulo the pattern count: with
	/// two patterns it goes 0, 1, 0 and so on, switching every 60 frames. Needs iconSetup to have
	/// filled m_mainList.
	/// </summary>
	private void UpdateSwitchAnimation()
	{
		if (m_prev_mode != LocalSaveData.m_force_suicide_state)
		{
			m_icon_alpha = 0;
			m_icon_mode = 0;
			m_prev_mode = LocalSaveData.m_force_suicide_state;
			m_force_suicide = (m_suicie_flag) ? LocalSaveData.m_force_suicide_state : (byte)0;
		}
		// アイコンのフレーム管理
		++m_icon_alpha;
		if (m_icon_alpha >= 60)
		{
			m_icon_alpha = 0;
			++m_icon_mode;
			m_icon_mode %= m_mainList.Count;
			// ゲストのアイコンのアニメーション再生
			if ((m_unitFlags & UnitStates.Guest) != 0)
			{
				UnitInfo.anim.ChangeSeq(INFO_INDEXS[m_icon_mode]);
				UnitInfo.anim.Update();
			}
		}

		// Forced point display overrides the timed cycle, except in auto sortie mode.
		if (m_force_suicide == 1 && m_mainList.Count > 1 && (m_unitFlags & UnitStates.AutoSortieMode) == UnitStates.Non)
		{
			m_icon_mode = 1;
		}

		// In auto sortie mode only the cost pattern runs, and only for non-friends or guests; a
		// friend that is not a guest runs no pattern, so its cost text is not refreshed here.
		if ((m_unitFlags & UnitStates.AutoSortieMode) != UnitStates.Non)
		{
			if ((m_unitFlags & UnitStates.Friend) == UnitStates.Non ||	// 非フレンド
				(m_unitFlags & UnitStates.Guest) != UnitStates.Non)	// ゲスト
			{
				m_mainList[0]();
			}
		}
		else
		{
			m_mainList[m_icon_mode]();
		}
	}

	/// <summary>
	/// Most parts hang from UnitInfo, which hangs from ForceUnit, so setRoot moves the whole slot.
	/// Must run before main and draw; it also takes the initial m_force_suicide from the global
	/// state.
	/// </summary>
	public void init()
	{
		UnitInfo.root = ForceUnit;
		UnitOp.root = UnitInfo;
		UnitCost.root = UnitInfo;
		SubTexture2.root = UnitInfo;
		CharaTexture.root = UnitInfo;
		UnitTexture.root = UnitInfo;
		UnitLeader.root = UnitInfo;
		SubTexture.root = UnitInfo;
		UnitTextureTouch.root = UnitTexture;
		SubTextureTouch.root = SubTexture;
		CharaTextureTouch.root = CharaTexture;
		wakeError.root = UnitTexture;
		m_point_base.root = ForceUnit;
		down_mark.root = UnitTexture;
		icon.init();
		icon.sub_icon.root = SubTexture;

		m_force_suicide = (m_suicie_flag) ? LocalSaveData.m_force_suicide_state : (byte)0;
	}

	/// <summary>
	/// Each handler that consumes a long touch replaces input with an empty IResInput, so the same
	/// gesture does not also count as a touch-up in later checks. The passed delegates are only
	/// invoked from selection callbacks, after a list closes with a choice or a cancel.
	/// </summary>
	public virtual void main(IResInput input, SetupCallback call, SetDetaile3 set3, SetDetaile4 set4, DetaileClear clear, SetForceListObject listset)
	{
		UnitOp.main(null);
		UnitInfo.main(null);

		if (leader)
		{
			UnitLeader.main(null);
		}

		if (ms_lv != null)
		{
			ms_lv.main(null);
		}

		if (cahra_lv != null)
		{
			cahra_lv.main(null);
		}

		if (sub_chara_lv != null)
		{
			sub_chara_lv.main(null);
		}

		// Long touch on the unit image opens the unit detail panel only when the slot has a unit.
		if (UnitTextureTouch.isLongTouch(input))
		{	
			if(machine.isUnit())
			{
				MenuScene.m_instance.addGGeneObject(new DetaileTest3(machine, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_UNIT, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END));
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
				input = new IResInput();
			}
		}

		if (UnitTextureTouch.isTouchUp(input))
		{
			ForceListObject_overlap force_List_Object_overlap = new ForceListObject_overlap(MenuScene.m_instance, 1, 0, 0, 0, 0, 0, m_offset, m_index, 0, null, false, m_suicie_flag);

			force_List_Object_overlap.obj.setCallBack(delegate(string id)
			{
				// "-1" means the list closed without a choice: the data is left alone, but clear
				// and call still run so the caller refreshes. Changing the unit resets the option
				// to "0", as setup does when it removes one.
				if (id != "-1")
				{
					if (GlobalDatas.m_userdata.m_force[m_offset][m_index].UnitNumber != id)
					{
						GlobalDatas.m_userdata.m_force[m_offset][m_index].OpNumber = "0";
					}

					GlobalDatas.m_userdata.m_force[m_offset][m_index].UnitNumber = id;
				}
				clear();
				call(false);
			});
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
			MenuScene.m_instance.addGGeneObject(force_List_Object_overlap);
		}

		// Sub frame input is handled only for slots with a unit.
		if (machine.isUnit())
		{
			if (machine.getSubSheetNum() > 0 || subCharaFlag)
			{
				// A flick swaps which image is in front by exchanging paths, so nothing is
				// reloaded. The sub-point icon is reparented to whichever image now shows the sub
				// character.
				if (SubTextureTouch.isFlick(input))
				{
					subTouch = !subTouch;
					string path = SubTexture.path;
					SubTexture.path = SubTexture2.path;
					SubTexture2.path = path;
					if (subTouch)
					{
						icon.setOpMode();
						if (iconPointSub != null)
						{
							iconPointSub.root = SubTexture;
						}
					}
					else
					{
						icon.setSubMode();
						if (iconPointSub != null)
						{
							iconPointSub.root = SubTexture2;
						}
					}
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
				}
			}

			// Opens the option detail when the option is in front and the machine has one,
			// otherwise the sub character detail if one is set. The sub character lives at m_index
			// + 7 in the same force row. Input is cleared in both cases.
			if (SubTextureTouch.isLongTouch(input))
			{
				if(!subTouch && machine.isOp())
				{
					MenuScene.m_instance.addGGeneObject(new DetaileTest4(new UnityEngine.Vector3(0, 0, 0), DetaileObject4.START.SLIDE_RIGHT, DetaileObject4.DATATYPE.INDEX_OP, GlobalDatas.m_userdata.m_force[m_offset][m_index].OpNumber, DetaileObject4.LEFT_BUTTON.END, DetaileObject4.CENTER_BUTTON.END, DetaileObject4.RIGHT_BUTTON.END));
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
				}
				else if(machine.m_chara_sub1.getID() > 0)
				{
					MenuScene.m_instance.addGGeneObject(new DetaileTest3(MachineParameter.createObject(m_index + 7, m_offset), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END));
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
				}

				input = new IResInput();
			}


			// Opens the option list or the sub character list depending on which is in front; both
			// re-evaluate the wake condition for this slot after storing the choice.
			if (SubTextureTouch.isTouchUp(input))
			{
				if (!subTouch)
				{
					ForceListObject_overlap force_List_Object_overlap = new ForceListObject_overlap(MenuScene.m_instance, 0, 0, 0, 1, 0, 0, m_offset, m_index, 0, null, false, false);

					force_List_Object_overlap.obj.setCallBack(delegate(string id)
					{
						if (id != "-1")
						{
							GlobalDatas.m_userdata.m_force[m_offset][m_index].OpNumber = id;
							if (isCheckWake(m_index))
							{
								wake_error_flag = true;
							}
							else
							{
								wake_error_flag = false;
							}
						}
						clear();
						call(false);
					});
					MenuScene.m_instance.addGGeneObject(force_List_Object_overlap);
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				}
				else
				{
					// Sub characters are stored at slot m_index + 7 of the row, so both the list
					// and the callback use that index, while isCheckWake still checks the main
					// slot.
					ForceListObject_overlap force_List_Object_overlap = new ForceListObject_overlap(MenuScene.m_instance, 0, 1, 0, 0, 0, 0, m_offset, m_index + 7, 2, null, false, m_suicie_flag);

					force_List_Object_overlap.obj.setCallBack(delegate(string id)
					{
						if (id != "-1")
						{
							GlobalDatas.m_userdata.m_force[m_offset][m_index + 7].CharNumber = id;
							if (isCheckWake(m_index))
							{
								wake_error_flag = true;
							}
							else
							{
								wake_error_flag = false;
							}

						}
						clear();
						call(false);
					});
					MenuScene.m_instance.addGGeneObject(force_List_Object_overlap);
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				}
			}
		}

		// Long touch on the character image opens the character detail only when a character is
		// set.
		if (CharaTextureTouch.isLongTouch(input))
		{
			if(machine.isChara())
			{
				MenuScene.m_instance.addGGeneObject(new DetaileTest3(machine, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END));
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
				input = new IResInput();
			}
		}

		if (CharaTextureTouch.isTouchUp(input))
		{
			ForceListObject_overlap force_List_Object_overlap = new ForceListObject_overlap(MenuScene.m_instance, 0, 1, 0, 0, 0, 0, m_offset, m_index, 0, null, false, m_suicie_flag);

			force_List_Object_overlap.obj.setCallBack(delegate(string id)
			{
				if (id != "-1")
				{
					GlobalDatas.m_userdata.m_force[m_offset][m_index].CharNumber = id;
				}
				clear();
				call(false);
			});
			MenuScene.m_instance.addGGeneObject(force_List_Object_overlap);
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
		}

		icon.main(null);

		if (wake_error_flag)
		{
			wakeError.main(null);
		}
	}

	/// <summary>
	/// Draw order sets layering: frame, info, images, sub frame, leader, icon pattern, level
	/// badges, alert, voice icon, and the cost text last. UpdateSwitchAnimation runs first, so the
	/// icon cycle advances once per draw call.
	/// </summary>
	public void draw()
	{
		UpdateSwitchAnimation();

		// 枠
		UnitOp.draw();

		// ユニット情報
		UnitInfo.draw();

		// キャラ画像
		CharaTexture.draw();

		// ユニット画像
		UnitTexture.draw();

		// ゲスト
		if((m_unitFlags & UnitStates.Guest) != 0 && m_icon_mode == GUEST_MODE)
		{
			// Drawn only during the mode 0 phase, so for guests it alternates with the point
			// display every 60 frames.
			m_guestMark.draw();
		}

		if (machine.isUnit())
		{
			// サブ画像モードが存在させるとき又はサブ画像が存在する時

			//サブ選択画像の存在状態
			if (machine.getSubSheetNum() > 0 || subCharaFlag)
			{
				// The back sub image is drawn before SubTexture so the front image overlaps it.
				SubTexture2.draw();
			}

			SubTexture.draw();

			if (machine.getSubSheetNum() > 0 || subCharaFlag)
			{
				icon.draw();
			}
		}

		if (leader)
		{
			UnitLeader.draw();
		}

		if (m_drawList.Count > 0)
		{
			// Reapplies the forced point mode before picking the draw pattern for the current
			// mode.
			if (m_force_suicide == 1 && m_drawList.Count > 1 && (m_unitFlags & UnitStates.AutoSortieMode) == UnitStates.Non)
			{
				m_icon_mode = 1;
			}
			m_drawList[m_icon_mode]();
		}

		//マシンサムネイルレベル
		if (ms_lv != null)
		{
			ms_lv.draw();
		}

		//キャラサムネイルレベル
		if (cahra_lv != null)
		{
			cahra_lv.draw();
		}

		// サブ枠のサムネイルレベルは表示状態でのみ描画
		if (sub_chara_lv != null && subTouch)
		{
			sub_chara_lv.draw();
		}

		// システムアラート
		if (wake_error_flag)
		{
			wakeError.draw();
		}

		if (iconVoice != null && isVoice)
		{
			iconVoice.draw();
		}

		// 編成維持費の表示
		UnitCost.draw();
	}

	public void setRoot(IRes_Object root)
	{
		ForceUnit.root = root;
	}

	/// <summary>
	/// Loads the slot from saved data before building it. An empty unit (ID 0) has its sub
	/// character and option stripped from the saved force. A machine with no sub sheets loses its
	/// sub character unless sub is set. Each edit re-creates the parameter so it reflects the
	/// changed GlobalDatas.m_userdata.
	/// </summary>
	public void setup(bool sub, int offset, int index, bool reset = false, byte location = 0)
	{
		MachineParameter p = MachineParameter.createObject(index, offset);
		m_offset = offset;
		m_index = index;
		subCharaFlag = sub;
		iconPointMs = null;
		iconPointChara = null;
		iconPointSub = null;
		iconSuicide = null;

		// ユニット(ID = 0)の場合はサブキャラとオプションを外して作成しなおす
		if (p.m_unit.getID() == 0)
		{
			GlobalDatas.m_userdata.m_force[m_offset][m_index + 7].CharNumber = "0";
			GlobalDatas.m_userdata.m_force[m_offset][m_index].OpNumber = "0";
			p = MachineParameter.createObject(index, offset);
		}

		if (p.getSubSheetNum() <= 0 && !subCharaFlag)
		{
			GlobalDatas.m_userdata.m_force[m_offset][m_index + 7].CharNumber = "0";
			p = MachineParameter.createObject(index, offset);
		}

		setup(p, sub, offset, index, reset, location);
	}

	/// <summary>
	/// Paths are set first, then subTouch is settled so option and sub character paths land in the
	/// right frames. Badges and suicide icons follow, and iconSetup runs last because it reads
	/// m_force_suicide and m_total_point.
	/// </summary>
	public void setup(MachineParameter p, bool sub, int offset, int index, bool reset = false, byte location = 0)
	{
		this.machine = p;
		m_offset = offset;
		m_index = index;
		subCharaFlag = sub;
		m_total_cost = getCost();
		UnitCost.text = getCost() + "";
		CharaTexture.path = GameParameter.createCharaThumbnailPath(this.machine.m_chara.getID());
		UnitTexture.path = GameParameter.createUnitThumbnailPath(this.machine.m_unit.getID());

		// A unit that needs wake, with no pilot and too little wake, shows the character thumbnail
		// for ID 1 in place of ID 0.
		if (this.machine.m_unit.getNeedWake() > 0)
		{
			if (this.machine.m_chara.getID() == 0 && this.machine.getWake(null) < this.machine.m_unit.getNeedWake())
			{
				CharaTexture.path = GameParameter.createCharaThumbnailPath(1);
			}

		}

		// A slot with a character but no unit shows the unit thumbnail for ID 1.
		if (this.machine.m_unit.getID() == 0)
		{
			if (this.machine.m_chara.getID() > 0)
			{
				UnitTexture.path = GameParameter.createUnitThumbnailPath(1);
			}
		}

		// Without sub sheets or the sub flag the option stays in front; reset forces the same.
		if (machine.getSubSheetNum() <= 0 && !subCharaFlag)
		{
			subTouch = false;
		}

		if (reset)
		{
			subTouch = false;
		}

		if (subTouch)
		{
			SubTexture2.path = GameParameter.createOptionPartThumbnailPath(this.machine.m_part.getID());
			if (this.machine.m_chara_sub1 != null)
			{
				SubTexture.path = GameParameter.createCharaThumbnailPath(this.machine.m_chara_sub1.getID(), true, true);
			}
			else
			{
				SubTexture.path = GameParameter.createCharaThumbnailPath(0, true, true);
			}
			icon.setOpMode();
		}
		else
		{
			SubTexture.path = GameParameter.createOptionPartThumbnailPath(this.machine.m_part.getID());
			if (this.machine.m_chara_sub1 != null)
			{
				SubTexture2.path = GameParameter.createCharaThumbnailPath(this.machine.m_chara_sub1.getID(), true, true);
			}
			else
			{
				SubTexture2.path = GameParameter.createCharaThumbnailPath(0, true, true);
			}
			icon.setSubMode();
		}

		// Example: unit point power 20 and character power 30 with no sub character give
		// m_total_point 50, shown as "50%".
		m_total_point = 0;
		if (this.machine.isUnit())
		{
			ms_lv = ThumbnailLevelObject.createObject(this.machine.m_unit.getLevel());
			ms_lv.ThumbnailLevel.pos.x = 30f;
			ms_lv.ThumbnailLevel.pos.y = 42f;
			ms_lv.ThumbnailLevel.root = UnitTexture;

			//編成画面での自爆攻撃アイコンのセットアップ(+ 集計)
			QuestSuicideAttack suicide = QuestDetailsObject.searchSuicideAttack(machine.m_unit.getID());
			if (suicide != null)
			{
				setSuicideAttack(suicide.type, suicide.atk, suicide.def, suicide.abs);
			}
			QuestSuicidePoint point_suicide = QuestDetailsObject.searchSuicidePoint(machine.m_unit.getID());
			if (point_suicide != null)
			{
				setSuicidePoint(0, point_suicide.type, point_suicide.pow);
				m_total_point += point_suicide.pow;
			}
		}
		else
		{
			ms_lv = null;
		}

		if (machine.isChara())
		{
			cahra_lv = ThumbnailLevelObject.createObject(this.machine.m_chara.getLevel());
			cahra_lv.ThumbnailLevel.pos.x = 30f;
			cahra_lv.ThumbnailLevel.pos.y = 42f;
			cahra_lv.ThumbnailLevel.root = CharaTexture;

			QuestSuicidePoint point_suicide = QuestDetailsObject.searchSuicidePoint(machine.m_chara.getID());
			if (point_suicide != null)
			{
				setSuicidePoint(1, point_suicide.type, point_suicide.pow);
				m_total_point += point_suicide.pow;
			}
		}
		else
		{
			cahra_lv = null;
		}

		if (machine.m_chara_sub1.getID() > 0)
		{
			sub_chara_lv = ThumbnailLevelObject.createObject(this.machine.m_chara_sub1.getLevel());
			sub_chara_lv.ThumbnailLevel.pos.x = 30f;
			sub_chara_lv.ThumbnailLevel.pos.y = 42f;
			sub_chara_lv.ThumbnailLevel.root = SubTexture;

			QuestSuicidePoint point_suicide = QuestDetailsObject.searchSuicidePoint(machine.m_chara_sub1.getID());
			if (point_suicide != null)
			{
				setSuicidePoint(2, point_suicide.type, point_suicide.pow);
				m_total_point += point_suicide.pow;
			}
		}
		else
		{
			sub_chara_lv = null;
		}

		// PointMode depends on whether the quest has any suicide points; it is only set here and
		// never cleared in this class.
		if (QuestDetailsObject.m_suicide_point.Count > 0)
		{
			m_unitFlags |= UnitStates.PointMode;
		}

		// ng_loc is true when isRightness returns 0 for the machine's rightness at this location;
		// drawPattern1 then draws down_mark.
		ng_loc = BattleMath.isRightness((int)machine.getRightness(), location) == 0;
		iconVoice.root = CharaTexture;

		iconSetup();

	}

	public int getPoint()
	{
		return m_total_point;
	}

	//アイコン表示の処理をリストに格納する
	public void iconSetup()
	{
		// Index 0 is the cost pattern and index 1 the point pattern; m_icon_mode, GUEST_MODE and
		// INFO_INDEXS all rely on this order.
		m_mainList.Clear();
		m_drawList.Clear();

		// 通常メイン
		m_mainList.Add(mainPattern1);
		m_drawList.Add(drawPattern1);

		// ポイントモード
		m_mainList.Add(mainPattern2);
		m_drawList.Add(drawPattern2);

		// With forced point display the cycle starts on the point pattern, and the text is set at
		// once so the first frame already shows the percentage.
		if (m_force_suicide == 1 && m_mainList.Count > 1)
		{
			m_icon_mode = 1;
			UnitCost.text = m_total_point + "%";
		}
		else
		{
			m_icon_mode = 0;
		}
		
		// アイコンのフレーム管理初期化
		m_icon_alpha = 0;
	}

	/// <summary>
	/// Updates the cost.
	/// </summary>
	/// <param name="downSubList">Down sub list.</param>
	/// <remarks>Sub指定</remarks>
	public void updateCost(short[] downSubList)
	{
		// Shows the cost with the given sub list applied; m_total_cost keeps the value computed in
		// setup.
		UnitCost.text = this.getCost(downSubList) + "";
	}

	public int getCost()
	{
		return machine.getCost();
	}

	public int getCost(short[] downSubList)
	{
		return machine.getCost(downSubList);
	}

	public int isUnit()
	{
		if (machine.isUnit())
		{
			return 1;
		}
		return 0;
	}

	public void setLeader(bool f)
	{
		leader = f;
	}

	public int getPower()
	{
		return machine.getPower(null);
	}

	public int getDefence()
	{
		return machine.getDefence(null);
	}

	public bool isCheckWake(int index)
	{
		// Rebuilds all 7 slots of the current row so updateSubSkill on the chosen slot can see its
		// neighbours. An index of 7 or more returns false. Returns true when the unit's needed
		// wake exceeds the wake it reaches.
		MachineParameter[] heat = new MachineParameter[7];
		for (int i = 0; i < 7; i++)
			heat[i] = MachineParameter.createObject(i, m_offset);
		if (heat.Length <= index)
			return false;
		heat[index].updateSubSkill(heat);
		MachineParameter nowcg = heat[index];
		if (nowcg.m_unit.getNeedWake() > nowcg.getWake(null))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Sets the suicide attack.
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='atk'>
	/// Atk.
	/// </param>
	/// <param name='def'>
	/// Def.
	/// </param>
	/// <param name='abs'>
	/// Abs.
	/// </param>
	public void setSuicideAttack(int type, int atk, int def, int abs)
	{
		// A type of 0 or less clears only the icon; the values in m_suicide keep their previous
		// contents.
		if(type > 0)
		{
			m_suicide.suicide_type = type;
			m_suicide.suicide_atk  = atk;
			m_suicide.suicide_def  = def;
			m_suicide.suicide_abs  = abs;
			
			iconSuicide = new IRes_AnimeObject(0, 0, "menu/data/anim/lv_num2.bytes", ALVEDEX.Common.Define.ForceData.SUICIDE_ATTACK_SEQUENCES[type]);
			iconSuicide.root = UnitTexture;
		}
		else
		{
			iconSuicide = null;
		}
	}

	/// <summary>
	/// 表示位置と自爆条件、条件値をセットして生成
	/// </summary>
	/// <param name="placement">編成時の表示位置に合わせて指定</param>
	/// <param name="point_type">自爆条件</param>
	/// <param name="pow">自爆条件 数値</param>
	public void setSuicidePoint(int placement, int point_type, int pow)
	{
		// Only point types 1 to 3 are accepted; anything else clears the icon for that placement
		// and leaves m_suicide as is. Placement 0 is the machine, 1 the character, 2 the sub
		// character.
		if (point_type < 1
			|| point_type > 3)
		{
			if (placement == 0)
			{
				iconPointMs = null;
			}
			if (placement == 1)
			{
				iconPointChara = null;
			}
			if (placement == 2)
			{
				iconPointSub = null;
			}
			return;
		}

		// *マシン
		if (placement == 0)
		{
			m_suicide.point_ms_type = point_type;
			m_suicide.point_ms_pow = pow;

			iconPointMs = new IRes_AnimeObject(23, 2, "menu/data/anim/lv_num2.bytes", ALVEDEX.Common.Define.ForceData.POINT_SUICIDE_ATTACK_SEQUENCES[point_type]);
			iconPointMs.root = UnitTexture;
		}

		// *キャラ
		if(placement == 1)
		{
			m_suicide.point_chara_type = point_type;
			m_suicide.point_chara_pow = pow;
			
			iconPointChara = new IRes_AnimeObject(23, 2, "menu/data/anim/lv_num2.bytes", ALVEDEX.Common.Define.ForceData.POINT_SUICIDE_ATTACK_SEQUENCES[point_type]);
			iconPointChara.root = CharaTexture;
		}

		// *サブ
		if(placement == 2)
		{
			m_suicide.point_sub_type = point_type;
			m_suicide.point_sub_pow = pow;
			
			iconPointSub = new IRes_AnimeObject(23, 2, "menu/data/anim/lv_num2.bytes", ALVEDEX.Common.Define.ForceData.POINT_SUICIDE_ATTACK_SEQUENCES[point_type]);
			// The sub icon follows whichever frame currently shows the sub character, matching the
			// flick handling in main.
			iconPointSub.root =  (subTouch) ? SubTexture : SubTexture2;
		}
	}

	public void setVoiceIcon(short num)
	{
		// Only the slot whose index equals num shows the voice icon; every other slot hides it.
		if(m_index == num)
		{
			isVoice = true;
		}
		else
		{
			isVoice = false;
		}
	}
	

	// アイコン表示用の関数
	private delegate void IconFunction();

	public void mainPattern1()
	{
		// Guests show no cost during the guest phase; every other case shows the cost from setup.
		UnitCost.text = ((m_unitFlags & UnitStates.Guest) != UnitStates.Non && m_icon_mode == GUEST_MODE) ? string.Empty : m_total_cost.ToString();
	}

	public void drawPattern1()
	{
		if (ng_loc)
		{
			down_mark.draw();
		}
	}

	public void mainPattern2()
	{
		// State 2 leaves the text as the previous pattern set it.
		if (m_force_suicide == 2)
		{
			return;
		}

		// ポイントモード時はポイントを表示
		if ((m_unitFlags & UnitStates.PointMode) != UnitStates.Non)
		{
			UnitCost.text = m_total_point + "%";
		}
	}

	public void drawPattern2()
	{
		// Outside auto sortie, global state 2 hides all suicide icons. This reads the global state
		// directly rather than m_force_suicide, so it applies even when m_suicie_flag is false.
		if ((m_unitFlags & UnitStates.AutoSortieMode) == UnitStates.Non && LocalSaveData.m_force_suicide_state == 2)
		{
			return;
		}

		// The point background needs point mode and no auto sortie, while the icons draw whenever
		// they exist.
		if ((m_unitFlags & UnitStates.PointMode) != UnitStates.Non && (m_unitFlags & UnitStates.AutoSortieMode) == UnitStates.Non)
		{
			m_point_base.draw();
		}

		if (iconPointChara != null)
		{
			iconPointChara.draw();
		}

		if (iconPointMs != null)
		{
			iconPointMs.draw();
		}

		if (iconSuicide != null)
		{
			iconSuicide.draw();
		}

		if (iconPointSub != null)
		{
			iconPointSub.draw();
		}
	}

	private IRes_UnityTouchState[] GetControlTouchStatus()
	{
		// Fixed set of the unit, sub and character touch areas, so SetAutoSortieMode and SetFriend
		// apply each change to all three.
		return new IRes_UnityTouchState[] { UnitTextureTouch, SubTextureTouch, CharaTextureTouch };
	}

	public void SetAutoSortieMode(bool isEnable = true)
	{
		// Sets or clears only the auto sortie bit, keeping Guest and Friend. Only touch-up is
		// disabled, so long-touch detail views still open during auto sortie.
		m_unitFlags = isEnable ? m_unitFlags | UnitStates.AutoSortieMode : m_unitFlags & ~UnitStates.AutoSortieMode;

		IRes_UnityTouchState[] controls = GetControlTouchStatus();

		// オート出撃時はタップできないように無効化
		if (isEnable)
		{
			Array.ForEach<IRes_UnityTouchState>(controls, delegate(IRes_UnityTouchState _state)
			{
				_state.ToDisable(IRes_UnityTouchState.TouchStates.IsTouchUp);
			});
		}
		else
		{
		// 戻す
			Array.ForEach<IRes_UnityTouchState>(controls, delegate(IRes_UnityTouchState _state)
			{
				_state.ToEnable(IRes_UnityTouchState.TouchStates.IsTouchUp);
			});
		}
	}

	/// <summary>
	/// Tints the frame red and always sets the Friend bit, while Guest follows isGuest. Long touch
	/// is disabled on all three areas, and no method in this class enables it again.
	/// </summary>
	public void SetFriend(bool isGuest)
	{
		// 枠の色変更
		UnitOp.anim.color.set(1f, 0.1f, 0.1f, 1f);
		// 反映
		UnitOp.anim.Update();

		m_unitFlags = (isGuest ? m_unitFlags | UnitStates.Guest : m_unitFlags & ~UnitStates.Guest)
						| UnitStates.Friend;

		// ゲストなので、アイコンを付け足す
		if ((m_unitFlags & UnitStates.Guest) != UnitStates.Non)
		{
			// Guests start in guest mode so the mark and blank cost show first.
			m_icon_mode = GUEST_MODE;

			// ゲスト表示
			m_guestMark = new IRes_AnimeObject(9, 63, "menu/data/anim/hensei2.bytes", 79);
			m_guestMark.root = UnitInfo;

			// オブジェクトのアニメーションを変更(ゲストとそれ以外)
			UnitInfo.anim.ChangeSeq(INFO_INDEXS[m_icon_mode]);
			UnitInfo.anim.Update();
		}

		// ゲストはサブチャラを表示しないので、サムネを消しておく
		sub_chara_lv = null;

		// ゲストはドラッグ出来ないように、ロングタップを無効化
		IRes_UnityTouchState[] controls = GetControlTouchStatus();
		Array.ForEach<IRes_UnityTouchState>(controls, delegate(IRes_UnityTouchState _state)
		{
			_state.ToDisable(IRes_UnityTouchState.TouchStates.IsLongTouch);
		});

	}

	/// <summary>
	/// Bit flags combined in m_unitFlags; Non is the empty set used in every comparison.
	/// </summary>
	[Flags]
	private enum UnitStates : int
	{
		Non = 0,
		PointMode = 32,
		AutoSortieMode = 1024,
		Friend = 2048,
		Guest = 4096
	}
	
}
