/*
 * Tutorial version of the coliseum main menu. init resets ranking values, loads a fixed player
 * force and prepares a navi from texts 81–84. main blocks on that navi, then animates a pointing
 * finger and waits for the search button to open TutorialMatchUpList. draw shows the navi until it
 * ends, then the finger.
 */
using System;

// コロシアム用のメインシーンまで移行する
internal class TutorialCoMain : ColiseumMain
{
    /// <summary>
    /// ナビオブジェクト
    /// </summary>
    private TutorialNaviObject m_navi = null;

    /// <summary>
    /// 指を表示するアニメーション
    /// </summary>
    private FingerAnimObject m_finger = null;

    public TutorialCoMain(MenuScene manager)
        : base(manager)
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
        base.init();

        // 真面目に挑戦の勝ち数を無効化する
        // Don't care about win number
        m_winNum = 0;

        m_bonus = 0;
        m_bonusName = "なし";
        // Three hours, the same span TutorialMatchUpList passes to its base.
        m_time = new TimeSpan(3, 0, 0);
        m_isEvent = false;
        m_rank = 0;


        // 戻るボタンの押下時の時間
        m_startTime = DateTime.Now;

        // The finger points at the search button area until the scene changes.
        m_finger = new FingerAnimObject(668.0f, 115.0f, 225.0f);

        m_navi = new TutorialNaviObject(
            TutorialTextDataBase.createTutorialText(new int[] { 81, 82, 83, 84 }),
            false,
            false);

        // マッチング中か？
        m_wait = false;


        // Fixed force in slots 0, 1, 2 and 6, the captain slot; setup is called after all values
        // are set.
        m_info.m_unit[0] = 30000101;
        m_info.m_unit_level[0] = 10;
        m_info.m_chara[0] = 40000101;
        m_info.m_chara_level[0] = 10;
        m_info.m_unit[1] = 30016603;
        m_info.m_unit_level[1] = 10;
        m_info.m_unit[2] = 30016603;
        m_info.m_unit_level[2] = 10;
        m_info.m_unit[6] = 20003502;
        m_info.m_unit_level[6] = 10;
        m_info.m_chara[6] = 40000501;
        m_info.m_chara_level[6] = 10;

        m_info.setup();


        path = GameParameter.createUnitThumbnailPath(30016701, false);
    }

    public override void main(IResInput input)
    {
        // The search button is ignored until the navi has ended.
        if (!m_navi.getEndCheck())
        {
            m_navi.main(input);
            return;
        }

        m_finger.main();


        // 対戦開始
        if (m_search.isTouchUp(input))
        {
            //マッチアップリストに遷移
            m_manager.clearAddScene(new TutorialMatchUpList(m_manager));
            // clearAddScene replaces this scene, so nothing runs after it.
            return;
        }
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
