/*
 * Tutorial match-up list that builds five fixed opponents instead of a fetched list. init fills
 * m_list and m_isBattleList in step, positions each entry and then calls base.init. main blocks on
 * a navi (texts 85 and 86), then opens TutorialMatchDetaile for the first entry when m_info is
 * tapped. frame_main moves the selection with touches and eases the scroll toward the selected
 * entry.
 */
using System;

// マッチアップリスト
internal class TutorialMatchUpList : MatchUpList
{
    /// <summary>
    /// ナビゲーション用オブジェクト
    /// </summary>
    private TutorialNaviObject m_navi = null;

    /// <summary>
    /// 指を表示するアニメーション
    /// </summary>
    private FingerAnimObject m_finger = null;

    public TutorialMatchUpList(MenuScene manager)
        : base(manager, TimeSpan.FromHours(3))
    {
    }

    /// <summary>
    /// 通信開始処理(ネット通信系のシーンはここ設定)
    /// </summary>
    /// <returns></returns>
    public override NetworkThreadObject[] startConnect()
    {
        return null;
    }

    /// <summary>
    /// 通信終了処理(ネット通信系のシーンはここ設定)
    /// </summary>
    /// <returns></returns>
    public override NetworkThreadObject[] returnConnect()
    {
        return null;
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public override void init()
    {
        // リストの削除
        m_list.Clear();
        // m_list and m_isBattleList are filled in parallel and must stay the same length.
        m_isBattleList.Clear();

        // Index i picks one of five fixed opponents, which are set up on the same fixed layout.
        for (int i = 0; i < 5; i++)
        {
            ColiseumObject.UserInfo user = new ColiseumObject.UserInfo();
            if (i == 0)
            {
                user = new ColiseumObject.UserInfo();
                user.m_name = "対戦ユーザー";
                user.m_id = 0;
                user.m_class = 1;

                user.m_force.m_unit[0] = 30009303;
                user.m_force.m_unit[1] = 30010302;
                user.m_force.m_unit[2] = 30010302;
                user.m_force.m_unit[6] = 20002101;

                user.m_force.setup();

                // The leader is always the unit in slot 0.
                user.m_leader = user.m_force.m_unit[0];
                
                // The first opponent's attack is summed from built units over all seven slots,
                // with slot 6 passing true; the other opponents use fixed values.
                for (int k = 0; k < 7; k++)
                {
                    if (user.m_force.m_unit[k] == 0)
                    {
                        continue;
                    }
                    user.m_attack +=
                        MachineParameter.createObjectNormal(user.m_force.m_unit[k],
                                                            user.m_force.m_unit_level[k],
                                                            k == 6,
                                                            user.m_force.m_chara[k],
                                                            user.m_force.m_chara_level[k],
                                                            0, 0, 0, 0,
                                                            GameParameter.UNIT_TYPE.NORMAL_UNIT,
                                                            0, 0).getPower(null);
                }
                // Each of the five opponents has m_num set to 4.
                user.m_num = 4;
            }
            else if(i == 1)
            {
                user.m_name = "対戦ユーザー２";
                user.m_id = 1;
                user.m_class = 3;

                user.m_force.m_unit[0] = 30000102;
                user.m_force.m_unit[1] = 30010302;
                user.m_force.m_unit[2] = 30010302;
                user.m_force.m_unit[6] = 20002101;

                user.m_force.setup();

                user.m_leader = user.m_force.m_unit[0];
                user.m_attack = 183;
                user.m_num = 4;
            }
            else if (i == 2)
            {
                user.m_name = "対戦ユーザー３";
                user.m_id = 4;
                user.m_class = 5;

                user.m_force.m_unit[0] = 30009301;
                user.m_force.m_unit[1] = 30010302;
                user.m_force.m_unit[2] = 30010302;
                user.m_force.m_unit[6] = 20002101;

                user.m_force.setup();

                user.m_leader = user.m_force.m_unit[0];
                user.m_attack = 210;
                user.m_num = 4;
            }
            else if (i == 3)
            {
                user.m_name = "対戦ユーザー４";
                user.m_id = 2;
                user.m_class = 8;

                user.m_force.m_unit[0] = 30017001;
                user.m_force.m_unit[1] = 30010302;
                user.m_force.m_unit[2] = 30010302;
                user.m_force.m_unit[6] = 20002101;

                user.m_force.setup();

                user.m_leader = user.m_force.m_unit[0];
                user.m_attack = 254;
                user.m_num = 4;
            }
            else
            {
                user.m_name = "対戦ユーザー５";
                user.m_id = 3;
                user.m_class = 12;

                user.m_force.m_unit[0] = 30017001;
                user.m_force.m_unit[1] = 30010302;
                user.m_force.m_unit[2] = 30010302;
                user.m_force.m_unit[6] = 20002101;

                user.m_force.setup();

                user.m_leader = user.m_force.m_unit[0];
                user.m_attack = 352;
                user.m_num = 4;
            }

            //ユーザー情報からシンプルな情報を作り出す
            ColiseumObject.SimpleInfo info = new ColiseumObject.SimpleInfo(user);

            //位置を指定して更新
            info.m_pos.copy(10, 50 + (i * 105));
            // Entries are 105 apart from y 50: i 0 is at 50 and i 4 at 470.
            info.update();

            //リストに格納
            m_list.Add(info);
            // Every entry starts marked as not battled.
            m_isBattleList.Add(false);
        }

        //フレームのスクロールをリセットする
        m_frame.m_scroll.set(0, 0, 0);
        // The scroll is reset and the window sized before base.init runs with the filled list.
        m_frame.setWindowSize(720, 480, 720, 905);

        base.init();
        // The finger and navi are created after base.init.
        m_finger = new FingerAnimObject(668.0f, 315.0f, 225.0f);
        
        m_navi = new TutorialNaviObject(
            TutorialTextDataBase.createTutorialText(new int[] { 85, 86 }),
            false,
            false);

        // The first entry starts selected, which is the one main opens.
        m_index = 0;
    }

    public override void main(IResInput input)
    {
        if (!m_navi.getEndCheck())
        {
            m_navi.main(input);
            return;
        }

        m_finger.main();

        if (m_info.isTouchUp(input))
        {
            // The detail scene always gets m_list[0], whatever entry is selected.
            m_manager.clearAddScene(new TutorialMatchDetaile(m_manager, m_list[0].m_info));
        }

    }

    /// <summary>
    /// フレームのメイン
    /// </summary>
    /// <param name="input"></param>
    protected override int frame_main(IResInput input)
    {
        if (m_list.Count == 0)
        {
            // An empty list yields 0 before any indexing.
            return 0;
        }
        //インプットのオフセットは描画スペースで切る、フレームは作成に使うので、作成座標系
        if (!input.isTouch(0))
        {
            if (m_index != -1)
            {
                // Target scroll is the entry's y minus 50, clamped to 0..HeightMax minus Height,
                // and each frame moves at most 10. For example, an entry at y 365 gives 315,
                // reached 10 per frame from 0.
                float ty = IRes.Math.Common.CLAMP(m_frame.HeightMax - m_frame.Height, 0, m_list[m_index].m_pos.y - 50);
                m_frame.m_scroll.set(0, m_frame.m_scroll.y + IRes.Math.Common.CLAMP(10, -10, ty - m_frame.m_scroll.y), 0);
            }
        }
        else
        {
            // The last entry that contains the touch point, shifted by (300, 100), becomes
            // selected; with no hit, the selection stays.
            int n = m_index;
            for (int i = 0; i < m_list.Count; i++)
            {
                if (m_list[i].isTouch(input.m_touchOffset.x + 300, input.m_touchOffset.y + 100))
                {
                    n = i;
                }
            }

            m_index = n;
        }

        for (int i = 0; i < m_list.Count; i++)
        {
            bool t = false;
            // The callback only marks that this entry was activated.
            m_list[i].main(input, delegate(ColiseumObject.UserInfo info)
            {
                t = true;
            });
            if(t && m_index == i)
            {
                // Activating the selected entry plays sound 4 and returns 1.
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
                return 1;
            }
            else if(t && m_index != i)
            {
                // Activating another entry plays sound 1, selects it and returns 1.
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
                m_index = i;
                return 1;
            }
        }
        // Returns 0 when no entry was activated.
        return 0;
    }

    /// <summary>
    /// 描画
    /// </summary>
    public override void draw()
    {
        base.draw();

        if (m_navi.getEndCheck())
        {
            m_finger.draw();
        }
        else
        {
            // What base.draw queued is flushed before the navi is drawn.
            IRes2DManager.sendBuffer();

            m_navi.draw();
        }
    }
}
