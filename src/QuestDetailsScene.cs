/*
 * Shows a quest's detail window as a menu sub-scene and closes itself when that window finishes.
 * Both constructors store the quest state, and the building-event one also keeps point-slayer data
 * and a countdown built from a time string. startConnect queues ticket, campaign and leader
 * requests, plus a player-count request when the count is negative. main creates the detail object
 * once per static one_create cycle, choosing the building or normal variant by whether slayer data
 * exists. It pops the scene when every object tied to this scene's hash has ended, and popFunc
 * re-arms the flag for the next opening.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrilaLio;
using static PrilaLio.GameConnectProt;

public class QuestDetailsScene : MenuScene.MenuSubScene
{
    //MenuSceneクラスのフィールド値の取得用
    private MenuScene m_manager;

    //クエストの詳細ウインドウ
    private QuestDetailsObject details;
    private stage_info_base_param param;
    private random_event_quest_data questData;
    private bool m_clear;
    private bool m_newf;
    private int m_play;       /* プレイ人数を格納 */
    private bool m_hard_clear;//ハイパーモードでのクリア判定
    private short m_eventId;
    private int m_friendId;
	/// <summary>
	/// Non-null only through the building-event constructor, and main uses that to choose the
	/// building window.
	/// </summary>
	private List<build_event_point_slayer_data> m_buildingPointSlayers;
	private ALVEDEX.Scene.Common.Timer.CountTimer m_timer;

    //コンストラクタ
    public QuestDetailsScene(MenuScene manager, stage_info_base_param p, bool clear, int play, bool newf, bool hard_clear, short eventId = 0, int friendId = 0, random_event_quest_data r=null)
    {
        m_manager = manager;
        m_newf = newf;
        param = p;
        m_clear = clear;
        m_play = play;
        m_hard_clear = hard_clear;
        m_eventId =  eventId;
        m_friendId = friendId;
        questData = r;
    }
	
	/// <summary>
	/// 建設イベント用のコンストラクタ。
	/// </summary>
	/// <param name="stageInfo">Stage info.</param>
	/// <param name="isClear">If set to <c>true</c> is clear.</param>
	/// <param name="playerNum">Player number.</param>
	/// <param name="isNewStage">If set to <c>true</c> is new stage.</param>
	/// <param name="buildingPointSlayers">Building point slayers.</param>
	/// <param name="buildingRareQuestTime">Building rare quest time.</param>
	public QuestDetailsScene(stage_info_base_param stageInfo, bool isClear, int playerNum, bool isNewStage, List<build_event_point_slayer_data> buildingPointSlayers, string buildingRareQuestTime)
	{
		m_manager = MenuScene.m_instance;
		m_newf = isNewStage;
		param = stageInfo;
		m_clear = isClear;
		m_play = playerNum;
		m_hard_clear = false;
		m_eventId = 0;
		m_friendId = 0;
		
		m_buildingPointSlayers = buildingPointSlayers;
		// The timer is only created here, so the normal constructor leaves it null and main skips
		// updating it.
		m_timer = new ALVEDEX.Scene.Common.Timer.CountTimer(buildingRareQuestTime);
	}
	
    //***********スリープ、アプリの再開後の処理******************
    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
    }

    public override void init()
    {
        restart();
    }

    public override void popFunc()
    {
        // Re-arms the shared static flag so the next opened detail scene builds its window again.
        one_create = true;
    }
	
	//クエスト詳細開くとき用events
    private static NetworkThreadObject.connectSetup ede = null;
    //クエスト詳細開くとき用events
    private static MenuScene.addCallback edf = null;

	
    //クエストの詳細ウィンドウを表示
    public static bool one_create = true;

    //***********スレッドの追加******************
    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[] 
        { 
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			QuestDetailsObject.createStaticCampaignStateThread(false),
			QuestDetailsObject.createFriendLeaderThread(false),
			QuestDetailsObject.createGuestLeaderThread(false),
			m_play >= 0 ? null : createStagePlayThread(false)
        };
    }
	
    //***********スレッドの追加******************
    public override NetworkThreadObject[] returnConnect()
    {
        // Returning to this scene reissues the same requests as starting it.
        return startConnect();
    }

    //***********更新******************
    public override void main(IResInput input)
    {
		if(m_timer != null)
		{
			m_timer.Update();
		}
		
        Guerrilla.Drawer.TimeUpdate();
		RaidBossTimeObject.Drawer.TimeUpdate();

        if (one_create)
        {
            one_create = false;
			
			if(m_buildingPointSlayers != null)
			{
				// An expired rare-quest limit closes the scene instead of showing a window; both
				// checks must pass, so a timer with no limit never closes it here.
				if(m_timer.IsTimeLimit () && m_timer.IsTimeUp ())
				{
					m_manager.popScene(1);
				}
				else
				{
					m_manager.addGGeneObject(QuestDetailsObject.CreateObjectBuilding (param, m_clear, m_play, m_newf, m_hard_clear, m_eventId, m_friendId, m_buildingPointSlayers, m_timer.GetTime()));
				}
			}else{
				m_manager.addGGeneObject(QuestDetailsObject.createObjectNormal(param, m_clear, m_play, m_newf, m_hard_clear, m_eventId, m_friendId,questData));
			}
			
        }

        // Ends the scene once all objects registered under this scene's hash code are finished,
        // including the window added above.
        if (m_manager.m_ggeneObjManager.isAllEnd(this.GetHashCode()))
        {
            m_manager.popScene(1);
        }
    }

    //***********描画******************
    public override void draw()
    {
        IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240,
			0, IRes.Math.Matrix44.createScale(2,2,1) * IRes.Math.Matrix44.createTranslate(0, 0, 0),
			0.5f, 0.5f, 0.5f, 1);
    }

    //--------------------------------------------------------------------
    //プレイ人数取得用スレッド
    private NetworkThreadObject createStagePlayThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () => {
                    get_quest_player_num_Q q = new get_quest_player_num_Q();
                    q.user_id = LocalSaveData.getUserID();

                return q;
            },
            m_manager.createSuccessCall((res) =>
            {
                if (res == null) { return; }
                get_quest_player_num_R r = (get_quest_player_num_R)res;
                // Reset to 0 first, so a quest absent from the response counts as zero players,
                // while a null response keeps the old value. Example: quest [5, 8], player_num [2,
                // 3], stage id 8 gives 3.
                m_play = 0;
                for (int i = 0; i < r.quest.Length; i++)
                {
                    if (r.quest[i] == param.id)
                    {
                        m_play = r.player_num[i];
                        break;
                    }
                }
            }),
        m_manager.createErrorCall(() => { })
        , dummy);
    }
}
