/*
 * Shows a panel of six slot buttons in a two-by-three grid with a title and a close button, all
 * hung from the ListSave root so that one slide animation moves the whole panel. A tap on a slot
 * raises that slot's flag. While any flag is up, _updateNomralAnime plays the button's effect;
 * when the effect ends, the slot number is stored in index and the return animation starts, and
 * endFunc later passes index to the callback given at construction. A long press on a slot whose
 * saved ship still exists opens a yes/no dialog; yes clears that slot's entries and writes the
 * list save file. Slots without a ship are drawn dimmed.
 */
using UnityEngine;

public class ListSaveObject : GGeneObjectInterface {

	/// <summary>
	/// A tap on the matching button raises this flag and _updateNomralAnime lowers it when the
	/// button's effect finishes. While it is up, the effect is advanced and drawn, and
	/// _isNormalAnime returns true.
	/// </summary>
	public bool ls_button_01_flag = false;
	public bool ls_button_03_flag = false;
	public bool ls_button_05_flag = false;
	public bool ls_button_02_flag = false;
	public bool ls_button_04_flag = false;
	public bool ls_button_06_flag = false;
	/// <summary>
	/// Created in _init and hung from ListSave at (547,70), scaled to 0.75. _main updates it before
	/// reading any slot input, and skips slot input while its effect is playing.
	/// </summary>
	private CloseButtonObject close;

	//リストセーブを使用するためのペアレント==================
	public IRes_Object		ListSave		= new IRes_Object(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0);
	//背景=================================================
	public IRes_AnimeObject	ls_base			= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),30,1,true);
	/// <summary>
	/// Slot buttons are placed relative to ls_base in two columns (x 190 and 380) and three rows (y
	/// 130, 200, 270): 01 and 02 on the top row, 03 and 04 in the middle, 05 and 06 at the bottom.
	/// </summary>
	public IRes_AnimeObject	ls_button_03	= new IRes_AnimeObject(new IRes.Math.Vector3(190,200,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),46,1,true);
	public IRes_AnimeObject	ls_button_05	= new IRes_AnimeObject(new IRes.Math.Vector3(190,270,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),46,1,true);
	public IRes_AnimeObject	ls_button_04	= new IRes_AnimeObject(new IRes.Math.Vector3(380,200,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),46,1,true);
	public IRes_AnimeObject	ls_button_06	= new IRes_AnimeObject(new IRes.Math.Vector3(380,270,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),46,1,true);
	public IRes_AnimeObject	ls_title		= new IRes_AnimeObject(new IRes.Math.Vector3(165,85,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),62,1,true);
	public IRes_AnimeObject	ls_button_01	= new IRes_AnimeObject(new IRes.Math.Vector3(190,130,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),46,1,true);
	public IRes_AnimeObject	ls_button_02	= new IRes_AnimeObject(new IRes.Math.Vector3(380,130,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),46,1,true);

	//ボタンのビーズ======================================
	public IRes_AnimeObject	ls_button_01_text = new IRes_AnimeObject(new IRes.Math.Vector3(30,10,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),67,1,true);
	/// <summary>
	/// Once _init parents it, each label sits at (30,10) inside its own button. The six labels use
	/// consecutive sequences 67 to 72 in button order 01 to 06.
	/// </summary>
	public IRes_AnimeObject	ls_button_02_text = new IRes_AnimeObject(new IRes.Math.Vector3(30,10,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),68,1,true);
	public IRes_AnimeObject	ls_button_03_text = new IRes_AnimeObject(new IRes.Math.Vector3(30,10,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),69,1,true);
	public IRes_AnimeObject	ls_button_04_text = new IRes_AnimeObject(new IRes.Math.Vector3(30,10,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),70,1,true);
	public IRes_AnimeObject	ls_button_05_text = new IRes_AnimeObject(new IRes.Math.Vector3(30,10,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),71,1,true);
	public IRes_AnimeObject	ls_button_06_text = new IRes_AnimeObject(new IRes.Math.Vector3(30,10,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),72,1,true);
	//ボタンの穴四角======================================
	//Eが5
	//F = 6
	//C = 3
	//B = 2
	//A = 1
	//D = 4
	public IRes_AnimeObject	ls_button_05_effect	= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),47,GameParameter.button_effect_speed,true);
	/// <summary>
	/// Every effect sits at its button's origin and uses sequence 47. An effect is only advanced
	/// and drawn while its flag is up, and it is reset when it finishes, so the next tap replays it
	/// from the start.
	/// </summary>
	public IRes_AnimeObject	ls_button_06_effect	= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),47,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject	ls_button_03_effect	= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),47,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject	ls_button_02_effect	= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),47,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject	ls_button_01_effect	= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),47,GameParameter.button_effect_speed,true);
	public IRes_AnimeObject	ls_button_04_effect	= new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/hensei2.bytes",new UnityEngine.Color(1,1,1,1),47,GameParameter.button_effect_speed,true);

	//ビーズ内部に埋め込むタッチバー
	public IRes_UnityTouchState ls_button_02_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, new Vector2(0+70,0+20), -1, new Vector2[6] {new Vector2(0,0)+new Vector2(10,0), new Vector2(140,0)+new Vector2(-10,0), new Vector2(140,40)+new Vector2(0,-20), new Vector2(140,40)+new Vector2(-10,0), new Vector2(0,40)+new Vector2(10,0), new Vector2(0,40)+new Vector2(0,-20)});
	/// <summary>
	/// Each touch outline works out to the six points (10,0), (130,0), (140,20), (130,40), (10,40),
	/// (0,20): a 140 by 40 bar with pointed ends. The six touch areas differ only in the parent
	/// button that _init gives them.
	/// </summary>
	public IRes_UnityTouchState ls_button_01_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, new Vector2(0+70,0+20), -1, new Vector2[6] {new Vector2(0,0)+new Vector2(10,0), new Vector2(140,0)+new Vector2(-10,0), new Vector2(140,40)+new Vector2(0,-20), new Vector2(140,40)+new Vector2(-10,0), new Vector2(0,40)+new Vector2(10,0), new Vector2(0,40)+new Vector2(0,-20)});
	public IRes_UnityTouchState ls_button_06_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, new Vector2(0+70,0+20), -1, new Vector2[6] {new Vector2(0,0)+new Vector2(10,0), new Vector2(140,0)+new Vector2(-10,0), new Vector2(140,40)+new Vector2(0,-20), new Vector2(140,40)+new Vector2(-10,0), new Vector2(0,40)+new Vector2(10,0), new Vector2(0,40)+new Vector2(0,-20)});
	public IRes_UnityTouchState ls_button_05_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, new Vector2(0+70,0+20), -1, new Vector2[6] {new Vector2(0,0)+new Vector2(10,0), new Vector2(140,0)+new Vector2(-10,0), new Vector2(140,40)+new Vector2(0,-20), new Vector2(140,40)+new Vector2(-10,0), new Vector2(0,40)+new Vector2(10,0), new Vector2(0,40)+new Vector2(0,-20)});
	public IRes_UnityTouchState ls_button_04_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, new Vector2(0+70,0+20), -1, new Vector2[6] {new Vector2(0,0)+new Vector2(10,0), new Vector2(140,0)+new Vector2(-10,0), new Vector2(140,40)+new Vector2(0,-20), new Vector2(140,40)+new Vector2(-10,0), new Vector2(0,40)+new Vector2(10,0), new Vector2(0,40)+new Vector2(0,-20)});
	public IRes_UnityTouchState ls_button_03_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0,0,0), new IRes.Math.Vector3(1,1,1), 0, new Vector2(0+70,0+20), -1, new Vector2[6] {new Vector2(0,0)+new Vector2(10,0), new Vector2(140,0)+new Vector2(-10,0), new Vector2(140,40)+new Vector2(0,-20), new Vector2(140,40)+new Vector2(-10,0), new Vector2(0,40)+new Vector2(10,0), new Vector2(0,40)+new Vector2(0,-20)});

	//アニメーション開終オブジェクト
	public IRes_TransAnimeObject	ls_anime;//アニメーション処理用

	//リターンリスナーメソッド
	public delegate void setup(int id);

	/// <summary>
	/// Receives index when endFunc runs. If it is null, endFunc does nothing.
	/// </summary>
	protected setup callback;
	protected string endtext=string.Empty;
	/// <summary>
	/// Holds the slot number 0 to 5 of the last slot whose tap effect finished, and stays -1 until
	/// that happens.
	/// </summary>
	protected int index=-1;

	//コンストラクタ
	public ListSaveObject(setup s){
		this.callback = s;
	}

	//endMethod
	public override void endFunc ()
	{
		if(callback != null){
			this.callback(index);
		}
	}
	//初期化
	public override void _init ()
	{
		// Builds the parent chain. ListSave carries ls_base; ls_base carries the title and the six
		// buttons; each button carries its label, effect and touch area. Moving ListSave, as
		// ls_anime does, therefore moves everything.
		ls_base.root = ListSave;
		ls_button_03.root = ls_base;
		ls_button_05.root = ls_base;
		ls_button_04.root = ls_base;
		ls_button_06.root = ls_base;
		ls_title.root = ls_base;
		ls_button_01.root = ls_base;
		ls_button_02.root = ls_base;
		//ボタン文字
		ls_button_01_text.root = ls_button_01;
		ls_button_05_text.root = ls_button_05;
		ls_button_04_text.root = ls_button_04;
		ls_button_03_text.root = ls_button_03;
		ls_button_02_text.root = ls_button_02;
		ls_button_06_text.root = ls_button_06;
		//ボタンエフェクト
		ls_button_05_effect.root = ls_button_05;
		ls_button_06_effect.root = ls_button_06;
		ls_button_03_effect.root = ls_button_03;
		ls_button_02_effect.root = ls_button_02;
		ls_button_01_effect.root = ls_button_01;
		ls_button_04_effect.root = ls_button_04;
		//ビーズに埋め込みタッチ
		ls_button_02_touch.root = ls_button_02;
		ls_button_01_touch.root = ls_button_01;
		ls_button_06_touch.root = ls_button_06;
		ls_button_05_touch.root = ls_button_05;
		ls_button_04_touch.root = ls_button_04;
		ls_button_03_touch.root = ls_button_03;

		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1),0);

		//アニメーション表示用
		ls_anime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, ListSave, 0, new float[2]{0, 20f}, new Vector3[2]{new Vector3(720, 0, 0), new Vector3(0, 0, 0)});
		// A tap on the close button only starts the return animation and leaves index unchanged.
		// If no slot effect has finished, endFunc therefore still reports -1.
		close = CloseButtonObject.createObject(delegate() {
			//戻る
			_returnAnimeStartFunc();
		});
		close.CloseButton.root = ListSave;
		close.CloseButton.pos.set(547,70,0);
		close.CloseButton.scale.set(0.75f,0.75f,0);
	}

	//ボタン開終判定
	public override bool _isNormalAnime ()
	{
		bool ret = true;
		// Because == binds tighter than ||, only ls_button_06_flag is compared with ret. The
		// result is simply whether any slot flag is up.
		return ls_button_01_flag|| ls_button_02_flag || ls_button_03_flag || ls_button_04_flag || ls_button_05_flag || ls_button_06_flag == ret;
	}

	//メインループ
	public override void _main (IResInput input)
	{
		//オブジェクトを動かす
		ls_base.main();
		// Effects and touch areas are not stepped in this method. Effects run in
		// _updateNomralAnime, and the touch areas are queried directly further down.
		ls_button_03.main();
		ls_button_05.main();
		ls_button_04.main();
		ls_button_06.main();
		ls_title.main();
		ls_button_01.main();
		ls_button_02.main();

		ls_button_01_text.main();
		ls_button_05_text.main();
		ls_button_04_text.main();
		ls_button_03_text.main();
		ls_button_02_text.main();
		ls_button_06_text.main();

		close.main(input);

		// While close.isEffect() is true, this method returns before any tap or long press is
		// read, so no slot can be chosen or deleted.
		if(close.isEffect()){
			return;
		}

		// A tap only raises the flag and plays sound effect 4. The slot is chosen later, when its
		// effect finishes in _updateNomralAnime.
		if(ls_button_02_touch.isTouchUp(input)){
			//リターンボタンタッチのフラッグをon
			ls_button_02_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}

		if(ls_button_01_touch.isTouchUp(input)){
			ls_button_01_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}

		if(ls_button_06_touch.isTouchUp(input)){
			//リターンボタンタッチのフラッグをon
			ls_button_06_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}

		if(ls_button_05_touch.isTouchUp(input)){
			//リターンボタンタッチのフラッグをon
			ls_button_05_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);

		}

		if(ls_button_04_touch.isTouchUp(input)){
			//リターンボタンタッチのフラッグをon
			ls_button_04_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);

		}

		if(ls_button_03_touch.isTouchUp(input)){
			//リターンボタンタッチのフラッグをon
			ls_button_03_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}

		//スロットA削除
		if(ls_button_01_touch.isLongTouch(input, 30f) && forceCheck(0)){
			// Buttons 01 to 06 map to slots 0 to 5 (A to F), and this pattern repeats for each
			// slot. Because of &&, forceCheck runs only once a 30f long press is detected, and a
			// slot whose ship is missing opens no dialog. Only the yes branch clears the slot and
			// writes the list save file; the no branch is null.
			CautionObjectYesNo.createAddObject(delegate(){
				ForceListClear(0);
				LocalSaveData.list_save_file();
			},null,IResFontSystem.IResStringData.createObject("スロットAを削除します。\nよろしいですか？",1f,Color.white));
		}
		//スロットB削除
		if(ls_button_02_touch.isLongTouch(input, 30f) && forceCheck(1)){
			CautionObjectYesNo.createAddObject(delegate(){
				ForceListClear(1);
				LocalSaveData.list_save_file();
			},null,IResFontSystem.IResStringData.createObject("スロットBを削除します。\nよろしいですか？",1f,Color.white));
		}
		//スロットC削除
		if(ls_button_03_touch.isLongTouch(input, 30f) && forceCheck(2)){
			CautionObjectYesNo.createAddObject(delegate(){
				ForceListClear(2);
				LocalSaveData.list_save_file();
			},null,IResFontSystem.IResStringData.createObject("スロットCを削除します。\nよろしいですか？",1f,Color.white));
		}
		//スロットD削除
		if(ls_button_04_touch.isLongTouch(input, 30f) && forceCheck(3)){
			CautionObjectYesNo.createAddObject(delegate(){
				ForceListClear(3);
				LocalSaveData.list_save_file();
			},null,IResFontSystem.IResStringData.createObject("スロットDを削除します。\nよろしいですか？",1f,Color.white));
		}
		//スロットE削除
		if(ls_button_05_touch.isLongTouch(input, 30f) && forceCheck(4)){
			CautionObjectYesNo.createAddObject(delegate(){
				ForceListClear(4);
				LocalSaveData.list_save_file();
			},null,IResFontSystem.IResStringData.createObject("スロットEを削除します。\nよろしいですか？",1f,Color.white));
		}
		//スロットF削除
		if(ls_button_06_touch.isLongTouch(input, 30f) && forceCheck(5)){
			CautionObjectYesNo.createAddObject(delegate(){
				ForceListClear(5);
				LocalSaveData.list_save_file();
			},null,IResFontSystem.IResStringData.createObject("スロットFを削除します。\nよろしいですか？",1f,Color.white));
		}
	}

	/// <summary>
	/// Resets a slot to "0" strings. Entry 6 gets UnitNumber and OpNumber. Entries 0 to 5 get
	/// UnitNumber, CharNumber and OpNumber. The last loop sets CharNumber on every entry, so entry
	/// 6 and any entry after it also get CharNumber "0". slotNo must be 0 to 5, and the row needs
	/// at least seven entries, or indexing [6] throws.
	/// </summary>
	private void ForceListClear(int slotNo){
		GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber="0";
		GlobalDatas.m_listdata.m_force[slotNo][6].OpNumber="0";

		for(int i=0; i<6; i++) {
			GlobalDatas.m_listdata.m_force[slotNo][i].UnitNumber="0";
			GlobalDatas.m_listdata.m_force[slotNo][i].CharNumber="0";
			GlobalDatas.m_listdata.m_force[slotNo][i].OpNumber="0";
		}
		for(int j=0; j<GlobalDatas.m_listdata.m_force[slotNo].Length; j++) {
			GlobalDatas.m_listdata.m_force[slotNo][j].CharNumber="0";
		}
	}

	//保存スロットに戦艦がセットされているか
	private bool forceCheck(int slotNo){
		// Entry 6 of a slot holds its ship. The saved UnitNumber is looked up in the user's ship
		// data; if no ship is found, the number is overwritten with "0". The method returns true
		// only when a ship remains. Because it writes back, every call also clears the ship of a
		// slot whose ship no longer exists.
		ForceInfo fd = GlobalDatas.m_listdata.m_force[slotNo][6];
		ShipData sd = GlobalDatas.m_userdata.searchItemIDShipSaveData(fd.UnitNumber);
		GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber = (sd==null) ? "0" : fd.UnitNumber;
		return GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber != "0";
	}

	//描画処理
	public override void _draw ()
	{
		//オブジェクトを描画する
		ls_base.draw();
		ls_button_03.draw();
		ls_button_05.draw();
		ls_button_04.draw();
		ls_button_06.draw();
		ls_title.draw();
		ls_button_01.draw();
		ls_button_02.draw();

		ls_button_01_text.draw();
		ls_button_05_text.draw();
		ls_button_04_text.draw();
		ls_button_03_text.draw();
		ls_button_02_text.draw();
		ls_button_06_text.draw();

		// An effect is drawn only while its flag is up, and after the buttons and labels, so it
		// appears over them.
		if(ls_button_05_flag == true){
			ls_button_05_effect.draw();
		}
		if(ls_button_06_flag == true){
			ls_button_06_effect.draw();
		}
		if(ls_button_03_flag == true){
			ls_button_03_effect.draw();
		}
		if(ls_button_02_flag == true){
			ls_button_02_effect.draw();
		}
		if(ls_button_01_flag == true){
			ls_button_01_effect.draw();
		}
		if(ls_button_04_flag == true){
			ls_button_04_effect.draw();
		}

		// ButtonColor runs after this frame's buttons have been drawn, so any colour it sets shows
		// from the next draw on. Through forceCheck, it also checks all six slots against the user
		// data on every frame.
		ButtonColor(0.6f);

		close.draw();
	}

	//ボタンの模様色
	private void ButtonColor(float color){
		// For each slot that fails forceCheck, all four colour arguments of button i+1 and its
		// label are set to color; with 0.6 here, each becomes 0.6. Slots that still have a ship
		// are not touched.
		for(int i=0;i<6; i++){
			if(!forceCheck(i)){
				switch(i){
				case 0:
					this.ls_button_01.setColor(color,color,color,color);
					this.ls_button_01_text.setColor(color,color,color,color);
					break;
				case 1:
					this.ls_button_02.setColor(color,color,color,color);
					this.ls_button_02_text.setColor(color,color,color,color);
					break;
				case 2:
					this.ls_button_03.setColor(color,color,color,color);
					this.ls_button_03_text.setColor(color,color,color,color);
					break;
				case 3:
					this.ls_button_04.setColor(color,color,color,color);
					this.ls_button_04_text.setColor(color,color,color,color);
					break;
				case 4:
					this.ls_button_05.setColor(color,color,color,color);
					this.ls_button_05_text.setColor(color,color,color,color);
					break;
				case 5:
					this.ls_button_06.setColor(color,color,color,color);
					this.ls_button_06_text.setColor(color,color,color,color);
					break;
				}
			}
		}
	}

	//ボタンを押したときの開終アニメーション
	public override void _updateNomralAnime ()
	{
		// Each flagged button's effect is stepped once per call. When it ends, the effect is reset
		// for reuse, the flag is lowered, index is set to the slot (01 gives 0, up to 06 gives 5)
		// and the return animation starts. If two effects end in the same call, the later button's
		// index is the one that stays.
		if(ls_button_01_flag == true){
			this.ls_button_01_effect.main();
			if(this.ls_button_01_effect.isEnd()){
				this.ls_button_01_effect.reset();
				this.ls_button_01_flag = false;
				index = 0;
				_returnAnimeStartFunc ();
			}
		}
		if(ls_button_02_flag == true) {
			this.ls_button_02_effect.main();
			if(this.ls_button_02_effect.isEnd()){
				this.ls_button_02_effect.reset();
				this.ls_button_02_flag = false;
				index = 1;
				_returnAnimeStartFunc ();
			}
		}

		if(ls_button_03_flag == true){
			this.ls_button_03_effect.main();
			if(this.ls_button_03_effect.isEnd()){
				this.ls_button_03_effect.reset();
				this.ls_button_03_flag = false;
				index = 2;
				_returnAnimeStartFunc ();
			}
		}

		if(ls_button_04_flag == true){
			this.ls_button_04_effect.main();
			if(this.ls_button_04_effect.isEnd()){
				this.ls_button_04_effect.reset();
				this.ls_button_04_flag = false;
				index = 3;
				_returnAnimeStartFunc ();
			}
		}

		if(ls_button_05_flag == true){
			this.ls_button_05_effect.main();
			if(this.ls_button_05_effect.isEnd()){
				this.ls_button_05_effect.reset();
				this.ls_button_05_flag = false;
				index = 4;
				_returnAnimeStartFunc ();
			}
		}

		if(ls_button_06_flag == true){
			this.ls_button_06_effect.main();
			if(this.ls_button_06_effect.isEnd()){
				this.ls_button_06_effect.reset();
				this.ls_button_06_flag = false;
				index = 5;
				_returnAnimeStartFunc ();
			}
		}
	}
		
	//アニメーション終了判定
	public override bool _isInOutAnimetionEnd(){
		bool ret = true;
		// True once ls_anime reports that it has ended.
		return ls_anime.isEnd() == ret;
	}
	
	//アニメーション開終
	public override void _inOutAnimetion()
	{
		// Steps ls_anime, built in _init, one update. It moves ListSave between x 720 and x 0 over
		// key times 0 and 20.
		ls_anime.update();
	}

	//登場の開始アニメーション
	public override void _addSceneAnimeStartFunc()
	{
		// The appear and return starts both clear ls_anime.end and use mode 1. The restore and
		// start variants use mode 0. _inOutAnimetion then drives the movement.
		base._addSceneAnimeStartFunc();
		//登場
		ls_anime.end = false;
		ls_anime.mode = 1;
	}
	
	//復帰の開始アニメーション
	public override void _restoreAnimeStartFunc()
	{
		base._restoreAnimeStartFunc();
		//復帰
		ls_anime.end = false;
		ls_anime.mode = 0;
	}

	//戻るの開始アニメーション
	public override void _returnAnimeStartFunc()
	{
		base._returnAnimeStartFunc();
		//戻る
		ls_anime.end = false;
		ls_anime.mode = 1;
	}
	//削除の開始アニメーション
	public override void _startAnimeStartFunc()
	{
		base._startAnimeStartFunc();
		//削除
		ls_anime.end = false;
		ls_anime.mode = 0;
	}

	public override int getDrawState(){
		return 16;
	}

	public override string getGuidanceText ()
	{
		//リストセーブ画面に入ったらの案内
		return "編成したGroupをスロットに保存します。(スロットに保存されただけのものは編成扱いになりません。スロットに保存中のユニットを売却や強化に使用した場合スロットから外されます。戦艦の場合そのスロットは削除されます。)      ボタン長押しでスロットを削除します。";
	}

}
