/*
 * Drives a quest selection screen built from three child views: a series logo strip, a quest list
 * and a series image. init() has setupStageInfo turn stage definitions and save records into a
 * per-stage state list. It then groups those stages by series (stage id divided by 1000), sorts
 * them, and creates the views plus five slide animations. main() runs every frame: it plays the
 * shared in/out animation while holding back input, rebuilds the list behind a slide when the logo
 * selection changes, and hands control to the next scene. setEndMode, restart and isEnd steer and
 * observe the in/out animation through the shared waitAnime, mode and end flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using IRes;
using static PrilaLio.GameConnectProt;

public class QuestSelectObject
{
    /// <summary>
    /// Display state of one stage. setupStageInfo maps save flags 1 to 4 to OPEN, ACTIVE, CLEAR and
    /// HARDCLEAR and derives CLOSE; setupList turns each state into the list's active, clear,
    /// hard-clear and free flags.
    /// </summary>
    private enum STATE
    {
        NONE,
        OPEN,
        ACTIVE,
        CLEAR,
        CLOSE,
        HARDCLEAR
    };
    /// <summary>
    /// One stage definition with its state; init collects these into one list per series in param.
    /// </summary>
    private class StagePack
    {
        public STATE state = STATE.NONE;
        public stage_info_base_param param = null;
        public StagePack(STATE s , stage_info_base_param p)
        {
            state = s;
            param = p;
        }
    }
    /// <summary>
    /// A stage id with its state, the element of m_state built by setupStageInfo before the
    /// definitions are looked up.
    /// </summary>
    private class StageKey
    {
        public STATE state = STATE.NONE;
        public string param = null;
        public StageKey(string p , STATE s)
        {
            state = s;
            param = p;
        }
    }
    /// <summary>
    /// A series number with the smallest stage id found for it, used by setupStageInfo so each
    /// series' first quest gets a state.
    /// </summary>
    private class StageTop
    {
        public int id = 0;
        public string offset = null;
        public StageTop(int _id , string _offset)
        {
            id = _id;
            offset = _offset;
        }
    }


    protected QuestLogoList logo = null;
    protected QuestList list = null;
    protected QuestImageList image = null;
    /// <summary>
    /// Start positions for the views; init's animations move these nodes, and main copies their
    /// positions into the views every frame.
    /// </summary>
    public IRes_Object logo_Node = new IRes_Object(
		new IRes.Math.Vector3( 0 , -100 , 0 ) , new IRes.Math.Vector3( 1.0f , 1.0f , 1.0f ) , 0.0f );
	public IRes_Object list_Node = new IRes_Object(
		new IRes.Math.Vector3( 720 , 0 , 0 ) , new IRes.Math.Vector3( 1.0f , 1.0f , 1.0f ) , 0.0f );
	public IRes_Object image_Node = new IRes_Object(
		new IRes.Math.Vector3( 500 , 0 , 0 ) , new IRes.Math.Vector3( 1.0f , 1.0f , 1.0f ) , 0.0f );
    public IRes_Object list_Node2 = new IRes_Object(
		new IRes.Math.Vector3( 130 , 500 , 0 ) , new IRes.Math.Vector3( 1.0f , 1.0f , 1.0f ) , 0.0f );

    /// <summary>
    /// Built in init. logo_Anime, list_Anime, list_Anime2 and image_Anime form the in/out animation
    /// and always play together; list_AnimeHigh is the list slide used when the series changes.
    /// </summary>
    public IRes_TransAnimeObject logo_Anime = null;
	public IRes_TransAnimeObject list_Anime = null;
    public IRes_TransAnimeObject list_Anime2 = null;
	public IRes_TransAnimeObject list_AnimeHigh = null;
	public IRes_TransAnimeObject image_Anime = null;
	/// <summary>
	/// main moves this from 1 to 2 when the first list slide ends, rebuilding the list, then to 3
	/// and back to 0 when the second ends; any nonzero value also blocks input.
	/// </summary>
	protected byte listAnimetion = 0;//0:no 1:impact 2:set

    /// <summary>
    /// True while an in/out run is pending or playing; it starts true, so the first main calls play
    /// the entrance.
    /// </summary>
    protected bool waitAnime = true;
    protected System.Threading.Thread thread = null;

    /// <summary>
    /// Holds the last value of logo.getSellectIndex(); main compares against it to notice a changed
    /// series selection.
    /// </summary>
    protected int select_index = -1;//イメージ切り替えのリスナー
    /// <summary>
    /// Stage definitions and save records stored by the parameterised createObject and read by init
    /// and setupList.
    /// </summary>
    protected stage_info_base_param[] m_param = null;
    protected stage_save_data[] m_save = null;
    protected string m_stage = null;

    /// <summary>
    /// Handed to the list or quest when a quest starts the next scene.
    /// </summary>
    public get_quest_player_num_R player_data;
    
    /// <summary>
    /// After setupStageInfo, holds the ids of kept stages that no kept stage names as
    /// free_stage_id1 or free_stage_id2.
    /// </summary>
    protected List<string> freeIdList = new List<string>();

    public QuestSelectObject()
    {
        
    }
    /// <summary>
    /// Series name table loaded by loadDataBase; setupList reads it for closed quests, so it must
    /// be loaded before then.
    /// </summary>
    protected static IResXmlReader.ReadData m_data = null;

    /// <summary>
    /// Needs m_param and m_save from the parameterised createObject. Clears param first, so calling
    /// it again rebuilds the groups from scratch.
    /// </summary>
    public void init()
    {
        param.Clear();
        setupStageInfo(m_param , m_save);
        // Group states by series: stage 5012 belongs to series 5 and is appended to the group
        // whose first entry is in series 5, or to a new group. States whose id has no stage
        // definition are skipped.
        for (int i = 0; i < m_state.Count; ++i)
        {
            string key = m_state[i].param;
            stage_info_base_param b = serachObject(m_param, key);
            if (b == null)
            {
                continue;
            }
            int num = int.Parse(b.id) / 1000;
            bool newf = true;
            int paramID = -1;
            for (int num2 = 0; num2 < param.Count; num2++)
            {
                if (param[num2].Count != 0)
                {
                    if ((int.Parse(param[num2][0].param.id) / 1000) == num)
                    {
                        paramID = num2;
                        newf = false;
                        break;
                    }
                }
            }
            if (newf)
            {
                param.Add(new List<StagePack>());
                paramID = (param.Count - 1);
            }
            param[paramID].Add(new StagePack(m_state[i].state, b));
        }
        // Sort quests in each group by numeric id, then sort groups by their first id, so groups
        // end up in ascending series order; groups starting at 5001 and 2001 swap places.
        for (int index = 0; (index < param.Count); ++index)
        {
            param[index].Sort((StagePack p1 , StagePack p2) =>
                {
                    int i1 = int.Parse(p1.param.id);
                    int i2 = int.Parse(p2.param.id);
                    if (i1 == i2)
                    {
                        return 0;
                    }
                    return (i1 > i2 ? 1 : -1);
                });
        }
        param.Sort((List<StagePack> p1 , List<StagePack> p2) =>
        {
            int i1 = int.Parse(p1[0].param.id);
            int i2 = int.Parse(p2[0].param.id);
            if (i1 == i2)
            {
                return 0;
            }
            return (i1 > i2 ? 1 : -1);
        });
        // No group has series 0 here, so setupList takes 0 as a group position and shows the first
        // group.
        list = QuestList.createObject();
        setupList(0);

        // The logo and image views receive the first stage id of every group, in group order.
        List<int> idxList = new List<int>();
        for (int num29 = 0; (num29 < param.Count); ++num29)
        {
            idxList.Add(int.Parse(param[num29][0].param.id));
        }
        logo = QuestLogoList.createObject(idxList.ToArray());
        image = QuestImageList.createObject(idxList.ToArray());

        // --------------------------
        logo_Anime = new IRes_TransAnimeObject(
            IRes_Animetion.PlayType.Normal ,
            GameParameter.move_speed ,
            logo_Node ,
            0 ,
            new float[]{ 0 , 30 } ,
            new Vector3[]{ 
				new Vector3() { x=0 , y=-100 , z=0 } ,
				new Vector3() { x=0 , y=0 , z=0 }
			} );
        
        // Slides the list from x 720 to x 240 at y 90, keyed at 0 and 30; list_AnimeHigh uses the
        // same node along the reverse path, keyed at 0 and 15.
        list_Anime = new IRes_TransAnimeObject(
            IRes_Animetion.PlayType.Normal ,
            GameParameter.move_speed ,
            list_Node ,
            0 ,
            new float[] { 0, 30 } ,
            new Vector3[] { 
				new Vector3() { x=720 , y=90 , z=0 } ,
				new Vector3() { x=240 , y=90 , z=0 }
			} );

        list_AnimeHigh = new IRes_TransAnimeObject(
            IRes_Animetion.PlayType.Normal ,
            GameParameter.move_speed ,
            list_Node ,
            0 ,
            new float[] { 0, 15 } ,
            new Vector3[] { 
				new Vector3() { x=240 , y=90 , z=0 } ,
				new Vector3() { x=720 , y=90 , z=0 }
			} );

        // --------------------------
        image_Anime = new IRes_TransAnimeObject(
            IRes_Animetion.PlayType.Normal ,
            GameParameter.move_speed ,
            image_Node ,
            0 ,
            new float[]{ 0 , 30 } ,
            new Vector3[]{ 
				new Vector3() { x=-500 , y=0 , z=0 } ,
				new Vector3() { x=0 , y=0 , z=0 }
			} );
        
        // --------------------------
        list_Anime2 = new IRes_TransAnimeObject(
            IRes_Animetion.PlayType.Normal ,
            GameParameter.move_speed ,
            list_Node2 ,
            0 ,
            new float[]{ 0 , 30 } ,
            new Vector3[]{ 
				new Vector3() { x=130 , y=500 , z=0 } ,
				new Vector3() { x=130 , y=410 , z=0 }
			} );

        // Start in sync with the logo so the first main call does not treat the initial selection
        // as a change.
        select_index = logo.getSellectIndex();
    }

    //プレイヤーのデータを設定したときに最初に呼ばれます(入力停止時に使用)
    public void setQuest(string stage_id)
    {
        // Ids are parsed as integers, so a non-numeric id throws. Any other id selects its series
        // (5012 selects series 5) and scrolls the list to that quest; a series with no group
        // leaves the view unchanged.
        if (stage_id != null)
        {
            // "63000" selects series 63 directly when the list holds it, without scrolling the
            // list to a quest.
            if (stage_id == "63000")
            {
                int i = int.Parse(stage_id) / 1000;
                if (i == -1 || !param.Exists((p) => (int.Parse(p[0].param.id) / 1000) == i))
                {
                    return;
                }
                setupList(i);
                logo.setSelect(i);
                image.setIndex(i);
            }
            else
            {
                int m = int.Parse(stage_id) / 1000;
                if (m == -1)
                {
                    return;
                }
                for (int j = 0; j < param.Count; ++j)
                {
                    if ((int.Parse(param[j][0].param.id) / 1000) == m)
                    {
                        setupList(m);
                        logo.setSelect(m);
                        image.setIndex(m);
                        list.setQuestOffset(stage_id);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Selects the series like setQuest, also refreshing all images and syncing select_index so
    /// main starts no list slide, then asks the quest to start the next scene. Returns false for
    /// null, an unknown series or a quest the list cannot find; otherwise returns the quest's
    /// nextSceneGo result.
    /// </summary>
    public bool goToQuest(string go_stage_id)
    {
        if (go_stage_id != null)
        {
            int k = int.Parse(go_stage_id) / 1000;
            if (k == -1)
            {
                return false;
            }
            for (int j = 0; j < param.Count; ++j)
            {
                if ((int.Parse(param[j][0].param.id) / 1000) == k)
                {
                    setupList(k);
                    logo.setSelect(k);
                    image.setIndex(k);
                    image.setIndexUpdateAll();
                    select_index = logo.getSellectIndex();
                    QuestOneObject obj1 = list.getQuestInfo(go_stage_id);
                    if (obj1 == null)
                    {
                        go_stage_id = null;
                        return false;
                    }
                    list.setQuestOffset(go_stage_id);
                    return obj1.nextSceneGo(player_data);
                }
            }
        }
        return false;
    }

    //SelectSceneのUpdate()から毎回呼ばれます
    public virtual void main(IResInput input)
    {
        // Guerrilla and raid boss timers advance every frame, even while input is held back.
        Guerrilla.Drawer.TimeUpdate();
        RaidBossTimeObject.Drawer.TimeUpdate();
        IResInput _input = input;
        // While any of the four in/out animations runs, step all four and swap in an empty input
        // so the views ignore touches.
        if (waitAnime)
        {
            if (!logo_Anime.isEnd() || !list_Anime.isEnd() || !list_Anime2.isEnd() || !image_Anime.isEnd())
            {
                logo_Anime.update();
                list_Anime.update();
                list_Anime2.update();
                image_Anime.update();
                _input = new IResInput();
            }
            else
            {
                waitAnime = false;
                // When all four finish, flip their mode, judged by image_Anime, and clear end so
                // the next run plays the other way. After setEndMode's mode 1 this returns them to
                // mode 0, which isEnd checks.
                logo_Anime.mode = list_Anime.mode = list_Anime2.mode = image_Anime.mode = (image_Anime.mode == 1 ? 0 : 1);
                logo_Anime.end = list_Anime.end = list_Anime2.end = image_Anime.end = false;
            }
        }

		// Series change slide: each time list_AnimeHigh ends, its mode flips and listAnimetion
		// advances. At 2 the list is rebuilt for the new selection between the two runs; at 3 the
		// cycle stops.
		if ( listAnimetion != 0 ) {
			if ( list_AnimeHigh.isEnd() ) {
				list_AnimeHigh.mode = ( list_AnimeHigh.mode == 1 ? 0 : 1 );
				list_AnimeHigh.end = false;
				listAnimetion ++;
				if ( listAnimetion == 2 ) {
					setupList(select_index);
				}
				else if ( listAnimetion >= 3 ) {
					listAnimetion = 0;
				}
			}
			else {
				list_AnimeHigh.update();
			}
		}

        logo.pos.set(logo_Node.pos.x, logo_Node.pos.y, logo_Node.pos.z);
        list.pos.set( list_Node.pos.x , list_Node.pos.y , list_Node.pos.z );
        list.pos2.set( list_Node2.pos.x , list_Node2.pos.y , list_Node2.pos.z );
        image.pos.set(image_Node.pos.x, image_Node.pos.y, image_Node.pos.z);
		
        // Hold back input while the image scrolls, the list slides, or the list waits or is about
        // to leave.
        if ( image.isScroll() || listAnimetion != 0 || list.isWaitInput() || list.isNextScene() ) {
            _input = new IResInput();
        }

        // Leaving restarts the in/out animation and lets the menu scene drive this object: its
        // callback calls main with empty input and reports done once waitAnime clears. The method
        // returns before the child views run.
        if ( list.isNextScene() ) {
            waitAnime = true;
            if ( list.isNextScene() ) {
                list.nextScene(player_data);
                MenuScene.m_instance.m_endAnimeCallback = new MenuScene.IsEndAnime(() =>
                {
                    main(new IResInput());
                    if (!waitAnime)
                    {
                        return true;
                    }
                    return false;
                });
                return;
            }
        }
        // A new logo selection moves the image and starts the list slide; the list itself is
        // rebuilt later, at listAnimetion 2.
        if ( select_index != logo.getSellectIndex() ) {
            image.setIndex( logo.getSellectIndex() );
            select_index = logo.getSellectIndex();
			listAnimetion = 1;
        }
        // Children run after every check, so they see the possibly emptied input.
        logo.main(_input);
        list.main( _input);
        image.main(_input);
    }

    //SelectSceneのDraw()から毎回呼ばれます
    public void draw()
    {
        image.draw();
        logo.draw();
        list.draw();
    }

    /// <summary>
    /// index is first read as a series number; if no group has that series, it is used directly as
    /// a group position.
    /// </summary>
    public void setupList( int index )
    {
        List<stage_info_base_param> arr1 = new List<stage_info_base_param>();
        List<bool> clearTables = new List<bool>();
        List<bool> activeTables = new List<bool>();
        List<bool> freeTables = new List<bool>();
        List<string> freeComment = new List<string>();
        List<bool> hardclearTables = new List<bool>();
        for (int num = 0; num < param.Count; num++)
        {
            if ((int.Parse(param[num][0].param.id) / 1000) == index)
            {
                index = num;
                break;
            }
        }
        // State to flags: NONE and OPEN are active and free, ACTIVE is active only, CLEAR is
        // active and cleared, HARDCLEAR is active, cleared and hard-cleared, and CLOSE sets none.
        for (int j = 0; j < param[index].Count; ++j)
        {
            arr1.Add(param[index][j].param);
            if (param[index][j].state == STATE.NONE)
            {
                activeTables.Add(true);
                clearTables.Add(false);
                hardclearTables.Add(false);
                freeTables.Add(true);
            }
            else if (param[index][j].state == STATE.OPEN)
            {
                activeTables.Add(true);
                clearTables.Add(false);
                hardclearTables.Add(false);
                freeTables.Add(true);
            }
            else if (param[index][j].state == STATE.ACTIVE)
            {
                activeTables.Add(true);
                clearTables.Add(false);
                hardclearTables.Add(false);
                freeTables.Add(false);
            }
            else if (param[index][j].state == STATE.CLOSE)
            {
                activeTables.Add(false);
                clearTables.Add(false);
                hardclearTables.Add(false);
                freeTables.Add(false);
            }
            else if (param[index][j].state == STATE.CLEAR)
            {
                activeTables.Add(true);
                clearTables.Add(true);
                hardclearTables.Add(false);
                freeTables.Add(false);
            }
            else if (param[index][j].state == STATE.HARDCLEAR)
            {
                activeTables.Add(true);
                clearTables.Add(true);
                hardclearTables.Add(true);
                freeTables.Add(false);
            }

			// For a closed quest, find the first stage in m_param that names it as free_stage_id1
			// or free_stage_id2 and describe clearing that stage. Its series picks the name key,
			// with 63 read as 98, and id % 1000 gives the quest number; unlocker 5012 yields key
			// SL/ID5 and quest 12.
			if ( ! activeTables[activeTables.Count-1] ) {
                for (int i = 0; i < m_param.Length; ++i)
                {
                    if (m_param[i].free_stage_id1 == param[index][j].param.id ||
                        m_param[i].free_stage_id2 == param[index][j].param.id)
                    {
                        int why = int.Parse(m_param[i].id) / 1000;
                        if (why == 63)
                        {
                            why = 98;
                        }
                        else if (why == 99)
                        {
                            why = 99;
                        }

                        freeComment.Add("「" + m_data.getData("SL/ID" + why) + " クエスト" + (int.Parse(m_param[i].id) % 1000) + "」をクリア");
                        break;
                    }
                }
            }
            else {
                // Active quests get an empty comment so the comment array stays aligned with the
                // flag arrays.
                freeComment.Add(string.Empty);
            }
        }
        list.setup(arr1.ToArray(), clearTables.ToArray(), freeTables.ToArray(), activeTables.ToArray(), freeComment.ToArray() , hardclearTables.ToArray());
    }

    //生成(事前にQuestManager.initialize()を呼んでください)
    public static QuestSelectObject createObject()
    {
        // Fills in fixed id lists for the logo and image; unlike init, it sets no stage data and
        // builds no animations.
        QuestSelectObject obj1 = new QuestSelectObject();
        {
            obj1.list = QuestList.createObject();
            obj1.logo = QuestLogoList.createObject(new int[11] { 1001, 2002, 3003, 4004, 5005, 6006, 7007, 8008, 9009, 10010, 11011 });
			obj1.image = QuestImageList.createObject(new int[11] { 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1008, 1009, 1010, 1011 });
        }
		return obj1;
    }

    //モードを設定する (isEndを判定してから使用してください)(入力停止時に使用)
    public void setEndMode()
    {	
        // Arms the exit: main plays the four in/out animations in mode 1, then flips them to mode
        // 0 and clears waitAnime, which is when isEnd starts returning true.
        waitAnime = true;
        end = true;
        logo_Anime.mode = list_Anime.mode = list_Anime2.mode = image_Anime.mode = 1;
        logo_Anime.end = list_Anime.end = list_Anime2.end = image_Anime.end = false;
    }

    /// <summary>
    /// Set by setEndMode and cleared by restart; isEnd reports it only once the in/out animation
    /// has settled.
    /// </summary>
    protected bool end = false;
    //終わっているか

    public virtual bool isEnd()
    {
        // Settled means no pending run, all four in mode 0 and none flagged ended, which holds
        // after a mode-1 run has finished and been flipped back.
        if ( !waitAnime && logo_Anime.mode == 0 && list_Anime.mode == 0 && list_Anime2.mode == 0 && image_Anime.mode == 0
            && !logo_Anime.end && !list_Anime.end && !list_Anime2.end && !image_Anime.end)
        {
            return end;
        }
        return false;
    }

    /// <summary>
    /// True once the current in/out run has finished.
    /// </summary>
    public bool isInOutEnd()
    {
        return !waitAnime;
    }

    /// <summary>
    /// Replays the entrance: all four in mode 0, a run pending and the exit flag cleared.
    /// </summary>
    public void restart()
    {
        waitAnime = true;
        logo_Anime.mode = list_Anime.mode = list_Anime2.mode = image_Anime.mode = 0;
        logo_Anime.end = list_Anime.end = list_Anime2.end = image_Anime.end = false;
        end = false;
    }

    public bool isNext()
    {
        return list.isNextScene();
    }

    /// <summary>
    /// Builds m_state, one entry per stage to show. Later steps only add ids not already present,
    /// so an earlier step's state wins; a saved CLEAR stage is never overwritten by CLOSE.
    /// </summary>
    public void setupStageInfo(stage_info_base_param[] _param, stage_save_data[] _save)
    {
        this.m_state = new List<StageKey>();
        freeIdList = new List<string>();
        List<StageTop> topQuests = new List<StageTop>();
        List<stage_info_base_param> clearparam = new List<stage_info_base_param>();
        List<stage_save_data> clearsave = new List<stage_save_data>();
        foreach (stage_save_data d in _save)
        {
            clearsave.Add(d);
        }
        
        // A stage is dropped if its id is 99000 or above and its first matching save has
        // stage_free_flag 0, if its series is 88, 77, 83 or 73, or if it is type 3 and no
        // guerrilla event is running or the event has no object for it.
        foreach (stage_info_base_param pp in _param)
        {
            stage_save_data save = clearsave.Find((sp) => { return sp != null && sp.stage_id == pp.id; });
            int num = int.Parse(pp.id);
            if (num >= 99000 && save != null && save.stage_free_flag == 0)
            {
                continue;
            }
            int num2 = num / 1000;
            if (num2 == 88)
            {
                continue;
            }
            if ((num2 == 77))
            {
                continue;
            }
            if ((num2 == 83))
            {
                continue;
            }
            if ((num2 == 73))
            {
                continue;
            }
            if (pp.type == 3)
            {
                if ( ! Guerrilla.Connect.isGuerrilla )
                {
                    continue;
                }
                if (Guerrilla.Connect.getObject(pp.id , 0 , 0) == null)
                {
                    continue;
                }
            }
            clearparam.Add(pp);
        }
        _param = clearparam.ToArray();

        // Keep only non-null save records whose stage survived the filter; a record that throws is
        // reported and skipped.
        List<stage_save_data> tempsave = new List<stage_save_data>();
        for (int j = 0; j < _save.Length; ++j)
        {
            try
            {
                if (_save[j] == null)
                {
                    continue;
                }
                stage_info_base_param save = clearparam.Find((sp) => { return sp.id == _save[j].stage_id; });
                if (save == null)
                {
                    continue;
                }
                tempsave.Add(_save[j]);
            }
            catch (Exception e)
            {
                ZenleVo.PsUtility.PrintStackTrace(e);
            }
        }
        _save = tempsave.ToArray();


        // Record the smallest id per series, compared numerically: ids 5003, 5001, 5002 leave
        // series 5 with offset 5001.
        for (int i = 0; i < _param.Length; ++i)
        {
            bool newf = true;
            for (int j = 0; (j < topQuests.Count); ++j)
            {
                if (topQuests[j].id == (int.Parse(_param[i].id) / 1000))
                {
                    if (int.Parse(topQuests[j].offset) > int.Parse(_param[i].id))
                    {
                        topQuests[j].id = (int.Parse(_param[i].id) / 1000);
                        topQuests[j].offset = _param[i].id;
                        newf = false;
                        break;
                    }
                    newf = false;
                }
            }
            if (newf)
            {
                topQuests.Add(new StageTop((int.Parse(_param[i].id) / 1000), _param[i].id));
            }
        }

        // Collect every unlock target that is not null, empty or "0", then keep as freeIdList only
        // the stages that no stage unlocks.
        for (int k = 0; (k < _param.Length); ++k)
        {
            if ((_param[k].free_stage_id1 != null && (_param[k].free_stage_id1 != "0") && (_param[k].free_stage_id1 != string.Empty)))
            {
                freeIdList.Add(_param[k].free_stage_id1);
            }
            if ((_param[k].free_stage_id2 != null && (_param[k].free_stage_id2 != "0") && (_param[k].free_stage_id2 != string.Empty)))
            {
                freeIdList.Add(_param[k].free_stage_id2);
            }
        }
        
        List<string> newFreeIdList = new List<string>();
        for (int l = 0; l < _param.Length; ++l)
        {
            if (freeIdList.Find((t) => (t == _param[l].id)) == null)
            {
                newFreeIdList.Add(_param[l].id);
            }
        }
        freeIdList = newFreeIdList;
        // Saved flags 1 to 4 give OPEN, ACTIVE, CLEAR and HARDCLEAR; flag 0 and other values add
        // nothing.
        for (int m = 0; m < _save.Length; ++m)
        {
            if ((_save[m].stage_free_flag == 0))
            {
            }
            else if ((_save[m].stage_free_flag == 1))
            {
                this.m_state.Add(new StageKey(_save[m].stage_id, STATE.OPEN));
            }
            else if ((_save[m].stage_free_flag == 2))
            {
                this.m_state.Add(new StageKey(_save[m].stage_id, STATE.ACTIVE));
            }
            else if ((_save[m].stage_free_flag == 3))
            {
                this.m_state.Add(new StageKey(_save[m].stage_id, STATE.CLEAR));
            }
            else if ((_save[m].stage_free_flag == 4))
            {
                this.m_state.Add(new StageKey(_save[m].stage_id, STATE.HARDCLEAR));
            }
        }

        // Stages unlocked by a cleared or hard-cleared saved stage become OPEN. cnt is taken
        // before the loop, so entries added here are not expanded in turn.
        int cnt = m_state.Count;
        for (int n = 0; (n < cnt); ++n)
        {
            string nowid = m_state[n].param;
            if ((this.m_state[n].state == STATE.CLEAR || this.m_state[n].state == STATE.HARDCLEAR))
            {
                stage_info_base_param p = serachObject(_param, nowid);
                if (p == null)
                {
                    continue;
                }
                // Only null targets are skipped here; an id with no stage definition is dropped
                // later, when init cannot look it up.
                if (p.free_stage_id1 != null && (m_state.Find((k) => k.param == p.free_stage_id1) == null))
                {
                    m_state.Add(new StageKey(p.free_stage_id1, STATE.OPEN));
                }
                if (p.free_stage_id2 != null && (m_state.Find((k) => k.param == p.free_stage_id2) == null))
                {
                    m_state.Add(new StageKey(p.free_stage_id2, STATE.OPEN));
                }
            }
        }
        // Stages that nothing unlocks start OPEN.
        for (int i = 0; i < freeIdList.Count; ++i)
        {
            if (m_state.Find((k) => k.param == freeIdList[i]) == null)
            {
                m_state.Add(new StageKey(freeIdList[i], STATE.OPEN));
            }
        }
        // Targets of every OPEN or ACTIVE stage so far, including those just added, that still
        // lack a state become CLOSE, so the next locked step is listed.
        cnt = m_state.Count;
        for (int o = 0; (o < cnt); ++o)
        {
            string key = m_state[o].param;
            if ((this.m_state[o].state == STATE.OPEN) || (this.m_state[o].state == STATE.ACTIVE))
            {
                stage_info_base_param p = serachObject(_param, key);
                if (p == null)
                {
                    continue;
                }
                if (p.free_stage_id1 != null && (m_state.Find((k) => k.param == p.free_stage_id1) == null))
                {
                    m_state.Add(new StageKey(p.free_stage_id1, STATE.CLOSE));
                }
                if (p.free_stage_id2 != null && (m_state.Find((k) => k.param == p.free_stage_id2) == null))
                {
                    m_state.Add(new StageKey(p.free_stage_id2, STATE.CLOSE));
                }
            }
        }
        // Each series' first quest gets CLOSE if nothing else gave it a state, so every kept
        // series has at least one entry.
        for (int i = 0; i < topQuests.Count; ++i)
        {
            if (m_state.Find((k) => k.param == topQuests[i].offset) == null)
            {
                m_state.Add(new StageKey(topQuests[i].offset, STATE.CLOSE));
            }
        }
    }

    /// <summary>
    /// Stage groups, one list per series, built by init and indexed by setupList.
    /// </summary>
    private List<List<StagePack>> param = new List<List<StagePack>>();
    private List<StageKey> m_state = new List<StageKey>();

    /// <summary>
    /// Stores the data that init needs; init must run before main or draw.
    /// </summary>
    public static QuestSelectObject createObject(stage_info_base_param[] _param, stage_save_data[] _save, string stage)
    {
        QuestSelectObject obj1 = new QuestSelectObject();
        {
            obj1.m_param = _param;
            obj1.m_save = _save;
            obj1.m_stage = stage;
        }
        return obj1;
    }

    /// <summary>
    /// Linear search that returns the first non-null stage whose id equals key, or null.
    /// </summary>
    public stage_info_base_param serachObject(stage_info_base_param[] list, string key)
    {
        for (int i = 0; i < list.Length; ++i)
        {
            if (list[i] == null)
            {
                continue;
            }
            if (list[i].id == key)
            {
                return list[i];
            }
        }
        return null;
    }

    public static void loadDataBase()
    {
        // Loads the series names used in setupList's unlock comments.
        m_data = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "SeriesList.xml", false);
        m_data.debugDump();
    }

    public bool isGoEnd()
    {
        return list.isGoEnd();
    }

    protected float alpha = 0.0f;
}
