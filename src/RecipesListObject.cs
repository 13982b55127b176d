/*
 * Runs the recipe list menu screen. A per-frame state machine in main loads master data over the
 * network, creates the design, develop and character-develop lists, forwards input to the list of
 * the selected tab, then plays the exit transitions and reports the result through the CB_BaseCard
 * callback. createObject sets the starting tab. Init builds the transitions and root links and
 * must run before main gets past loading. draw shows nothing until loading is done. The sort
 * choice is kept per tab in m_index. The static helpers pick owned item ids by level, shrink text
 * to a fixed width, and turn fixed-format time strings into period checks and display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class RecipesListObject
{
	/// <summary>
	/// Anchor for the panel: recipe_move animates it, and Init roots the base, the sort button and
	/// the sort state graphics to it.
	/// </summary>
	public IRes_Object recipe = new IRes_Object(new IRes.Math.Vector3(0f,0f,0f), new IRes.Math.Vector3(1f,1f,1f), 0); 
	/// <summary>
	/// These transitions are built in Init; main uses them without null checks once loading has
	/// finished.
	/// </summary>
	public IRes_TransAnimeObject recipe_move = null;
	public IRes_TransAnimeObject recipe_tag_design_move = null;
	public IRes_TransAnimeObject recipe_tag_develop_move = null;
	public IRes_TransAnimeObject recipe_tag_develop_chara_move = null;
	/// <summary>
	/// Touch areas for the three tabs, all with the same 118 by 38 polygon; Init sets each one's
	/// root to its tab graphic.
	/// </summary>
	public IRes_UnityTouchState recipe_tag_design_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f,0f,0f), new IRes.Math.Vector3(1f,1f,1f), 0, new UnityEngine.Vector2(60f,20f),-1, new UnityEngine.Vector2[]{new UnityEngine.Vector2(1,0),new UnityEngine.Vector2(118,0),new UnityEngine.Vector2(118,38),new UnityEngine.Vector2(1,38)});
	public IRes_UnityTouchState recipe_tag_develop_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f,0f,0f), new IRes.Math.Vector3(1f,1f,1f), 0, new UnityEngine.Vector2(60f,20f),-1, new UnityEngine.Vector2[]{new UnityEngine.Vector2(1,0),new UnityEngine.Vector2(118,0),new UnityEngine.Vector2(118,38),new UnityEngine.Vector2(1,38)});
	public IRes_UnityTouchState recipe_tag_develop_chara_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f,0f,0f), new IRes.Math.Vector3(1f,1f,1f), 0, new UnityEngine.Vector2(60f,20f),-1, new UnityEngine.Vector2[]{new UnityEngine.Vector2(1,0),new UnityEngine.Vector2(118,0),new UnityEngine.Vector2(118,38),new UnityEngine.Vector2(1,38)});
	public IRes_AnimeObject recipe_base = new IRes_AnimeObject(new IRes.Math.Vector3(0f,0f,0f), new IRes.Math.Vector3(1f,1f,1f),0, "menu/data/anim/recipe.bytes", new UnityEngine.Color(1f,1f,1f,1f), 0, 1f,true);
	/// <summary>
	/// The tab graphics start on sequences 16, 18 and 44. The selected tab uses the sequence one
	/// below (15, 17, 43), as set by setRecipeData and the tab handlers in main.
	/// </summary>
	public IRes_AnimeObject recipe_tag_design = new IRes_AnimeObject(new IRes.Math.Vector3(15f,3f,0f), new IRes.Math.Vector3(1f,1f,1f),0, "menu/data/anim/recipe.bytes", new UnityEngine.Color(1f,1f,1f,1f), 16, 1f,true);
	public IRes_AnimeObject recipe_tag_develop = new IRes_AnimeObject(new IRes.Math.Vector3(135f,3f,0f), new IRes.Math.Vector3(1f,1f,1f),0, "menu/data/anim/recipe.bytes", new UnityEngine.Color(1f,1f,1f,1f), 18, 1f,true);
	public IRes_AnimeObject recipe_tag_develop_chara = new IRes_AnimeObject(new IRes.Math.Vector3(255f,3f,0f), new IRes.Math.Vector3(1f,1f,1f),0, "menu/data/anim/recipe.bytes", new UnityEngine.Color(1f,1f,1f,1f), 44, 1f,true);
	public IRes_UnityTouchState m_sort_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f,0f,0f), new IRes.Math.Vector3(1f,1f,1f), 0, new UnityEngine.Vector2(45f,20f),-1, new UnityEngine.Vector2[]{new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(90,0),new UnityEngine.Vector2(90,40),new UnityEngine.Vector2(0,40)});
	public IRes_AnimeObject m_sort_anim = new IRes_AnimeObject(new IRes.Math.Vector3(40f,390f,0f), new IRes.Math.Vector3(1f,1f,1f),0, "menu/data/anim/recipe.bytes", new UnityEngine.Color(1f,1f,1f,1f), 30, 1f,true);
	/// <summary>
	/// Press effect for the sort button, played at the shared button effect speed while
	/// m_sort_anim_effect_flag is set.
	/// </summary>
	public IRes_AnimeObject m_sort_anim_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0f,0f,0f), new IRes.Math.Vector3(1f,1f,1f),0, "menu/data/anim/recipe.bytes", new UnityEngine.Color(1f,1f,1f,1f), 31, GameParameter.button_effect_speed,true);
	/// <summary>
	/// Only one of these four is updated and drawn, chosen by the current tab's sort choice:
	/// m_index values 0 to 3 pick _01 to _04.
	/// </summary>
	public IRes_AnimeObject m_sort_state_anim_01 = new IRes_AnimeObject(new IRes.Math.Vector3(150f,380f,0f), new IRes.Math.Vector3(1f,1f,1f),0, "menu/data/anim/recipe.bytes", new UnityEngine.Color(1f,1f,1f,1f), 33, 1f,true);
	public IRes_AnimeObject m_sort_state_anim_02 = new IRes_AnimeObject(new IRes.Math.Vector3(150f,380f,0f), new IRes.Math.Vector3(1f,1f,1f),0, "menu/data/anim/recipe.bytes", new UnityEngine.Color(1f,1f,1f,1f), 32, 1f,true);
	public IRes_AnimeObject m_sort_state_anim_03 = new IRes_AnimeObject(new IRes.Math.Vector3(150f,380f,0f), new IRes.Math.Vector3(1f,1f,1f),0, "menu/data/anim/recipe.bytes", new UnityEngine.Color(1f,1f,1f,1f), 35, 1f,true);
	public IRes_AnimeObject m_sort_state_anim_04 = new IRes_AnimeObject(new IRes.Math.Vector3(150f,380f,0f), new IRes.Math.Vector3(1f,1f,1f),0, "menu/data/anim/recipe.bytes", new UnityEngine.Color(1f,1f,1f,1f), 34, 1f,true);

	/// <summary>
	/// True for the selected tab, which then ignores touches; each tab handler sets exactly one of
	/// the three.
	/// </summary>
	public bool recipe_tag_design_flag   = false;
	public bool recipe_tag_develop_flag  = false;
	public bool recipe_tag_develop_chara_flag  = false;
    /// <summary>
    /// Set by a tap on the sort button. While it is true, main plays the press effect instead of
    /// reading the button, and clears the flag when the effect ends.
    /// </summary>
    public bool m_sort_anim_effect_flag = false;
    protected MenuScene m_manager   = null;
    public DevelopRecipes m_developObj = null;
    public DesignRecipes m_designObj = null;
    public DevelopCharacterRecipes m_developCharaObj = null;
	/// <summary>
	/// Set in mode 4 once the exit transitions end; after that, main and draw return at once.
	/// </summary>
	private bool m_end         = false;
    /// <summary>
    /// State of main: 0 start loading, 1 wait for m_connect to clear, 2 run the selected list, 3
    /// restart the transitions, 4 wait for them and fire the callback.
    /// </summary>
    private int  m_mode        = 0;
    /// <summary>
    /// Set by endMode so that mode 4 reports category 0 instead of the selected list's ids.
    /// </summary>
    public bool m_end_button	= false;
    /// <summary>
    /// Selected tab: 1 design, 2 develop, 3 character develop. It indexes m_index as m_category -
    /// 1, so it must stay within 1 to 3.
    /// </summary>
    public int m_category       = 0;
    private bool m_objActive    = false;
    /// <summary>
    /// True while loading. One flag serves all loaders started in mode 0, so the first callback
    /// that clears it lets main leave mode 1.
    /// </summary>
    public bool m_connect       = false;
    /// <summary>
    /// Sort choice per tab, indexed by m_category - 1; the sort dialog updates it unless it returns
    /// -1.
    /// </summary>
    public int[] m_index = new int[3];
    public RecipesListObject.CB_BaseCard m_callback = null;

    public delegate void CB_BaseCard(int category, List<string> id);

    public void Init()
    {
		// Each transition has keys at 0 and 15. It runs from a point 720 units to the right (the
		// tabs also start 40 units lower) to the position the graphic was created at.
		recipe_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, recipe, 0, new float[]{0,15}, new UnityEngine.Vector3[]{new UnityEngine.Vector3(720,0,0), new UnityEngine.Vector3(0,0,0)});
		recipe_tag_design_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, recipe_tag_design, 0, new float[]{0,15}, new UnityEngine.Vector3[]{new UnityEngine.Vector3(735,43,0), new UnityEngine.Vector3(15,3,0)});
		recipe_tag_develop_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, recipe_tag_develop, 0, new float[]{0,15}, new UnityEngine.Vector3[]{new UnityEngine.Vector3(855,43,0), new UnityEngine.Vector3(135,3,0)});
		recipe_tag_develop_chara_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, recipe_tag_develop_chara, 0, new float[]{0,15}, new UnityEngine.Vector3[]{new UnityEngine.Vector3(935,43,0), new UnityEngine.Vector3(255,3,0)});
        // Root links: base, sort button and sort state graphics hang off recipe; the sort effect
        // and sort touch area hang off the sort button; each tab touch area hangs off its tab.
        recipe_base.root = recipe;
        recipe_tag_design_touch.root = recipe_tag_design;
        recipe_tag_develop_touch.root = recipe_tag_develop;
        recipe_tag_develop_chara_touch.root = recipe_tag_develop_chara;
        m_sort_anim.root = recipe;
        m_sort_anim_effect.root = m_sort_anim;
        m_sort_touch.root = m_sort_anim;
        m_sort_state_anim_01.root = recipe;
        m_sort_state_anim_02.root = recipe;
        m_sort_state_anim_03.root = recipe;
        m_sort_state_anim_04.root = recipe;
    }
    /// <summary>
    /// While any list is still in a sub-screen, this call only forces the detail windows closed,
    /// and the caller has to call again. A call made with every list at its top level starts the
    /// exit in mode 3 as a button exit.
    /// </summary>
    public void endMode()
    {
        if (!isEndList()) {
            endDetaileObj();
            return;
        }
        m_end_button = true;
        m_mode = 3;//終了処理
    }
    public bool isEnd()
    {
        return m_end;
    }
    /// <summary>
    /// True when each created list reports isListEnd. Lists not yet created count as ended, so
    /// before setRecipeData this is always true.
    /// </summary>
    public bool isEndList()
    {
        if (m_designObj != null && !m_designObj.isListEnd()) {
            return false;
        }
        if (m_developObj != null && !m_developObj.isListEnd()) {
            return false;
        }
        if (m_developCharaObj != null && !m_developCharaObj.isListEnd()) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Calls exitForcing on each list that has a detail object.
    /// </summary>
    public void endDetaileObj()
    {
        if (m_designObj != null && m_designObj.m_detaileObj != null) {
            m_designObj.m_detaileObj.exitForcing();
        }
        if (m_developObj != null && m_developObj.m_detaileObj != null) {
            m_developObj.m_detaileObj.exitForcing();
        }
        if (m_developCharaObj != null && m_developCharaObj.m_detaileObj != null) {
            m_developCharaObj.m_detaileObj.exitForcing();
        }
    }
	/// <summary>
	/// Starts in mode 0 with loading not yet begun. Categories 0 and 3 both become 1, so only 1 or
	/// 2 reaches setRecipeData.
	/// </summary>
	public static RecipesListObject createObject(MenuScene manager, int category)
	{
		RecipesListObject obj = new RecipesListObject();
        obj.m_manager = manager;       
        obj.m_mode  = 0;
        if (category == 0) {
            category = 1;
        }
        if (category == 3) {//編集画面措置座
            category = 1;
        }
        obj.m_category = category;
        obj.m_end   = false;
		return obj;
	}

    /// <summary>
    /// Runs once loading is done: it creates all three lists and marks the starting tab. The tab's
    /// sequence is stepped down by one, for example design from its initial 16 to 15. Category 3
    /// has no case because createObject never leaves it set.
    /// </summary>
    public void setRecipeData()
    { 
        m_designObj = DesignRecipes.createObject();
        m_developObj = DevelopRecipes.createObject();
        m_developCharaObj = DevelopCharacterRecipes.createObject();
        switch (m_category) {
        case 1:
            recipe_tag_design.anim.ChangeSeq((short)(recipe_tag_design.anim.GetSeqIndex() - 1));
            recipe_tag_design_flag = true;
            recipe_tag_develop_flag = false;
            recipe_tag_develop_chara_flag = false;
            break;
        case 2:
            recipe_tag_develop.anim.ChangeSeq((short)(recipe_tag_develop.anim.GetSeqIndex() - 1));
            recipe_tag_design_flag = false;
            recipe_tag_develop_flag = true;
            recipe_tag_develop_chara_flag = false;
            break;
        }
        m_mode = 0;
    }
    /// <summary>
    /// Called once per frame. Modes 0 and 1 return early while loading, and a button exit returns
    /// after its callback; otherwise the common animation, sort and tab updates below also run.
    /// </summary>
    public void main(IResInput input)
    {        
        if (m_end) {
            return;
        }
        switch (m_mode) {
        case 0:
            //メニューデータサーバー接続
			m_connect = true;
			// Starts three loaders: building event points, design master and develop master; each
			// builder below shows which of its paths clear m_connect.
			MenuScene.m_instance.connectStart(new NetworkThreadObject[]{CreateLoadBuildingEventInfo(), createLoadMasterDataDesignThread(NetworkSetting.IS_DUMMY_CONNECT_DESIGN), createLoadMasterDataDevelopThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)});
            m_mode = 1;//次へ
            return;
        case 1://データのロード中
			if (m_connect) {
				return;
			}
			// setRecipeData runs here once; the break lets the common updates run on this same
			// frame.
			setRecipeData();
			m_mode = 2;//次へ
            break;
        case 2:
            switch (m_category) {

            case 1:
                // The selected list gets the input; when it reports m_isEnd, the screen starts its
                // exit.
                m_designObj.main(input);
                if (m_designObj.m_isEnd) {
                    m_mode = 3;
                }
                break;
            case 2:
                m_developObj.main(input);
                if (m_developObj.m_isEnd) {
                    m_mode = 3;
                }
                break;
            case 3:
                m_developCharaObj.main(input);
                if (m_developCharaObj.m_isEnd) {
                    m_mode = 3;
                }
                break;
            }
            break;
        case 3:
            // All four transitions are restarted in mode 1 with their end flags cleared, so the
            // isEnd tests in mode 4 wait for this new run.
            recipe_move.mode = 1;
            recipe_move.end = false;
            recipe_tag_design_move.mode = 1;
            recipe_tag_design_move.end = false;
            recipe_tag_develop_move.mode = 1;
            recipe_tag_develop_move.end = false;
            recipe_tag_develop_chara_move.mode = 1;
            recipe_tag_develop_chara_move.end = false;
            m_mode = 4;//終わるよ
            break;
        case 4:
            // When these report isEnd, m_end is set so later main and draw calls stop, and the
            // result goes out through CBBaseCard.
            if (recipe_move.isEnd() == true
                && recipe_tag_design_move.isEnd() == true
                && recipe_tag_develop_move.isEnd() == true
                && recipe_tag_develop_chara.isEnd() == true) {
                m_end = true;
                if (m_end_button) {
                    // A button exit from endMode reports category 0 with a list holding only
                    // "DUMMY", and skips the rest of this frame.
                    List<String> m_id = new List<string>();
                    m_id.Add("DUMMY");
                    CBBaseCard(0, m_id);
                    m_end_button = false;
                    return;
                }
                //mainobjに対してコールバックの呼び出し
                	switch (m_category)
					{
					case 1:CBBaseCard(1, m_designObj.m_callback_id);break;
					case 2:CBBaseCard(2, m_developObj.m_callback_id);break;
					// The character tab reports category 2 with its own ids, the same category as
					// the develop tab.
					case 3:CBBaseCard(2, m_developCharaObj.m_callback_id);break;
					}
            }
            break;
        }//end switch
        // Common per-frame updates: graphics advance and transitions move during list mode and
        // exit modes alike.
        recipe_base.main();
		recipe_move.update();
		recipe_tag_design.main();
        recipe_tag_design_move.update();
        m_sort_anim.main();
        // Only the state graphic for the current tab's sort choice advances; a value outside 0 to
        // 3 advances none.
        switch (m_index[m_category - 1]) {
        case 0:
            m_sort_state_anim_01.main();
            break;
        case 1:
            m_sort_state_anim_02.main();
            break;
        case 2:
            m_sort_state_anim_03.main();
            break;
        case 3:
            m_sort_state_anim_04.main();
            break;
        }
        if (m_sort_anim_effect_flag == false) {
        	// A tap only starts the press effect; the sort dialog opens once the effect has
        	// finished.
        	if(m_sort_touch.isTouchUp(input) == true) {
                m_sort_anim_effect_flag = true;
	        }
        }
        else {
			m_sort_anim_effect.main();
			if(m_sort_anim_effect.isEnd() == true) {//ソート完了
                // The dialog reports its choice later through this lambda. The lambda reads
                // m_category when it is called, so it sorts whichever tab is selected at that
                // time. -1 is still passed to Sort but leaves the stored choice as it was.
                MenuScene.m_instance.addGGeneObject(new RootSortObject((num) => {
                    switch(m_category) {
                    case 1:
                        m_designObj.Sort(num);
                        break;
                    case 2:
                        m_developObj.Sort(num);
                        break;
                    case 3:
                        m_developCharaObj.Sort(num);
                        break;
                    }
                    if(num != -1) {
                        m_index[m_category - 1] = num;
                    }
                }));
				// The flag is cleared and the effect reset so the button accepts taps again.
				m_sort_anim_effect_flag = false;
				m_sort_anim_effect.reset();
			}
		}
        // Tab handlers: a touch on an unselected tab plays sound effect 4, selects that category,
        // and moves every tab to its selected or unselected sequence.
        if (recipe_tag_design_flag == false) {
            if (recipe_tag_design_touch.isTouchUp(input) == true) {
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
                m_category = 1;
                recipe_tag_design.anim.ChangeSeq(15);
                recipe_tag_develop.anim.ChangeSeq(18);
                recipe_tag_develop_chara.anim.ChangeSeq(44);
                recipe_tag_design_flag = true;
                recipe_tag_develop_flag = false;
                recipe_tag_develop_chara_flag = false;
            }
        }
        recipe_tag_develop.main();
        recipe_tag_develop_move.update();
        if (recipe_tag_develop_flag == false) {
            if (recipe_tag_develop_touch.isTouchUp(input)) {
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
                m_category = 2;
                recipe_tag_design.anim.ChangeSeq(16);
                recipe_tag_develop.anim.ChangeSeq(17);
                recipe_tag_develop_chara.anim.ChangeSeq(44);
                recipe_tag_design_flag = false;
                recipe_tag_develop_flag = true;
                recipe_tag_develop_chara_flag = false;
            }
        }
        recipe_tag_develop_chara.main();
        recipe_tag_develop_chara_move.update();
        if (recipe_tag_develop_chara_flag == false) {
            if (recipe_tag_develop_chara_touch.isTouchUp(input)) {
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
                m_category = 3;
                recipe_tag_design.anim.ChangeSeq(16);
                recipe_tag_develop.anim.ChangeSeq(18);
                recipe_tag_develop_chara.anim.ChangeSeq(43);
                recipe_tag_design_flag = false;
                recipe_tag_develop_flag = false;
                recipe_tag_develop_chara_flag = true;
            }
        }
        // Each list's m_anim_offset.x is set to the panel's x on every frame, including during the
        // transitions.
        if (m_designObj != null) {
            m_designObj.m_anim_offset.x = recipe_base.getPos().x;
        }
        if (m_developObj != null) {
            m_developObj.m_anim_offset.x = recipe_base.getPos().x;
        }
        if (m_developCharaObj != null) {
            m_developCharaObj.m_anim_offset.x = recipe_base.getPos().x;
        }
    }
    public void draw()
    {
        // Draws nothing after the end, while loading, or before mode 2; from mode 2 on,
        // setRecipeData has created the lists.
        if (m_end) {
            return;
        }
        if (m_connect) {
            return;
        }
        if (m_mode < 2) {
            return;
        }

        recipe_tag_design.draw();
        recipe_tag_develop.draw();
        recipe_tag_develop_chara.draw();

        recipe_base.draw();
        m_sort_anim.draw();
        if (m_sort_anim_effect_flag == true) {
            m_sort_anim_effect.draw();
        }
        switch (m_index[m_category - 1]) {
        case 0:
            m_sort_state_anim_01.draw();
            break;
        case 1:
            m_sort_state_anim_02.draw();
            break;
        case 2:
            m_sort_state_anim_03.draw();
            break;
        case 3:
            m_sort_state_anim_04.draw();
            break;
        }

        // Only the selected tab's list is drawn.
        switch(m_category) {
        case 1:
            m_designObj.draw();
            break;
        case 2:
            m_developObj.draw();
            break;
        case 3:
            m_developCharaObj.draw();
            break;
        }
    }
    /**
	 * @breif コールバック設定
	 * @param call[in] コールバックメソッドのアドレス渡し
	 */
	public void setCBBaseCard(RecipesListObject.CB_BaseCard call)
	{
		m_callback = call;
	}
	/**
	 * @breif コールバックメソッド 
	 */
	public void CBBaseCard(int category, List<string> index)
	{
		// The per-category loops have empty bodies; the only change is that category 3 is sent on
		// as 2. If no callback is set, the call has no effect.
		switch(category) {
			case 0:
				break;
			case 1:
				for (int i = 0; i < index.Count; i++) {
				}
				break;
			case 2:
				for (int i = 0; i < index.Count; i++) {
				}
			break;
			case 3:
				category = 2;
				for (int i = 0; i < index.Count; i++) {
				}
			break;
		}
		if( m_callback != null ) m_callback( category, index );
	}
	//! アイテムとキャラルームレベルからItemIDを拾ってこよ
	public static string serchTargetItemID(int targetID, int targetLevel, int targetType, bool upper = false)
    {// targetType 1: UNIT , 2: CHAR , 3: SHIP
        // Among owned entries of the given type with this id and a level of at least targetLevel,
        // picks the level nearest targetLevel, or the farthest when upper is true; ties go to the
        // later entry. Example with targetLevel 5 and levels 4, 7, 6: 4 is skipped, 7 is taken
        // with gap 2, then 6 replaces it with gap 1; with upper, 7 stays. Returns "-1" when
        // nothing matches or the type is unknown.
        string return_itemID = "-1";
        int itemNum = -1;
        int swap = 0;
        bool isUpdate = false;
        switch (targetType)
        {
            case (int)GameParameter.JOINTYPE.JOINTYPE_UNIT:
                for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_units[i].id != targetID)
                    {
                        continue;
                    }

                    if (GlobalDatas.m_userdata.m_units[i].level < targetLevel)
                    {
                        continue;
                    }
                    swap = Math.Abs(GlobalDatas.m_userdata.m_units[i].level - targetLevel);
                    // The itemNum == -1 test takes the first match; when upper is false it is
                    // needed, since -1 >= gap is never true.
                    isUpdate = upper ? itemNum <= swap : itemNum >= swap;
                    if (isUpdate || itemNum == -1)
                    {
                        itemNum = swap;
                        return_itemID = GlobalDatas.m_userdata.m_units[i].m_item_id;
                    }

                }
                break;
            case (int)GameParameter.JOINTYPE.JOINTYPE_CHAR:
                for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_chars[i].id != targetID)
                    {
                        continue;
                    }

                    if (GlobalDatas.m_userdata.m_chars[i].level < targetLevel)
                    {
                        continue;
                    }
                    swap = Math.Abs(GlobalDatas.m_userdata.m_chars[i].level - targetLevel);
                    isUpdate = upper ? itemNum <= swap : itemNum >= swap;
                    if (isUpdate || itemNum == -1)
                    {
                        itemNum = swap;
                        return_itemID = GlobalDatas.m_userdata.m_chars[i].m_item_id;
                    }
                }
                break;
            case (int)GameParameter.JOINTYPE.JOINTYPE_SHIP:
                for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_ships[i].id != targetID)
                    {
                        continue;
                    }

                    if (GlobalDatas.m_userdata.m_ships[i].level < targetLevel)
                    {
                        continue;
                    }
                    swap = Math.Abs(GlobalDatas.m_userdata.m_ships[i].level - targetLevel);
                    isUpdate = upper ? itemNum <= swap : itemNum >= swap;
                    if (isUpdate || itemNum == -1)
                    {
                        itemNum = swap;
                        return_itemID = GlobalDatas.m_userdata.m_ships[i].m_item_id;
                    }
                }
                break;
        }

        return return_itemID;
    }
    /**
    *パーセントと座標指定でFONTの大きさを変更
     *IRes_TextObject
     */
    public static IRes_TextObject resizeTextObject(IRes_TextObject text)
    {
        // Copies the text object and lowers the copy's font.x by 0.1 until the estimated width,
        // characters times font.x, is at most 113; the pos.x terms cancel. Example: 20 characters
        // at 6 give 120, and four steps to 5.6 give 112. Empty text is left unchanged.
        IRes_TextObject return_object = new IRes_TextObject(text.pos, text.scale, text.dir, text.text, text.color, text.font, text.anchor);
        float lengh = return_object.text.Length * return_object.font.x;
        while (text.pos.x + 113 < lengh + text.pos.x)
        {
            return_object.font.x -= 0.1f;
            lengh = return_object.text.Length * return_object.font.x;        
        }
        return return_object;
    }
    /**
     * 文字を時間に変換
     */
    public static DateTime convertTime(string time = null)
    {
        // Expects the fixed layout yyyy-MM-dd HH:mm:ss and reads fields by position only, so
        // separators are not checked. Null or any other length falls back to the fixed time in the
        // code. Non-digit fields throw from int.Parse, and impossible values throw from the
        // DateTime constructor.
        if (time == null)
        {
            time = "1970-01-01 00:00:00";
        }
        else if (time.Length != 19)
        {
            time = "1970-01-01 00:00:00";
        }
        
        return new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(5, 2)), int.Parse(time.Substring(8, 2)), int.Parse(time.Substring(11, 2)), int.Parse(time.Substring(14, 2)), int.Parse(time.Substring(17, 2))); ;
    }

    /**
     * レシピ解放期間が終了しているかを取得
     * true 表示可能 false 期限ぎれ
     */
    public static bool checkRecipesPeriod(string start_time, string end_time)
    {
        // True only while the local time is before the end time and before the start plus two
        // months. Example: a start ten weeks ago fails the second test even if the end is far
        // away. Null or malformed strings become the long-past fallback time, so they give false.
        TimeSpan checkSpan;
        checkSpan = new TimeSpan();
        DateTime now = System.DateTime.Now;
        DateTime s_time = convertTime(start_time);
        DateTime e_time = convertTime(end_time);
        checkSpan = e_time - now;
        if (checkSpan.TotalSeconds < 0)
        {
            return false;
        }
        // The copy has the same fields as s_time. AddMonths keeps the day, unless the target month
        // is shorter, where it uses that month's last day.
        DateTime m_time = new DateTime(s_time.Year, s_time.Month, s_time.Day, s_time.Hour, s_time.Minute, s_time.Second);
        m_time = m_time.AddMonths(2);
        checkSpan = m_time - now;
        if (checkSpan.TotalSeconds < 0)
        {
            return false;
        }
        return true;
    }

    /**
     * 見出し新を取得
     * true 表示可能 false 期限ぎれ
     */
    public static bool checkRecipesNew(string start_time)
    {
        // True while the local time is within one month after the start; a start five weeks ago
        // gives false.
        TimeSpan checkSpan;
        checkSpan = new TimeSpan();
        DateTime now = System.DateTime.Now;
        DateTime s_time = convertTime(start_time);
        DateTime m_time = new DateTime(s_time.Year, s_time.Month, s_time.Day, s_time.Hour, s_time.Minute, s_time.Second);
        m_time = m_time.AddMonths(1);
        checkSpan = m_time - now;
        if (checkSpan.TotalSeconds < 0)
        {
            return false;
        }        
        return true;
    }
    /**
     * 期限文字を取得
     */
    public static string getPeriod(int ey, int em, int ed)
    {
        // An end date more than ten years after now returns the no-limit text. Otherwise the date
        // is shown as year, month and day with their unit characters and no zero padding. Invalid
        // values throw from the DateTime constructor.
        DateTime now = System.DateTime.Now;
        DateTime dt = new DateTime(ey, em, ed);
        now = now.AddYears(10);
        if ((dt - now).TotalSeconds > 0)
        {
            return "無期限";
        }
        return ey.ToString() + "年" + em.ToString() + "月" + ed.ToString() + "日";
    }
    /**
     * 期限文字を取得
     */
    public static bool getPeriod(DateTime end)
    {
        // Same ten-year test as above: true means the end date counts as having no limit.
        DateTime now = System.DateTime.Now;        
        now = now.AddYears(10);
        if ((end - now).TotalSeconds > 0)
        {
            return true;
        }
        return false;
    }
    internal NetworkThreadObject createLoadMasterDataDevelopThread(bool dummy = true)
	{
		// Fetches develop master data. Every entry goes into DataBaseDevlop.m_devlopInfoList and
		// is also routed by unit_id with exclusive bounds: 20000000 to 30000000 to warships,
		// 30000000 to 40000000 to units, 40000000 to 50000000 to characters. For example, 30000001
		// goes to units, while exactly 30000000 goes to none.
		return new NetworkThreadObject(() => {
			PrilaLio.GameConnectProt.get_all_master_develop_Q p = new PrilaLio.GameConnectProt.get_all_master_develop_Q();
            return p;
		}, m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) => {
			// A null result returns without clearing m_connect; the finished loop and the error
			// path both clear it.
			if(r == null) {
				return;
			}
            PrilaLio.GameConnectProt.get_all_master_develop_R res = (PrilaLio.GameConnectProt.get_all_master_develop_R)r;
            // The three develop tables and the info list are emptied first, so they hold only this
            // response's entries.
            DataBaseUnit.developdata_reset();
            DataBaseWarShip.developdata_reset();
            DataBaseChara.developdata_reset();
			DataBaseDevlop.m_devlopInfoList.Clear();
			for(int i = 0; i < res.master.Length; i++) {
                if (res.master[i].unit_id > 30000000 && res.master[i].unit_id < 40000000)
                {
                    DataBaseUnit.developdata_set(res.master[i]);
                }
                else if (res.master[i].unit_id > 20000000 && res.master[i].unit_id < 30000000)
                {
                    DataBaseWarShip.developdata_set(res.master[i]);
                }
                else if (res.master[i].unit_id > 40000000 && res.master[i].unit_id < 50000000)
                {
                    DataBaseChara.developdata_set(res.master[i]);
                }
				var data = DataBaseDevlop.DevlopInfo.createObject(res.master[i]);
                DataBaseDevlop.m_devlopInfoList.Add(data);
			}
			m_connect = false;
		}), m_manager.createErrorCall(() => {
			m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

    private NetworkThreadObject createLoadMasterDataLimitBrakThread(bool dummy = true)
	{
		// Fetches limit-break master data and sorts res.num entries by target_id, testing the
		// highest threshold first: above 40000000 goes to characters, above 30000000 to the MS
		// list, above 20000000 to ships; 20000000 or less is dropped. Only the error path clears
		// m_connect.
		return new NetworkThreadObject(() => {
			PrilaLio.GameConnectProt.get_all_master_super_limit_break_Q p = new PrilaLio.GameConnectProt.get_all_master_super_limit_break_Q();
            return p;
		}, m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) => {
			if(r == null) {
				return;
			}
            PrilaLio.GameConnectProt.get_all_master_super_limit_break_R res = (PrilaLio.GameConnectProt.get_all_master_super_limit_break_R)r;
			DataBaseLimitBreak.clear();
			for(int i = 0; i < res.num; i++) {
				var data = DataBaseLimitBreak.LimitBreakInfo.createObject(res.master[i]);
                if(res.master[i].target_id > 40000000)
                {
                    DataBaseLimitBreak.m_limitBreakInfoListCHAR.Add(data);
                }
                else if(res.master[i].target_id > 30000000)
                {
                    DataBaseLimitBreak.m_limitBreakInfoListMS.Add(data);
                }
                else if(res.master[i].target_id > 20000000)
                {
                    DataBaseLimitBreak.m_limitBreakInfoListSHIP.Add(data);
                }
			}
		}), m_manager.createErrorCall(() => {
			m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

    private NetworkThreadObject createLoadMasterDataDesignThread(bool dummy = true)
    {
		// When DataBaseManager.isLoad_Master reports false for the design table at the saved
		// master version, the setup returns null instead of a request.
		return new NetworkThreadObject(() => {
			if(!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.DESIGN_DB)) {
				return null;
			}
            PrilaLio.GameConnectProt.get_all_master_design_Q p = new PrilaLio.GameConnectProt.get_all_master_design_Q();
            return p;
		}, MenuScene.m_instance.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase _result) => {
			if(_result == null) {
				return;
			}  
            PrilaLio.GameConnectProt.get_all_master_design_R res = (PrilaLio.GameConnectProt.get_all_master_design_R)_result;
			// The table is cleared and refilled from the first res.num entries, then the version
			// is recorded through updateVersion. This success path leaves m_connect unchanged;
			// only the error path here clears it.
			DataBaseDesign.clear();
			for(int i = 0; i < res.num; i++) {
				var data = DataBaseDesign.DesignInfo.createObject(res.design_master[i]);
				DataBaseDesign.m_designInfoList.Add(data);
			}
			DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.DESIGN_DB);
		}), MenuScene.m_instance.createErrorCall(() => {
			m_connect = false;
		}), dummy, 200, 0, true, string.Empty);
    }

    public NetworkThreadObject CreateLoadBuildingEventInfo()
	{
		NetworkThreadObject.connectSetup input = delegate
		{
			// No request is built when no building event is in session; m_connect is cleared in
			// that case.
			if (!GMenu_MainMenu.eventInfo.IsBuildingEventInSession())
			{
				m_connect = false;
				return null;
			}
            return new PrilaLio.GameConnectProt.get_build_event_Q
			{
				user_id = LocalSaveData.getUserID(),
				event_id = GMenu_MainMenu.eventInfo.buildingEventId
			};
		};
		// Every branch of this handler clears m_connect.
		NetworkThreadObject.connectSuccess success = delegate(PrilaLio.GameConnect.GssProtocolBase _result)
		{
			if (_result == null)
			{
				m_connect = false;
				return;
			}
            PrilaLio.GameConnectProt.get_build_event_R get_build_event_R = _result as PrilaLio.GameConnectProt.get_build_event_R;
			if (get_build_event_R.success != 1)
			{
				m_connect = false;
			}
			else
			{
				if (get_build_event_R.accum_point_list != null)
				{
					// The point strings are parsed as long, with null entries read as 0; a
					// non-numeric string throws from long.Parse.
					DevelopTopWindow.m_build_points = get_build_event_R.accum_point_list.Select((string x) => long.Parse(x ?? "0")).ToList();
				}
				m_connect = false;
			}
		};
		MenuScene.addCallback error = delegate
		{
			m_connect = false;
		};
        return new NetworkThreadObject(input, MenuScene.m_instance.createSuccessCall(success), MenuScene.m_instance.createErrorCall(error), false, 200, 0, true, string.Empty);
	}

}
