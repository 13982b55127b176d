/*
 * Shows a scrollable list of recipe labels built from the global DataBaseDevlop.m_devlopInfoList,
 * loading at most 20 labels at a time as the user scrolls to the bottom of the frame. createObject
 * registers listMain and listDraw as the frame's callbacks and loads the first page through
 * setDevelopList. m_add_index records how far loading has reached, and the frame's HeightMax grows
 * with each page. Sort builds a separate filtered and ordered m_sortList once, and setDevelopList
 * then pages from that list instead. A label whose main returns false sets m_isEnd and copies its
 * ids into m_callback_id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//　建造レシピリスト
//
public class DevelopRecipes{

    public Vector3	m_pos = new Vector3(0.0f , 0.0f , 0.0f );
	/// <summary>
	/// The frame is drawn at (30,90) and the title at (40,55), each shifted by this offset on every
	/// draw.
	/// </summary>
	public Vector2	m_anim_offset = new Vector2( 0.0f , 0.0f );	// ボタン表示用の補正値
	public bool		m_isEnd=false;
	
	//　ウィンドウ情報
	public IResWindowFrame	m_dataFrame = new IResWindowFrame();
	public IRes_AnimeObject m_title = new IRes_AnimeObject( new IRes.Math.Vector3(40.0f, 55.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/recipe.bytes", new Color(1.0f,1.0f,1.0f,1.0f),2,1.0f,true);
	
	// ダイアログ
	public DetaileObject3	m_detaileObj = null;
	/// <summary>
	/// Labels currently loaded into the frame; listMain and listDraw only touch entries whose
	/// 140-unit band lies in the visible scope.
	/// </summary>
	public List<DevelopRecipesLabel>		m_labelList = new List<DevelopRecipesLabel>();
	/// <summary>
	/// Once this list is non-empty, setDevelopList pages from it instead of scanning the database
	/// list.
	/// </summary>
	public List<DevelopRecipesLabel>		m_sortList = new List<DevelopRecipesLabel>();
	
	//　初期化
	public static DevelopRecipes createObject(){
		
		DevelopRecipes win = new DevelopRecipes();
		win.m_add_index = 0;
		
		// listMain and listDraw are handed to the frame here, so label input and drawing go
		// through the frame's callbacks.
		win.m_dataFrame.addObject(new IResCallBackObject(win.listMain, win.listDraw));
		win.m_dataFrame.m_pos = new IRes.Math.Vector3(30.0f+win.m_anim_offset.x, 90.0f+win.m_anim_offset.y, win.m_pos.z );
		win.m_dataFrame.WidthMax = 650;
		win.m_dataFrame.HeightMax = 285;
		win.m_dataFrame.Width = 650;
		win.m_dataFrame.Height = 285;
		win.m_dataFrame.drawScrollBerWidth = false;
		win.m_dataFrame.drawScrollBerHeight = true;//表示非表示切り替え
		win.m_dataFrame.m_frameColor = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
		
		// Loads the first page of up to 20 labels and sets HeightMax to their total height.
		win.setDevelopList();
		
		return win;
	}

	// ダイアログ動作中か？
	public bool isListEnd(){
		// A non-null detail dialog means the list is still in use.
		if( m_detaileObj != null ){
			return false;
		}
		else{
			return true;
		}
	}
	
	//　改築・建造リストのパネル生成
	public	int					m_add_index = 0;		// 改築・建造リスト用の生成数
    /// <summary>
    /// After a sort, setDevelopList no longer re-sorts the database list on its next call.
    /// </summary>
    public bool m_sort_flag = false;		//ソートしたか判定
	public List<string>			m_callback_id = new List<string>();	//戻すレシピｎo
	
	public void main( IResInput input ){
		// スクロールウィンドウ関数
		m_dataFrame.main( input );
		// New pages are not loaded while a touch is moving.
		if( input.m_state != IResInput.InputTouchState.INPUT_STATE_MOVE ){
			// Loads the next page when the bottom 10 units of the content come into view and the
			// input lies inside the frame.
			if( m_dataFrame.drawScope( m_dataFrame.HeightMax - 10.0f , m_dataFrame.HeightMax ) ){
				if( m_dataFrame.isArea( input ) ){
					setDevelopList();
				}
			}
		}
	}
	
	public void draw(){
		m_dataFrame.m_pos.set( 30.0f+m_anim_offset.x , 90.0f+m_anim_offset.y , 0.0f );
		m_dataFrame.draw();
		m_title.pos.set(40.0f+m_anim_offset.x, 55.0f+m_anim_offset.y, 0.0f);
		m_title.draw();
	}
	
	// 操作
	public int listMain(IResInput input){

		// Vertical scrolling is locked while the input is outside the frame.
		if (m_dataFrame.isArea(input)){
			m_dataFrame.scroll_lock_y(false);
		}
		else
		{
			m_dataFrame.scroll_lock_y(true);
		}

		// ボタン行の動作
		for ( int focus = 0; focus < m_labelList.Count; focus++ )
		{
			m_labelList[focus].ani_main();
			// Every label is animated, but only those in the visible band get input. The 140-unit
			// band is wider than the 130-unit row spacing.
			if ( m_dataFrame.drawScope( m_labelList[focus].m_pos.y , m_labelList[focus].m_pos.y + 140.0f ) ){
				// The first label whose main returns false ends the list and supplies the ids; the
				// labels after it are not processed this frame.
				if( !m_labelList[focus].main( input ) ){
					m_isEnd = true;
					m_callback_id = m_labelList[focus].getDevelopServerItemID();
					break;
				}
			}
		}
		return 0;
	}

	// 描画
	public void listDraw(IRes.Math.Vector3 scroll){
		for ( int focus = 0; focus < m_labelList.Count; focus++ )
		{
			if ( m_dataFrame.drawScope( m_labelList[focus].m_pos.y , m_labelList[focus].m_pos.y + 140.0f ) ){
				m_labelList[focus].draw();
			}
		}
	}
	
	// 要求されたリストの読み出し
	public void setDevelopList(){
		Vector3 pos = new Vector3( 0.0f , 0.0f , 0.0f );
		int count = 0;

		//ヘッダー項目によるソートの表示
		if (m_sortList.Count > 0)
		{
			// Labels from Sort already have their positions, so they are appended without any pos
			// handling. For example, with 45 sorted labels, the calls show 20, then 40, then 45.
			for (int focus = m_add_index; focus < m_sortList.Count; focus++)
			{
				m_labelList.Add(m_sortList[focus]);
				count++;
				if (count >= 20)// 表示上限
					break;
			}
			m_add_index += count;
			// 130 units per row, so 20 rows give 2600.
			m_dataFrame.HeightMax = m_labelList.Count * 130;
			return;
		}

        // Later pages start below the existing content, at the current HeightMax.
        if (m_add_index > 0 || m_sort_flag)
        {
            pos = new Vector3(0.0f, m_dataFrame.HeightMax, 0.0f);
        }
        // リストを作る
        else
{

            // The first load orders the database list by start time, newest first, and breaks ties
            // by higher m_id.
            DataBaseDevlop.m_devlopInfoList.Sort(delegate(DataBaseDevlop.DevlopInfo a, DataBaseDevlop.DevlopInfo b)
            {
                int output = RecipesListObject.convertTime(b.m_start_time).CompareTo(RecipesListObject.convertTime(a.m_start_time));
                if (output == 0)
                    return b.m_id - a.m_id;
                else
                    return output;
            });
        }

		for (int focus = m_add_index; focus < DataBaseDevlop.m_devlopInfoList.Count; focus++) {
			// 終了時間を取得
			DateTime	date = RecipesListObject.convertTime(DataBaseDevlop.m_devlopInfoList[focus].m_end_time );

			// Unit ids strictly between 30000000 and 40000000 use DataBaseUnit and a false label
			// flag. Ids between 20000000 and 30000000 use DataBaseWarShip and a true flag. Ids
			// outside both ranges make no label but still advance m_add_index.
			if( DataBaseDevlop.m_devlopInfoList[focus].m_unit_id > 30000000 && DataBaseDevlop.m_devlopInfoList[focus].m_unit_id < 40000000 ){
				//艦
				if (( DataBaseUnit.searchIDInfo(DataBaseDevlop.m_devlopInfoList[focus].m_target_id).m_rarity < 4 && RecipesListObject.getPeriod(date) ) || !DataBaseDevlop.m_devlopInfoList[focus].isBuild(GMenu_MainMenu.eventInfo.buildingEventId, DevelopTopWindow.m_build_points)) {
					// Skipped entries advance m_add_index, so the next page resumes after them. An
					// entry is skipped when rarity is below 4 and getPeriod holds for its end
					// time, or when isBuild fails.
					m_add_index++;
					continue;
				}
				
				// Each added label sits 130 units below the previous one. A null label consumes
				// its index without taking space.
				DevelopRecipesLabel label = DevelopRecipesLabel.AddDevelopRecipesLabel(new Vector3(0.0f, pos.y, 0.0f), DataBaseDevlop.m_devlopInfoList[focus].m_id , false );
				if( label != null ){
					m_labelList.Add(label);
					pos.y += 130.0f;
					count++;
				}
			}
			else if( DataBaseDevlop.m_devlopInfoList[focus].m_unit_id > 20000000 && DataBaseDevlop.m_devlopInfoList[focus].m_unit_id < 30000000 ){
				//装備
				if (( DataBaseWarShip.searchIDInfo(DataBaseDevlop.m_devlopInfoList[focus].m_target_id).m_rarity < 4 && RecipesListObject.getPeriod(date) ) || !DataBaseDevlop.m_devlopInfoList[focus].isBuild(GMenu_MainMenu.eventInfo.buildingEventId, DevelopTopWindow.m_build_points)) {
					m_add_index++;
					continue;
				}
				
                
				DevelopRecipesLabel label = DevelopRecipesLabel.AddDevelopRecipesLabel(new Vector3(0.0f, pos.y, 0.0f), DataBaseDevlop.m_devlopInfoList[focus].m_id , true );
				
				if( label != null ){
					m_labelList.Add(label);
					pos.y += 130.0f;
					count++;
				}
			}
			// Each scanned entry advances m_add_index exactly once, whether or not a label was
			// made.
			m_add_index++;
			if( count >= 20 )
				break;
		}

		// HeightMax is cumulative because each page started at the previous HeightMax, for example
		// 2600 after one full page and 5200 after two.
		m_dataFrame.HeightMax = pos.y;
	}

	public void Sort(int type)
	{
		Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
		DevelopRecipesLabel label = null;

		//ソートリストが空ならコピー
		if (m_sortList.Count == 0)
		{
			// リストを作る
			for (int focus = 0; focus < DataBaseDevlop.m_devlopInfoList.Count; focus++)
			{
				// 終了時間を取得
				DateTime date = RecipesListObject.convertTime(DataBaseDevlop.m_devlopInfoList[focus].m_end_time);

				// This builds the whole filtered list in one pass with no 20-item limit. It uses
				// the same filters as setDevelopList and runs only while m_sortList is empty.
				if (DataBaseDevlop.m_devlopInfoList[focus].m_unit_id > 30000000 && DataBaseDevlop.m_devlopInfoList[focus].m_unit_id < 40000000)
				{
					//艦
					if ((DataBaseUnit.searchIDInfo(DataBaseDevlop.m_devlopInfoList[focus].m_target_id).m_rarity < 4 && RecipesListObject.getPeriod(date)) || !DataBaseDevlop.m_devlopInfoList[focus].isBuild(GMenu_MainMenu.eventInfo.buildingEventId, DevelopTopWindow.m_build_points))
					{
						continue;
					}

					label = DevelopRecipesLabel.AddDevelopRecipesLabel(new Vector3(0.0f, pos.y, 0.0f), DataBaseDevlop.m_devlopInfoList[focus].m_id, false);
					if (label != null)
					{
						m_sortList.Add(label);
						pos.y += 130.0f;
					}
				}
				else if (DataBaseDevlop.m_devlopInfoList[focus].m_unit_id > 20000000 && DataBaseDevlop.m_devlopInfoList[focus].m_unit_id < 30000000)
				{
					//装備
					if ((DataBaseWarShip.searchIDInfo(DataBaseDevlop.m_devlopInfoList[focus].m_target_id).m_rarity < 4 && RecipesListObject.getPeriod(date)) || !DataBaseDevlop.m_devlopInfoList[focus].isBuild(GMenu_MainMenu.eventInfo.buildingEventId, DevelopTopWindow.m_build_points))
					{
						continue;
					}


					label = DevelopRecipesLabel.AddDevelopRecipesLabel(new Vector3(0.0f, pos.y, 0.0f), DataBaseDevlop.m_devlopInfoList[focus].m_id, true);

					if (label != null)
					{
						m_sortList.Add(label);
						pos.y += 130.0f;
					}
				}
			}
			
		}
		// Every ordering breaks ties by higher m_item_id. Only type 3 puts the smaller key first.
		switch (type)
		{
			case 0://建造日
				m_sortList.Sort(delegate(DevelopRecipesLabel a, DevelopRecipesLabel b)
						{
							int output = RecipesListObject.convertTime(b.m_start_time).CompareTo(RecipesListObject.convertTime(a.m_start_time));
							if (output == 0)
								return b.m_item_id - a.m_item_id;
							else
                                return output;
						});
				break;
			case 1://レア順
				m_sortList.Sort(delegate(DevelopRecipesLabel a, DevelopRecipesLabel b)
				{
					int a_rarity = 0, b_rarity = 0;
                    // m_tag 0 takes rarity from DataBaseUnit; any other tag takes it from
                    // DataBaseWarShip. Higher rarity comes first.
                    if (a.m_tag == 0)
                        a_rarity = DataBaseUnit.searchIDInfo(a.m_developID).m_rarity;
                    else
                        a_rarity = DataBaseWarShip.searchIDInfo(a.m_developID).m_rarity;
                    if (b.m_tag == 0)
                        b_rarity = DataBaseUnit.searchIDInfo(b.m_developID).m_rarity;
                    else
                        b_rarity = DataBaseWarShip.searchIDInfo(b.m_developID).m_rarity;
					if (a_rarity != b_rarity)
						return b_rarity - a_rarity;
					else
						return b.m_item_id - a.m_item_id;
				});
				break;
			case 2://建造可能
				m_sortList.Sort(delegate(DevelopRecipesLabel a, DevelopRecipesLabel b)
				{
					// Higher m_practicable values come first.
					if (a.m_practicable != b.m_practicable)
						return b.m_practicable - a.m_practicable;
					else
						return b.m_item_id - a.m_item_id;
				});
				break;
			case 3://終了時間順
				m_sortList.Sort(delegate(DevelopRecipesLabel a, DevelopRecipesLabel b)
				{
					// The earliest end time comes first.
					int output = RecipesListObject.convertTime(a.m_end_time).CompareTo(RecipesListObject.convertTime(b.m_end_time));
					if (output == 0)
						return b.m_item_id - a.m_item_id;
					else
						return output;
				});
				break;

		}

		// Resets paging so the first 20 sorted labels replace the current list.
		m_add_index = 0;
		m_sort_flag = true;
		m_labelList.Clear();
		for (int focus = 0; focus < m_sortList.Count; focus++)
		{
			// Every sorted label is repositioned by its rank, including labels that are not yet
			// shown, so later pages land in order.
			m_sortList[focus].SetPos(new Vector3(0.0f, focus * 130, 0.0f));
			if (m_labelList.Count < 20)// 表示上限
			{
				m_labelList.Add(m_sortList[focus]);
				m_add_index++;
			}
		}
		// Scroll returns to the top, and the height covers only the labels shown, for example 20
		// rows give 2600.
		m_dataFrame.m_scroll.y = 0.0f;
		m_dataFrame.HeightMax = m_labelList.Count * 130;
	}
}
