/*
 * Drives a trade popup that shows one or two tradable entries (the user's own offer and a
 * friend's) and lets the user request, reply to, complete, cancel or delete a trade with a friend.
 * For m_state 0 the entry is built from local save data at _init. For other states, _init first
 * fetches the trade detail from the server, and _main builds the popup on the next frame. While
 * any request chain runs, m_connect is true and _main does nothing. Each chain starts with a
 * ticket thread, and later stages are queued from the previous stage's success callback. Any
 * success that changes the trade sets updated, which endFunc hands to the registered callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SysDebug = System.Diagnostics.Debug;
using IRes;


/// <summary>
/// Screen object for a single trade. Its behaviour is set by m_state: 0, 1, 2, 7 and 8 are the
/// values the switches handle, with meanings given by the case comments in _main.
/// </summary>
public class TradeListDetail : GGeneObjectInterface
{
	/// <summary>
	/// Created in the constructor and filled in by SetAllObject. Because of this, _main and the
	/// draw methods rely on SetAllObject having run before popup.main, popup.sprites or
	/// popup.isInOutEnd are used with content.
	/// </summary>
	GGenePopObject popup;
	/// <summary>
	/// These three lists are rebuilt from scratch on every SetAllObject call and then assigned to
	/// the popup. The popup holds the same list instances, so later edits through popup.sprites
	/// affect what it draws.
	/// </summary>
	List<GGenePopObject.PopupButton> ButtonObj;		//ポップアップに配置するボタン
	List<GGenePopObject.PopupSprite> SpriteObj;		//ポップアップに配置するスプライト群
	List<GGenePopObject.PopTextInf>  TextObj;		//ポップアップに配置する文字群

	/// <summary>
	/// Invoked once from endFunc. Its argument is true when a server-side change happened, so the
	/// caller knows to refresh its list.
	/// </summary>
	public delegate void Callback(bool update);
	public Callback m_callFlag;
	enum ACTIVEMODE
	{
		INIT = 0,
		CONNECT,
		NORMAL,
		CONFROMWAIT,
	};
	
	private ACTIVEMODE m_mode;
	/// <summary>
	/// Chooses the layout, the side-button actions and the guidance text. getGuidanceText returns
	/// an empty string for any value other than 0, 1, 2, 7 and 8.
	/// </summary>
	byte m_state;		//トレード画面の状態

	/// <summary>
	/// "0" means no own item has been chosen. createObject_By_item_id ignores "0", and
	/// show_detail_fram treats an entry whose m_item_id is "0" as built from server data.
	/// </summary>
	string m_item_id = "0";
	/// <summary>
	/// Overwritten by the constructor argument, which may be null. For nonzero states,
	/// list_drawMain reads its name and user_id every frame, and createLoadRequestThread and
	/// createFriendCheckThread read user_id.
	/// </summary>
	ALVEDEX_FriendInfo m_friendInfo = new ALVEDEX_FriendInfo();
	/// <summary>
	/// Sent as admin_id in the detail, complete, reply, cancel and delete requests, so it must
	/// identify the trade on the server.
	/// </summary>
	int m_controlIndex;
	/// <summary>
	/// A single animation object that draw_detail moves and draws once per rarity point, rather
	/// than one object per star.
	/// </summary>
	public SpriteAnimeObject m_rare_anim;
	/// <summary>
	/// While this is non-empty it replaces the state's guidance text. Each dialog callback clears
	/// it again.
	/// </summary>
	string extratext = string.Empty;
	/// <summary>
	/// True from the start of a request chain until a callback stops it. _main returns at its top
	/// while this is set, so no input is handled mid-request.
	/// </summary>
	bool m_connect;

	/// <summary>
	/// A display snapshot of one tradable thing. m_type is 1 for units, 2 for ships, 3 for
	/// characters, 4 for option parts and 5 for items, matching the save-data lookups that set it.
	/// m_cord_id, m_exp and m_level_cup are filled only by createObject_By_PresentsList.
	/// </summary>
	class m_detailObject
	{
		public ThumbnailObject m_thumbnailObj {get;set;}
		public int m_type {get;set;}
		public string m_cardName {get;set;}
		public string m_weaponName {get;set;}
		public int m_level {get;set;}
		public int m_maxlevel {get;set;}
		public int m_rarity {get;set;}
		public int m_cost {get;set;}
		public string m_item_id {get;set;}
		public string m_explanatoryText {get;set;}
		public long m_cord_id {get;set;}
		public int m_exp {get;set;}
		public int m_level_cup {get;set;}
		public m_detailObject()
		{
		}
	}

	/// <summary>
	/// Index 0 holds the user's own side, drawn in the only slot in state 0 and in the lower slot
	/// otherwise. Index 1 holds the friend's side, drawn in the upper slot. Either entry may be
	/// null.
	/// </summary>
	private m_detailObject[] m_detailobjects = new m_detailObject[2];
	
	
	bool m_branch;

	/// <summary>
	/// Hit areas at the right of the popup whose meaning depends on m_state. They are created in
	/// SetAllObject, so they are null until the popup has been built.
	/// </summary>
	IResTouchButton U_SideButton;
	IResTouchButton D_SideButton;
	IResTouchButton MainBaseButton;
	/// <summary>
	/// Shared by both side buttons. waitAnime ensures only one of them runs this effect at a time.
	/// </summary>
	IRes_AnimeObject sideButtonEffect;
	/// <summary>
	/// Records which side button started the current effect. _main performs that button's action on
	/// the frame the effect reports it has ended.
	/// </summary>
	bool U_SideButton_Flage = false;
	bool D_SideButton_Flage = false;

	/// <summary>
	/// Becomes true after the server accepts a change or reports that the trade is gone, and is
	/// passed to m_callFlag from endFunc.
	/// </summary>
	bool updated = false;

	/// <summary>
	/// The flag numbers are swapped relative to the array: m_detailobjects1_Flage tracks a tap on
	/// index 1 (the friend) and m_detailobjects2_Flage tracks a tap on index 0 (own).
	/// </summary>
	bool m_detailobjects1_Flage = false;
	bool m_detailobjects2_Flage = false;
	IRes_AnimeObject m_detailobjects_Effect;

	/// <summary>
	/// A single lock shared by the side-button effects and the thumbnail-tap effects. While it is
	/// true, no new touch starts another effect.
	/// </summary>
	private bool waitAnime;

	/// <summary>
	/// Scratch objects that SetAllObject reassigns for each sprite it builds. Each list entry keeps
	/// its own instance.
	/// </summary>
	SpriteAnimeObject tempsb = new SpriteAnimeObject();
	GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();

	GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();
	
	/// <summary>
	/// When non-null, a full-screen detail view runs as a modal. _main feeds input only to it until
	/// endCheck reports finished, and _draw dims the screen and draws the view on top.
	/// </summary>
	DetaileObject3 m_detaileObj3 = null;

	/// <summary>
	/// Set when the data to show is ready. The next _main call builds the popup and clears the
	/// flag, so the build happens exactly once per set.
	/// </summary>
	bool m_create_obj = false;

	/// <summary>
	/// 0 means normal handling. 1 means the server returned no trade data and the notice waits for
	/// popup.isInOutEnd. 2 means the notice is up, and _main does nothing more until its OK
	/// callback starts the exit.
	/// </summary>
	byte m_skip_create_obj = 0;
	
	/*------------------------------------
	初期化
	-------------------------------------*/
	public TradeListDetail(byte state,int value=0,string item_id="0",ALVEDEX_FriendInfo friendinfo = null,bool branch = false)
	
	{
		// Only the popup shell is created here. Its sprites, buttons and texts come later from
		// SetAllObject, once local data or the server reply is available.
		popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.DtoU,			//ポップアップは下から
											GGenePopObject.SLIDETYPE.UtoD,			//上に消える
											1.5f,												//時間は1.5秒
											null,null,null,null,null);							//閉じるボタンもボタンを押してできるエフェクトもいらない
		// In state 0 the item_id argument selects the own offer. In the other states, value
		// becomes the admin_id sent to the server and friendinfo supplies the name shown in the
		// upper slot.
		m_state = state;
		m_controlIndex = value;
		m_item_id = item_id;
		m_friendInfo = friendinfo;
		m_branch = branch;
		m_connect = false;
	}
	
	/// <summary>
	/// Replaces any earlier callback. Only the last one set is called from endFunc.
	/// </summary>
	public void setCallBack(Callback call)
	{
		m_callFlag = call;
	}

	/*------------------------------------
	初期化
	-------------------------------------*/
	public override void _init()
	{
		// Nonzero states must wait for the server, so m_create_obj is set later by the detail
		// callback. State 0 builds synchronously, and if item_id is "0" the popup is built with no
		// entry in the slot.
		if(m_state != 0){
			tradeDetaileAccess();
		}else{
			m_create_obj = true;
			createObject_By_item_id(m_item_id);
		}
	}
	/*------------------------------------
	メイン
	-------------------------------------*/
	public override void _main( IResInput input )
	{
		// Freezes the screen while a request chain is running, including its dialogs' frames.
		if(m_connect){
			return;
		}
		// The popup is built and initialised on its own frame. Returning here keeps popup.main and
		// the touch checks from running against a popup that has just been created.
		if(m_create_obj){
			m_create_obj = false;
			SetAllObject();
			popup.init();
			return;
		}
		// After the server reports that the trade no longer exists, this waits for the popup
		// animation to settle, shows one notice, and moves to 2. The OK callback marks updated and
		// starts the exit.
		if(m_skip_create_obj == 1 && popup != null && popup.isInOutEnd()){
			CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(()=>{
				extratext = string.Empty;
				updated = true;
				_returnAnimeStartFunc();
			}),IResFontSystem.IResStringData.createObject("以下の原因でトレードデータが見つかりませんでした。\n・フレンドが削除された。\n・トレードがキャンセルされた。\n・既にフレンドから返信があった。",1.0f,Color.white));
			m_skip_create_obj = 2;
			return;
		}else if(m_skip_create_obj == 1){
			return;
		}else if(m_skip_create_obj == 2){
			return;
		}
		// While the detail view is open it gets all input. Once it reports finished it is dropped,
		// and the same frame carries on with normal popup handling.
		if (m_detaileObj3 != null)
		{
			m_detaileObj3.exec(input, false);
			if (!m_detaileObj3.endCheck()){
				return;
			}
			m_detaileObj3 = null;
		}
	
		// The popup is updated before the state switch, so list_callMain (run through the list
		// frame) can start thumbnail effects before the side buttons are checked.
		popup.main(input);

		// Every case returns while its side-button effect is still playing. The touch checks below
		// are therefore reached only when no action is pending for the current state.
		switch(m_state){
		// State 0 sends a new request: a storage-full notice blocks it, otherwise a yes/no dialog
		// calls tradeRequestAccess on yes.
		case 0://申請画面
			if(U_SideButton_Flage){
				//トレードボタン
				sideButtonEffect.main(null);
				if(sideButtonEffect.isEnd()){
					sideButtonEffect = null;
					U_SideButton_Flage = false;
					waitAnime = false;
					//申請
					//タッチでOK押したら
					
					if(OverStorage.isAll()){
						extratext = "画面をタッチしてください。";
						CautionObjectOk.createObject(new CautionObjectOk.CallBack(()=>{
							extratext = string.Empty;
						}),OverStorage.comment_all);
					}else{
						extratext = "トレード申請する場合は[決定]を、申請しない場合は[キャンセル]を選択してください。";
							CautionObjectYesNo.createAddObject(new CautionObjectYesNo.CallBack(()=>
						                    {
							extratext = string.Empty;
							tradeRequestAccess();
						}),new CautionObjectYesNo.CallBack(()=>
						                    {
							extratext = string.Empty;
						}),IResFontSystem.IResStringData.createObject("トレード実行しますか？",1.0f,Color.white));
					}
				}
				return;
			}
			break;
		// In state 1 the upper button deletes the user's own pending request through the
		// trade_delete chain.
		case 1://申請確認
			if(U_SideButton_Flage){
				//トレードキャンセルボタン
				sideButtonEffect.main(null);
				if(sideButtonEffect.isEnd()){
					sideButtonEffect = null;
					U_SideButton_Flage = false;
					waitAnime = false;
					//申請取消
					tradeDeleteAccess();
				}
				return;
			}
			break;
		// In state 2 the upper button goes through tradeDenialAccess, which sends trade_cancel for
		// this admin_id.
		case 2://返答確認
			if(U_SideButton_Flage){
				//トレード拒否ボタン
				sideButtonEffect.main(null);
				if(sideButtonEffect.isEnd()){
					sideButtonEffect = null;
					U_SideButton_Flage = false;
					waitAnime = false;
					//申請取消
					tradeDenialAccess();
				}
				return;
			}
			break;
		// State 7 uses both buttons. The upper one first has the user pick an own offer, then asks
		// to confirm the reply. The lower one refuses the friend's request.
		case 7://返答画面
			if(U_SideButton_Flage){
				//トレードするボタン
				sideButtonEffect.main(null);
				if(sideButtonEffect.isEnd()){
					sideButtonEffect = null;
					U_SideButton_Flage = false;
					waitAnime = false;
					if(OverStorage.isAll()){
						extratext = "画面をタッチしてください。";
						CautionObjectOk.createObject(new CautionObjectOk.CallBack(()=>{
							extratext = string.Empty;
						}),OverStorage.comment_all);
						return;
					}
					//返信
					if(m_detailobjects[0] == null){
						ForceListObject_overlap forceObj = new ForceListObject_overlap(MenuScene.m_instance,1,1,1,1,1,5,-1,-1,0,null,false,false);
						// An id of "-1" means nothing was chosen and leaves the screen unchanged.
						// Otherwise index 0 is rebuilt, and the last sprite (the one state 7's
						// layout adds at the end) is taken out of the list frame's drawing loop
						// and switched to another sequence at the origin.
						forceObj.obj.setCallBack((string id)=>{
							if(id != "-1"){
								createObject_By_item_id(id);
								popup.sprites[popup.sprites.Count-1].isInForm = false;
								popup.sprites[popup.sprites.Count-1].sprites.m_pos = new Vector3(0,0,0);
								popup.sprites[popup.sprites.Count-1].sprites.ChangeSeq(11);
							}
						});
						MenuScene.m_instance.addGGeneObject(forceObj);
					}else{

						extratext = "トレード申請する場合は[決定]を、申請しない場合は[キャンセル]を選択してください。";
						CautionObjectYesNo.createAddObject(new CautionObjectYesNo.CallBack(()=>
						                    {
							extratext = string.Empty;
							tradeReplyAccess();
						}),new CautionObjectYesNo.CallBack( ()=>
						                    {
							extratext = string.Empty;
						}),IResFontSystem.IResStringData.createObject("トレード実行しますか？",1.0f,Color.white));
					}
				}
				return;
			}else if(D_SideButton_Flage){
				//トレード拒否ボタン
				sideButtonEffect.main(null);
				if(sideButtonEffect.isEnd()){
					sideButtonEffect = null;
					D_SideButton_Flage = false;
					waitAnime = false;
					//申請取消
					tradeDenialAccess();
				}
				return;
			}
			break;
		// State 8 uses the upper button to complete the trade after the storage and daily-limit
		// checks, and the lower button to delete the trade.
		case 8://返答確認(相手待ち時)
			if(U_SideButton_Flage){
				//トレードする（トレード完了）ボタン
				sideButtonEffect.main(null);
				if(sideButtonEffect.isEnd()){
					sideButtonEffect = null;
					U_SideButton_Flage = false;
					waitAnime = false;
					if(OverStorage.isAll()){
						extratext = "画面をタッチしてください。";
						CautionObjectOk.createObject(new CautionObjectOk.CallBack(()=>{
							extratext = string.Empty;
						}),OverStorage.comment_all);
						return;
					}
					//---------------------
					//承認処理
					//トレード件数制限の確認を行う
					//--------------------
					if(TradeCommonData.m_tradeNum >= TradeCommonData.m_tradeNumMax){
						extratext = "画面をタッチしてください。";
						CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(()=>
						                     {
							extratext = string.Empty;
						}),IResFontSystem.IResStringData.createObject("１日にできるトレード成立回数を超えています。\n翌朝以降に再度確認してください。",1.0f,Color.white));
					}else{
						extratext = "トレードを行う場合は[決定]を、行わない場合は[キャンセル]を選択してください。";
						CautionObjectYesNo.createAddObject(new CautionObjectYesNo.CallBack(()=>
						                    {
							extratext = string.Empty;
							tradeCompleteAccess();
						}),new CautionObjectYesNo.CallBack(()=>
						                    {
							extratext = string.Empty;
						}),IResFontSystem.IResStringData.createObject("トレードガイドラインを了承した上で、\nこのトレードを成立させます。\n本当によろしいですか？",1.0f,Color.white));
					}
				}
				return;
			}else if(D_SideButton_Flage){
				//トレード拒否ボタン
				sideButtonEffect.main(null);
				if(sideButtonEffect.isEnd()){
					sideButtonEffect = null;
					D_SideButton_Flage = false;
					waitAnime = false;
					//申請取消
					tradeDeleteAccess();
				}
				return;
			}
			break;
		}
		// Runs only when no side-button action is pending. The first check sets waitAnime, so if
		// both buttons report touch-up in the same frame only the upper one starts. The effect is
		// placed 65 left and 30 above the button's position.
		if(U_SideButton.isTouchUp(input) && !waitAnime){
			U_SideButton_Flage = true;
			waitAnime = true;
			sideButtonEffect = new IRes_AnimeObject(new IRes.Math.Vector3(U_SideButton.Pos.x-65,U_SideButton.Pos.y-30,0),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0,"menu/data/anim/trade2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),15,GameParameter.button_effect_speed,true);
		}
		if(D_SideButton.isTouchUp(input) && !waitAnime){
			D_SideButton_Flage = true;
			waitAnime = true;
			sideButtonEffect = new IRes_AnimeObject(new IRes.Math.Vector3(D_SideButton.Pos.x-65,D_SideButton.Pos.y-30,0),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0,"menu/data/anim/trade2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),15,GameParameter.button_effect_speed,true);
		}
	}
	/*------------------------------------
	描画
	-------------------------------------*/

	public override void _draw()
	{
		// Draw order is popup, then the side-button effect, then the modal detail view, so the
		// view covers everything else.
		popup.draw();
		if(sideButtonEffect != null){
			sideButtonEffect.draw();
		}
		if(m_detaileObj3 != null){
			// テキストバッファのフラッシュ.
			IRes2DManager.textBufferDraw();
			IRes2DManager.clearDepth(0,0,720,480,100.0f);
			IRes2DManager.drawSprite(string.Empty,0,0,720,480,0,0,0,0,0.75f,0,0,1,1);
			
			m_detaileObj3.draw(0);
		}

	}

	public override void _startAnimeStartFunc()
	{
		// Skipped while m_init_flag is set, so the popup's opening animation starts only after
		// initialisation.
		if(m_init_flag)return;
		//ポップアップの開幕イベント
		
		popup.startPopUP();
		base._startAnimeStartFunc();
	}
	
	/// <summary>
	/// The callback runs before the base end handling, with whatever value updated holds at that
	/// moment.
	/// </summary>
	public override void endFunc(){
		if(m_callFlag != null){
			m_callFlag(updated);
		}
		base.endFunc();
	}

	public override string getGuidanceText()
	{
		// A dialog's own instruction takes priority over the per-state text until the dialog's
		// callback clears extratext.
		if(!string.IsNullOrEmpty(extratext)){
			return extratext;
		}
		switch(m_state){
		case 0:
			return "あなたがトレード申請に出す内容です｡こちらでよろしければ[トレード実行]を選択してください。";
		case 1:
			return "あなたがトレード申請に出している内容です｡現在､フレンドの対応待ちとなっています｡";
		case 2:
			return "フレンドからの返答をお待ちください。";
		case 7:
			// In state 7 the wording depends on whether the own offer has been picked, matching
			// the two behaviours of the upper button.
			if(m_detailobjects[0] == null){
				return "フレンドからのトレード申請内容です｡[トレードを進める]か[トレードキャンセル]を選択してください｡";
			}
			return "フレンドからのトレード申請内容です｡[トレード実行]か[トレードキャンセル]を選択してください｡";
		case 8:
			return "フレンドからトレード品が提示されました｡あなたがこのトレード内容に納得し[トレードを成立]を選択すれば､トレード成立となります｡";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// When the detail view is open, a back request only closes that view and the popup stays. A
	/// later call performs the real exit, with _returnAnimeEndFunc chained to the end of the
	/// popup's slide-out.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		//退場アニメーション開始
		if (m_detaileObj3 != null)
		{
			m_detaileObj3.exitForcing();
			return ;
		}

		popup.setEndMode(()=>{_returnAnimeEndFunc();});

		base._returnAnimeStartFunc();
	}
	public override int getDrawState()
	{
		return 1;
	}
	
	/// <summary>
	/// Reports not finished while m_init_flag is set, and otherwise defers to the popup's slide
	/// animation.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		if(m_init_flag)return false;
		
		return popup.isInOutEnd();
	
	}
	
	//**********//
	private void SetAllObject(){
		//全部位を作る
		MainBaseButton = null;
		//リストを作る
		IResWindowFrame listframe = new IResWindowFrame();
		// The frame is 600 wide and shows 380 high. In state 0 the content is also 380 high; in
		// other states it is 520, which leaves room for the second slot and the notice text to
		// scroll. The frame border is fully transparent.
		listframe.m_pos = new IRes.Math.Vector3(0,60,0);
		listframe.addObject(new IResCallBackObject(list_callMain,list_drawMain));
		listframe.WidthMax = 600;
		listframe.Width = 600;
		listframe.HeightMax = m_state == 0 ? 380 : 520;
		listframe.Height = 380;
		listframe.drawScrollBerWidth = false;
		listframe.drawScrollBerHeight = false;
		listframe.m_frameColor = new Color(0,0,0,0);
		popup.m_listFrame = listframe;
		
		//ボタンを作る
		//上のボタン
		U_SideButton = new IResTouchButton();
		U_SideButton.Pos = new Vector3(655,160,0);
		U_SideButton.Width = 130;
		U_SideButton.Height = 60;
		U_SideButton.m_touchSe = 4;
		U_SideButton.isSpriteAnime = false;
		//下のボタン
		D_SideButton = new IResTouchButton();
		D_SideButton.Pos = new Vector3(655,255,0);
		D_SideButton.Width = 130;
		D_SideButton.Height = 60;
		D_SideButton.m_touchSe = 4;
		D_SideButton.isSpriteAnime = false;
		//レアリティ川のスプライン
		
		m_rare_anim = new SpriteAnimeObject();
		m_rare_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		m_rare_anim.ChangeSeq(20);
		m_rare_anim.m_scale = new Vector3(1,1,1);
		
		
		ButtonObj = new List<GGenePopObject.PopupButton>();
		SpriteObj = new List<GGenePopObject.PopupSprite>();
		TextObj = new List<GGenePopObject.PopTextInf>();
		//スプライトを作る
		//一番下のスプライト
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
		tempsb.ChangeSeq(0);
		tempsb.m_scale = new Vector3(1,1,1);
		tempsb.m_pos = new Vector3(0,0,0);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
		// Each state sets three sequence numbers. lowerSeq stays 0 in state 0 because no lower
		// slot sprite is created there.
		short frameSeq = 0;
		short upperSeq = 0;
		short lowerSeq = 0;
		switch(m_state){//リストフレーム
		case 0:
			frameSeq = 4;
			upperSeq = 19;
			break;
		case 1:
			frameSeq = 6;
			upperSeq = 22;
			lowerSeq = 19;
			break;
		case 2:
			frameSeq = 8;
			upperSeq = 21;
			lowerSeq = 19;
			break;
		case 7:
			frameSeq = 7;
			upperSeq = 21;
			lowerSeq = 20;
			break;
		case 8:
			frameSeq = 9;
			upperSeq = 21;
			lowerSeq = 19;
			break;
		}
		tempsb.ChangeSeq(frameSeq);
		tempsb.m_scale = new Vector3(1,1,1);
		tempsb.m_pos = new Vector3(0,0,0);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);
		// The second background sequence is specific to states 0, 7 and 8. States 1 and 2 share
		// the default.
		switch(m_state){//リストフレーム
		case 0:
			frameSeq = 11;
			break;
		case 7:
			frameSeq = 13;
			break;
		case 8:
			frameSeq = 14;
			break;
		default:
			frameSeq = 12;
			break;
		}
		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));

		tempsb.ChangeSeq(frameSeq);
		tempsb.m_scale = new Vector3(1,1,1);
		tempsb.m_pos = new Vector3(0,0,0);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = false;
		SpriteObj.Add(temppopupsprite);

		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
		tempsb.ChangeSeq(upperSeq);
		tempsb.m_scale = new Vector3(1,1,1);
		tempsb.m_pos = new Vector3(5,0,0);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = true;
		SpriteObj.Add(temppopupsprite);
		
		// The lower slot and the sprite next to it exist only when two sides are shown. This
		// shifts every later sprite index by two compared with state 0.
		if(m_state > 0){
			tempsb = new SpriteAnimeObject();
			tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
			tempsb.ChangeSeq(lowerSeq);
			tempsb.m_scale = new Vector3(1,1,1);
			tempsb.m_pos = new Vector3(5,150,0);
			temppopupsprite = new GGenePopObject.PopupSprite();
			temppopupsprite.sprites = tempsb;
			temppopupsprite.isInForm = true;
			SpriteObj.Add(temppopupsprite);
			tempsb = new SpriteAnimeObject();
			tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
			tempsb.ChangeSeq(26);
			tempsb.m_scale = new Vector3(1,1,1);
			tempsb.m_pos = new Vector3(90,135,0);
			temppopupsprite = new GGenePopObject.PopupSprite();
			temppopupsprite.sprites = tempsb;
			temppopupsprite.isInForm = true;
			SpriteObj.Add(temppopupsprite);
		}

		tempsb = new SpriteAnimeObject();
		tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
		tempsb.ChangeSeq(27);
		tempsb.m_scale = new Vector3(1,1,1);
		// This sprite sits beside the own slot, at y 70 when that slot is the upper one (state 0)
		// and at y 210 when it is the lower one.
		tempsb.m_pos = new Vector3(-90,m_state == 0 ? 70 : 210,0);
		temppopupsprite = new GGenePopObject.PopupSprite();
		temppopupsprite.sprites = tempsb;
		temppopupsprite.isInForm = true;
		SpriteObj.Add(temppopupsprite);
		// The lower button is active only in states 7 and 8, the only states whose _main case
		// reacts to it. MainBaseButton is created only in states 0 and 7, where the user can pick
		// an own offer.
		switch(m_state){
		case 0:
			U_SideButton.m_active = true;
			D_SideButton.m_active = false;
			//画像の範囲を作る///
				Create_Main_Button(true);
			break;
		case 1:
			tempsb = new SpriteAnimeObject();
			tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
			tempsb.ChangeSeq(24);
			tempsb.m_scale = new Vector3(1,1,1);
			tempsb.m_pos = new Vector3(210,70,0);
			temppopupsprite = new GGenePopObject.PopupSprite();
			temppopupsprite.sprites = tempsb;
			temppopupsprite.isInForm = true;
			SpriteObj.Add(temppopupsprite);
			U_SideButton.m_active = true;
			D_SideButton.m_active = false;
			break;
		case 2:
			U_SideButton.m_active = true;
			D_SideButton.m_active = false;
			break;
		case 7:
			tempsb = new SpriteAnimeObject();
			tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
			tempsb.ChangeSeq(25);
			tempsb.m_scale = new Vector3(1,1,1);
			tempsb.m_pos = new Vector3(210,220,0);
			temppopupsprite = new GGenePopObject.PopupSprite();
			temppopupsprite.sprites = tempsb;
			temppopupsprite.isInForm = true;
			SpriteObj.Add(temppopupsprite);
			U_SideButton.m_active = true;
			D_SideButton.m_active = true;
			//画像の範囲を作る///
			Create_Main_Button(false);
			break;
		case 8:
			U_SideButton.m_active = true;
			D_SideButton.m_active = true;
			break;
		}

		//トレードの回数
		TextObj.Add(new GGenePopObject.PopTextInf(TradeCommonData.m_tradeNum+"/"+TradeCommonData.m_tradeNumMax,new Vector3(573,10,0),
		                                          Color.white,
												  11,//width
		                                          11,//height
		                                          TextAnchor.UpperCenter,//row
		                                          false));//bold
		TextObj.Add(new GGenePopObject.PopTextInf(TradeCommonData.m_tradeSendNum+"/"+TradeCommonData.m_tradeSendNumMax,new Vector3(466,10,0),
		                                          Color.white,
		                                          11,//width
		                                          11,//height
		                                          TextAnchor.UpperCenter,//row
		                                          false));//bold
		
		//決定したデータを設定する
		popup.sprites = SpriteObj;
		popup.buttons = ButtonObj;
		popup.texts = TextObj;
	}

	/// <summary>
	/// Covers the own slot, at y 80 when it is the upper slot and y 230 when it is the lower one.
	/// In states without this call MainBaseButton stays null, so list_callMain skips the tap check.
	/// </summary>
	private void Create_Main_Button(bool isU){
		MainBaseButton = new IResTouchButton();
		MainBaseButton.Pos = new Vector3(275,isU ? 80 : 230,0);
		MainBaseButton.Width = 540;
		MainBaseButton.Height = 105;
		MainBaseButton.m_touchSe = 4;
		MainBaseButton.isSpriteAnime = false;
	}

	/// <summary>
	/// Rebuilds index 0 from local save data. The lookups run in the order unit, character, ship,
	/// option part, item, and the first hit sets m_type to 1, 3, 2, 4 or 5. If none matches, index
	/// 0 keeps only the id, with m_type 0, and draw_detail draws nothing for it.
	/// </summary>
	public void createObject_By_item_id(string item_id){
		if(item_id == "0"){
			return;
		}
		m_detailobjects[0] = new m_detailObject();
		m_detailobjects[0].m_item_id = item_id;
		// Fields this entry copies from temp (m_text, m_cord_id) come from a newly constructed
		// PresentData, not from the looked-up save data.
		PresentsList.PresentData temp = new PresentsList.PresentData();

		if(GlobalDatas.m_userdata.searchItemIDUnitSaveData(item_id) != null){
			m_detailobjects[0].m_type = temp.m_type = (byte)1;

			MSObject temp2 = MSObject.createObject(item_id);
			m_detailobjects[0].m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(temp2.getID(),false),false,0);
			m_detailobjects[0].m_cardName = temp2.getName();
			m_detailobjects[0].m_weaponName = temp2.getWeaponName();
			m_detailobjects[0].m_level = temp2.getLevel();
			m_detailobjects[0].m_maxlevel = GameParameter.getLimitLevel(temp2.getRarity(),temp2.getLevelcap());
			m_detailobjects[0].m_rarity = temp2.getRarity();
			m_detailobjects[0].m_cost = temp2.getCost();
			m_detailobjects[0].m_explanatoryText = temp.m_text;
		}else if(GlobalDatas.m_userdata.searchItemIDCharaSaveData(item_id) != null){
			m_detailobjects[0].m_type = temp.m_type = (byte)3;

			CharaObject temp2 = CharaObject.createObject(item_id);
			m_detailobjects[0].m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(temp2.getID(),false,false),false,0);
			m_detailobjects[0].m_cardName = temp2.getName();
			m_detailobjects[0].m_weaponName = CharaSkillData.charaSkill[temp2.getAbility(),0];
			m_detailobjects[0].m_level = temp2.getLevel();
			m_detailobjects[0].m_maxlevel = GameParameter.getLimitLevel(temp2.getRarity(),temp2.getLevelcap());
			m_detailobjects[0].m_rarity = temp2.getRarity();
			m_detailobjects[0].m_cost = temp2.getCost();
			m_detailobjects[0].m_explanatoryText = temp.m_text;
		}else if(GlobalDatas.m_userdata.searchItemIDShipSaveData(item_id) != null){
			m_detailobjects[0].m_type = temp.m_type = (byte)2;

			WSObject temp2 = WSObject.createObject(item_id);
			m_detailobjects[0].m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(temp2.getID(),false),true,0);
			m_detailobjects[0].m_cardName = temp2.getName();
			m_detailobjects[0].m_weaponName = temp2.getWeaponName();
			m_detailobjects[0].m_level = temp2.getLevel();
			m_detailobjects[0].m_maxlevel = GameParameter.getLimitLevel(temp2.getRarity(),temp2.getLevelcap());
			m_detailobjects[0].m_rarity = temp2.getRarity();
			m_detailobjects[0].m_cost = temp2.getCost();
			m_detailobjects[0].m_explanatoryText = temp.m_text;
		}else if(GlobalDatas.m_userdata.searchItemIDOpSaveData(item_id) != null){
			m_detailobjects[0].m_type = temp.m_type = (byte)4;

			OpObject temp2 = OpObject.createObject(item_id);
			m_detailobjects[0].m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath((item_id != "0" ? temp2.getID():(int)temp.m_cord_id),false),false,0);
			m_detailobjects[0].m_cardName = temp2.getName();
			m_detailobjects[0].m_weaponName = string.Empty;
			m_detailobjects[0].m_level = 0;
			m_detailobjects[0].m_rarity = 0;
			m_detailobjects[0].m_maxlevel = 0;
			m_detailobjects[0].m_explanatoryText = temp2.getDescription();
		}else if(GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(item_id)) != null){
			m_detailobjects[0].m_type = temp.m_type = (byte)5;
			
			int temp2 = GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(item_id)).id;
			m_detailobjects[0].m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(temp2),false,0);
			DataBaseItem.ItemInfo temp3 = new DataBaseItem.ItemInfo();
			temp3 = DataBaseItem.searchIDInfo(temp2);
			
			m_detailobjects[0].m_cardName = temp3.Name;
			m_detailobjects[0].m_weaponName = string.Empty;
			m_detailobjects[0].m_level = 0;
			m_detailobjects[0].m_rarity = 0;
			m_detailobjects[0].m_maxlevel = 0;
			m_detailobjects[0].m_explanatoryText = temp3.Description;
		}
	}

	/// <summary>
	/// Builds an entry from a server trade record. m_item_id is set to "0" so show_detail_fram
	/// takes the id-based path, using cord id, level, exp and level cap. Any m_type other than 1,
	/// 2, 3 or 4 is treated as an item.
	/// </summary>
	private m_detailObject createObject_By_PresentsList(PresentsList.PresentData temp){
		m_detailObject result = new m_detailObject();
		result.m_type = temp.m_type;
		result.m_item_id = "0";
		result.m_cord_id = temp.m_cord_id;
		result.m_exp = temp.m_exp;
		result.m_level_cup = temp.m_level_cap;

		if(temp.m_type == 1){
			//ms
			MSObject temp2 = MSObject.createObjectNoSave(temp.m_cord_id,temp.m_lv,0,GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
			result.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(temp.m_cord_id,false),false,0);
			result.m_cardName = temp2.getName();
			result.m_weaponName = temp2.getWeaponName();
			result.m_level = temp2.getLevel();
			// Unlike the local path, the level cap comes from the record rather than the object,
			// so the shown maximum follows the traded state.
			result.m_maxlevel = GameParameter.getLimitLevel(temp2.getRarity(),temp.m_level_cap);
			result.m_rarity = temp2.getRarity();
			result.m_cost = temp2.getCost();
			result.m_explanatoryText = temp.m_text;
		}else if(temp.m_type == 3){
			//chara
			CharaObject temp2 = CharaObject.createObjectNoSave(temp.m_cord_id,temp.m_lv,0);
			result.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(temp.m_cord_id,false,false),false,0);
			result.m_cardName = temp2.getName();
			result.m_weaponName = CharaSkillData.charaSkill[temp2.getAbility(),0];
			result.m_level = temp2.getLevel();
			result.m_maxlevel = GameParameter.getLimitLevel(temp2.getRarity(),temp.m_level_cap);
			result.m_rarity = temp2.getRarity();
			result.m_cost = temp2.getCost();
			result.m_explanatoryText = temp.m_text;
		}else if(temp.m_type == 2){
			//ship
			WSObject temp2 = WSObject.createObjectNoSave(temp.m_cord_id,temp.m_lv,0,GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
			result.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(temp.m_cord_id,false),true,0);
			result.m_cardName = temp2.getName();
			result.m_weaponName = temp2.getWeaponName();
			result.m_level = temp2.getLevel();
			result.m_maxlevel = GameParameter.getLimitLevel(temp2.getRarity(),temp.m_level_cap);
			result.m_rarity = temp2.getRarity();
			result.m_cost = temp2.getCost();
			result.m_explanatoryText = temp.m_text;
		}else if(temp.m_type == 4){
			//op
			temp.m_type = 4;
			OpObject temp2 = OpObject.createObjectNoSave((int)temp.m_cord_id,0);
			result.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(temp.m_cord_id,false),false,0);
			result.m_cardName = temp2.getName();
			result.m_weaponName = string.Empty;
			result.m_level = 0;
			result.m_rarity =0;
			result.m_cost = 0;
			result.m_maxlevel = 0;
			result.m_explanatoryText = temp2.getDescription();
		}else{
			//item
			DataBaseItem.ItemInfo temp2 = new DataBaseItem.ItemInfo();
			temp2 = DataBaseItem.searchIDInfo(temp.m_cord_id);
			result.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(temp.m_cord_id),false,0);

			result.m_cardName = temp2.Name;
			result.m_weaponName = string.Empty;
			result.m_level = 0;
			result.m_rarity =0;
			result.m_maxlevel = 0;
			result.m_cost = 0;
			result.m_explanatoryText = temp2.Description;
		}

		return result;
	}

	/// <summary>
	/// Picks the own slot's sequence from the entry type. A null entry uses the same sequence as
	/// types 1 and 2, and any type other than 1, 2 or 3 falls to the last one.
	/// </summary>
	private short createselfbase(){
		if(m_detailobjects[0] == null){
			return 19;
		}else{
			switch(m_detailobjects[0].m_type){
			case 1:
			case 2:
				return 19;
			case 3:
				return 38;
			default:
				return 40;
			}
		}
	}
	
	/// <summary>
	/// The same mapping for the friend's slot, using a parallel set of sequence numbers.
	/// </summary>
	private short creatfriendbase(){
		if(m_detailobjects[1] == null){
			return 21;
		}else{
			switch(m_detailobjects[1].m_type){
			case 1:
			case 2:
				return 21;
			case 3:
				return 39;
			default:
				return 41;
			}
		}
	}
	/*------------------------------------
			リストのメインの関数
	-------------------------------------*/
	public int list_callMain(IResInput input)
	{
		// When a thumbnail effect finishes, the detail view opens for the tapped side. Tapping the
		// friend's thumbnail opens index 1; tapping one's own opens index 0.
		if(m_detailobjects1_Flage){
			m_detailobjects_Effect.main(null);
			if(m_detailobjects_Effect.isEnd()){
				m_detailobjects_Effect = null;
				m_detailobjects1_Flage = false;
				waitAnime = false;
				show_detail_fram(1);
			}
		}
		if(m_detailobjects2_Flage){
			m_detailobjects_Effect.main(null);
			if(m_detailobjects_Effect.isEnd()){
				m_detailobjects_Effect = null;
				m_detailobjects2_Flage = false;
				waitAnime = false;
				// Option parts and items have no detail view, so the effect ends without opening
				// one.
				if(m_detailobjects[0].m_type != 4 && m_detailobjects[0].m_type != 5)
				show_detail_fram(0);
			}
		}
		// The friend's thumbnail is checked first, and types 4 and 5 ignore taps. Ship entries
		// (type 2) get a wider effect scale and a different sequence, and returning here keeps the
		// same tap from also reaching MainBaseButton.
		if(m_detailobjects[1] != null && m_detailobjects[1].m_thumbnailObj.isTouchUp(input) && m_detailobjects[1].m_type != 4 && m_detailobjects[1].m_type != 5 && !waitAnime){
			if(!waitAnime){
				m_detailobjects1_Flage = true;
				waitAnime = true;
				m_detailobjects_Effect = new IRes_AnimeObject(new IRes.Math.Vector3(m_detailobjects[1].m_thumbnailObj.m_pos.x,m_detailobjects[1].m_thumbnailObj.m_pos.y,0),
				                                              m_detailobjects[1].m_type == 2 ? new IRes.Math.Vector3(2.1f,1.0f,1.0f) : new IRes.Math.Vector3(1.65f,0.8f,0.8f),
				                                              0,
				                                              "menu/data/anim/trade2.bytes",
				                                              new Color(1,1,1,1),
				                                              m_detailobjects[1].m_type == 2 ? 37 : 36,
				                                              1,
				                                              true);
			}
			return 0;
		}else if(m_detailobjects[0] != null && m_detailobjects[0].m_thumbnailObj.isTouchUp(input) && !waitAnime && m_detailobjects[0].m_type != 4 && m_detailobjects[0].m_type != 5){
			if(!waitAnime){
				m_detailobjects2_Flage = true;
				waitAnime = true;
				m_detailobjects_Effect = new IRes_AnimeObject(new IRes.Math.Vector3(m_detailobjects[0].m_thumbnailObj.m_pos.x,m_detailobjects[0].m_thumbnailObj.m_pos.y,0),
				                                              m_detailobjects[0].m_type == 2 ? new IRes.Math.Vector3(2.1f,1.0f,1.0f) : new IRes.Math.Vector3(1.65f,0.8f,0.8f),
				                                              0,
				                                              "menu/data/anim/trade2.bytes",
				                                              new Color(1,1,1,1),
				                                              m_detailobjects[0].m_type == 2 ? 37 : 36,
				                                              1,
				                                              true);
			}
			return 0;// 終了を知らせる	
		}

		//ポスターだけはタッチしたのでボタン処理に突入
		if(MainBaseButton != null && MainBaseButton.isTouchUp(input)){
			//選んだidを決定鹿にしたリストへ移行する
			ForceListObject_overlap forceObj = new ForceListObject_overlap(MenuScene.m_instance,1,1,1,1,1,5,-1,-1,0,null,false,false);
			forceObj.obj.setCallBack((string id)=>{
				if(id != "-1"){
					m_item_id = id;
					createObject_By_item_id(m_item_id);
					if(m_state == 7){
						popup.sprites[popup.sprites.Count-1].isInForm = false;
						popup.sprites[popup.sprites.Count-1].sprites.m_pos = new Vector3(0,0,0);
						popup.sprites[popup.sprites.Count-1].sprites.ChangeSeq(11);
					}
				}
			});
			MenuScene.m_instance.addGGeneObject(forceObj);
		}
		return 0;
	}
	
	/*------------------------------------
			リストの描画関数
	-------------------------------------*/
	public  void list_drawMain(IRes.Math.Vector3 scroll)
	{
		//リストの描画
		
		if(m_state != 0){
			if(m_detailobjects[1] != null && popup.sprites.Count > 3){
				popup.sprites[3].sprites.ChangeSeq(creatfriendbase());
			}
			if(m_detailobjects[0] != null && popup.sprites.Count > 4){
				popup.sprites[4].sprites.ChangeSeq(createselfbase());
			}
		}else if(m_detailobjects[0] != null && popup.sprites.Count > 3){
			popup.sprites[3].sprites.ChangeSeq(createselfbase());
		}
		// Only sprites marked isInForm are drawn here, in list order, relative to the list frame.
		// The others are left to the popup itself.
		for(int i=0;i<popup.sprites.Count;i++)
		{
			if(popup.sprites[i].isInForm){
				popup.sprites[i].sprites.Update();
				popup.sprites[i].sprites.Draw();
			}
		}
		// Each text is drawn twice, first black two pixels right and down, then white, which gives
		// a drop shadow. Name widths are capped at 167 by getStringSafeSize_Width.
		if(m_state == 0){
			//ユーザー名の描画
			float size_x = IRes2DManager.getStringSafeSize_Width(GlobalDatas.m_userdata.m_userName,10,167);//最大167
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_userName,257,7,0.0f,new Color(0,0,0),size_x,10,TextAnchor.UpperLeft);
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_userName,255,5,0.0f,new Color(1,1,1),size_x,10,TextAnchor.UpperLeft);
			//ユーザーidの描画
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_userID.ToString(),472,7,0.0f,new Color(0,0,0),10,10,TextAnchor.UpperLeft);
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_userID.ToString(),470,5,0.0f,new Color(1,1,1),10,10,TextAnchor.UpperLeft);
		}else{
			float size_x = IRes2DManager.getStringSafeSize_Width(m_friendInfo.name,10,167);//最大167
			IRes2DManager.drawText(m_friendInfo.name,257,6,0.0f,new Color(0,0,0),size_x,10,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_friendInfo.name,255,4,0.0f,new Color(1,1,1),size_x,10,TextAnchor.UpperLeft);
			//ユーザーidの描画
			IRes2DManager.drawText(m_friendInfo.user_id.ToString(),472,6,0.0f,new Color(0,0,0),10,10,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_friendInfo.user_id.ToString(),470,4,0.0f,new Color(1,1,1),10,10,TextAnchor.UpperLeft);
			
			//ユーザー名の描画
			size_x = IRes2DManager.getStringSafeSize_Width(GlobalDatas.m_userdata.m_userName,10,167);//最大167
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_userName,257,156,0.0f,new Color(0,0,0),size_x,10,TextAnchor.UpperLeft);
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_userName,255,154,0.0f,new Color(1,1,1),size_x,10,TextAnchor.UpperLeft);
			//ユーザーidの描画
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_userID.ToString(),472,156,0.0f,new Color(0,0,0),10,10,TextAnchor.UpperLeft);
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_userID.ToString(),470,154,0.0f,new Color(1,1,1),10,10,TextAnchor.UpperLeft);
		}
		//アイテムなどの詳細を出す
		if(m_detailobjects[1] != null){
			draw_detail(m_detailobjects[1],false);
		}
		if(m_detailobjects[0] != null){
			
			draw_detail(m_detailobjects[0],!(m_state == 0));
		}
		if(m_detailobjects_Effect != null){
			m_detailobjects_Effect.draw();
		}
		string temptext = "●ゲーム内のアイテムなどを実際のお金で売買する\nＲＭＴ関連行為は、利用規約の禁止行為に該当します。\n●ＲＭＴ関連行為調査のため、一時的に利用制限\n処置をとる場合があります。\n●トラブル防止のため、金品や他のサービスのデータ\nなど、「ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ」\n外のものをトレードの条件にすることは禁止します。 ";
		// The notice moves from y 210 to y 350 when the second slot is present, matching the
		// taller content height set in SetAllObject.
		IRes2DManager.drawText(temptext,37,m_state == 0 ? 212 : 352,0.0f,Color.black ,9,9,TextAnchor.UpperLeft);
		IRes2DManager.drawText(temptext,35,m_state == 0 ? 210 : 350,0.0f,Color.white ,9,9,TextAnchor.UpperLeft);
	}

	/// <summary>
	/// For entries built from local data, the detail type comes from the save lookups. Each later
	/// match overrides an earlier one, so chara beats ship and ship beats unit, and INDEX_UNIT is
	/// the default. For server-built entries the type follows m_type and the growth values come
	/// from the entry.
	/// </summary>
	private void show_detail_fram(int index)
	{
		if(m_detailobjects[index].m_item_id != "0"){
			//作ったオブジェクトから生成する
			DetaileObject3.DATATYPE temptype = DetaileObject3.DATATYPE.INDEX_UNIT;
			if(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_detailobjects[index].m_item_id) != null){
				temptype = DetaileObject3.DATATYPE.INDEX_UNIT;
			}
			if(GlobalDatas.m_userdata.searchItemIDShipSaveData(m_detailobjects[index].m_item_id) != null){
				temptype = DetaileObject3.DATATYPE.INDEX_WARSHIP;
			}
			if(GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_detailobjects[index].m_item_id) != null){
				temptype = DetaileObject3.DATATYPE.INDEX_CHARA;
			}
			m_detaileObj3 = DetaileObject3.createObject (
				new Vector3(0, 0, 0), //表示位置
				DetaileObject3.START.SLIDE_LEFT,      //登場時の動作
				temptype,         //0:ユニット, 1:モビルスーツ, 2:パイロット
				m_detailobjects[index].m_item_id,          //編集中のデータインデックス値
				DetaileObject3.UP_BUTTON.END,         //上ボタンの挙動
				DetaileObject3.CENTER_BUTTON.END,     //中央ボタンの挙動
				null,      //上ボタン押下時のコールバック
				null,  //中央ボタン押下時のコールバック
				()=>{m_detaileObj3.exitForcing();},        //下ボタン押下時のコールバック
				0,              //現在のスキンスロットインデックス
				1,               //成長レベル
				0,      //成長経験値
				0,                //成長段階
				false, //成長を考慮するかどうか
				true      //db.binを参照するかどうか
				,null
				);
		}else {
			DetaileObject3.DATATYPE temptype = DetaileObject3.DATATYPE.INDEX_UNIT;
			if(m_detailobjects[index].m_type == 1){
				temptype = DetaileObject3.DATATYPE.ID_UNIT;
			}
			if(m_detailobjects[index].m_type == 2){
				temptype = DetaileObject3.DATATYPE.ID_WARSHIP;
			}
			if(m_detailobjects[index].m_type == 3){
				temptype = DetaileObject3.DATATYPE.ID_CHARA;
			}
			m_detaileObj3 = DetaileObject3.createObject (
				new Vector3(0, 0, 0), //表示位置
				DetaileObject3.START.SLIDE_LEFT,      //登場時の動作
				temptype,         //0:ユニット, 1:モビルスーツ, 2:パイロット
				m_detailobjects[index].m_cord_id.ToString(),          //編集中のデータID値
				DetaileObject3.UP_BUTTON.END,         //上ボタンの挙動
				DetaileObject3.CENTER_BUTTON.END,     //中央ボタンの挙動
				null,      //上ボタン押下時のコールバック
				null,  //中央ボタン押下時のコールバック
				()=>{m_detaileObj3.exitForcing();},        //下ボタン押下時のコールバック
				0,              //現在のスキンスロットインデックス
				(short)m_detailobjects[index].m_level,               //成長レベル
				m_detailobjects[index].m_exp,      //成長経験値
				(byte)m_detailobjects[index].m_level_cup,                //成長段階
				false, //成長を考慮するかどうか
				true      //db.binを参照するかどうか
				,null
				);
		}
	}

	/// <summary>
	/// The lower slot shifts everything down by 149. Types 1 to 3 draw thumbnail, name, weapon or
	/// skill, level as "level/max" and stars, with ship thumbnails placed 25 further left. For
	/// rarity 3 the stars sit at x 405, 428 and 451. Types 4 and 5 show their description where the
	/// weapon line goes.
	/// </summary>
	private void draw_detail(m_detailObject m_detail, bool isdown){
		float temppos = 0;
		if(isdown){
			temppos = 149;
		}
		if(m_detail.m_type == 1 || m_detail.m_type == 3 || m_detail.m_type == 2){
			m_detail.m_thumbnailObj.setImageSize(60,60);
			if(m_detail.m_thumbnailObj.getisShip()){
				m_detail.m_thumbnailObj.m_pos = new Vector2(20,temppos + 55);
			}else{
				m_detail.m_thumbnailObj.m_pos = new Vector2(45,temppos + 53);
			}
			
			m_detail.m_thumbnailObj.draw();
			//カード名の描画
			float size_x = IRes2DManager.getStringSafeSize_Width(m_detail.m_cardName,10,360);//最大360
			IRes2DManager.drawText(m_detail.m_cardName,152,temppos + 36,0.0f,new Color(0,0,0),size_x,10,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_detail.m_cardName,150,temppos + 34,0.0f,new Color(1,1,1),size_x,10,TextAnchor.UpperLeft);
			//武器の描画
			size_x = IRes2DManager.getStringSafeSize_Width(m_detail.m_weaponName,10,290);//最大290
			IRes2DManager.drawText(m_detail.m_weaponName,215,temppos + 67,0.0f,new Color(0,0,0),size_x,10,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_detail.m_weaponName,213,temppos + 65,0.0f,new Color(1,1,1),size_x,10,TextAnchor.UpperLeft);
			//レベルの描画
			IRes2DManager.drawText(m_detail.m_level +"/"+m_detail.m_maxlevel,269,temppos + 101,0.0f,new Color(0,0,0),10,10,TextAnchor.UpperCenter);
			IRes2DManager.drawText(m_detail.m_level +"/"+m_detail.m_maxlevel,267,temppos + 99,0.0f,new Color(1,1,1),10,10,TextAnchor.UpperCenter);
			//レアリティの描画
			//★はキラキラが回っているアニメを設定する
			m_rare_anim.m_scale = new Vector3(0.8f,0.8f,0.8f);
			for(int i=0;i<m_detail.m_rarity;i++){
				m_rare_anim.m_pos = new Vector3(405 + i*23,temppos + 108,0);
				m_rare_anim.Update();
				m_rare_anim.Draw();
			}
		}
		if(m_detail.m_type == 4 ||m_detail.m_type == 5){//オプションパーツの場合は変えた場所を使用してすべてを表示させる
			
			m_detail.m_thumbnailObj.setImageSize(60,60);
			m_detail.m_thumbnailObj.m_pos = new Vector2(45,temppos + 53);
			
			m_detail.m_thumbnailObj.draw();
			//カード名の描画
			float size_x = IRes2DManager.getStringSafeSize_Width(m_detail.m_cardName,10,370);//最大370
			IRes2DManager.drawText(m_detail.m_cardName,152,temppos + 36,0.0f,new Color(0,0,0),size_x,10,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_detail.m_cardName,150,temppos + 34,0.0f,new Color(1,1,1),size_x,10,TextAnchor.UpperLeft);

			size_x = IRes2DManager.getStringSafeSize_Width(m_detail.m_explanatoryText,10,300);//最大300
			IRes2DManager.drawText(m_detail.m_explanatoryText,215,temppos + 67,0.0f,new Color(0,0,0),size_x,10,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_detail.m_explanatoryText,213,temppos + 65,0.0f,new Color(1,1,1),size_x,10,TextAnchor.UpperLeft);
		}
	}

	// トレードの詳細を取得に行く.
	private void tradeDetaileAccess(){
		// Two threads run in sequence: a ticket fetch, then the detail request. The callback
		// passed to the ticket thread also clears m_connect.
		m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TRADE,new LocalSaveData.Callback(()=>{
			m_connect = false;
		})),
			createLoadCardDetaileThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE)
		});
	}
	
	private NetworkThreadObject createLoadCardDetaileThread(bool dummy=true)
	{
		return new NetworkThreadObject(//通信準備完了時
			()=>{
				return new PrilaLio.GameConnectProt.get_trade_detail_Q()
				{
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					admin_id = m_controlIndex,
				};
			},
			//通信完了後
			MenuScene.m_instance.createSuccessCall(
			(PrilaLio.GameConnect.GssProtocolBase r)=>{
				// A null response or success 0 returns without clearing m_connect. Clearing it is
				// left to the other callbacks in the chain.
				if (r==null) return;
				
				PrilaLio.GameConnectProt.get_trade_detail_R res = (PrilaLio.GameConnectProt.get_trade_detail_R)r;
				
				if(res.success == 0){
					return;
				}
				//res.application_cordからidを見て作る
				if(res.application_cord[0].card_id == 0 && res.reply_cord[0].card_id == 0){
					LocalSaveData.deleteTicketID();
					m_connect = false;
					m_skip_create_obj = 1;
					return;
				}else{
					// Slot assignment depends on the state. In states 8 and 1 the application
					// record goes to index 0 and the reply record to index 1, and in state 1 the
					// reply slot is then cleared again. All other states map application to index
					// 1 and reply to index 0.
					m_detailobjects = new m_detailObject[2];
					m_detailobjects[0] = null;
					m_detailobjects[1] = null;
					if(m_state == 8 ||m_state == 1){
						//表示が逆になるので逆にする処理
						if(res.application_cord[0].card_id != 0){
							m_detailobjects[0] = createObject_By_PresentsList(PresentsList.PresentData.createObject(res.application_cord[0]));
						}
						if(res.reply_cord[0].card_id != 0){
							m_detailobjects[1] = createObject_By_PresentsList(PresentsList.PresentData.createObject(res.reply_cord[0]));
							if(m_state == 1){
								m_detailobjects[1] = null;
							}
						}
					}else{
						if(res.application_cord[0].card_id != 0){
							m_detailobjects[1] = createObject_By_PresentsList(PresentsList.PresentData.createObject(res.application_cord[0]));
						}
						if(res.reply_cord[0].card_id != 0){
							m_detailobjects[0] = createObject_By_PresentsList(PresentsList.PresentData.createObject(res.reply_cord[0]));
						}
					}
					
					// The popup is built by _main on the next frame that is not blocked, after
					// m_connect is cleared below.
					m_create_obj = true;
				}
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
			//ネットワーク系のエラー発生時
			MenuScene.m_instance.createErrorCall(
			()=>{
				LocalSaveData.deleteTicketID();
				m_connect = false;
			})	,
			//ダミー通信を使用するかどうか
			dummy);
	}

	/// <summary>
	/// In dummy mode this returns without sending. Otherwise the chain is ticket, then friend
	/// check, then trade count, then the trade request itself. Each stage queues the next only on
	/// success, and any stop deletes the ticket and clears m_connect.
	/// </summary>
	private void tradeRequestAccess(){
		if(NetworkSetting.IS_DUMMY_CONNECT_TRADE){
			m_connect = false;
			return ;
		}
		m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TRADE,new LocalSaveData.Callback(()=>{
			m_connect = false;
		})),
			createFriendCheckThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE)
		});
	}

	private NetworkThreadObject createLoadRequestThread(bool dummy=true)
	{
		// The item type is fixed when the thread is created, using the lookup order unit, ship,
		// chara, option part, item. An id found in none of them is sent as type 0.
		int temp200 = 0;
		if(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_item_id) != null){
			temp200 = 1;
		}else if(GlobalDatas.m_userdata.searchItemIDShipSaveData(m_item_id) != null){
			temp200 = 2;
		}else if(GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_item_id) != null){
			temp200 = 3;
		}else if(GlobalDatas.m_userdata.searchItemIDOpSaveData(m_item_id) != null){
			temp200 = 4;
		}else if(GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_item_id)) != null){
			temp200 = 5;
		}
		return new NetworkThreadObject(//通信準備完了時
		                               ()=>{
			return new PrilaLio.GameConnectProt.trade_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				friend_id = m_friendInfo.user_id,
				type = (byte)temp200,
				user_item_id = m_item_id,
			};
		},
		                               //通信完了後
		                               MenuScene.m_instance.createSuccessCall(
			(PrilaLio.GameConnect.GssProtocolBase r)=>{
			if (r==null) return;
			
			PrilaLio.GameConnectProt.trade_R res = (PrilaLio.GameConnectProt.trade_R)r;
			if(res.success == 0){
				return;
			}else{
				// After the server accepts the request, the item's unit, character and ship locks
				// are released, whichever of them applies.
				if(m_item_id != "-1")GlobalDatas.m_userdata.lock_release_ms(m_item_id);
				if(m_item_id != "-1")GlobalDatas.m_userdata.lock_release_char(m_item_id);
				if(m_item_id != "-1")GlobalDatas.m_userdata.lock_release_ship(m_item_id);

				LocalSaveData.deleteTicketID();
				m_connect = false;
				
				// The id and level for the log are read from save data only when the item is still
				// found under the type chosen earlier. Option parts and items are logged with
				// level 0.
				int temp201 = 0;
				short temp202 = 0;
				if(temp200 == 1 && GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_item_id) != null){
					temp201 = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_item_id).id;
					temp202 = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_item_id).level;
					LogManager.setLog(LogManager.TYPE.MS,temp201,temp202,4,GameParameter.getTimeNow_string());
					LogManager.save_file(LogManager.TYPE.MS);
				}else if(temp200 == 2 && GlobalDatas.m_userdata.searchItemIDShipSaveData(m_item_id) != null){
					temp201 = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_item_id).id;
					temp202 = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_item_id).level;
					LogManager.setLog(LogManager.TYPE.SHIP,temp201,temp202,4,GameParameter.getTimeNow_string());
					LogManager.save_file(LogManager.TYPE.SHIP);
				}else if(temp200 == 3 && GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_item_id) != null){
					temp201 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_item_id).id;
					temp202 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_item_id).level;
					LogManager.setLog(LogManager.TYPE.CHAR,temp201,temp202,4,GameParameter.getTimeNow_string());
					LogManager.save_file(LogManager.TYPE.CHAR);
				}else if(temp200 == 4 && GlobalDatas.m_userdata.searchItemIDOpSaveData(m_item_id) != null){
					temp201 = GlobalDatas.m_userdata.searchItemIDOpSaveData(m_item_id).id;
					LogManager.setLog(LogManager.TYPE.OP,temp201,0,4,GameParameter.getTimeNow_string());
					LogManager.save_file(LogManager.TYPE.OP);
				}else if(temp200 == 5 && GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_item_id)) != null){
					temp201 = GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_item_id)).id;
					LogManager.setLog(LogManager.TYPE.ITEM,temp201,0,4,GameParameter.getTimeNow_string());
					LogManager.save_file(LogManager.TYPE.ITEM);
				}
				// Marks the change and starts the exit directly, without a confirmation dialog.
				updated = true;
				_returnAnimeStartFunc();
			}
		}),
		                               //ネットワーク系のエラー発生時
		                               MenuScene.m_instance.createErrorCall(
			()=>{
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
		                               //ダミー通信を使用するかどうか
		                               dummy);
	}

	/// <summary>
	/// In dummy mode nothing is sent. Otherwise the chain is ticket, then a fresh trade count, then
	/// the completion request, so the daily limit is checked against server numbers.
	/// </summary>
	private void tradeCompleteAccess(){
		if(NetworkSetting.IS_DUMMY_CONNECT_TRADE){
			m_connect = false;
			return ;
		}
		m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TRADE,new LocalSaveData.Callback(()=>{
			m_connect = false;
		})),
			createLoadTradeNumThread2(NetworkSetting.IS_DUMMY_CONNECT_TRADE)
		});
	}

	/// <summary>
	/// Success 0 or 2 ends quietly. Success 3 shows the already-cancelled notice and starts the
	/// exit. Any other value shows the completed notice and exits when it is dismissed. A network
	/// error shows a notice but leaves the popup open.
	/// </summary>
	private NetworkThreadObject createLoadCompleteThread(bool dummy=true)
	{
		return new NetworkThreadObject(//通信準備完了時
		                               ()=>{
			return new PrilaLio.GameConnectProt.trade_complete_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				admin_id = m_controlIndex,
			};
		},
		                               //通信完了後
		                               MenuScene.m_instance.createSuccessCall(
			(PrilaLio.GameConnect.GssProtocolBase r)=>{
			if (r==null){
				LocalSaveData.deleteTicketID();
				m_connect = false;
				return;
			}
			
			PrilaLio.GameConnectProt.trade_complete_R res = (PrilaLio.GameConnectProt.trade_complete_R)r;
			
			if(res.success == 0 ||res.success == 2 ){
				LocalSaveData.deleteTicketID();
				m_connect = false;
				return;
			}
			if(res.success == 3){
				LocalSaveData.deleteTicketID();
				m_connect = false;
				extratext = "画面をタッチしてください。";
					CautionObjectOk.createObject(new CautionObjectOk.CallBack(()=>
				                     {
					extratext = string.Empty;
					updated = true;
					_returnAnimeStartFunc();
				}),IResFontSystem.IResStringData.createObject("このトレードは既にキャンセルされました。",1.0f,Color.white));
				updated = true;
				_returnAnimeStartFunc();
				return;
			}
			LocalSaveData.deleteTicketID();
			m_connect = false;
			CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(()=>
			                     {
				extratext = string.Empty;
				updated = true;
				//複数個をキャンセルされていた場合キャンセルの通信が帰ってくるのでどのみち全部削除をしますので関数を呼ぶ
				_returnAnimeStartFunc();
			}),IResFontSystem.IResStringData.createObject("トレードが成立しました。",1.0f,Color.white));
		}),
		                               //ネットワーク系のエラー発生時
		                               MenuScene.m_instance.createErrorCall(
			()=>{
				LocalSaveData.deleteTicketID();
				m_connect = false;
				
				extratext = "画面をタッチしてください。";
					CautionObjectOk.createObject(new CautionObjectOk.CallBack(()=>
				                    {
					extratext = string.Empty;
				}),IResFontSystem.IResStringData.createObject("フレンドが削除されたか\nトレードがキャンセルされた可能性があります。",1.0f,Color.white));
			}),
		                               //ダミー通信を使用するかどうか
		                               dummy);
	}

	/// <summary>
	/// Needs m_detailobjects[0] to be set. _main only reaches the reply confirmation when that
	/// entry exists.
	/// </summary>
	private void tradeReplyAccess(){
		if(NetworkSetting.IS_DUMMY_CONNECT_TRADE){
			m_connect = false;
			return ;
		}
		m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TRADE,new LocalSaveData.Callback(()=>{
			m_connect = false;
		})),
			createLoadReplyThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE)
		});
	}

	private NetworkThreadObject createLoadReplyThread(bool dummy=true)
	{
		// The type is resolved from save data the same way as for a new request, in the order
		// unit, ship, chara, option part, item.
		int temp202 = 0;
		if(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_detailobjects[0].m_item_id) != null){
			temp202 = 1;
		}else if(GlobalDatas.m_userdata.searchItemIDShipSaveData(m_detailobjects[0].m_item_id) != null){
			temp202 = 2;
		}else if(GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_detailobjects[0].m_item_id) != null){
			temp202 = 3;
		}else if(GlobalDatas.m_userdata.searchItemIDOpSaveData(m_detailobjects[0].m_item_id) != null){
			temp202 = 4;
		}else if(GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_detailobjects[0].m_item_id)) != null){
			temp202 = 5;
		}
		return new NetworkThreadObject(//通信準備完了時
		                               ()=>{
			return new PrilaLio.GameConnectProt.trade_reply_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				admin_id = m_controlIndex,
				type = (byte)temp202,
				user_item_id = m_detailobjects[0].m_item_id
			};
		},
		                               //通信完了後
		                               MenuScene.m_instance.createSuccessCall(
			(PrilaLio.GameConnect.GssProtocolBase r)=>{
			if (r==null) return;
			
			PrilaLio.GameConnectProt.trade_reply_R res = (PrilaLio.GameConnectProt.trade_reply_R)r;
			if(res.success == 0){
				return;
			}else{
				// On success the chosen offer's unit, character and ship locks are released and
				// the trade is logged, as for a new request.
				if(m_detailobjects[0].m_item_id != "-1")GlobalDatas.m_userdata.lock_release_ms(m_detailobjects[0].m_item_id);
				if(m_detailobjects[0].m_item_id != "-1")GlobalDatas.m_userdata.lock_release_char(m_detailobjects[0].m_item_id);
				if(m_detailobjects[0].m_item_id != "-1")GlobalDatas.m_userdata.lock_release_ship(m_detailobjects[0].m_item_id);
				LocalSaveData.deleteTicketID();
				m_connect = false;
				
				int temp201 = 0;
				short temp200 = 0;
				if(temp202 == 1 && GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_detailobjects[0].m_item_id) != null){
					temp201 = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_detailobjects[0].m_item_id).id;
					temp200 = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_detailobjects[0].m_item_id).level;
					LogManager.setLog(LogManager.TYPE.MS,temp201,temp200,4,GameParameter.getTimeNow_string());
					LogManager.save_file(LogManager.TYPE.MS);
				}else if(temp202 == 2 && GlobalDatas.m_userdata.searchItemIDShipSaveData(m_detailobjects[0].m_item_id) != null){
					temp201 = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_detailobjects[0].m_item_id).id;
					temp200 = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_detailobjects[0].m_item_id).level;
					LogManager.setLog(LogManager.TYPE.SHIP,temp201,temp200,4,GameParameter.getTimeNow_string());
					LogManager.save_file(LogManager.TYPE.SHIP);
				}else if(temp202 == 3 && GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_detailobjects[0].m_item_id) != null){
					temp201 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_detailobjects[0].m_item_id).id;
					temp200 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_detailobjects[0].m_item_id).level;
					LogManager.setLog(LogManager.TYPE.CHAR,temp201,temp200,4,GameParameter.getTimeNow_string());
					LogManager.save_file(LogManager.TYPE.CHAR);
				}else if(temp202 == 4 && GlobalDatas.m_userdata.searchItemIDOpSaveData(m_detailobjects[0].m_item_id) != null){
					temp201 = GlobalDatas.m_userdata.searchItemIDOpSaveData(m_detailobjects[0].m_item_id).id;
					LogManager.setLog(LogManager.TYPE.OP,temp201,0,4,GameParameter.getTimeNow_string());
					LogManager.save_file(LogManager.TYPE.OP);
				}else if(temp202 == 5 && GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_detailobjects[0].m_item_id)) != null){
					temp201 = GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_detailobjects[0].m_item_id)).id;
					LogManager.setLog(LogManager.TYPE.ITEM,temp201,0,4,GameParameter.getTimeNow_string());
					LogManager.save_file(LogManager.TYPE.ITEM);
				}
				updated = true;
				_returnAnimeStartFunc();
			}
		}),
		                               //ネットワーク系のエラー発生時
		                               MenuScene.m_instance.createErrorCall(
			()=>{
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
		                               //ダミー通信を使用するかどうか
		                               dummy);
	}

	/// <summary>
	/// In dummy mode nothing is sent. Otherwise the chain is ticket, then trade_cancel for this
	/// admin_id.
	/// </summary>
	private void tradeDenialAccess(){
		if(NetworkSetting.IS_DUMMY_CONNECT_TRADE){
			m_connect = false;
			return ;
		}
		m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TRADE,new LocalSaveData.Callback(()=>{
			m_connect = false;
		})),
			tradeDenialThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE)
		});
	}
	
	private NetworkThreadObject tradeDenialThread(bool dummy=true)
	{
		return new NetworkThreadObject(//通信準備完了時
		                               ()=>{
			return new PrilaLio.GameConnectProt.trade_cancel_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				admin_id = m_controlIndex,
			};
		},
		                               //通信完了後
		                               MenuScene.m_instance.createSuccessCall(
			(PrilaLio.GameConnect.GssProtocolBase r)=>{
			if (r==null) return;
			
			PrilaLio.GameConnectProt.trade_cancel_R res = (PrilaLio.GameConnectProt.trade_cancel_R)r;
			// Only success 0 is treated as failure. Every other value marks the change and starts
			// the exit.
			if(res.success == 0){
				return;
			}
			LocalSaveData.deleteTicketID();
			m_connect = false;
			updated = true;
			_returnAnimeStartFunc();
		}),
		                               //ネットワーク系のエラー発生時
		                               MenuScene.m_instance.createErrorCall(
			()=>{
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
		                               //ダミー通信を使用するかどうか
		                               dummy);
	}

	/// <summary>
	/// In dummy mode nothing is sent. Otherwise the chain is ticket, then trade_delete for this
	/// admin_id.
	/// </summary>
	private void tradeDeleteAccess(){
		if(NetworkSetting.IS_DUMMY_CONNECT_TRADE){
			m_connect = false;
			return ;
		}
		m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TRADE,new LocalSaveData.Callback(()=>{
			m_connect = false;
		})),
			tradeDeleteThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE)
		});
	}
	
	private NetworkThreadObject tradeDeleteThread(bool dummy=true)
	{
		return new NetworkThreadObject(//通信準備完了時
		                               ()=>{
			return new PrilaLio.GameConnectProt.trade_delete_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				admin_id = m_controlIndex,
			};
		},
		                               //通信完了後
		                               MenuScene.m_instance.createSuccessCall(
			(PrilaLio.GameConnect.GssProtocolBase r)=>{
			if (r==null) return;
			
			PrilaLio.GameConnectProt.trade_delete_R res = (PrilaLio.GameConnectProt.trade_delete_R)r;
			if(res.success == 0){
				return;
			}
			// Success 3 means the trade was already deleted. It is handled exactly like a normal
			// success, so the screen still closes and the caller refreshes.
			if(res.success == 3){
				//もう削除されていた場合は帰る
				LocalSaveData.deleteTicketID();
				m_connect = false;
				updated = true;
				_returnAnimeStartFunc();
				return;
			}
			LocalSaveData.deleteTicketID();
			m_connect = false;
			updated = true;
			_returnAnimeStartFunc();
		}),
		                               //ネットワーク系のエラー発生時
		                               MenuScene.m_instance.createErrorCall(
			()=>{
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
		                               //ダミー通信を使用するかどうか
		                               dummy);
	}

	/// <summary>
	/// Applies the server's save data to the local user data. An exception while applying it is
	/// printed and swallowed, so the ticket is still deleted afterwards. On a network error only
	/// m_connect is cleared and the ticket is kept.
	/// </summary>
	private NetworkThreadObject createLoadSaveDataThread(bool dummy=true)
	{
		return new NetworkThreadObject(//通信準備完了時
		                               ()=>{
			return new PrilaLio.GameConnectProt.load_save_data_Q()
			{
				user_id = LocalSaveData.getUserID(),
			};
		},
		                               //通信完了後
		                               MenuScene.m_instance.createSuccessCall(
			(PrilaLio.GameConnect.GssProtocolBase r)=>{
			try{
				if (r==null) return;
				
				PrilaLio.GameConnectProt.load_save_data_R res = (PrilaLio.GameConnectProt.load_save_data_R)r;
				
				GlobalDatas.m_userdata.createDataToServer(res.save_data[0]);
			}catch(Exception e){
				ZenleVo.PsUtility.PrintStackTrace(e);
			}
			LocalSaveData.deleteTicketID();
			m_connect = false;
		}),
		                               //ネットワーク系のエラー発生時
		                               MenuScene.m_instance.createErrorCall(//このまま作業を末梢
			()=>{
				m_connect = false;
			}),
		                               //ダミー通信を使用するかどうか
		                               dummy);
	}

	private NetworkThreadObject createFriendCheckThread(bool dummy=true)
	{
		return new NetworkThreadObject(//通信準備完了時
		                               ()=>{
			return new PrilaLio.GameConnectProt.get_friend_list_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
			};
		},
		                               //通信完了後
		                               MenuScene.m_instance.createSuccessCall(
			(PrilaLio.GameConnect.GssProtocolBase r)=>{
			if (r==null) return;
			
			PrilaLio.GameConnectProt.get_friend_list_R res = (PrilaLio.GameConnectProt.get_friend_list_R)r;
			
			if(res.success == 0){
				return;
			}else{
				// Searches the first res.num entries of friend_array for the friend's id. A match
				// queues the trade count stage. No match ends the chain with no message.
				for(int i=0;i<res.num;i++){
					if(m_friendInfo.user_id == res.friend_array[i]){
						//フレンドデータのチェックが終わったので最後の通信へ移動する
						MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]{createLoadTradeNumThread(dummy)});
						return;
					}
				}
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}
		}),
		                               //ネットワーク系のエラー発生時
		                               MenuScene.m_instance.createErrorCall(
			()=>{
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
		                               //ダミー通信を使用するかどうか
		                               dummy);
	}

	private NetworkThreadObject createLoadTradeNumThread(bool dummy=true)
	{
		return new NetworkThreadObject(//通信準備完了時
		                               ()=>{
			return new PrilaLio.GameConnectProt.get_trade_count_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
			};
		},
		                               //通信完了後
		                               MenuScene.m_instance.createSuccessCall(
			(PrilaLio.GameConnect.GssProtocolBase r)=>{
			if (r==null) return;
			
			PrilaLio.GameConnectProt.get_trade_count_R res = (PrilaLio.GameConnectProt.get_trade_count_R)r;
			
			if(res.success == 0){
				return;
			}else{
				// The shared daily counters are updated from the server. The request is sent only
				// while send_now is below send_max; for example, 3 of 3 ends the chain with no
				// message.
				TradeCommonData.m_tradeNum = res.now;
				TradeCommonData.m_tradeNumMax = res.max;
				
				if(res.send_now<res.send_max){
					MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]{createLoadRequestThread(dummy)});
				}else{
					LocalSaveData.deleteTicketID();
					m_connect = false;
				}
			}
		}),
		                               //ネットワーク系のエラー発生時
		                               MenuScene.m_instance.createErrorCall(
			()=>{
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
		                               //ダミー通信を使用するかどうか
		                               dummy);
	}

	private NetworkThreadObject createLoadTradeNumThread2(bool dummy=true)
	{
		return new NetworkThreadObject(//通信準備完了時
		                               ()=>{
			return new PrilaLio.GameConnectProt.get_trade_count_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
			};
		},
		                               //通信完了後
		                               MenuScene.m_instance.createSuccessCall(
			(PrilaLio.GameConnect.GssProtocolBase r)=>{
			if (r==null) return;
			
			PrilaLio.GameConnectProt.get_trade_count_R res = (PrilaLio.GameConnectProt.get_trade_count_R)r;
			
			if(res.success == 0){
				return;
			}else{
				TradeCommonData.m_tradeNum = res.now;
				TradeCommonData.m_tradeNumMax = res.max;
				
				// Completion goes ahead only while max minus now is positive. For example, now 5
				// and max 5 gives 0, so the limit notice is shown instead and the ticket is
				// deleted.
				if(res.max - res.now>0){
					MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]{createLoadCompleteThread(dummy)});
				}else{
					LocalSaveData.deleteTicketID();
					extratext = "画面をタッチしてください。";
					CautionObjectOk.createObject(new CautionObjectOk.CallBack(()=>
					                    {
						extratext = string.Empty;
					}),IResFontSystem.IResStringData.createObject("本日のトレード回数が上限を超えましたのでこれ以上出来ません。\n（０４：００にリセットされます）",1.0f,Color.white));
					m_connect = false;
				}
			}
		}),
		                               //ネットワーク系のエラー発生時
		                               MenuScene.m_instance.createErrorCall(
			()=>{
				LocalSaveData.deleteTicketID();
				m_connect = false;
			}),
		                               //ダミー通信を使用するかどうか
		                               dummy);
	}
}
