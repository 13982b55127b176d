/*
 * Runs a panel of six slot buttons in a two-column grid, with a title and a close button, all hung
 * under ListCall, which lc_anime slides in and out. _init builds the parent chain and the slide,
 * and _main, _draw and the animation hooks then drive it. A tap on a slot that passes forceCheck
 * raises that button's flag, which makes _isNormalAnime true until _updateNomralAnime finishes the
 * effect, stores the slot number in index and starts the return slide. endFunc hands index to the
 * constructor's callback. A long press asks for confirmation, then clears that slot in
 * GlobalDatas.m_listdata and saves it, while forceCheck both tests and zeroes slots whose ship
 * lookup fails, every frame through _draw.
 */
using IRes;
using IRes.Math;
using static IResFontSystem;

public class ListCallObject : GGeneObjectInterface {
	/// <summary>
	/// Top of the hierarchy: everything else is parented to it in _init, and lc_anime moves it, so
	/// the whole panel slides together.
	/// </summary>
	public IRes_Object ListCall = new IRes_Object(new Vector3(0,0,0),					new Vector3(1,1,1), 0);
	/// <summary>
	/// Base art, made the parent of the title and all six buttons in _init, so their positions are
	/// relative to it.
	/// </summary>
	public IRes_AnimeObject lc_base	= new IRes_AnimeObject(new Vector3(0,0,0),			new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 30, 1.0f, true);
	/// <summary>
	/// Buttons sit at x 190 and 380 on rows y 130, 200 and 270: 01/02 on top, 03/04 in the middle,
	/// 05/06 at the bottom. Button 0N is slot N-1 everywhere, so 03 is slot 2, the dialog's slot C.
	/// </summary>
	public IRes_AnimeObject lc_button_03 	= new IRes_AnimeObject(new Vector3(190,200,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 46, 1.0f, true);
	public IRes_AnimeObject lc_button_05 	= new IRes_AnimeObject(new Vector3(190,270,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 46, 1.0f, true);
	public IRes_AnimeObject lc_button_04 	= new IRes_AnimeObject(new Vector3(380,200,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 46, 1.0f, true);
	public IRes_AnimeObject lc_button_06 	= new IRes_AnimeObject(new Vector3(380,270,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 46, 1.0f, true);
	
	public IRes_AnimeObject lc_title 		= new IRes_AnimeObject(new Vector3(165,85,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 63, 1.0f, true);
	
	public IRes_AnimeObject lc_button_01 	= new IRes_AnimeObject(new Vector3(190,130,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 46, 1.0f, true);
 	public IRes_AnimeObject lc_button_02 	= new IRes_AnimeObject(new Vector3(380,130,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 46, 1.0f, true);
 	
 	/// <summary>
 	/// The (30,10) position becomes an offset inside each label's own button once _init sets its
 	/// root.
 	/// </summary>
 	public IRes_AnimeObject lc_button_01_text = new IRes_AnimeObject(new Vector3(30,10,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 67, 1.0f, true);
	public IRes_AnimeObject lc_button_02_text = new IRes_AnimeObject(new Vector3(30,10,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 68, 1.0f, true);
	public IRes_AnimeObject lc_button_03_text = new IRes_AnimeObject(new Vector3(30,10,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 69, 1.0f, true);
	public IRes_AnimeObject lc_button_04_text = new IRes_AnimeObject(new Vector3(30,10,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 70, 1.0f, true);
	public IRes_AnimeObject lc_button_05_text = new IRes_AnimeObject(new Vector3(30,10,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 71, 1.0f, true);
	public IRes_AnimeObject lc_button_06_text = new IRes_AnimeObject(new Vector3(30,10,0),	new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 72, 1.0f, true);

	/// <summary>
	/// Drawn only while the matching flag is set and advanced only in _updateNomralAnime, so each
	/// plays once per tap and is reset when it ends.
	/// </summary>
	public IRes_AnimeObject lc_button_01_effect = new IRes_AnimeObject(new Vector3(0,0,0),		new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 47, GameParameter.button_effect_speed, true);
 	public IRes_AnimeObject lc_button_02_effect = new IRes_AnimeObject(new Vector3(0,0,0),		new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 47, GameParameter.button_effect_speed, true);
 	public IRes_AnimeObject lc_button_03_effect = new IRes_AnimeObject(new Vector3(0,0,0),		new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 47, GameParameter.button_effect_speed, true);
 	public IRes_AnimeObject lc_button_04_effect = new IRes_AnimeObject(new Vector3(0,0,0),		new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 47, GameParameter.button_effect_speed, true);
 	public IRes_AnimeObject lc_button_05_effect = new IRes_AnimeObject(new Vector3(0,0,0),		new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 47, GameParameter.button_effect_speed, true);
 	public IRes_AnimeObject lc_button_06_effect = new IRes_AnimeObject(new Vector3(0,0,0),		new Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes", new UnityEngine.Color(1,1,1,1), 47, GameParameter.button_effect_speed, true);
	
	/// <summary>
	/// The six points outline a hexagon spanning 140 by 40, and (70,20) is the centre of that box.
	/// _init parents each touch area to its button, so it follows the button and the slide.
	/// </summary>
	public IRes_UnityTouchState lc_button_01_touch = new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0, new UnityEngine.Vector2(70, 20), -1
		, new UnityEngine.Vector2[]{new UnityEngine.Vector2(10, 0), new UnityEngine.Vector2(130, 0), new UnityEngine.Vector2(140, 20),
		new UnityEngine.Vector2(130, 40), new UnityEngine.Vector2(10, 40), new UnityEngine.Vector2(0, 20)});
 	public IRes_UnityTouchState lc_button_02_touch = new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0, new UnityEngine.Vector2(70, 20), -1
		, new UnityEngine.Vector2[]{new UnityEngine.Vector2(10, 0), new UnityEngine.Vector2(130, 0), new UnityEngine.Vector2(140, 20),
		new UnityEngine.Vector2(130, 40), new UnityEngine.Vector2(10, 40), new UnityEngine.Vector2(0, 20)});
 	public IRes_UnityTouchState lc_button_03_touch = new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0, new UnityEngine.Vector2(70, 20), -1
			, new UnityEngine.Vector2[]{new UnityEngine.Vector2(10, 0), new UnityEngine.Vector2(130, 0), new UnityEngine.Vector2(140, 20),
			new UnityEngine.Vector2(130, 40), new UnityEngine.Vector2(10, 40), new UnityEngine.Vector2(0, 20)});
 	public IRes_UnityTouchState lc_button_04_touch = new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0, new UnityEngine.Vector2(70, 20), -1
			, new UnityEngine.Vector2[]{new UnityEngine.Vector2(10, 0), new UnityEngine.Vector2(130, 0), new UnityEngine.Vector2(140, 20),
			new UnityEngine.Vector2(130, 40), new UnityEngine.Vector2(10, 40), new UnityEngine.Vector2(0, 20)});
 	public IRes_UnityTouchState lc_button_05_touch = new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0, new UnityEngine.Vector2(70, 20), -1
			, new UnityEngine.Vector2[]{new UnityEngine.Vector2(10, 0), new UnityEngine.Vector2(130, 0), new UnityEngine.Vector2(140, 20),
			new UnityEngine.Vector2(130, 40), new UnityEngine.Vector2(10, 40), new UnityEngine.Vector2(0, 20)});
 	public IRes_UnityTouchState lc_button_06_touch = new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0, new UnityEngine.Vector2(70, 20), -1
			, new UnityEngine.Vector2[]{new UnityEngine.Vector2(10, 0), new UnityEngine.Vector2(130, 0), new UnityEngine.Vector2(140, 20),
			new UnityEngine.Vector2(130, 40), new UnityEngine.Vector2(10, 40), new UnityEngine.Vector2(0, 20)});
	
	/// <summary>
	/// Set by a tap in _main and cleared when the effect ends. While any of them is true,
	/// _isNormalAnime reports an animation in progress.
	/// </summary>
	public bool lc_button_01_flag = false;
 	public bool lc_button_02_flag = false;
 	public bool lc_button_03_flag = false;
 	public bool lc_button_04_flag = false;
 	public bool lc_button_05_flag = false;
 	public bool lc_button_06_flag = false;
	/// <summary>
	/// Created in _init. Its press starts the return slide without touching index.
	/// </summary>
	private CloseButtonObject close = null;
	protected string endtext = string.Empty;

	/// <summary>
	/// Null until _init runs. Every in/out hook dereferences it, so _init must come first.
	/// </summary>
	public IRes_TransAnimeObject lc_anime;
	/// <summary>
	/// Stays -1 until a slot's tap effect finishes, so a fresh panel closed by the close button
	/// calls back with -1. Otherwise it is 0 to 5 for buttons 01 to 06.
	/// </summary>
	protected int index = -1;
	
//////////////////////////////////////////////////
//////////////////////////////////////////////////
	public delegate void setup(int id);
	protected setup	callback = null;

	/// <summary>
	/// The callback may be null, in which case endFunc reports nothing.
	/// </summary>
	public ListCallObject(setup s) {
		callback = s;
	}

	public override void endFunc() {
		if(callback != null) {
			callback(index);
		}
	}

//////////////////////////////////////////////////
// ゲームごとに必要な物
//////////////////////////////////////////////////

	public override void _init() {				// 初期化
 		// ルートのセット
		lc_base.root = ListCall;
		
		// Parenting makes each child's position relative to its root, so moving ListCall carries
		// the whole tree.
		lc_button_03.root = lc_base;
		lc_button_05.root = lc_base;
		lc_button_04.root = lc_base;
		lc_button_06.root = lc_base;
		
		lc_title.root = lc_base;
		
		lc_button_01.root = lc_base;
		lc_button_02.root = lc_base;
		
		// ルートのセット
		lc_button_01_text.root = lc_button_01;
		lc_button_05_text.root = lc_button_05;
		lc_button_04_text.root = lc_button_04;
		lc_button_03_text.root = lc_button_03;
		lc_button_02_text.root = lc_button_02;
		lc_button_06_text.root = lc_button_06;
		
		lc_button_05_effect.root = lc_button_05;
		lc_button_06_effect.root = lc_button_06;
		lc_button_03_effect.root = lc_button_03;
		lc_button_02_effect.root = lc_button_02;
		lc_button_01_effect.root = lc_button_01;
		lc_button_04_effect.root = lc_button_04;
		
		lc_button_02_touch.root = lc_button_02;
		lc_button_01_touch.root = lc_button_01;
		lc_button_06_touch.root = lc_button_06;
		lc_button_05_touch.root = lc_button_05;
		lc_button_04_touch.root = lc_button_04;
		lc_button_03_touch.root = lc_button_03;
		
		
		// Plays the list-in sound as soon as the panel is set up.
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_LIST_IN), 0);
		
		// Two keys, at 0 and 20, move ListCall from x 720 to x 0. The mode the hooks set chooses
		// how the move runs, and GameParameter.move_speed sets its pace.
		lc_anime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, ListCall, 0, new float[] {0.0f, 20.0f},
			new UnityEngine.Vector3[] {	new UnityEngine.Vector3(720, 0, 0), new UnityEngine.Vector3(0, 0, 0) } );
		
		close = CloseButtonObject.createObject(() => {
			_returnAnimeStartFunc();
		});
		close.CloseButton.root = ListCall;
		// Placed at (547,70) relative to ListCall and scaled to 0.75 on x and y, so it slides with
		// the panel.
		close.CloseButton.pos.set(547,70,0);
		close.CloseButton.scale.set(0.75f,0.75f,0);
	}

	/// <summary>
	/// == binds tighter than ||, so the last term reads lc_button_06_flag == true. The result is
	/// simply true when any flag is set.
	/// </summary>
	public override bool _isNormalAnime() {						// アニメーション中かどうか
		bool flag = true;
		
		return ( lc_button_01_flag	||
				 lc_button_02_flag	||
		 		 lc_button_03_flag	||
		 		 lc_button_04_flag	||
		 		 lc_button_05_flag	||
		 		 lc_button_06_flag == flag);
	}

	public override void _main(IResInput input) {		// 情報の更新
		// Updates art and labels in the same order as _draw. Effects are advanced only in
		// _updateNomralAnime, and touch states are only queried.
		lc_base.main();
 		
		lc_button_03.main();
		lc_button_05.main();
		lc_button_04.main();
		lc_button_06.main();
		
		lc_title.main();
		
		lc_button_01.main();
 		lc_button_02.main();
 		
		lc_button_01_text.main();
		lc_button_05_text.main();
		lc_button_04_text.main();
		lc_button_03_text.main();
		lc_button_02_text.main();
		lc_button_06_text.main();
		
		// The close button is handled before slot input. While its effect plays, the early return
		// drops all taps and long presses, so no slot can be picked during closing.
		close.main(input);
		if(close.isEffect()){return;}
		
		// A tap counts only for a slot that passes forceCheck, which is also why dimmed slots
		// ignore taps. Button 02 here is slot 1.
		if(lc_button_02_touch.isTouchUp(input) 	    && forceCheck(1)){ lc_button_02_flag = true; 
		   IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_BSYSTEM), 0); }
		if(lc_button_01_touch.isTouchUp(input) 	    && forceCheck(0)){ lc_button_01_flag = true; 
		   IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_BSYSTEM), 0); }
		if(lc_button_06_touch.isTouchUp(input) 	    && forceCheck(5)){ lc_button_06_flag = true; 
		   IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_BSYSTEM), 0); }
		if(lc_button_05_touch.isTouchUp(input) 	    && forceCheck(4)){ lc_button_05_flag = true; 
		   IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_BSYSTEM), 0); }
		if(lc_button_04_touch.isTouchUp(input) 	    && forceCheck(3)){ lc_button_04_flag = true; 
		   IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_BSYSTEM), 0); }
		if(lc_button_03_touch.isTouchUp(input) 	    && forceCheck(2)){ lc_button_03_flag = true; 
		   IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.SE_BSYSTEM), 0); }
		
		// A long press past 30f on a slot that passes forceCheck opens a yes/no dialog whose
		// second action is null. Choosing yes clears the slot and then writes the list file, and
		// an empty slot offers no delete because forceCheck fails.
		if (lc_button_01_touch.isLongTouch(input, 30f ) && forceCheck(0)) { 
			CautionObjectYesNo.createAddObject(() => { ForceListClear(0); LocalSaveData.list_save_file(); }, null, 
			new IResStringData[]{IResStringData.createObject("スロットAを削除します。\nよろしいですか？",1.0f,UnityEngine.Color.white)});
		}
		if (lc_button_02_touch.isLongTouch(input, 30f ) && forceCheck(1)) {
			CautionObjectYesNo.createAddObject(() => { ForceListClear(1); LocalSaveData.list_save_file(); }, null, 
			new IResStringData[]{IResStringData.createObject("スロットBを削除します。\nよろしいですか？",1.0f,UnityEngine.Color.white)});
		}
		if (lc_button_03_touch.isLongTouch(input, 30f ) && forceCheck(2)) {
			CautionObjectYesNo.createAddObject(() => { ForceListClear(2); LocalSaveData.list_save_file(); }, null, 
			new IResStringData[]{IResStringData.createObject("スロットCを削除します。\nよろしいですか？",1.0f,UnityEngine.Color.white)});
		}
		if (lc_button_04_touch.isLongTouch(input, 30f ) && forceCheck(3)) {
			CautionObjectYesNo.createAddObject(() => { ForceListClear(3); LocalSaveData.list_save_file(); }, null, 
			new IResStringData[]{IResStringData.createObject("スロットDを削除します。\nよろしいですか？",1.0f,UnityEngine.Color.white)});
		}
		if (lc_button_05_touch.isLongTouch(input, 30f ) && forceCheck(4)) {
			CautionObjectYesNo.createAddObject(() => { ForceListClear(4); LocalSaveData.list_save_file(); }, null, 
			new IResStringData[]{IResStringData.createObject("スロットEを削除します。\nよろしいですか？",1.0f,UnityEngine.Color.white)});
		}
		if (lc_button_06_touch.isLongTouch(input, 30f ) && forceCheck(5)) {
			CautionObjectYesNo.createAddObject(() => { ForceListClear(5); LocalSaveData.list_save_file(); }, null, 
			new IResStringData[]{IResStringData.createObject("スロットFを削除します。\nよろしいですか？",1.0f,UnityEngine.Color.white)});
		}
	}
	
	// リスト編成の削除
	private void ForceListClear(int slotNo) {
		// Needs at least seven entries per slot. Entry 6 holds the unit number that forceCheck
		// looks up, so after this the slot fails forceCheck and its button dims.
		GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber  = "0";
		GlobalDatas.m_listdata.m_force[slotNo][6].OpNumber  = "0";
		for(int i = 0; i < 6; i ++) {
			GlobalDatas.m_listdata.m_force[slotNo][i].UnitNumber  = "0";
			GlobalDatas.m_listdata.m_force[slotNo][i].CharNumber = "0";
			GlobalDatas.m_listdata.m_force[slotNo][i].OpNumber  = "0";
		}
		// Clears CharNumber on every entry, including entry 6 and any beyond it, which the first
		// loop does not reach.
		for(int i = 0; i < GlobalDatas.m_listdata.m_force[slotNo].Length; i ++) {
			GlobalDatas.m_listdata.m_force[slotNo][i].CharNumber = "0";
		}
	}
	
	// 艦が登録されていない物は削除
	private bool forceCheck(int slotNo) {
		// Looks up the ship by entry 6's unit number. When none is found, that number is
		// overwritten with "0" in memory only, with no save here. It returns true only if a
		// non-"0" number survives, and a slot already at "0" always returns false.
		ShipData ship = GlobalDatas.m_userdata.searchItemIDShipSaveData(GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber);
		GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber = (ship == null) ? "0" : GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber;
		return (GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber != "0");
	}
	
	/// <summary>
	/// Paint order: base, buttons, title, labels, then the effects of flagged buttons on top, and
	/// the close button last.
	/// </summary>
	public override void _draw() {						// 描画
		lc_base.draw();
 		
		lc_button_03.draw();
		lc_button_05.draw();
		lc_button_04.draw();
		lc_button_06.draw();
		
		lc_title.draw();
		
		lc_button_01.draw();
 		lc_button_02.draw();
		
		lc_button_01_text.draw();
		lc_button_05_text.draw();
		lc_button_04_text.draw();
		lc_button_03_text.draw();
		lc_button_02_text.draw();
		lc_button_06_text.draw();
		
		if(lc_button_05_flag){lc_button_05_effect.draw();}
		if(lc_button_06_flag){lc_button_06_effect.draw();}
		if(lc_button_03_flag){lc_button_03_effect.draw();}
		if(lc_button_02_flag){lc_button_02_effect.draw();}
		if(lc_button_01_flag){lc_button_01_effect.draw();}
		if(lc_button_04_flag){lc_button_04_effect.draw();}
		
		// Runs after this frame's buttons are drawn and calls forceCheck for all six slots on
		// every draw.
		ButtonColor(0.5f);
		
		close.draw();
	}
	
 	/// <summary>
 	/// Sets red, green, blue and alpha to the same value, so 0.5 gives a grey, half-transparent
 	/// button and label. Slots that pass forceCheck are left as they are.
 	/// </summary>
 	private void ButtonColor(float color) {
		for(int i = 0 ; i < 6 ; i ++){
			if(!forceCheck(i)) {
				switch(i) {
					case 0:{ 
								 lc_button_01.setColor(color, color, color, color);
								 lc_button_01_text.setColor(color, color, color, color);
						       }break;
					case 1:{ 
								 lc_button_02.setColor(color, color, color, color);
								 lc_button_02_text.setColor(color, color, color, color);
						       }break;
					case 2:{ 
								 lc_button_03.setColor(color, color, color, color);
								 lc_button_03_text.setColor(color, color, color, color);
						       }break;
					case 3:{ 
								 lc_button_04.setColor(color, color, color, color);
								 lc_button_04_text.setColor(color, color, color, color);
						       }break;
					case 4:{ 
								 lc_button_05.setColor(color, color, color, color);
								 lc_button_05_text.setColor(color, color, color, color);
						       }break;
					case 5:{ 
								 lc_button_06.setColor(color, color, color, color);
								 lc_button_06_text.setColor(color, color, color, color);
						       }break;
				}
			}
		}
	}

	/// <summary>
	/// Each flagged effect advances one step. When it ends, it is reset so it can play again, its
	/// flag drops, index takes the slot number and the return slide starts, after which endFunc can
	/// report the choice.
	/// </summary>
	public override void _updateNomralAnime() {				// アニメーション中の動作更新
		if(lc_button_01_flag) {
			lc_button_01_effect.main();
			if(lc_button_01_effect.isEnd()) {
				lc_button_01_effect.reset();
				lc_button_01_flag = false;
				index = 0;
				_returnAnimeStartFunc();
			}
		}
		
		if(lc_button_02_flag) {
			lc_button_02_effect.main();
			if(lc_button_02_effect.isEnd()) {
				lc_button_02_effect.reset();
				lc_button_02_flag = false;
				index = 1;
				_returnAnimeStartFunc();
			}
		}
		
		if(lc_button_03_flag) {
			lc_button_03_effect.main();
			if(lc_button_03_effect.isEnd()) {
				lc_button_03_effect.reset();
				lc_button_03_flag = false;
				index = 2;
				_returnAnimeStartFunc();
			}
		}
		
		if(lc_button_04_flag) {
			lc_button_04_effect.main();
			if(lc_button_04_effect.isEnd()) {
				lc_button_04_effect.reset();
				lc_button_04_flag = false;
				index = 3;
				_returnAnimeStartFunc();
			}
		}
		
		if(lc_button_05_flag) {
			lc_button_05_effect.main();
			if(lc_button_05_effect.isEnd()) {
				lc_button_05_effect.reset();
				lc_button_05_flag = false;
				index = 4;
				_returnAnimeStartFunc();
			}
		}
		
		if(lc_button_06_flag) {
			lc_button_06_effect.main();
			if(lc_button_06_effect.isEnd()) {
				lc_button_06_effect.reset();
				lc_button_06_flag = false;
				index = 5;
				_returnAnimeStartFunc();
			}
		}
	}
	
	/// <summary>
	/// True once lc_anime reports its end.
	/// </summary>
	public override bool _isInOutAnimetionEnd() {				// 登場退場アニメーションが終了したか
		bool flag = true;
		
		return (lc_anime.isEnd () == flag);
	}

	public override void _inOutAnimetion() {					// 登場退場アニメーションの動作更新
		lc_anime.update ();
	}

	/// <summary>
	/// Each of the four hooks runs the base version, then re-arms lc_anime by clearing end and
	/// setting mode: 1 for add-scene and return, 0 for start and restore.
	/// </summary>
	public override void _addSceneAnimeStartFunc() {
		base._addSceneAnimeStartFunc();
		lc_anime.end = false;
		lc_anime.mode = 1;
	}

	public override void _restoreAnimeStartFunc() {
		base._restoreAnimeStartFunc();
		lc_anime.end = false;
		lc_anime.mode = 0;
	}
	
	public override void _returnAnimeStartFunc() {
		base._returnAnimeStartFunc();
		lc_anime.end = false;
		lc_anime.mode = 1;
	}

	public override void _startAnimeStartFunc() {
		base._startAnimeStartFunc();
		lc_anime.end = false;
		lc_anime.mode = 0;
	} 
 	
	/// <summary>
	/// Always returns draw state 16.
	/// </summary>
	public override int getDrawState() {						// どの描画ステートを使用するか取得
		return 16;
	}
	
	/// <summary>
	/// The text says the saved slot is recalled, that a slot whose units, characters or items are
	/// in use in Group-A, B or C can't be, and that a long press deletes a slot.
	/// </summary>
	public override string getGuidanceText () {					// 解説文を取得
		return "保存したスロットを呼出します。Group-A,B,Cで使用中のユニット,キャラクター,アイテムが選択スロット内にある場合は呼び出せません。  "+
			   "ボタン長押しでスロットを削除します。";
	}
}
