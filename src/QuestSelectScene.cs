/*
 * A menu sub-scene for quest selection. It fetches the stage master lists, the player's stage save
 * states and quest participant counts from the server, then builds one quest-select object from
 * them. startConnect and returnConnect return the same batch of request objects. Their success
 * callbacks write stage masters into MenuScene and write save states and participant counts into
 * this scene's fields. main builds the QuestSelectObjectWrapper on its first call, and restart
 * rebuilds it after removing this scene's objects; both read save_data.stage_save_array, so the
 * stage-state response must have arrived first.
 */
using UnityEngine;
using System;
using System.Linq;
using IRes;
using ZenleVo;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;
using static Guerrilla;

public class QuestSelectScene : MenuScene.MenuSubScene
{
	/// <summary>
	/// The owning menu scene, used to create the success and error callbacks for the per-instance
	/// request threads.
	/// </summary>
	private MenuScene m_manager;

	/// <summary>
	/// Set by the createStageStateThread success callback; main and restart pass its
	/// stage_save_array to the wrapper.
	/// </summary>
	load_all_stage_state_R save_data;
	/// <summary>
	/// Set by the createStagePlayThread success callback and handed unchanged to the wrapper; it
	/// stays null if the response was null.
	/// </summary>
	get_quest_player_num_R player_data;
	

	/// <summary>
	/// Cleared on the first main call so the wrapper is added only once; restart adds its own copy.
	/// </summary>
	private bool one_create = true;
	/// <summary>
	/// Target stage, set only by the two-argument constructor. It is passed to the wrapper on the
	/// next build and then cleared.
	/// </summary>
	string stage_id;
	/// <summary>
	/// Passed to the wrapper as the normal stage; after each build it takes the old value of
	/// stage_id.
	/// </summary>
	string nomral_stage_id;

	/// <summary>
	/// Default entry: it creates the stage save manager instance and starts from the last stage it
	/// records.
	/// </summary>
	public QuestSelectScene(MenuScene manager)
	{
		StageSaveDataManager.createInstance();
		m_manager = manager;
		nomral_stage_id = StageSaveDataManager.m_instance.getLastStage();
	}
	/// <summary>
	/// Entry aimed at a given stage, with no normal stage. Unlike the first constructor it does not
	/// call StageSaveDataManager.createInstance, yet restart reads that instance.
	/// </summary>
	public QuestSelectScene(MenuScene manager, string go_stageID)
	{
		m_manager = manager;
		nomral_stage_id = null;
		stage_id = go_stageID;
	}
    /// <summary>
    /// The bool argument is never read; it only separates this overload from the stage-id one, so
    /// the string is taken as the normal stage.
    /// </summary>
    public QuestSelectScene(MenuScene manager, bool dummey,string normal)
    {
        m_manager = manager;
        nomral_stage_id = normal;
        stage_id = null;
    }





	/******************************************************
	 * サーバへ接続する処理(仮想関数をオーバーライド）	 
	 ******************************************************/
	public override NetworkThreadObject[] startConnect()
	{
        // The last array slot is null unless a forced auto sortie is running, and the array is
        // returned with that null entry in it.
        AutoSortieManager autoSortieManager = AutoSortieManager.GetInstance();
		// The normal-stage master request comes before the event-stage one, because the first
		// replaces MenuScene's stage list and the second appends to it.
		return new NetworkThreadObject[] { 
            createNormalStageMasterThread(false),
            createEventStageMasterThread(false),
			createStageStateThread ( false ),
			createStagePlayThread(false),
			Guerrilla.Connect.createConnectObject(MenuScene.m_instance),
			NetworkThread.createTimeThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TITLE),

            autoSortieManager.IsForceAutoSortieRunning()?autoSortieManager.createRaidBossAutoSortieDataThread(false):null,
        };
	}

	/******************************************************
	 * サーバへ接続する処理(仮想関数をオーバーライド）	 
	 ******************************************************/
	public override NetworkThreadObject[] returnConnect()
	{
        // Builds the same request set as startConnect, including the null auto-sortie slot when no
        // forced sortie is running.
        AutoSortieManager autoSortieManager = AutoSortieManager.GetInstance();
        return new NetworkThreadObject[] { 
            createNormalStageMasterThread(false),
            createEventStageMasterThread(false),
            createStageStateThread ( false ),
			createStagePlayThread(false),
			Guerrilla.Connect.createConnectObject(MenuScene.m_instance),
			NetworkThread.createTimeThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TITLE),

            autoSortieManager.IsForceAutoSortieRunning()?autoSortieManager.createRaidBossAutoSortieDataThread(false):null,
        };
	}
	
	/*
	 * ふっかつしてきたときのうしろくん
	 */
	public override void restart()
	{
        MenuScene.m_instance.on_menu = true;
		// Removes every object registered under this scene's hash code so the rebuilt wrapper does
		// not sit beside the old one.
		MenuScene.m_instance.m_ggeneObjManager.removeObjectAll(GetHashCode(), true);

		// The last stage is re-read from the save manager so the rebuild starts from the most
		// recent stage.
		nomral_stage_id = StageSaveDataManager.m_instance.getLastStage();
		MenuScene.m_instance.addGGeneObject(new QuestSelectObjectWrapper(MenuScene.m_instance.StageData.ToArray(), save_data.stage_save_array, string.Empty, 
        stage_id, nomral_stage_id, player_data));
		// The pending target becomes the normal stage and the target is cleared, so the next
		// rebuild does not jump to it again. For example, with stage_id "S" the wrapper gets "S",
		// then nomral_stage_id becomes "S" and stage_id becomes null.
		nomral_stage_id = stage_id;
		stage_id = null;
	}

	/******************************************************
	 * 初期化
	 ******************************************************/
	public override void init()
	{
		// Loads the QuestSelectObject database before main creates any quest-select object.
		QuestSelectObject.loadDataBase();
        MenuScene.m_instance.on_menu = true;

	}
	/*
	 * 廃棄処理
	 * マネージャから外す直前にコールされる何度呼ばれても大丈夫な用にすること！！
	 */
	public override void popFunc()
	{
	}
	/******************************************************
	 * IRes :main
	 * 					
	 ******************************************************/
	public override void main(IResInput input)
	{
	    if(one_create)
		{
			one_create = false;
		    // Uses MenuScene's stage list as filled by the master requests, plus save_data and
		    // player_data from this scene's callbacks.
		    MenuScene.m_instance.addGGeneObject(new QuestSelectObjectWrapper(MenuScene.m_instance.StageData.ToArray(),save_data.stage_save_array,string.Empty, 
        		stage_id, nomral_stage_id, player_data));
			nomral_stage_id=stage_id;
			stage_id=null;
		}
	}
	/******************************************************
	 * IRes :draw
	 * 					
	 ******************************************************/
	public override void draw()
	{
		// Draws the menu background, a 360 by 240 region scaled by 2 on both axes.
		IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0.0f, 0.0f, 360.0f, 240.0f, 0.0f,
																					IRes.Math.Matrix44.createScale(2.0f, 2.0f, 1.0f) *
																					IRes.Math.Matrix44.createTranslate(0.0f, 0, 0.0f),
																					0.5f,0.5f, 0.5f, 1f,0.0f,0.0f,1.0f,1.0f);
	}
    /*
     * ストーリー用通信
     */
    public static NetworkThreadObject createNormalStageMasterThread(bool dummy = true, bool isErrorBackTop = false)
    {

        // Static so other scenes can also request the normal-stage masters.
        return new NetworkThreadObject(		//通信クラスのオブジェクトを生成して返す
                () =>
                {
                    // If MenuScene's reset-all-master flag is not set, the builder returns null
                    // instead of a request message.
                    if ( ! MenuScene.m_instance.GetResetAllMasterFlag () )
                        return null;
                    get_all_master_normal_stage_info_Q retMessage = new get_all_master_normal_stage_info_Q();

                    retMessage.user_id = LocalSaveData.getUserID();

                    return retMessage;
                },
                MenuScene.m_instance.createSuccessCall(
                    (PrilaLio.GameConnect.GssProtocolBase r) =>
                    {
                        if (r == null)
                        {
                            return;
                        }
                        get_all_master_normal_stage_info_R result = (get_all_master_normal_stage_info_R)r; //返ってきたデータ

                        // Replaces MenuScene's whole stage list with the normal stages, so it must
                        // run before the event-stage append.
                        MenuScene.m_instance.SetAllStageData( result.stage_info_master.ToList() );
                    }
                ),
                MenuScene.m_instance.createErrorCall(		//エラー時のコールバック
                    () =>
                    {
                        return;
                    }
                ),
                dummy, 200, 0, isErrorBackTop
            );

    }

    public static NetworkThreadObject createEventStageMasterThread(bool dummy = true, bool isErrorBackTop = false)
    {

        // Mirrors the normal-stage request but fetches event-stage masters, under the same
        // reset-all-master flag check.
        return new NetworkThreadObject(		//通信クラスのオブジェクトを生成して返す
                () =>
                {
                    if ( ! MenuScene.m_instance.GetResetAllMasterFlag () )
                        return null;
                    get_all_master_event_stage_info_Q retMessage = new get_all_master_event_stage_info_Q();

                    retMessage.user_id = LocalSaveData.getUserID();

                    return retMessage;
                },
                MenuScene.m_instance.createSuccessCall(
                    (PrilaLio.GameConnect.GssProtocolBase r) =>
                    {
                        if (r == null)
                        {
                            return;
                        }
                        get_all_master_event_stage_info_R result = (get_all_master_event_stage_info_R)r; //返ってきたデータ

                        // Appends the event stages to the list the normal-stage callback set.
                        MenuScene.m_instance.AddStageData(result.stage_info_master.ToList());
                    }
                ),
                MenuScene.m_instance.createErrorCall(		//エラー時のコールバック
                    () =>
                    {
                        return;
                    }
                ),
                dummy, 200, 0, isErrorBackTop
            );

    }


   

    /*
     * サーバからステージ状態を取得するスレッド生成
     */
    NetworkThreadObject createStageStateThread(bool dummy = true)
    {

        // Its success callback stores the save states and starts the raid-boss timer when a boss
        // stage is unlocked.
        return new NetworkThreadObject(		//通信クラスのオブジェクトを生成して返す
                () =>
                {
                    load_all_stage_state_Q retMessage = new load_all_stage_state_Q();
                    retMessage.user_id = LocalSaveData.getUserID();
                    return retMessage;
                },
                m_manager.createSuccessCall(
                    (PrilaLio.GameConnect.GssProtocolBase r) =>
                    {
                        if (r == null)
                        {
                            return;
                        }
                        // Keeps the response on the scene for main and restart to read.
                        save_data = (load_all_stage_state_R)r;

                        bool unlocked_boss = false;
                        // Loops over save_data.num entries rather than the array length.
                        for (int i = 0; i < save_data.num; i++)
                        {
                            // Stage ids are parsed as integers and divided by 1000; "99012" gives
                            // 99 and matches if its free flag is 2 or more, while "12045" gives 12
                            // and does not. Int32.Parse throws on a non-numeric id.
                            if (Int32.Parse(save_data.stage_save_array[i].stage_id) / 1000 == 99 && save_data.stage_save_array[i].stage_free_flag >= 2)
                            {
                                unlocked_boss = true;
                                break;
                            }
                        }
                        if (unlocked_boss)
                        {
                            // The timer start is taken from the local clock at the moment the
                            // response is handled.
                            RaidBossTimeObject.Drawer.SetStartTime(DateTime.Now);
                        }
                    }
                ),
                m_manager.createErrorCall(		//エラー時のコールバック
                    () =>
                    {
                        return;
                    }
                ),
                dummy
            );
    }

    /*
     * サーバからクエスト参加人数を取得するスレッド
     */
    NetworkThreadObject createStagePlayThread(bool dummy = true)
    {

        // Fetches quest participant counts; the result is used only when the wrapper is built.
        return new NetworkThreadObject(		//通信クラスのオブジェクトを生成して返す
                () =>
                {
                    get_quest_player_num_Q retMessage = new get_quest_player_num_Q();
                    retMessage.user_id = LocalSaveData.getUserID();
                    return retMessage;
                },
                m_manager.createSuccessCall(
                    (PrilaLio.GameConnect.GssProtocolBase r) =>
                    {
                        if (r == null)
                        {
                            return;
                        }
                        // Stored for main and restart to pass into the wrapper.
                        player_data = (get_quest_player_num_R)r;
                        
                    }
                 ),
                m_manager.createErrorCall(		//エラー時のコールバック
                    () =>
                    {
                        return;
                    }
                ),
                dummy
            );

    }



}
