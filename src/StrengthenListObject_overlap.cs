/*
 * Wraps a StrengthenListObject as a screen object, keeping every constructor argument so the panel
 * can be rebuilt when the screen is restored. _main and _draw forward to the panel each frame;
 * when the panel reports its end, the wrapper sets m_end and, if g_menu was given, clears the
 * MenuScene on_menu flag that _init set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//多重化
//枠と背景付きのオブジェクトの描画用のクラス
//強化選択画面を入れるオブジェクト
//モードはBase片側だけ送信する。
//
public class StrengthenListObject_overlap : GGeneObjectInterface{

	public StrengthenListObject obj;
	
	
	private MenuScene manager;
	private bool selectable;
	private byte cardType;
	private StrengthenList.TAG tag;
	private List<string> selectCardList;
	private byte tutorial;
	private bool g_menu;
	
	public StrengthenListObject_overlap( 
	        MenuScene _manager,
	        bool _selectable,		//カード選択可能かどうか
	        Byte _cardType,			//整備画面STRENGTH合成:1　売却:2　あおり合成3 ボス合成4か
			StrengthenList.TAG _tag,
			List<string> _selectCardList,			//素材選択時に退避するリスト
			byte _tutorial = 0,		//チュートリアル用フラグ
			bool _g_menu = false
	        )
	{
		manager = _manager;
		selectable = _selectable;
		cardType = _cardType;
		tag = _tag;
		selectCardList = _selectCardList;
		tutorial = _tutorial;
		g_menu = _g_menu;
		
		obj = StrengthenListObject.createObject(manager,selectable,cardType,tag,selectCardList,tutorial);
	}
	
	//リターンと再取得でアニメーション中断からマスク抜けする時の画面遷移アニメーションを終わらせるために使用。(本来画面外に行くのに使います)
	public override bool _isInOutAnimetionEnd()
	{
		// In return or add-scene-out modes the transition counts as finished only once the panel
		// has slid out and ended; other modes use the base check.
		bool endTime = true;
		//戻り係は終了フラグもチェックする
		if(m_return_end_mode || m_add_scene_out_mode){
			return (obj.isEnd() == endTime);
		}
		return base._isInOutAnimetionEnd();
	}
	
	public override void _init(){
		if(g_menu){
			MenuScene.m_instance.on_menu = true;
		}
	}

	public override void _main(IResInput input){
		
		obj.main(input);
		if(obj.isEnd()){
			m_end = true;
			if(g_menu){
				MenuScene.m_instance.on_menu = false;
			}
			return;
		}
	}
	
	public override void _draw(){
		obj.draw();
	}
	
	//戻り処理を動かす時の変換アニメ
	public override void _returnAnimeStartFunc(){
		// The panel's own slide-out starts before the base return animation.
		obj.endMode();
		base._returnAnimeStartFunc();
	}
	
	public override int getDrawState (){
		return 16;
	}
	
	//画面再復帰時の画面遷移アニメーション
	public override void _restoreAnimeStartFunc(){
		// A fresh panel slides in again from mode 0, and any selection held by the old panel is
		// dropped.
		obj = StrengthenListObject.createObject(manager,selectable,cardType,tag,selectCardList,tutorial);
		
		base._restoreAnimeStartFunc();
	}
	
	/// <summary>
	/// Chooses the guidance line by tag and selected tab; category 1 is the option-parts tab for MS
	/// and WS. Any other combination gives an empty string.
	/// </summary>
	public override string getGuidanceText (){
		if(tag == StrengthenList.TAG.MS){
			if(obj.m_category == 0){
				return "あなたが所持している「モビルスーツ（ＭＳ）」のリストです。";
			}else if(obj.m_category == 1){
				return "あなたが所持している「オプションパーツ（ＯＰ）」のリストです。";
			}
		}else if(tag == StrengthenList.TAG.CHARA){
			if(obj.m_category == 0){
				return "あなたが所持している「キャラクター」のリストです。";
			}
		}else if(tag == StrengthenList.TAG.WS){
			if(obj.m_category == 0){
				return "あなたが所持している「戦艦」のリストです。";
			}else if(obj.m_category == 1){
				return "あなたが所持している「オプションパーツ（ＯＰ）」のリストです。";
			}
		}
		return string.Empty;
	}
}
