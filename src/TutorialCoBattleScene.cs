/*
 * Runs a fixed tutorial coliseum battle against the opponent in m_info. The constructor prepares
 * an intro navi, and loadFunc sets up the UI, a 999-second clock, four fixed player units and the
 * opponent's units and ship, then places the camera and starts the BGM. Each frame, main first
 * runs the intro navi while dni is 0, and once time reaches -1 it runs a time-up navi and queues a
 * win. Otherwise base_main drives the clock, the events and the units, and it moves dni between 0
 * (battle), 2 and 3 (leaving) and 4 (finished). draw overlays whichever navi is active, and
 * nextScene always reports a win to ColiseumResultScene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//  チュートリアル用コロシアム戦闘シーン
internal class TutorialCoBattleScene : BattleColiseumScene
{
    /// <summary>
    /// ナビオブジェクト
    /// </summary>
    private TutorialNaviObject m_navi = null;
    /// <summary>
    /// Intro navi run by main before the battle; it is set to null once its end check passes, which
    /// also stops draw from overlaying it.
    /// </summary>
    private TutorialNaviObject m_start = null;

    /// <summary>
    /// Guards the time-up branch in main so the win BGM, event and message are queued once, not on
    /// every frame that time stays at -1.
    /// </summary>
    private bool m_showTimeUp = false;

    /// <summary>
    /// The intro navi is built here rather than in loadFunc, so it already exists on the first main
    /// call; the texts come from tutorial text ids 128, 129 and 130.
    /// </summary>
    public TutorialCoBattleScene(MenuScene manager, ColiseumOpponent.OpponentUserInfo info)
        : base(manager, info)
    {
        m_start = new TutorialNaviObject(
            TutorialTextDataBase.createTutorialText(new int[] { 128, 129, 130 }),
            false,
            false);
    }

    /// <summary>
    /// This constructor builds no intro navi, so m_start stays null and main goes straight to
    /// base_main; m_navi is still created later by loadFunc.
    /// </summary>
    [System.ObsoleteAttribute]
    public TutorialCoBattleScene(MenuScene manager, ColiseumObject.UserInfo info)
        : base(manager, info)
    {
    }

    /// <summary>
    /// 通信開始処理(ネット通信系のシーンはここ設定)
    /// </summary>
    /// <returns></returns>
    public override NetworkThreadObject[] startConnect()
    {
        // No network thread objects are supplied for this scene.
        return null;
    }

    /// <summary>
    /// 通信終了処理(ネット通信系のシーンはここ設定)
    /// </summary>
    /// <returns></returns>
    public override NetworkThreadObject[] returnConnect()
    {
        // As in startConnect, nothing is returned for the end of the scene.
        return null;
    }

    /// <summary>
    /// ロード処理
    /// </summary>
    public override void loadFunc()
    {
        // Time-up navi (text id 90); main and draw use it only after time has reached -1.
        m_navi = new TutorialNaviObject(
            TutorialTextDataBase.createTutorialText(new int[] { 90 }),
            false,
            false);

        // The static clear flag is reset because state 0 of base_main treats a true value as
        // victory and would end this battle at once.
        BattleScene.m_clearFlag = false;


        // インターフェースの初期化
        this.initCommonUI();

        // 時間の設定
        time = 999;
        // The clock numbers are refreshed here so the first frame already shows 999 before any
        // second has ticked.
        this.updateTimeAnim();
        m_timeNumber1.Update();
        m_timeNumber2.Update();
        m_timeNumber3.Update();


        // ユニットのスクリプトを設定
        m_unitManager.initialize(this.m_objManager);//super

        //イベント管理に関する設定
        {
            //イベントの初期化
            m_eventManager.init();//super
            // The unit and event managers are linked both ways before any unit is added.
            m_unitManager.m_eventManager = m_eventManager;
            m_eventManager.setUnitManager(m_unitManager);
            //スクリプト(発動条件文)の取得
            m_scriptManager = new ScriptManager(string.Empty, false);

            //条件の設定
            m_battleInformation = BattleInformation2.createObject
                ("敵の全滅",
                 "母艦の撃沈",
                 "なし");
            // m_battleInformation is kept as a field as well, because base_main drives it directly while the scene
            // is stopped.
            m_eventManager.setEventObject(m_battleInformation);
        }

        //戦闘扱いデータのロード
        BattleGameParam.loadData(BattleGameParam.LOAD_TYPE.Gcolo, ThreeWayInformation.Settings.Default);

        // 背景名を選択
        {
            List<string> all_bg = null;

            // The list holds one name, so any index from getRandum that the indexer accepts
            // selects it.
            all_bg = new List<string> { "001" };

            //ランダム
            int index1 = GameParameter.getRandum(all_bg.Count);

            //現在のステージ
            this.bg_name = GameResourcesRoot.MAP_PATH + all_bg[index1] + ".png";
        }

        // レア度データベースの取得
        BattleMath.loadUnitRarityDataBase();

        // ユニットの配置場所の設定
        Vector2[] pos = new Vector2[]
            {
                new Vector2(240.0f, 660.0f), //自分1youのポジション
                new Vector2(390.0f, 660.0f), //自分2youのポジション
                new Vector2(60.0f, 660.0f),  //自分3youのポジション
                new Vector2(570.0f, 660.0f), //自分4youのポジション
                new Vector2(120.0f, 810.0f), //自分5youのポジション
                new Vector2(480.0f, 810.0f), //自分6youのポジション
                new Vector2(300.0f, 810.0f)  //自分隊長のポジション
            };

        // 強制設定
        m_unitManager.addUnit(
            MachineParameter.createObjectNormal
                (30000125, 10, false,
                 40000102, 10,
                 0/*キャラスロット１のappli_item_id*/, 0/*キャラスロット２のappli_item_id*/, 0/*キャラスロット３のappli_item_id*/, 0,
                 GameParameter.UNIT_TYPE.NORMAL_UNIT,
                 0, 0),
                 2, 0, pos[0].x, pos[0].y);

        // Each fixed player unit passes 0 in the argument where the enemy calls pass 1, and each
        // sits at one entry of pos.
        m_unitManager.addUnit(
            MachineParameter.createObjectNormal
                (30000301, 10, false,
                 40000301, 10,
                 0, 0/*キャラスロット２のappli_item_id*/, 0/*キャラスロット３のappli_item_id*/, 0,
                 GameParameter.UNIT_TYPE.NORMAL_UNIT,
                 0, 0),
                 3, 0, pos[1].x, pos[1].y);

        m_unitManager.addUnit(
                    MachineParameter.createObjectNormal
                        (30000201, 10, false,
                         40000201, 10,
                         0/*キャラスロット１のappli_item_id*/, 0/*キャラスロット２のappli_item_id*/, 0/*キャラスロット３のappli_item_id*/, 0,
                         GameParameter.UNIT_TYPE.NORMAL_UNIT,
                         0, 0),
                    4, 0, pos[2].x, pos[2].y);

        // The fourth player unit passes true in the third argument, as the enemy ship call does,
        // and takes the captain position pos[6].
        m_unitManager.addUnit(
                    MachineParameter.createObjectNormal
                        (20000105, 10, true,
                         0, 0,
                         0/*キャラスロット１のappli_item_id*/, 0/*キャラスロット２のappli_item_id*/, 0/*キャラスロット３のappli_item_id*/, 0,
                         GameParameter.UNIT_TYPE.NORMAL_UNIT,
                         0, 0),
                    1, 0, pos[6].x, pos[6].y);

        //敵

        Vector2[] en_pos = new Vector2[]
            {
                new Vector2(360.0f, 180.0f), //敵1youのポジション
                new Vector2(210.0f, 180.0f), //敵2youのポジション
                new Vector2(540.0f, 180.0f), //敵3youのポジション
                new Vector2(30.0f, 180.0f), //敵4youのポジション
                new Vector2(450.0f, 30.0f), //敵5youのポジション
                new Vector2(90.0f, 30.0f), //敵6youのポジション
                new Vector2(270.0f, 30.0f)  //敵隊長のポジション
            };

        //ユニットの配置場所の設定
        for (int i = 0; i < 6; i++)
        {
            //ユニットのIDを取り出し
            int unitID = (int)m_info.unit_appli_item_ids[i];
            // Empty slots (id 0) are skipped.
            if (unitID == 0) continue;

            // Ids that DataBaseUnit does not know (lookup ID 0) are also skipped, so only valid
            // units are spawned.
            if (DataBaseUnit.searchIDInfo(m_info.unit_appli_item_ids[i]).ID == 0) continue;

            //ユニットのレベル
            int unitLv = m_info.unit_levels[i];

            //キャラのIDを取り出し
            int charaID = (int)m_info.character_appli_item_ids[i];

            //キャラのレベル
            int charaLv = m_info.character_levels[i];

            int optionID = m_info.option_part_appli_item_ids[i];

            // Each enemy keeps its slot index i and its position en_pos[i], and passes false, 6
            // and 255 after the coordinates.
            m_unitManager.addUnit(
                MachineParameter.createObjectNormal
                    (unitID, (short)unitLv, false
                        , charaID, (short)charaLv,
                        0/*キャラスロット１のappli_item_id*/, 0/*キャラスロット２のappli_item_id*/, 0/*キャラスロット３のappli_item_id*/, optionID,
                     GameParameter.UNIT_TYPE.NORMAL_UNIT, 0, 0),
                    (byte)i, 1, en_pos[i].x, en_pos[i].y,
                    false, 6, 255/*成績は取らない*/);
        }

        // The ship is optional. It always uses index 6, the captain entry of en_pos, which is why
        // the unit loop stops at 6.
        if (m_info.ship_appli_item_id != 0)
        {
            int ship_id = (int)m_info.ship_appli_item_id;
            int ship_lv = m_info.ship_level;
            int ship_chara_id = (int)m_info.ship_character_appli_item_id;
            int ship_chara_lv = m_info.ship_character_level;
            int ship_optionID = m_info.ship_option_part_appli_item_id;
            int p = 6;//位置は6を使う(一隻だけなので)

            // As with units, a ship id unknown to DataBaseWarShip is not spawned.
            if (DataBaseWarShip.searchIDInfo(m_info.ship_appli_item_id).ID != 0)
            {
                m_unitManager.addUnit(
                    MachineParameter.createObjectNormal
                        (ship_id, (short)ship_lv, true
                            , ship_chara_id, (short)ship_chara_lv,
                            0/*キャラスロット１のappli_item_id*/, 0/*キャラスロット２のappli_item_id*/, 0/*キャラスロット３のappli_item_id*/, ship_optionID,
                         GameParameter.UNIT_TYPE.NORMAL_UNIT, 0, 0),
                        (byte)p, 1, en_pos[p].x, en_pos[p].y,
                        false, 6, 255/*成績は取らない*/);
            }
        }




        //会話
        string kaiwa = this.getCharacterVoice(DataBaseVoice.Type.START);
        // The opening event carries the character's START voice line, and the event manager plays
        // it before normal play.
        m_eventManager.setEventObject(BattleStartEvent.createObject(
            EventTrigger.createObject(null, m_eventManager),
            kaiwa));

        //開始時間
        m_startTime = DateTime.Now;


        // The camera y offset is the looked-up unit's y minus 240, clamped to 0..480. For example,
        // a unit at en_pos[0] (y 180) gives -60, which clamps to 0. With no unit found, the offset
        // is 480.
        BattleUnit unit = m_unitManager.getUnitToID(0, 1);
        if (unit != null)
        {
            IResSceneManager.setCameraOffset(0, IRes.Math.Common.CLAMP(480, 0, unit.m_pos.y - 240), -100);
            m_unitManager.m_offset = IRes.Math.Common.CLAMP(480, 0, unit.m_pos.y - 240);
        }
        else
        {
            IResSceneManager.setCameraOffset(0, 480, -100);
            m_unitManager.m_offset = 480;
        }
        // State 0 is the running battle that base_main and main check.
        dni = 0;

        // ローディングを終了
        IResSceneManager.m_loadingEnable = false;


        // ロードしたままだと、ユニットの位置が正しく表示されないので、
        // 一応無理やり呼んでしまおう

        m_unitManager.update();
        // Animation is also updated once so the first drawn frame matches the unit positions.
        m_unitManager.updateUnitAnimetion();


        //曲の再生
        IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(8));
    }


    /// <summary>
    /// 戦闘中のメイン
    /// </summary>
    /// <param name="input"></param>
    public void base_main(IResInput input)
    {
        // メインループやめ
        if (stop)
        {
            // Input is still handled while stopped. stop is only cleared in state 0 once m_battleInformation
            // reports its end.
            this.keyMain(input);
            // stop can be cleared only in state 0, when the battle information reports its end;
            // the end flag is reset so it is not read twice.
            if (dni == 0)
            {
                if (m_battleInformation != null)
                {
                    if (m_battleInformation.isEnd())
                    {
                        m_battleInformation.resetEnd();
                        stop = false;
                    }
                }
            }
            // exec runs on every stopped frame, and the early return keeps effects, events and
            // units frozen during that frame.
            m_battleInformation.exec(input);
            return;
        }

        //スタートのフラグを設定
        m_stopFlag = false;


        //エフェクトオブジェクトの更新
        m_effectObjManager.update();
        // State 4 is set after nextScene has run; only effects and unit animation keep running.
        if (dni == 4)
        {
            m_unitManager.updateUnitAnimetion();
            return;
        }

        //ターゲットしたユニットにカメラを向ける
        m_unitManager.updateCameraTarget();

        // イベントの呼び出し
        byte eventFlag = m_eventManager.main(input);
        // While an event holds the game, units still animate but no clock, input or battle logic
        // runs.
        if (eventFlag == EventManager.EVENT_STOP)
        {
            m_unitManager.updateUnitAnimetion();

            // イベント中は以下の処理をスキップ
            return;
        }

        // Everything below here runs only when no event is blocking.
        m_addTimeAnim.main();


        //指示メッセージ
        m_guideMsg.update();

        // An active limit break takes over the frame. It closes when the player touches after its
        // count passes 60, or when it ends by itself, and then state 0 resumes.
        if (this.m_limitBreak != null)
        {
            m_limitBreak.main();

            if ((input.getState(0) == IResInput.InputTouchState.INPUT_STATE_TOUCH && m_limitBreak.addCount > 60)
                || m_limitBreak.isEnd())
            {
                dni = 0;
                m_limitBreak.exit();
                m_limitBreak = null;
            }
            return;
        }

        // キー入力
        keyMain(input);

        // スキル発動中は自動でチャージされないようにする
        if (m_skillTime > 0)
        {
            // フラグを設定
            --m_skillTime;

            // カウントが０になったらオフ
            if (m_skillTime <= 0)
            {
                // The skill state is cleared together when the counter reaches zero, which lets
                // auto charge resume below.
                m_isSkill = false;    // スキルフラグ 
                m_skillTime = 0;      // スキルカウント
                m_skillTemp = new CharacterSkill();       // スキル情報の削除
            }
        }

        //=============================================================
        //ゲーム時間の更新
        if (dni == 0)
        {
            // オブジェクトは秒単位で制御
            m_objectHide = false;

            // In command mode 3, a separate countdown in real seconds triggers checkSpreadOut,
            // then restarts from getTimeSpreadOut.
            if (BattleScene.getCommandMode() == 3)
            {
                m_command_count -= UnityEngine.Time.deltaTime;  //フレーム時間処理
                if (m_command_count <= 0)
                {
                    m_command_count = getTimeSpreadOut();
                    this.checkSpreadOut();
                }
            }

            // 一秒ごとに進める
            this.time_count += UnityEngine.Time.deltaTime;  //フレーム時間処理
            // Subtracting 1 rather than zeroing keeps the leftover fraction: for example, 0.98
            // plus a 0.05 frame gives 1.03, and 0.03 carries over.
            if (time_count >= 1.0f)
            {
                time_count -= 1.0f;
                // The clock is floored at -1, the value main tests for time up, so it never runs
                // below that.
                this.time = IRes.Math.Common.MAX(-1, this.time - 1);
                this.updateTimeAnim();

                // Counts down once per second to 0.
                m_addTimeDraw = IRes.Math.Common.MAX(0, m_addTimeDraw - 1);

                //ユニットの修理処理
                m_unitManager.updateAutoRepair();

                //時間の更新
                m_unitManager.updateTime();

                // In the last five seconds, the countdown sequence is 13 minus time, so 5 gives 8
                // and 0 gives 13.
                if (this.time <= 5 && this.time >= 0)
                {
                    m_timeUpAnim.ChangeSeq((short)(13 - this.time));
                }

                //wasevを飛ばすためのターゲット
                m_unitManager.updateTarget();
            }

            if (this.time <= 5 && this.time >= 0)
            {
                // The countdown animation follows the camera's y offset every frame.
                m_timeUpAnim.m_pos.Set(0, IResSceneManager.getCameraOffset().y, 0);
                m_timeUpAnim.Update();
            }

            // フラグ制御でチャージを制御
            if (m_isSkill == true)
            {
                // 自動増加は無効化
                m_autoCharge = 0;
            }
            else
            {
                // 自動増加(10秒)
                m_autoCharge++;
                // m_autoCharge is incremented once per state-0 frame without a skill, and every
                // tenth increment adds one gauge point.
                if (m_autoCharge >= 10)
                {
                    //UI処理
                    BattleScene.addGauge(1);

                    //カウントの初期化
                    m_autoCharge = 0;
                }
            }
        }

        //===============================================================
        //時間関係のインターフェイスの更新
        //ゲージ関係のインターフェイスの更新
        m_timeWindow.Update();
        // The time and gauge UI update every frame in every state past the early returns.
        m_gaugeBer.Update();
        m_gaugeMax.Update();
        m_gaugeWindow.Update();
        m_timeNumber1.Update();
        m_timeNumber2.Update();
        m_timeNumber3.Update();

        // dni states: 0 battle, 1 idle, 2 leave at once, 3 leave after the guide message, 4 done.
        switch (dni)
        {
            //メイン
            case 0:
                {
                    if (BattleChecker.getAddForceFlag())
                    {
                        // The reinforcement flag is consumed here so the message appears once per
                        // wave.
                        BattleChecker.setAddForceFlag(false, -1);

                        if (BattleChecker.getGbreakFlag())
                        {
                            BattleScene.addGuideMessage("強力な敵の増援が出現しました。");
                            BattleChecker.setGbreakFlag(false);
                        }
                        else
                        {
                            BattleScene.addGuideMessage("敵の増援が出現しました。");
                        }
                    }

                    //ユニットの行動
                    m_unitManager.moveAction();

                    //攻撃モーションのチェック
                    m_unitManager.updateAttack();

                    //ユニットのアップデート
                    m_unitManager.update();

                    //オブジェクトのアップデート
                    m_objManager.update();

                    //今フレームで戦闘不能になったユニットをチェック
                    m_unitManager.dedCheck();

                    // The order matters: actions, attacks, update, objects, then the defeat check,
                    // then animation of the results.
                    m_unitManager.updateUnitAnimetion();

                    // 自身の母艦が全滅した
                    if (m_unitManager.isArryAllDestroy())
                    {
                        // Own ship destroyed: the scene waits in state 3 until the retreat message
                        // is gone.
                        dni = 3;

                        //曲再生(敗北)
                        IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(10));
                        IResSceneManager.m_soundManager.playVoice(getCharacterVoice(DataBaseVoice.Type.LOSE), 0);

                        m_guideMsg.clear();
                        BattleScene.setGuideMessage("母艦が撃破されました。撤退します。");
                    }

                    //敵軍が全滅
                    else if (BattleScene.m_clearFlag)
                    {
                        //曲再生(勝利)
                        IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(9));

                        //勝利のイベントを追加する
                        m_eventManager.setEventObject(
                            GameClearEvent.createObject(
                                EventTrigger.createObject(m_unitManager, m_eventManager),
                                this.getCharacterVoice(DataBaseVoice.Type.WIN), true));

                        // Victory through the clear flag queues the win event and leaves through
                        // state 2.
                        dni = 2;//メインループに戻るを行う

                        m_guideMsg.clear();
                        BattleScene.setGuideMessage("おめでとうございます！敵軍を全滅させました。");
                    }

                    //敵全滅
                    else if (m_unitManager.isEnemyAllDestroy())
                    {
                        // updateEvent runs first so pending reinforcements can still be added;
                        // victory is declared only if no unit is being added.
                        m_eventManager.updateEvent(null);
                        if (!m_eventManager.isAddUnit())
                        {
                            //曲再生(勝利)
                            IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(9));

                            //勝利のイベントを追加する
                            m_eventManager.setEventObject(
                                GameClearEvent.createObject(
                                    EventTrigger.createObject(m_unitManager, m_eventManager),
                                    this.getCharacterVoice(DataBaseVoice.Type.WIN), true));

                            dni = 2;//メインループに戻るを行う

                            m_guideMsg.clear();
                            BattleScene.setGuideMessage("おめでとうございます！敵軍を全滅させました。");
                        }
                    }
                }
                break;
            //全滅時
            case 1:
                // State 1 does nothing.
                break;

            //戦闘結果に戻る
            case 2:
                {
                    //戦闘処理が終了したので、シーンを戻す
                    nextScene();
                    // Moving to state 4 ensures nextScene runs only once.
                    dni = 4;
                }
                break;

            //指示メッセージが消えたらシーン移行
            case 3:
                // The scene changes only after the guide message queue is empty.
                if (!m_guideMsg.contains())
                {
                    //戦闘処理が終了したので、シーンを戻す
                    nextScene();
                    dni = 4;
                }
                break;
        }
    }

    /// <summary>
    /// メイン処理
    /// </summary>
    /// <param name="input"></param>
    public override void main(IResInput input)
    {
        // While the intro navi runs in state 0, base_main does not run, so the clock and units
        // stay frozen.
        if (dni == 0)
        {
            if (m_start != null)
            {
                m_start.main(input);
                if (m_start.getEndCheck())
                {
                    m_start = null;
                }
                return;
            }
        }

        // At time -1, the time-up navi blocks base_main until it ends, and then a win is queued
        // once.
        if (time == -1)
        {
            if (!m_navi.getEndCheck())
            {
                m_navi.main(input);
                return;
            }
            if (!m_showTimeUp)
            {
                m_showTimeUp = true;

                //曲再生(時間切れ)
                IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(9));

                //勝利のイベントを追加する
                m_eventManager.setEventObject(
                    GameClearEvent.createObject(
                        EventTrigger.createObject(m_unitManager, m_eventManager),
                        this.getCharacterVoice(DataBaseVoice.Type.WIN), true));

                // State 2 makes base_main call nextScene once control reaches its switch.
                dni = 2;//メインループに戻るを行う

                m_guideMsg.clear();
                BattleScene.setGuideMessage("おめでとうございます！勝利いたしました。");
            }
        }


        // This runs in every frame that none of the branches above returned.
        base_main(input);
    }

    /// <summary>
    /// 描画
    /// </summary>
    public override void draw()
    {
        base.draw();

        if (m_start != null)
        {
            // The intro navi is drawn shifted by the camera's y offset so it stays on screen.
            ZenleVo.PsIRes.DrawWithOffset(0, IResSceneManager.getCameraOffset().y, 0, m_start.draw);
        }

        if (time == -1)
        {
            // Queued sprites are flushed before and after the offset change, and the offset is
            // reset to 0 so later drawing is not shifted.
            IRes2DManager.sendBuffer();
            IRes2DManager.m_drawOffset.set(0, IResSceneManager.getCameraOffset().y, 0);
            m_navi.draw();
            IRes2DManager.sendBuffer();
            IRes2DManager.m_drawOffset.set(0, 0, 0);
        }
    }

    /// <summary>
    /// 次のシーンに移行
    /// </summary>
    public override void nextScene()
    {
        NewColiseumResult.NextParam next_param = new NewColiseumResult.NextParam();
        // m_win is 1 whichever branch ended the battle, including the retreat path.
        next_param.m_win = 1;
        next_param.m_info = this.m_info;
        m_manager.clearAddScene(new ColiseumResultScene(m_manager, next_param, true));
        // The unit mass manager is exited after the result scene is queued.
        BattleScene.UnitMassManager.exit();
    }
}
