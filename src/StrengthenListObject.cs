/*
 * Runs a sliding card-list panel for the strengthen screen. createObject builds a StrengthenList2,
 * one or two category tabs and a close button, and main then steps m_mode once per frame. Mode 0
 * slides the panel in, mode 1 lets the list take input until it reports m_isEnd, mode 2 slides it
 * back out, and mode 3 ends the panel and hands the saved base-card id and material list to the
 * registered callbacks. draw places every part from the shared m_offset, so all parts move
 * together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//強化選択画面を入れるオブジェクト
//モードはBase片側だけ送信する。
public class StrengthenListObject{
	/// <summary>
	/// Frames per slide and left margin of the first tab; dividing the start offset by it gives the
	/// per-frame step, e.g. 720/15 = 48 pixels.
	/// </summary>
	private const int SPEED = 15;
	protected MenuScene m_manager;
	public bool m_close_active = false;		//決定ボタンを表示するか

	private IResTouchButton m_close = new IResTouchButton();	//決定ボタン
	
	
	public SpriteAnimeObject m_push_anim = null;
	/// <summary>
	/// The finished close-press animation leads to slide-out only while this is 0, the value the
	/// close handler sets.
	/// </summary>
	private byte m_button_action;
	private bool m_end = false;
	
	private Vector2 m_speed = new Vector2(0,0);		//画面全体のスピード
	private Vector2 m_offset = new Vector2(0,0);		//画面全体のオフセット

	/// <summary>
	/// 0 slide-in, 1 list active, 2 slide-out, 3 finished.
	/// </summary>
	public int m_mode = 0;			//画面全体のモード

	public IRes_AnimeObject LM_base = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/list2.bytes",new Color(1f,1f,1f,1f),0,1.0f,true);
	
	/// <summary>
	/// Tab index equals category number; a selected tab shows the sprite sequence one below its
	/// unselected one.
	/// </summary>
	private List<IResTouchButton> m_tags = new List<IResTouchButton>();
	
	public int m_category = -1;								//選択中のカテゴリ番号
	
	public delegate void CB_BaseCard(string index);
	public delegate void CB_MaterialCard(List<string> indexlist);
	
	/// <summary>
	/// If the list has not finished, the request goes to endDetaileObj and the mode is left alone;
	/// otherwise mode 2 starts the slide-out.
	/// </summary>
	public void endMode(){
		if(isEndList() == false){
			endDetaileObj();
		}else{
			m_mode = 2;
		}
	}

	//リストを閉じているかどうか。
	public bool isEnd(){
		return m_end;
	}
	
	/// <summary>
	/// True when there is no list or the list says it has ended; tab switching and the close button
	/// both require this.
	/// </summary>
	public bool isEndList(){
		if(m_mslistobj != null && m_mslistobj.isListEnd() == false) return false;
		return true;
	}
	
	public void endDetaileObj(){

	}
	
	public StrengthenList2 m_mslistobj;

	private string m_save_data = string.Empty;			//基本カードのデータ呼んで欲しいデータ
	private List<string> m_save_data_list = null;		//素材カードのデータ呼んで欲しいデータ.

	private byte m_tutorial;
	
	private bool m_objActive = false;

	public StrengthenListObject(){
		
	}
	
	//リスト化する項目のタグ
	public static StrengthenListObject createObject(MenuScene manager,
	                                                bool selectable,		//カード選択可能かどうか
	                                                Byte cardType,			//整備画面STRENGTH合成:1　売却:2　あおり合成3 ボス合成4か
	                                                StrengthenList.TAG tag,
	                                                List<string> selectCardList,			//素材選択時に退避するリスト
	                                                byte tutorial = 0	//チュートリアル用フラグ
	                                               )
	{
		StrengthenListObject result = new StrengthenListObject();
		result.m_manager = manager;
		
		result.m_mode = 0;
		result.m_category = -1;
		result.m_save_data = string.Empty;
		result.m_card_type = cardType;
		result.m_tutorial = tutorial;
		
		// The category was just set to -1, so the first tab becomes the starting selection.
		if (result.m_category == -1) result.m_category = 0;
		{
			result.m_mslistobj = new StrengthenList2(manager,selectable, cardType, tag ,selectCardList, tutorial);
			// An id of "-1" is ignored, so the last real id picked is the one kept.
			result.m_mslistobj.setCBBaseCard(delegate(string id) {
				if(id != "-1"){
					result.m_save_data = id;
				}
			});
			result.m_mslistobj.setCBMaterialCard(delegate(List<string> id_list) {
				if(id_list != null){
					result.m_save_data_list = id_list;
				}
			});
			result.m_mslistobj.init();
		}
		
		//タグ作成
		 {
			// Tab sprite sequence by tag: 44 MS, 46 CHARA, 48 WS; any other tag stays at 0.
			Int16 offset = 0;
			if(tag == StrengthenList.TAG.MS)offset = 44;
			if(tag == StrengthenList.TAG.CHARA)offset = 46;
			if(tag == StrengthenList.TAG.WS)offset = 48;
			SpriteAnimeObject sobj = new SpriteAnimeObject();
			sobj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			sobj.ChangeSeq(offset);
			IResTouchButton button = new IResTouchButton();
			button.Width = 100;
			button.Height = 40;
			button.setSpriteAnime(sobj,0,0,false,false);
			button.noTouchIndex = button.onTouchIndex = offset;
			button.Pos = new Vector3(0*100+SPEED,5,0);
			button.m_touchSe = 1;
			result.m_tags.Add(button);
		}
		
		//「オプションパーツ」
		if(tag != StrengthenList.TAG.CHARA){
			SpriteAnimeObject sobj = new SpriteAnimeObject();
			sobj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			sobj.ChangeSeq(50);
			IResTouchButton button = new IResTouchButton();
			button.Width = 100;
			button.Height = 40;
			button.setSpriteAnime(sobj,0,0,false,false);
			button.noTouchIndex = 50;
			button.onTouchIndex = 50;
			button.Pos = new Vector3(0*100+result.m_tags.Count*100+SPEED,5,0);
			button.m_touchSe = 1;
			result.m_tags.Add(button);
		}
		// Marks the starting tab as selected by stepping its sequence down one, e.g. 44 to 43, and
		// sets both touch indices to match so touching does not restore the old look.
		if(result.m_tags.Count > 0 )
		{
			result.m_tags[result.m_category].m_object.ChangeSeq( (short)(result.m_tags[result.m_category].m_object.GetSeqIndex()-1) );
			result.m_tags[result.m_category].onTouchIndex = result.m_tags[result.m_category].noTouchIndex = (Int16)result.m_tags[result.m_category].m_object.GetSeqIndex();
		}
		
		//各画面の動作用
		result.m_offset.x = 720;
		result.m_offset.y = 100;
		result.m_speed.x = result.m_offset.x/SPEED;
		result.m_speed.y = result.m_offset.y/SPEED;
		// Only the x offset reaches the list; the y slide moves the tabs alone.
		if(result.m_mslistobj != null) {
			result.m_mslistobj.m_pos.Set(0,0,0);
			result.m_mslistobj.m_anim_offset.x = result.m_offset.x;
		}
		
		
		//=================================ボタン生成系

		//戻るボタン
		{
			
			SpriteAnimeObject sobj = new SpriteAnimeObject();
			sobj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
			sobj.ChangeSeq(0);
			sobj.m_scale.Set(0.75f,0.75f,0.75f);
			result.m_close = new IResTouchButton();
			result.m_close.setSpriteAnime(sobj,0,0,false,false);
			result.m_close.noTouchIndex = 0;
			result.m_close.onTouchIndex = 0;
			
			result.m_close.m_touchSe = 4;	//戻るボタンSE
			
			result.m_close.Width = 45;
			result.m_close.Height = 45;
			result.m_close.Pos.Set(664,43,0);
			// During a tutorial the close button cannot be pressed.
			if ( tutorial != 0) {
				result.m_close.m_active = false;
			}
		}
		
		result.m_end = false;
		
		return result;
	}
	private int m_card_type;

	public void main(IResInput input){

		if(m_end) return;	// もう終わり
		
		
		// While the press animation exists it blocks all other handling; draw advances it, and
		// once it ends the slide-out begins.
		if(m_push_anim != null) {
			if(m_push_anim.isEnd() == true && m_button_action == 0) {

				m_push_anim = null;
				
				m_mode = 2;
			}
			return;
		}
		if(m_mode == 0){	//表示画面
			// Both offsets move toward 0 within their ranges; mode 1 begins when x reaches 0.
			m_offset.x = IRes.Math.Common.CLAMP(720f,0f,m_offset.x-m_speed.x);
			m_offset.y = IRes.Math.Common.CLAMP(      100,0f,m_offset.y-m_speed.y);

			if(m_mslistobj != null) {
				m_mslistobj.m_anim_offset.x = m_offset.x;
			}
			
			
			if(m_offset.x <= 0.0f) {
				m_mode = 1;
			}
			return;
		}else if(m_mode == 1){	//安定
			// Categories 0 and 1 drive the same list object; a tab change only raises
			// m_change_list_flag on it.
			switch(m_category){
				case 0:
					m_mslistobj.main(input);
					if(m_mslistobj.m_isEnd) {
						m_mode = 2;
					}
					break;
				case 1:
					m_mslistobj.main(input);
					if(m_mslistobj.m_isEnd) {
						m_mode = 2;
					}
					break;
			}
		}else if(m_mode == 2){	//戻りアニメ
			// Reaching 720 again moves on to mode 3.
			m_offset.x = IRes.Math.Common.CLAMP(720f,0f,m_offset.x+m_speed.x);
			if(m_mslistobj != null) {
				m_mslistobj.m_anim_offset.x = m_offset.x;
			}
			if(m_offset.x >= 720f) {
				m_mode = 3;
			}
		}else if(m_mode == 3){	//終了
			// After this, the rest of main still runs for this frame; the saved selections are
			// delivered only here, each only if set.
			m_end = true;
			
			StrengthenList2.m_seriesNo_unit = StrengthenList2.m_seriesNo_chara = StrengthenList2.m_seriesNo_ship = 0;
			
			if(m_save_data != string.Empty){
				CBBaseCard(m_save_data);
			}
			if(m_save_data_list != null){
				CBMaterialCard(m_save_data_list);
			}
		}
		
		if(LM_base != null) LM_base.main(null);
		
		// Switching needs card type 1, no tutorial and a finished list. Every odd (selected) tab
		// steps up to unselected, then the new tab steps down, e.g. 43 and 50 become 44 and 49.
		for(int i = 0;i < m_tags.Count;i++){
			if(isEndList() && m_tags[i] != null
				&& m_card_type == 1
				&& m_tutorial == 0
				&& m_tags[i].isTouchUp(input)){
				if(m_category != i){
					m_category = i;
					m_mslistobj.m_change_list_flag=true;
					for(int index = 0;index < m_tags.Count;index ++){
						if(m_tags[index] != null && m_tags[index].m_object.GetSeqIndex() % 2 != 0){
							m_tags[index].m_object.ChangeSeq( (short)(m_tags[index].m_object.GetSeqIndex()+1));
							m_tags[index].onTouchIndex = m_tags[index].noTouchIndex = (Int16)m_tags[index].m_object.GetSeqIndex();
						}
					}
					m_tags[m_category].m_object.ChangeSeq( (short)(m_tags[m_category].m_object.GetSeqIndex()-1) );
					m_tags[m_category].onTouchIndex = m_tags[m_category].noTouchIndex = (Int16)m_tags[m_category].m_object.GetSeqIndex();
					break;
				}
			}
		}
		
		if(m_close_active){	//表示されている場合
			// The press animation uses sequence 1 at the close button's position; main waits for
			// it before sliding out.
			if(m_close.isTouchUp(input) && isEndList()){
				
				//ここでポップしている画面内でのアニメを再生したい
				//画面内でのアニメの実装
				m_push_anim = new SpriteAnimeObject();
				m_push_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
				m_push_anim.ChangeSeq(1);
				m_push_anim.m_scale.Set(0.75f,0.75f,1f);
				m_push_anim.m_pos.Set(664,43,0);
				m_button_action = 0;
			}
		}
	}
	
	//===============================================描画関数
	public void draw(){
		
		if(m_end) return;	// もう終わり
		
		for(int i = 0;i < m_tags.Count;i++)
		{
			if(m_tags[i] != null)
			{
				// Tab i sits at 15 + i*100 + offset.x, e.g. the second tab at 115 once settled.
				m_tags[i].Pos.Set( SPEED + i*100 + m_offset.x, 5 + m_offset.y, 0 );
				m_tags[i].draw();
			}
		}
	
		if(LM_base != null){
			LM_base.pos.set(0f+m_offset.x,0f+0f,0);
			LM_base.draw();
		}
		
		if(m_close_active){
			if(m_close != null){
				m_close.Pos.Set(664+m_offset.x,43,0);
				m_close.draw();
			}
		}
		
		//戻り押しアニメ再生中なら…
		if(m_push_anim != null) {
			m_push_anim.Update();
			m_push_anim.Draw();
		}
		
		// Only categories 0 and 1 draw the list.
		switch(m_category){
			case 0:
				m_mslistobj.draw();
				break;
			case 1:
				m_mslistobj.draw();
				break;
			case 2:
			case 3:
			case 4:
				break;
			default:
				break;
		}
	}
	
	//============================================callback用設定関数
	public void setCBBaseCard(CB_BaseCard call)
	{
		m_callback = call;
	}
	
	/// <summary>
	/// Does nothing when no callback has been set.
	/// </summary>
	public void CBBaseCard(string index){
		if(m_callback != null){
			m_callback(index);
		}
	}
	
	public void setCBMaterialCard(CB_MaterialCard call)
	{
		m_callback2 = call;
	}
	
	public void CBMaterialCard(List<string> indexlist)
	{
		if(m_callback2 != null){
			m_callback2(indexlist);
		}
	}
	
	//=========================================インスタンス
	public CB_BaseCard m_callback = null;
	
	public CB_MaterialCard m_callback2 = null;
}
