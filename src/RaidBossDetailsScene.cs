/*
 * A menu sub-scene that shows one raid boss's details. It gathers the boss detail, the
 * participation history, the stage master info and the save state, then adds a QuestDetailsObject
 * raid-boss object. It pops itself once every object under its hash code has ended. One
 * constructor takes stage info and a save; the other takes only a stage id, and in that case
 * startConnect also fetches that stage's master info and builds a placeholder save. With the dummy
 * raid-boss setting on, fixed sample data is filled in and no requests are sent. The success
 * callbacks write into fields that main passes to createObjectRaidboss on its first call.
 */
using IRes;
using static PrilaLio.GameConnectProt;
using System;
using System.Linq;
using ZenleVo;
using static Guerrilla;

public class RaidBossDetailsScene : MenuScene.MenuSubScene
{
	/// <summary>
	/// Sent as raid_boss_id in both the detail and participation requests; it defaults to "0".
	/// </summary>
	string m_raid_boss_id;
	bool m_first_time_only;
    public const bool FIRST_TIME_ONLY_DEFAULT = false;
    public const bool PARTICIPATION_CALL_DEFAULT = true;
    /// <summary>
    /// When false, createRaidBossParticipationThread returns null, so participation stays null
    /// unless dummy data sets it.
    /// </summary>
    private bool m_isParticipationCall = PARTICIPATION_CALL_DEFAULT;
    TimeSpan boss_time=new TimeSpan();

	/// <summary>
	/// Cleared by main so the raid-boss details object is created only once.
	/// </summary>
	private bool one_create=true;
	/// <summary>
	/// Set only by the stage-id constructor; when it is non-null, startConnect builds a placeholder
	/// save and fetches this stage's master info.
	/// </summary>
	public string m_stage_loadID;
	/// <summary>
	/// When true, the save-data request is put at the head of the connect batch; only the first
	/// constructor can set it.
	/// </summary>
	bool befor_load;
	PrilaLio.GameConnectProt.get_raid_boss_detail_R raidboss_detail;
	PrilaLio.GameConnectProt.get_raid_boss_participation_R participation;
	/// <summary>
	/// Either given to the first constructor or filled in by createLoadStageOneInfo's callback.
	/// </summary>
	stage_info_base_param stage_info;
	/// <summary>
	/// Either given to the first constructor or the placeholder that startConnect builds from
	/// m_stage_loadID.
	/// </summary>
	stage_save_data m_save;
	
	
	
	/// <summary>
	/// The manager is only touched through GetType; the scene uses MenuScene.m_instance instead.
	/// m_stage_loadID stays null, so startConnect takes its second request set.
	/// </summary>
	public RaidBossDetailsScene(MenuScene manager,stage_info_base_param info,stage_save_data save,string raid_boss_id = "0",bool load = false, bool first_time_only = FIRST_TIME_ONLY_DEFAULT)
	{
		manager.GetType();
		m_save = save;
		stage_info = info;
		befor_load = load;

		m_raid_boss_id = raid_boss_id;

		m_first_time_only = first_time_only;
	}
    /// <summary>
    /// Stage-id entry: stage_info and m_save are filled later by startConnect and its callbacks,
    /// and befor_load stays false.
    /// </summary>
    public RaidBossDetailsScene(MenuScene manager, string stage_id, string raid_boss_id = "0", bool first_time_only = FIRST_TIME_ONLY_DEFAULT, bool isParticipationCall = PARTICIPATION_CALL_DEFAULT)
	{
		manager.GetType();
		m_stage_loadID=stage_id;
		m_raid_boss_id = raid_boss_id;
		m_first_time_only = first_time_only;
        m_isParticipationCall = isParticipationCall;
	}





	/******************************************************
	 * サーバへ接続する処理(仮想関数をオーバーライド）	 
	 ******************************************************/
	public override NetworkThreadObject[] startConnect()
	{
		if(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS)
		{
			// Fills raidboss_detail and participation with fixed sample values; returning null
			// sends no requests.
			setDammy_data(stage_info, m_save);
			return null;
		}

        AutoSortieManager autoSortieManager = AutoSortieManager.GetInstance();

        if (m_stage_loadID != null)
        {
            // The placeholder holds only the id and free flag 1, and it is built before any
            // request runs so the auto-sortie check below can read m_save.stage_id.
            m_save = new stage_save_data();
            m_save.stage_id = m_stage_loadID;
            m_save.stage_free_flag = 1;

            // Optional requests appear as null slots: the save-data load when befor_load is false,
            // participation when it is turned off, and auto-sortie data when none exists for the
            // stage.
            return new NetworkThreadObject[] { 
                befor_load?createLoadSaveDataThread (NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS):null,
                createLoadStageOneInfo(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
                createRaidBossParticipationThread (false),
			    LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_QUEST),
                QuestDetailsObject.createStaticCampaignStateThread(false),
			    QuestDetailsObject.createFriendLeaderThread (false),
			    QuestDetailsObject.createGuestLeaderThread (false),
                createRaidBossDetaileThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
                Guerrilla.Connect.createConnectObject(MenuScene.m_instance),
                autoSortieManager.HasAutoSortieData(m_save.stage_id) ? autoSortieManager.createRaidBossAutoSortieDataThread(false) : null,
                NetworkThread.createDummeyThread(MenuScene.m_instance)

            };
        }
        else
        {
            // The stage info was given to the constructor, so no stage-info request is made and
            // the detail request is placed second.
            return new NetworkThreadObject[] { 
                befor_load?createLoadSaveDataThread (NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS):null,
                createRaidBossDetaileThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
                Guerrilla.Connect.createConnectObject(MenuScene.m_instance),
                createRaidBossParticipationThread (false),
                LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_QUEST),
                QuestDetailsObject.createStaticCampaignStateThread(false),
			    QuestDetailsObject.createFriendLeaderThread (false),
			    QuestDetailsObject.createGuestLeaderThread (false),
                autoSortieManager.HasAutoSortieData(m_save.stage_id) ? autoSortieManager.createRaidBossAutoSortieDataThread(false) : null,
                NetworkThread.createDummeyThread(MenuScene.m_instance)
    
            };
        }
	}

	/*
	 * ふっかつしてきたときのうしろくん
	 */
	public override void restart()
	{
        // Only marks the menu as active; init reuses it.
        MenuScene.m_instance.on_menu = true;
	}

	/******************************************************
	 * 初期化
	 ******************************************************/
	public override void init()
	{
		restart();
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
			// Uses whatever the callbacks have filled; a skipped or null response leaves its field
			// null here.
			MenuScene.m_instance.addGGeneObject (QuestDetailsObject.createObjectRaidboss (stage_info,raidboss_detail,participation, m_raid_boss_id, m_first_time_only));
		}
		// Once every object under this scene's hash code has ended, the scene removes itself with
		// popScene(1).
		if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd (GetHashCode ()))
		{
			MenuScene.m_instance.popScene (1);
		}
	}
	/******************************************************
	 * IRes :draw
	 * 					
	 ******************************************************/
	public override void draw()
	{
		IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0.0f, 0.0f, 360.0f, 240.0f, 0.0f,
																					IRes.Math.Matrix44.createScale(2.0f, 2.0f, 1.0f) *
																					IRes.Math.Matrix44.createTranslate(0.0f, 0, 0.0f),
																					0.5f,0.5f, 0.5f, 1f,0.0f,0.0f,1.0f,1.0f);
	}
    /*
     * サーバからレイドボス詳細を取得するスレッド生成
     */
    NetworkThreadObject createRaidBossDetaileThread(bool dummy = true)
    {

        // Requests the details of m_raid_boss_id for the current user.
        return new NetworkThreadObject(		//通信クラスのオブジェクトを生成して返す
                () =>
                {
                    get_raid_boss_detail_Q retMessage = new get_raid_boss_detail_Q();
                    
					retMessage.user_id = LocalSaveData.getUserID();
					retMessage.raid_boss_id=m_raid_boss_id;
                    return retMessage;
                },
                MenuScene.m_instance.createSuccessCall(
                    (PrilaLio.GameConnect.GssProtocolBase r) =>
                    {
                        if (r == null)
                        {
                             return;
                        }
                        // Stored for main to pass into the details object.
                        raidboss_detail = (get_raid_boss_detail_R)r;
                        
                    }
                ),
                MenuScene.m_instance.createErrorCall(		//エラー時のコールバック
                    () =>
                    {
                        return;
                    }
                ),
                dummy
            );

    }
    /*
     * サーバからレイドボス参加履歴を取得するスレッド生成
     */
    NetworkThreadObject createRaidBossParticipationThread(bool dummy = true)
    {
        //参加履歴情報をみない場合は返却
        if (!m_isParticipationCall)
        {
            return null;
        }

        // The request carries the same user id and raid boss id as the detail request.
        return new NetworkThreadObject(		//通信クラスのオブジェクトを生成して返す
                () =>
                {
                    get_raid_boss_participation_Q retMessage = new get_raid_boss_participation_Q();
                    
					retMessage.user_id = LocalSaveData.getUserID();
					retMessage.raid_boss_id=m_raid_boss_id;
                    return retMessage;
                },
                MenuScene.m_instance.createSuccessCall(
                    (PrilaLio.GameConnect.GssProtocolBase r) =>
                    {
                        if (r == null)
                        {
                             return;
                        }
                        // Stored for main; it stays null if this request was skipped.
                        participation = (get_raid_boss_participation_R)r;
                        
                    }
                ),
                MenuScene.m_instance.createErrorCall(		//エラー時のコールバック
                    () =>
                    {
                        return;
                    }
                ),
                dummy, 200, 0, true
            );

    }


    /*
	 * ダミー用参加データをセットします。
	 */
	public void setDammy_data(stage_info_base_param info,stage_save_data save)
    {
    info.GetType();
    save.GetType();

		get_raid_boss_detail_R hoge= new get_raid_boss_detail_R();
		hoge.num=0;
		hoge.hp_now = new string[5]{"0","0","0","0","0"};
		hoge.hp_max = new string[5]{"0","0","0","0","0"};
		hoge.unit_id=new int[5];
		hoge.unit_level=new short[5];
		hoge.charcter_id = new int[5];
		hoge.charcter_level = new short[5];
		hoge.option_part_id = new int[5];
		// num ends at 3, matching the three filled slots out of the five allocated per array.
		hoge.num=3;
		hoge.hp_now[0]=(99999999).ToString();
		hoge.hp_max[0]=(99999999).ToString();
		hoge.unit_id[0]=30005101;
		hoge.unit_level[0]=10;
		hoge.charcter_id[0]=40000501;
		hoge.charcter_level[0]=5;
		hoge.option_part_id[0]=0;
		hoge.hp_now[1]=(12345678).ToString();
		hoge.hp_max[1]=(12345678).ToString();
		hoge.unit_id[1]=30000101;
		hoge.unit_level[1]=9;
		hoge.charcter_id[1]=40000101;
		hoge.charcter_level[1]=10;
		hoge.option_part_id[1]=10000001;
		hoge.hp_now[2]=(1234).ToString();
		hoge.hp_max[2]=(1234).ToString();
		hoge.unit_id[2]=30000201;
		hoge.unit_level[2]=3;
		hoge.charcter_id[2]=0;
		hoge.charcter_level[2]=0;
		hoge.option_part_id[2]=0;
		raidboss_detail=hoge;

		get_raid_boss_participation_R fuga= new get_raid_boss_participation_R();
		fuga.num=0;
		fuga.name = new string[20]{
			string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
			string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
			string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,
			string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
		fuga.unit_id=new int[20];
		fuga.level=new short[20];
		// Damage values are strings, so every slot is prefilled with "0" rather than left null.
		fuga.damege = Enumerable.Repeat<string>("0",20).ToArray();
		fuga.battle_num=new int[20];
		fuga.break_num=new int[20];
		// num ends at 5, matching the five filled rows out of the twenty allocated.
		fuga.num=5;
		fuga.name[0]="誰だっかな？";
		fuga.unit_id[0]=30000101;
		fuga.level[0]=99;
		fuga.damege[0]=(90000000).ToString();
		fuga.battle_num[0]=99;
		fuga.break_num[0]=99;
		fuga.name[1]="お助けマン１号機";
		fuga.unit_id[1]=30000501;
		fuga.level[1]=20;
		fuga.damege[1]=(12345678).ToString();
		fuga.battle_num[1]=19;
		fuga.break_num[1]=19;
		fuga.name[2]="お助けマン２号機";
		fuga.unit_id[2]=30000601;
		fuga.level[2]=10;
		fuga.damege[2]=(10000000).ToString();
		fuga.battle_num[2]=9;
		fuga.break_num[2]=9;
		fuga.name[3]="お助けマン３号機";
		fuga.unit_id[3]=30000701;
		fuga.level[3]=5;
		fuga.damege[3]=(10000).ToString();
		fuga.battle_num[3]=4;
		fuga.break_num[3]=4;
		fuga.name[4]="お助けマソ１号機";
		fuga.unit_id[4]=30000801;
		fuga.level[4]=1;
		fuga.damege[4]=(1000).ToString();
		fuga.battle_num[4]=1;
		fuga.break_num[4]=1;
		participation=fuga;
	}

	/// <summary>
	/// idの一つだけ情報を取得する
	/// </summary>
    NetworkThreadObject createLoadStageOneInfo(bool dummy = true)
    {
        // Asks for the master info of exactly one stage, m_stage_loadID.
        return new NetworkThreadObject(		//通信クラスのオブジェクトを生成して返す
                () =>
                {
                    get_master_stage_info_Q retMessage = new get_master_stage_info_Q();
                    //リクエストを送る情報を書く
                    retMessage.num = 1;
					retMessage.id_array = new string[]{
						m_stage_loadID
					};
					// The user id comes from GlobalDatas.m_userdata here, cast to int, rather than
					// from LocalSaveData.
					retMessage.user_id =(int)GlobalDatas.m_userdata.m_userID;

					return retMessage;
                },
                MenuScene.m_instance.createSuccessCall(
                    (PrilaLio.GameConnect.GssProtocolBase r) =>
                    {
                        if (r == null)
                        {
                            return;
                        }
                        get_master_stage_info_R result = (get_master_stage_info_R)r; //返ってきたデータ
                        // Keeps the first entry of the returned array as this scene's stage info.
                        stage_info=result.stage_info_master[0];
                    }
                ),
                MenuScene.m_instance.createErrorCall(		//エラー時のコールバック
                    () =>
                    {
                        return;
                    }
                ),
                dummy
            );

    }

	/// <summary>
	/// Looks up the save entry for stage_info.id and, if it finds one, replaces m_save with it.
	/// </summary>
	private NetworkThreadObject createStageStateThread(bool dummy = true)
	{
		return new NetworkThreadObject(		//通信クラスのオブジェクトを生成して返す
				() =>
				{
					load_all_stage_state_Q retMessage = new load_all_stage_state_Q();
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
						load_all_stage_state_R save_data = (load_all_stage_state_R)r;

						// Skips the lookup when the response reports no entries or has no array.
						if(save_data.num>0 && save_data.stage_save_array!=null)
						{
							stage_save_data now =System.Array.Find (save_data.stage_save_array,t=>t.stage_id == stage_info.id);
							if(now!=null)
							{
								// m_save is replaced only on a match; otherwise the current save
								// is kept.
								m_save=now;
							}
						}
					}
				),
				MenuScene.m_instance.createErrorCall(		//エラー時のコールバック
					() =>
					{
						return;
					}
				),
				dummy
			);
	}
	/// <summary>
	/// Loads the user's save data and passes its first entry to
	/// GlobalDatas.m_userdata.createDataToServer.
	/// </summary>
	private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
	{
		return new NetworkThreadObject(		//通信クラスのオブジェクトを生成して返す
				() =>
				{
					PrilaLio.GameConnectProt.load_save_data_Q retMessage = new PrilaLio.GameConnectProt.load_save_data_Q();
					retMessage.user_id = LocalSaveData.getUserID();
					return retMessage;
				},
				MenuScene.m_instance.createSuccessCall(
					(PrilaLio.GameConnect.GssProtocolBase r) =>
					{
						// Any exception in this callback, for example a failed cast or an empty
						// save_data array, is caught and printed so it goes no further.
						try
						{
						if (r == null)
						{
							return;
						}
						load_save_data_R save_data = (load_save_data_R)r;

						GlobalDatas.m_userdata.createDataToServer(save_data.save_data[0]);

						}
						catch(Exception e)
						{
							PsUtility.PrintStackTrace(e);
						}
					}
				),
				MenuScene.m_instance.createErrorCall(		//エラー時のコールバック
					() =>
					{
						return;
					}
				),
				dummy
			);
	}
}
