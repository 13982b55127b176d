/*
 * Shows the outcome of a gasha draw. It first plays a draw animation for the drawn cards, then
 * adds a result-list object built from mission data fetched for those cards, and calls popScene
 * once that object ends. startConnect supplies three network jobs, and the mission job's success
 * callback fills m_data_list, which main later hands to GashaResultListObject. init picks either
 * one multi-card or one single-card animation. While m_gasha_end is set, main and draw work only
 * on the head of m_gashaAnimObj, with the shared on_menu flag turned off during the animation and
 * back on once it finishes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using IRes;
using IRes.Math;

class GashaResultListScene : MenuScene.MenuSubScene
{
    MenuScene m_manager;
    /// <summary>
    /// Guards the one-time creation of the result-list object in main; it is cleared on the first
    /// frame after the animation phase.
    /// </summary>
    bool one_create = true;
    /// <summary>
    /// True while the draw animation is playing; main and draw skip the result list and work only
    /// on the animation queue while it is set.
    /// </summary>
    bool m_gasha_end = false;
    int m_gasha_type = 0;
    List<string> m_card_id_list = new List<string>();
    List<int> m_rank_no_list = new List<int>();
    /// <summary>
    /// Queue of draw animations; only the first entry is updated and drawn, and it is removed once
    /// it reports isEnd.
    /// </summary>
    List<WebviewAnimInterface> m_gashaAnimObj = new List<WebviewAnimInterface>();
    /// <summary>
    /// Mission entries for the drawn cards, filled by the get_g_mission_info success callback and
    /// passed to GashaResultListObject.
    /// </summary>
    List<gcm_colosseum_data> m_data_list = new List<gcm_colosseum_data>();
    public int m_get_premium_point = 0;
    public int m_total_premium_point = 0;

    /// <summary>
    /// The card and rank lists are stored as references, so the mission request later reads the
    /// same list the caller passed in.
    /// </summary>
    public GashaResultListScene(MenuScene manager, int type, List<string> card_id, List<int> rank_id, int get_premium_point, int total_premium_point)
    {
        m_manager = manager;
        m_gasha_type = type;
        m_card_id_list = card_id;
        m_rank_no_list = rank_id;
        m_get_premium_point = get_premium_point;
        m_total_premium_point = total_premium_point;
    }

    /// <summary>
    /// 接続開始
    /// </summary>
    /// <returns></returns>
    public override NetworkThreadObject[] startConnect()
    {
        // The mission and challenge jobs are built with dummy set to false, while the save-data
        // job takes its dummy flag from NetworkSetting.
        return new NetworkThreadObject[] { 
			NetworkThread.createLoadSaveDataThread( m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			getGMissionIntoThread(false),
			createChallengeListThread(false) };
    }

    /// <summary>
    /// Resets to the non-animating state with menu input on; init calls this first and then flips
    /// both flags back if an animation was queued.
    /// </summary>
    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
        m_gasha_end = false;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void init()
    {
        restart();

        // With more than one card, a single MultiGashaAnimetion2 covers all ranks; otherwise one
        // GashaAnimetion2 is made from the first rank, so the rank list needs at least one entry
        // here.
        if (m_card_id_list != null)
        {
            if (m_card_id_list.Count > 1)
            {
                m_gashaAnimObj.Add(new MultiGashaAnimetion2(m_rank_no_list.ToArray()));
            	
            }
            else if (m_card_id_list != null)
            {
                m_gashaAnimObj.Add(new GashaAnimetion2(m_rank_no_list[0]));
            }
        }
        // A queued animation starts the animation phase and keeps menu input off until main
        // empties the queue.
        if (m_gashaAnimObj.Count > 0)
        {
            m_gasha_end = true;
            MenuScene.m_instance.on_menu = false;
        }
    }


    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="input"></param>
    public override void main(IResInput input)
    {
        if (m_gasha_end)
        {
            if (m_gashaAnimObj == null)
            {
                m_gasha_end = false;
                return;
            }

            // An empty queue ends the animation phase and restores menu input; the result list is
            // handled from the next frame.
            if (m_gashaAnimObj.Count == 0)
            {
                m_gasha_end = false;
                MenuScene.m_instance.on_menu = true;
                return;
            }
            m_gashaAnimObj[0].main(input);

            // The finished animation is removed after its last update, so the next one starts on
            // the following frame.
            if (m_gashaAnimObj[0].isEnd())
            {
                (m_gashaAnimObj).RemoveAt(0);
            }
            // The back key drops every remaining animation; on the next frame main sees an empty
            // queue and ends the phase.
            if (input.isBackKey())
            {
                m_gashaAnimObj.Clear();
            }
            return;
        }

        // Runs once, on the first frame after the animation phase, adding the result list with the
        // premium point values.
        if (one_create)
        {
            one_create = false;

            MenuScene.m_instance.addGGeneObject(
				new GashaResultListObject(m_data_list, m_get_premium_point, m_total_premium_point)
			);
        }

        // Calls popScene(1) once the object manager reports that all objects tied to this scene's
        // hash code have ended.
        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()))
        {
            MenuScene.m_instance.popScene(1);
        }
    }



    /// <summary>
    /// 描画
    /// </summary>
    public override void draw()
    {
        // During the animation only the head animation is drawn; otherwise a 360 by 240 background
        // sprite is drawn at scale 2.
        if (m_gasha_end)
        {
            if (m_gashaAnimObj == null)
            {
                return;
            }

            if (m_gashaAnimObj.Count == 0)
            {
                return;
            }

            m_gashaAnimObj[0].draw();
            return;
        }

        IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240,
								0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0),
								0.5f, 0.5f, 0.5f, 1f);
       
    }


    private NetworkThreadObject getGMissionIntoThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
		
        // ids refers to the same list as m_card_id_list, so the request and the matching below
        // both read the cards passed to the constructor.
        ids = m_card_id_list;

        string logText = string.Empty;
        logText += "【discard_g_mission】通信 ------------------------\n";
        logText += "[gcm_card_num]:" + ids.Count + "\n";
        for (int i = 0; i < ids.Count; i++)
        {
            logText += "---" + i + "[gcm_card_id_list]:" + ids[i] + "\n";
        }


        return new NetworkThreadObject(
            delegate
            {
                // The card count is sent as a byte, so it can carry only values from 0 to 255; the
                // full id array is sent with it.
                return new get_g_mission_info_Q()
                {
                    user_id = LocalSaveData.getUserID(),
                    gcm_card_num = (byte)ids.Count,

                    gcm_card_id_list = ids.ToArray(),
                };
            },
        MenuScene.m_instance.createSuccessCall(
            delegate(PrilaLio.GameConnect.GssProtocolBase r)
            {
                if (r == null)
                {
                    return;
                }
                get_g_mission_info_R result = (get_g_mission_info_R)r;
                // Cleared first so that a repeated success call does not append to an earlier
                // result.
                m_data_list.Clear();
                for (int i = 0; i < result.gcm_card_num; i++)
                {
                    // The dump text is rebuilt for each returned card, covering its timing fields,
                    // rewards and per-condition win counts with their designated item ids.
                    logText = string.Empty;
                    logText += "i:" + i + "\n" +
                        "gcm_user_card_id:" + result.gcm_card_data_list[i].gcm_user_card_id + "\n" +
                            "state:" + result.gcm_card_data_list[i].state + "\n" +
                            "validity_time:" + result.gcm_card_data_list[i].validity_time + "\n" +
                            "limit_time:" + result.gcm_card_data_list[i].limit_time + "\n" +
                            "end_time:" + result.gcm_card_data_list[i].end_time + "\n" +
                            "max_retry_num:" + result.gcm_card_data_list[i].max_retry_num + "\n" +
                            "retry_num:" + result.gcm_card_data_list[i].retry_num + "\n";
                    logText += "-----r_num:" + result.gcm_card_data_list[i].r_num + "\n";
                    for (int j = 0; j < result.gcm_card_data_list[i].r_num; j++)
                    {
                        logText += "reward_appli_item_id[" + j + "]:" + result.gcm_card_data_list[i].reward_appli_item_id[j] + "\n" +
                            "reward_item_num[" + j + "]:" + result.gcm_card_data_list[i].reward_item_num[j] + "\n" +
                            "reward_item_name[" + j + "]:" + result.gcm_card_data_list[i].reward_item_name[j] + "\n";
                    }
                    logText += "-----d_num:" + result.gcm_card_data_list[i].d_num + "\n";
                    for (int j = 0; j < result.gcm_card_data_list[i].d_num; j++)
                    {
                        logText += "max_win[" + j + "]:" + result.gcm_card_data_list[i].max_win[j] + "\n" +
                            "win[" + j + "]:" + result.gcm_card_data_list[i].win[j] + "\n" +
                            "text[" + j + "]:" + result.gcm_card_data_list[i].text[j] + "\n";
                        logText += "-----designation_array[" + j + "].num:" + result.gcm_card_data_list[i].designation_array[j].num + "\n";
                        for (int l = 0; l < result.gcm_card_data_list[i].designation_array[j].num; l++)
                        {
                            logText += "designation_array[" + j + "].appli_item_id:" + result.gcm_card_data_list[i].designation_array[j].appli_item_id[l] + "\n";
                        }
                    }
                }

                // Collects response entries in the order of the requested ids; for ids [A, B] and
                // a response [B, A], m_data_list becomes [A, B].
                for (int i = 0; i < ids.Count; i++)
                {
                    for (int j = 0; j < result.gcm_card_num; j++)
                    {
                        if (ids[i] == result.gcm_card_data_list[j].gcm_user_card_id)
                        {
                            m_data_list.Add(result.gcm_card_data_list[j]);
                        }
                    }
                }
                // If the matched count differs from the returned count, the list falls back to
                // response order; for example, ids [A, B] against a response [B, C] match only
                // [B], so the list becomes [B, C].
                if (m_data_list.Count != result.gcm_card_num)
                {
                    m_data_list.Clear();
                    for (int i = 0; i < result.gcm_card_num; i++)
                    {
                        m_data_list.Add(result.gcm_card_data_list[i]);
                    }
                }
            }
            ),
            MenuScene.m_instance.createErrorCall(
            delegate()
            {
            }
            )
            , dummy
        );
    }
    /// <summary>
    /// Fetches the user's challenge cards and records in the shared user data their count and how
    /// many have state 2.
    /// </summary>
    private NetworkThreadObject createChallengeListThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            delegate
            {
                return new get_g_challenge_Q()
                {
                    user_id = LocalSaveData.getUserID(),
					
                };
            },
        MenuScene.m_instance.createSuccessCall(
            delegate(PrilaLio.GameConnect.GssProtocolBase r)
            {
                if (r == null)
                {
                    return;
                }
                get_g_challenge_R result = (get_g_challenge_R)r;
                // m_chaliging is incremented here without being reset, so it adds to whatever
                // value it already held.
                GlobalDatas.m_userdata.m_challengMissionNum = result.gcm_card_num;
                for( int i = 0; i < result.gcm_card_num; i++)
                {
                	if( result.gcm_card_data_list[i].state == 2)
                		GlobalDatas.m_userdata.m_chaliging ++;
                }
            }
            ),
            MenuScene.m_instance.createErrorCall(

            delegate()
            {
            }
            )
            , dummy
        );
    }

}
