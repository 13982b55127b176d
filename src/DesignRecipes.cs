/*
 * Builds and pages a scrolling list of design recipe rows inside an IResWindowFrame, adding at
 * most 20 rows per call as the user scrolls to the bottom. createObject registers listMain and
 * listDraw as the frame's callbacks and fills the first page. main forwards input to the frame and
 * calls setDesignList again when the view reaches the end of the scroll range. Rows come either
 * directly from a recipe that names both parts, or from pairing every unit (or warship) whose id
 * shares each recipe part's id / 100 prefix. Sort builds the full row set once into m_sortList and
 * orders it; after that, setDesignList pages from m_sortList instead of the database, with
 * m_add_index and the two m_save_base_id fields holding the resume position between calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using IRes;
using IRes.Math;
using Vector3 = UnityEngine.Vector3;
using Vector2 = UnityEngine.Vector2;

/**
* 開発レシピリストオブジェクトクラス
*/
public class DesignRecipes
{
	
	/** 描画位置 */
	public Vector3 m_pos = new Vector3(0,0,0);

	/** 文字位置算出用 */
	public Vector2 m_anim_offset = new Vector2(0,0);

	/** 入力終了判定 */
	public bool m_isEnd;

	/** 詳細オブジェクト */
	public DetaileObject3 m_detaileObj;

	/** スクロールフレーム */
	public IResWindowFrame m_dataFrame = new IResWindowFrame();

	/** タイトルアニメーションオブジェクト */
	public IRes_AnimeObject m_title = new IRes_AnimeObject(new IRes.Math.Vector3(40,55,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/recipe.bytes",new Color(1,1,1,1),
	1,1f,true);

	/** 項目リスト */
	public List<DesignRecipesLabel> m_labelList = new List<DesignRecipesLabel>();

	/** ソートリスト */
	public List<DesignRecipesLabel> m_sortList = new List<DesignRecipesLabel>();

	/** UniIDリスト */
	public List<string> m_idList = new List<string>();

	/** 入力項目ID */
	public List<string> m_callback_id = new List<string>();

	/** 
	* idリストソート用
	* @param a 
	* 		DataBaseDesign.DesignInfo
	* @param b
	*		DataBaseDesign.DesignInfo
	* @ret ソート基準
	*/
	private static Comparison<DataBaseDesign.DesignInfo> sort =
		(DataBaseDesign.DesignInfo a, DataBaseDesign.DesignInfo b) =>
	{
		
		// Newest start time first: b is compared against a, so a later m_start_time sorts earlier.
		int comparePlus = RecipesListObject.convertTime(b.m_start_time).CompareTo(RecipesListObject.convertTime(a.m_start_time));
		
		if(comparePlus == 0)
		{
			// Equal start times fall back to descending recipe id. For example, with a.m_id = 7
			// and b.m_id = 3 this gives 3 - 7 = -4, so 7 sorts first.
			return b.m_id - a.m_id;
		}
		
		return comparePlus;
	};
	
	/** 
	* 日付ソート用
	* @param a 
	* 		DesignRecipesLabel
	* @param b
	*		DesignRecipesLabel
	* @ret ソート基準
	*/
	private static Comparison<DesignRecipesLabel> sort2 =
		(DesignRecipesLabel a, DesignRecipesLabel b) =>
	{
		// Same primary order as the recipe comparator: the later m_start_time comes first.
		int comparePlus = RecipesListObject.convertTime(b.m_start_time).CompareTo(RecipesListObject.convertTime(a.m_start_time));
		if(comparePlus == 0)
		{
			// Ties break on descending design id, then on ascending m_id[1] and then m_id[2];
			// those last two are differences cast to int.
			if(b.m_design_id != a.m_design_id){
				return b.m_design_id - a.m_design_id;
			}
			if(b.m_id[1] != a.m_id[1]){
				return (int)(a.m_id[1] - b.m_id[1]);
			}
			return (int)(a.m_id[2] - b.m_id[2]);
		}
		return comparePlus;
	};
	
	/** 
	* レアリティソート用
	* @param a 
	* 		DesignRecipesLabel
	* @param b
	*		DesignRecipesLabel
	* @ret ソート基準
	*/
	private static Comparison<DesignRecipesLabel> sort3 =
		(DesignRecipesLabel a, DesignRecipesLabel b) =>
	{
		int a_rarity = 0, b_rarity = 0;
		//a
		if(a.m_isShip[0]){
			// Rarity comes from the warship table when m_isShip[0] is set and from the unit table
			// otherwise, both keyed by m_id[0].
			a_rarity = DataBaseWarShip.searchIDInfo(a.m_id[0]).m_rarity;
		} else {
			a_rarity = DataBaseUnit.searchIDInfo(a.m_id[0]).m_rarity;
		}
		
		//b
		if(b.m_isShip[0]){
			b_rarity = DataBaseWarShip.searchIDInfo(b.m_id[0]).m_rarity;
		} else {
			b_rarity = DataBaseUnit.searchIDInfo(b.m_id[0]).m_rarity;
		}
		
		if(a_rarity != b_rarity){
			// Higher rarity comes first. Equal rarity falls through to the same design id and
			// m_id[1], m_id[2] tie-breaks used by the date comparator.
			return b_rarity - a_rarity;
		}
		
		if(a.m_design_id != b.m_design_id){
			return b.m_design_id - a.m_design_id;
		}
		if(b.m_id[1] != a.m_id[1]){
			return (int)(a.m_id[1] - b.m_id[1]);
		}
		return (int)(a.m_id[2] - b.m_id[2]);
	};
	
	/** 
	* 建造可能ソート用
	* @param a 
	* 		DesignRecipesLabel
	* @param b
	*		DesignRecipesLabel
	* @ret ソート基準
	*/
	private static Comparison<DesignRecipesLabel> sort4 =
		(DesignRecipesLabel a, DesignRecipesLabel b) =>
	{
		//可能判定
		if(a.m_practicable != b.m_practicable) {
			// Rows with a larger m_practicable value come first, for example 1 before 0.
			return b.m_practicable - a.m_practicable;
		}
		
		if(a.m_design_id != b.m_design_id){
			return b.m_design_id - a.m_design_id;
		}
		if(b.m_id[1] != a.m_id[1]){
			return (int)(a.m_id[1] - b.m_id[1]);
		}
		return (int)(a.m_id[2] - b.m_id[2]);
	};
	
	/** 
	* 建造完了ソート用
	* @param a 
	* 		DesignRecipesLabel
	* @param b
	*		DesignRecipesLabel
	* @ret ソート基準
	*/
	private static Comparison<DesignRecipesLabel> sort5 =
		(DesignRecipesLabel a, DesignRecipesLabel b) =>
	{
		// Unlike the other comparators, this one is ascending: the earliest m_end_time sorts
		// first.
		int comparePlus = RecipesListObject.convertTime(a.m_end_time).CompareTo(RecipesListObject.convertTime(b.m_end_time));
		if(comparePlus == 0)
		{
			if(b.m_design_id != a.m_design_id){
				return b.m_design_id - a.m_design_id;
			}
			if(b.m_id[1] != a.m_id[1]){
				return (int)(a.m_id[1] - b.m_id[1]);
			}
			return (int)(a.m_id[2] - b.m_id[2]);
		}
		return comparePlus;
	};

	/** ユニIDリスト作成作業基準 */
	public int m_add_index = 0;

	/** 基本ソート基準 */
	public bool m_sort_flag = false;

	/** 基本作成ソート作業基準 */
	public int m_save_base_id_a = 0;
	/// <summary>
	/// Resume point inside a recipe's pairing grid: the index into the first-part list and into the
	/// second-part list where the next page continues. Both being 0 means the grid starts from the
	/// beginning.
	/// </summary>
	public int m_save_base_id_b = 0;

	/** タッチ判定 */
	public bool m_touch = false;

	/**
	* 終了判定
	* @ret 終了判定中の時false
	*/
	public bool isListEnd()
	{
		// The list counts as finished only while no detail object is open.
		if(m_detaileObj != null) {
			return false;
		}
		return true;
	}
	
	/**
	* インスタンス生成
	* @ret インスタンス
	*/
	public static DesignRecipes createObject()
	{
		DesignRecipes ret = new DesignRecipes();
		
		//表示フレーム
		ret.m_dataFrame.addObject(
			new IResCallBackObject(
				ret.listMain,
				ret.listDraw
			)
		);
		// m_anim_offset is still zero here, so the frame starts at (30, 90); draw recomputes this
		// each frame with the current offset.
		ret.m_dataFrame.m_pos = new IRes.Math.Vector3(30 + ret.m_anim_offset.x,90 + ret.m_anim_offset.y,ret.m_pos.z);
		// The frame shows a 650 x 285 area. setDesignList and Sort later overwrite HeightMax
		// according to how many rows are loaded.
		ret.m_dataFrame.WidthMax = 650;
		ret.m_dataFrame.HeightMax = 285;
		ret.m_dataFrame.Width = 650;
		ret.m_dataFrame.Height = 285;
		// Only the vertical scroll bar is drawn, and the frame colour has alpha 0.
		ret.m_dataFrame.drawScrollBerWidth = false;
		ret.m_dataFrame.drawScrollBerHeight = true;
		ret.m_dataFrame.m_frameColor = new Color(1.0f,1.0f,1.0f,0);
		
		// Loads the first page of up to 20 rows before the object is returned.
		ret.setDesignList();
		
		return ret;
	}
	
	/**
	* メイン入力処理
	* @param input 
	*				入力情報
	*/
	public void main(IResInput input)
	{
		m_dataFrame.main(input);
		// The next page loads when the input is not a drag, the visible range overlaps the last 10
		// units of the scroll range, and the input lies inside the frame.
		if(input.m_state != IResInput.InputTouchState.INPUT_STATE_MOVE &&
		m_dataFrame.drawScope(m_dataFrame.HeightMax - 10,m_dataFrame.HeightMax) && 
		m_dataFrame.isArea(input))
		{
			setDesignList();
		}
	}
	
	/**
	* メイン描画処理
	*/
	public void draw()
	{
		// Frame and title positions are rebuilt on every draw, so a change to m_anim_offset moves
		// both together.
		m_dataFrame.m_pos.set(30 + m_anim_offset.x,90 + m_anim_offset.y,0);
		m_dataFrame.draw();
		m_title.pos.set(40 + m_anim_offset.x,55 + m_anim_offset.y,0);
		m_title.draw();
	}
	
	/**
	* リスト行描画用入力処理
	* @param input 入力情報
	* @ret 処理継続フラグ
	*/
	public int listMain(IResInput input)
	{
		//スクロールフレーム、項目描画
		if(m_dataFrame.isArea(input)){
			// Vertical scrolling is locked while the input is outside the frame.
			m_dataFrame.scroll_lock_y(false);
		}else{
			m_dataFrame.scroll_lock_y(true);
		}
		for(int i=0;i < m_labelList.Count;i++)
		{
			// Every row animates, but only rows whose 140-unit band overlaps the visible range
			// receive input. Rows are spaced 130 apart, so neighbouring bands overlap by 10.
			m_labelList[i].ani_main();
			if(m_dataFrame.drawScope(m_labelList[i].m_pos.y,m_labelList[i].m_pos.y+140)){
				// A row returning false counts as a selection: its item ids go into m_callback_id,
				// m_isEnd is raised, and no later row gets this input.
				if(m_labelList[i].main(input) == false){
					m_callback_id = m_labelList[i].getDesignItemID();
					m_isEnd = true;
					break;
				}
			}
		}
		// Always returns 0.
		return 0;
	}
	
	/**
	* リスト行描画用描画処理
	* @param scroll スクロール量
	*/
	public void listDraw(IRes.Math.Vector3 scroll)
	{
		for(int i=0;i < m_labelList.Count;i++)
		{
			// Uses the same visibility test as listMain, so off-screen rows are not drawn.
			if(m_dataFrame.drawScope(m_labelList[i].m_pos.y,m_labelList[i].m_pos.y+140)){
				m_labelList[i].draw();
			}
		}
	}
	
	/**
	* 開発レシピリスト作成
	*/
	public void setDesignList()
	{	
		Vector3 pos = new Vector3(0,0,0);
		DataBaseDesign.DesignInfo buildInfo;
		DesignRecipesLabel label = null;
		int add_index = 0;
		
		//ソートされていた場合
		if(m_sortList.Count > 0){
			// After Sort, paging reads the next up to 20 rows from m_sortList, with m_add_index
			// counting the sorted rows already shown. Those rows already carry the positions Sort
			// gave them, and HeightMax becomes rows x 130, for example 40 rows give 5200.
			for(int i = m_add_index;i < m_sortList.Count; i++){
				m_labelList.Add(m_sortList[i]);
				add_index++;
				//クエリ判定
				if(add_index >= 20) {
					break;
				}
			}
			
			//ソート作業基準追加
			m_add_index += add_index;
			
			//スクロールレンジ修正
			m_dataFrame.HeightMax = m_labelList.Count * 130;
			// The database path below is never reached while m_sortList holds rows.
			return;
		}
		
		List<long> idListA = null;
		List<long> idListB = null;
		
		
		//要素が作成済みの時
		if(m_add_index > 0 || m_sort_flag == true){
			// On later pages, new rows continue below the existing ones, starting at the current
			// scroll height.
			pos = new Vector3(0,m_dataFrame.HeightMax,0);
		}else{
			//リストソート
			DataBaseDesign.m_designInfoList.Sort(sort);
			//リストIDチェック
			m_idList.Clear();
			// This runs only on the very first call. The recipe table has just been sorted
			// newest-first, and m_idList is rebuilt with the concatenated part ids of every recipe
			// that names both parts, so pairings matching such a recipe are not listed twice.
			for(int i=0;i<DataBaseDesign.m_designInfoList.Count;i++)
			{
				buildInfo = DataBaseDesign.getInfo(i);
				// x % 10 != 0 || x / 10 % 10 != 0 is true when the last two digits of x are not
				// both zero; for example, 98211 passes and 98200 fails. Both part ids must pass.
				if((buildInfo.m_unit_id_1 % 10 != 0 || buildInfo.m_unit_id_1/10%10 != 0) &&
				(buildInfo.m_unit_id_2 % 10 != 0 || buildInfo.m_unit_id_2/10%10 != 0))
				{
					m_idList.Add(buildInfo.m_unit_id_1.ToString() + buildInfo.m_unit_id_2.ToString());
				}
			}
		}
		
		//データベースリストのn行目以降からリスト作成
		for(int i=m_add_index;i<DataBaseDesign.InfoNum();i++)
		{
			//リスト参照
			buildInfo = DataBaseDesign.getInfo(i);
			
			//バトルポイントが足りない
			if(buildInfo.isBuild(DevelopTopWindow.m_build_points) == false) {
				// Skipped recipes still advance m_add_index, so the next page does not revisit
				// them.
				m_add_index++;
				continue;
			}
			
			//残り時間取得
			DateTime now = RecipesListObject.convertTime(buildInfo.m_end_time);
			
			/* 単独ユニット */
			DataBaseUnit.UnitInfo iUnit = DataBaseUnit.searchIDInfo(buildInfo.m_design_unit_id);
			// A recipe whose design id is found in the unit table is handled as a unit. Anything
			// else goes through the warship branch below, which follows the same steps.
			if(iUnit.m_id > 0){
				
				//Rare
				if(iUnit.m_rarity < 4 && RecipesListObject.getPeriod(now)){
					// A rarity below 4 is dropped when getPeriod on the recipe's end time returns
					// true.
					m_add_index++;
					continue;
				}
						
				//ユニットの指定がある場合、単独で追加
				if((buildInfo.m_unit_id_1 % 10 != 0 || buildInfo.m_unit_id_1/10%10 != 0) &&
				(buildInfo.m_unit_id_2 % 10 != 0 || buildInfo.m_unit_id_2/10%10 != 0))
				{
					// A recipe naming both parts yields one row with 0 for both part ids. It
					// counts toward the 20-row page only when a label is actually created.
					label = DesignRecipesLabel.AddDesignLabel(
						pos,
						buildInfo.m_id,
						0,
						0
					);
					if(label != null){
						m_labelList.Add(label);
						
						// Each row takes 130 units of height.
						pos.y += 130.0f;
						add_index++;
					}
					
					m_add_index++;
					//クエリ判定
					if(add_index >= 20) {
						// Breaking here skips the m_add_index++ at the loop end, because it was
						// already advanced above.
						break;
					}
					continue;
				}
				
				/* 組み合わせ作業 */
	
				idListA = new List<long>();
				idListB = new List<long>();
				
				//ユニットIDリストと照合
				for(int j=0; j < DataBaseUnit.m_unitInfoList.Count; j++)
				{
					//ID982.1.1等の1部分の組み合わせを追加
					//パーツ1
					if(buildInfo.m_unit_id_1/100 == DataBaseUnit.m_unitInfoList[j].m_id/100){
						// Grouping is by id / 100; for example, a part id of 98200 collects every
						// unit id from 98200 to 98299. Because of the else-if, a unit matching
						// both parts lands only in A, so when both parts share a prefix B stays
						// empty and no rows result.
						idListA.Add(DataBaseUnit.m_unitInfoList[j].m_id);
					//パーツ2
					}else if(buildInfo.m_unit_id_2/100 == DataBaseUnit.m_unitInfoList[j].m_id/100){
						idListB.Add(DataBaseUnit.m_unitInfoList[j].m_id);
					}
				}
				
				//基準呼出
				if(m_add_index == 0){
					// When resuming inside the first recipe's grid (m_add_index still 0), the
					// start position moves to the current scroll height, which the earlier check
					// does not cover.
					if(m_save_base_id_a != 0 || m_save_base_id_b != 0){
						pos = new Vector3(0,m_dataFrame.HeightMax,0);
					}
				}
				
				//作成
				for(int j=m_save_base_id_a; j < idListA.Count; j++)
				{
					// The resumed row starts at the saved column; every later row starts at column
					// 0.
					for(int k=(j == m_save_base_id_a ? m_save_base_id_b : 0); k < idListB.Count; k++)
					{
						//既に存在するIDの場合、項目追加をしない
						if(m_idList.Contains(idListA[j].ToString() + idListB[k].ToString())){
							// Pairs already listed as a recipe naming both parts are skipped.
							continue;
						}
						
						
						label = DesignRecipesLabel.AddDesignLabel(
							pos,
							buildInfo.m_id,
							idListA[j],
							idListB[k]
						);
						if(label != null){
							m_labelList.Add(label);
							
							pos.y += 130.0f;
							add_index++;
							
							//次回基準を変更
							if(k + 1 >= idListB.Count && m_save_base_id_b > 0) {
								// Once the resumed row is exhausted, the saved column is cleared.
								m_save_base_id_b = 0;
							}
							
							//クエリ判定
							if(add_index >= 20) {
								// The page is full, so the resume point is saved. With 3 B entries
								// and the 20th row at (j=2, k=1), the next call starts at (2, 2).
								// At (2, 2) it becomes (3, 0) if A has a fourth entry; otherwise
								// the grid is done and m_add_index moves to the next recipe.
								if(k + 1 < idListB.Count){
									m_save_base_id_a = j;
									m_save_base_id_b = k+1;
								}else if(j + 1 < idListA.Count) {
									m_save_base_id_a = j + 1;
									m_save_base_id_b = 0;
								}else{
									m_save_base_id_a = 0;
									m_save_base_id_b = 0;
									m_add_index++;
								}
								
								//行数調整
								m_dataFrame.HeightMax = pos.y;
								
								// Returning leaves m_add_index on this recipe when its grid is
								// unfinished, so the next call re-enters it at the saved point.
								return;
							}
						}
					}
				}
				
				//次回基準を変更
				m_save_base_id_a = 0;
				// A fully walked grid resets the resume point for the next recipe.
				m_save_base_id_b = 0;
				
			}else{
				
				/* 艦船製造 */
				DataBaseWarShip.WarShipInfo iShip = DataBaseWarShip.searchIDInfo(buildInfo.m_design_unit_id);
				
				//Rare
				if(iShip.m_rarity < 4 && RecipesListObject.getPeriod(now)){
					// Same rarity and period filter as the unit branch, using the warship's
					// rarity.
					m_add_index++;
					continue;
				}
						
				//ユニットの指定がある場合、単独で追加
				if((buildInfo.m_unit_id_1 % 10 != 0 || buildInfo.m_unit_id_1/10%10 != 0) &&
				(buildInfo.m_unit_id_2 % 10 != 0 || buildInfo.m_unit_id_2/10%10 != 0))
				{
					label = DesignRecipesLabel.AddDesignLabel(
						pos,
						buildInfo.m_id,
						0,
						0
					);
					if(label != null){
						m_labelList.Add(label);
						
						pos.y += 130.0f;
						add_index++;
					}
					
					m_add_index++;
					//クエリ判定
					if(add_index >= 20) {
						break;
					}
					continue;
				}
				
				/* 組み合わせ作業 */
	
				idListA = new List<long>();
				idListB = new List<long>();
				
				//ユニットIDリストと照合
				foreach(DataBaseWarShip.WarShipInfo info in DataBaseWarShip.m_warshipInfoList)
				{
					//ID982.1.1等の1部分の組み合わせを追加
					//パーツ1
					if(buildInfo.m_unit_id_1/100 == info.m_id/100){
						// Warship ids are grouped by the same id / 100 prefix rule as units.
						idListA.Add(info.m_id);
					//パーツ2
					}else if(buildInfo.m_unit_id_2/100 == info.m_id/100){
						idListB.Add(info.m_id);
					}
				}
				
				//基準呼出
				if(m_add_index == 0){
					if(m_save_base_id_a != 0 || m_save_base_id_b != 0){
						pos = new Vector3(0,m_dataFrame.HeightMax,0);
					}
				}
				
				//作成
				for(int j=m_save_base_id_a; j < idListA.Count; j++)
				{
					for(int k=(j == m_save_base_id_a ? m_save_base_id_b : 0); k < idListB.Count; k++)
					{
						//既に存在するIDの場合、項目追加をしない
						if(m_idList.Contains(idListA[j].ToString() + idListB[k].ToString())){
							continue;
						}
						
						label = DesignRecipesLabel.AddDesignLabel(
							pos,
							buildInfo.m_id,
							idListA[j],
							idListB[k]
						);
						if(label != null){
							m_labelList.Add(label);
							
							pos.y += 130.0f;
							add_index++;
							
							//次回基準を変更
							if(k + 1 >= idListB.Count && m_save_base_id_b > 0) {
								m_save_base_id_b = 0;
							}
							
							//クエリ判定
							if(add_index >= 20) {
								if(k + 1 < idListB.Count){
									m_save_base_id_a = j;
									m_save_base_id_b = k+1;
								}else if(j + 1 < idListA.Count) {
									m_save_base_id_a = j + 1;
									m_save_base_id_b = 0;
								}else{
									m_save_base_id_a = 0;
									m_save_base_id_b = 0;
									m_add_index++;
								}
								
								//行数調整
								m_dataFrame.HeightMax = pos.y;
								
								return;
							}
						}
					}
				}
				
				//次回基準を変更
				m_save_base_id_a = 0;
				m_save_base_id_b = 0;
			}
			
			//クエリ判定
			if(add_index >= 20) {
				break;
			}
			
			// Pairing recipes advance m_add_index only here, after their whole grid has been
			// walked.
			m_add_index++;
		}
		
		// Reaching the end of the table, or breaking on a full page, clears any resume point.
		// HeightMax then becomes the y after the last row; for example, 20 rows starting from 0
		// give 2600.
		m_save_base_id_a = 0;
		m_save_base_id_b = 0;

		//行数調整
		m_dataFrame.HeightMax = pos.y;
	}
	
	/**
	* リストソート
	* @param type ソートタイプ
	*/
	public void Sort(int type)
	{
		Vector3 pos = new Vector3(0,0,0);
		DataBaseDesign.DesignInfo buildInfo;
		DesignRecipesLabel label = null;
		List<long> idListA = null;
		List<long> idListB = null;
		
		// A local dedupe list, not m_idList. It is filled only with recipes naming both parts that
		// were seen earlier in this pass.
		List<string> idList = new List<string>();
		
		//ソートリスト作成
		if(m_sortList.Count == 0){
			// The full row set is built only once; later calls reuse m_sortList and just reorder
			// it.
			for(int i=0; i < DataBaseDesign.InfoNum(); i++)
			{
				//リスト参照
				buildInfo = DataBaseDesign.getInfo(i);
				
				//バトルポイントが足りない
				if(buildInfo.isBuild(DevelopTopWindow.m_build_points) == false) {
					// m_add_index is incremented on skips here but reset to 0 after sorting.
					m_add_index++;
					continue;
				}
				
				//残り時間取得
				DateTime now = RecipesListObject.convertTime(buildInfo.m_end_time);
				
				/* 単独ユニット */
				DataBaseUnit.UnitInfo iUnit = DataBaseUnit.searchIDInfo(buildInfo.m_design_unit_id);
				if(iUnit.m_id > 0){
					
					//Rare
					if(iUnit.m_rarity < 4 && RecipesListObject.getPeriod(now)){
						m_add_index++;
						continue;
					}
							
					//ユニットの指定がある場合、単独で追加
					if((buildInfo.m_unit_id_1 % 10 != 0 || buildInfo.m_unit_id_1/10%10 != 0) &&
					(buildInfo.m_unit_id_2 % 10 != 0 || buildInfo.m_unit_id_2/10%10 != 0))
					{
						// Rows are created at (0, 0); their real positions are assigned after
						// sorting.
						label = DesignRecipesLabel.AddDesignLabel(
						pos,
						buildInfo.m_id,
						0,
						0
						);
						if(label != null){
							idList.Add(buildInfo.m_unit_id_1.ToString() + buildInfo.m_unit_id_2.ToString());
							m_sortList.Add(label);
						}
						
						continue;
					}
					
					/* 組み合わせ作業 */
		
					idListA = new List<long>();
					idListB = new List<long>();
					
					//ユニットIDリストと照合
					for(int j=0; j < DataBaseUnit.m_unitInfoList.Count; j++)
					{	
						//ID982.1.1等の1部分の組み合わせを追加
						//パーツ1
						if(buildInfo.m_unit_id_1/100 == DataBaseUnit.m_unitInfoList[j].m_id/100){
							idListA.Add(DataBaseUnit.m_unitInfoList[j].m_id);
						//パーツ2
						}else if(buildInfo.m_unit_id_2/100 == DataBaseUnit.m_unitInfoList[j].m_id/100){
							idListB.Add(DataBaseUnit.m_unitInfoList[j].m_id);
						}
					}
					
					//作成
					for(int j=0; j < idListA.Count; j++)
					{
						// Unlike setDesignList, every pairing is added here with no 20-row limit.
						for(int k=0; k < idListB.Count; k++)
						{
							if(idList.Contains(idListA[j].ToString() + idListB[k].ToString())){
								continue;
							}
							label = DesignRecipesLabel.AddDesignLabel(
								pos,
								buildInfo.m_id,
								idListA[j],
								idListB[k]
							);
							if(label != null){
								m_sortList.Add(label);
							}
						}
					}
					
				}else{
					
					/* 艦船製造 */
					DataBaseWarShip.WarShipInfo iShip = DataBaseWarShip.searchIDInfo(buildInfo.m_design_unit_id);
					
					//Rare
					if(iShip.m_rarity < 4 && RecipesListObject.getPeriod(now)){
						m_add_index++;
						continue;
					}
							
					//ユニットの指定がある場合、単独で追加
					if((buildInfo.m_unit_id_1 % 10 != 0 || buildInfo.m_unit_id_1/10%10 != 0) &&
					(buildInfo.m_unit_id_2 % 10 != 0 || buildInfo.m_unit_id_2/10%10 != 0))
					{
						label = DesignRecipesLabel.AddDesignLabel(
						pos,
						buildInfo.m_id,
						0,
						0
						);
						if(label != null){
							idList.Add(buildInfo.m_unit_id_1.ToString() + buildInfo.m_unit_id_2.ToString());
							m_sortList.Add(label);
						}
						
						continue;
					}
					
					/* 組み合わせ作業 */
		
					idListA = new List<long>();
					idListB = new List<long>();
					
					//ユニットIDリストと照合
					foreach(DataBaseWarShip.WarShipInfo info in DataBaseWarShip.m_warshipInfoList)
					{	
						//ID982.1.1等の1部分の組み合わせを追加
						//パーツ1
						if(buildInfo.m_unit_id_1/100 == info.m_id/100){
							idListA.Add(info.m_id);
						//パーツ2
						}else if(buildInfo.m_unit_id_2/100 == info.m_id/100){
							idListB.Add(info.m_id);
						}
					}
					
					//作成
					for(int j=0; j < idListA.Count; j++)
					{
						for(int k=0; k < idListB.Count; k++)
						{
							if(idList.Contains(idListA[j].ToString() + idListB[k].ToString())){
								continue;
							}						
							label = DesignRecipesLabel.AddDesignLabel(
								pos,
								buildInfo.m_id,
								idListA[j],
								idListB[k]
							);
							if(label != null){
								m_sortList.Add(label);
							}
						}
					}
				}
			}
		}
		
		// Types 0 to 3 choose the comparator; any other value keeps the build order.
		switch(type) 
		{
		//造船ID順
		case 0:
			m_sortList.Sort(sort2);
			break;
		//レア順
		case 1:
			m_sortList.Sort(sort3);
			break;
		//建造可能順
		case 2:
			m_sortList.Sort(sort4);
			break;
		//建造完了時間順
		case 3:
			m_sortList.Sort(sort5);
			break;
		}
		
		//作業基準初期化
		m_add_index = 0;
		// m_sort_flag marks that a sort happened. If m_sortList is empty, setDesignList then
		// continues below the current height instead of re-sorting the table.
		m_sort_flag = true;
		
		//基本リスト初期化
		m_labelList.Clear();
		
		//ソートリストから基本リストに追加
		for(int i=0;i<m_sortList.Count;i++){
			// Every sorted row gets its final position at i x 130, but only the first 20 go into
			// m_labelList. m_add_index ends as the number shown, which setDesignList pages on
			// from.
			m_sortList[i].SetPos(new Vector3(0,i * 130,0));
			if(m_labelList.Count < 20){
				m_labelList.Add(m_sortList[i]);
				//作業基準更新
				m_add_index++;
			}
		}
		
		//スクロール初期化
		m_dataFrame.m_scroll.y = (float)0;
		
		//行数調整
		m_dataFrame.HeightMax = m_labelList.Count * 130;
	}
}
