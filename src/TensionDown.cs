/*
 * Shows a sprite over a unit for a fixed countdown and then ends. update steps m_mode through four
 * phases: it sets a 60-step timer, plays a sound effect, counts the timer down by one per call,
 * and then sets m_end. draw places the sprite m_animTime units below the unit's y, so that offset
 * shrinks from 60 to 0 as the timer runs.
 */
using IRes;
using IRes.Math;

class TensionDown : BattleObject
{
    //ダウンに使うターゲット
    private BattleUnit m_target;
    //終了フラグ
    private bool m_end;
    //攻撃のモード
    public int m_mode;
    //時間
    float m_animTime = 0;

    //クリエイトオブジェクト
    public static TensionDown createObject(BattleUnit unit)
    {
        TensionDown obj = new TensionDown();
        obj.m_end = false;
        obj.m_target = unit;
        return obj;
    }

    /// <summary>
    /// オブジェクトが終わったか取得
    /// </summary>
    public bool isEnd()
    {
        return m_end;
    }

    /// <summary>
    /// オブジェクトがアクティブかどうか
    /// </summary>
    public bool isActive()
    {
        return m_end == false;
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void update()
    {
        if (m_end) return;
        switch (m_mode)
        {
            case 0:
                //アニメ用の時間
                m_animTime = 60;
                m_mode = 1;
                break;
            case 1:
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(29));
                m_mode = 2;
                break;
            case 2:
                // Counts down by one per call and never goes below 0, so mode 2 lasts about 60
                // calls.
                m_animTime = Common.MAX(0, m_animTime - 1);
                if (m_animTime <= 0)
                {
                    m_mode++;
                }
                break;
            case 3:
                // m_mode moves to 4, the default case, so later calls change nothing even apart
                // from the m_end check.
                m_end = true;
                m_mode++;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 描画
    /// </summary>
    public void draw()
    {
        // Nothing is drawn for a unit in state 6 or at 0 HP or less.
        if (m_target.m_state == 6 || m_target.m_nowHP <= 0) return;
        bool flag = IRes2DManager.getDepthEnable();
        // Depth testing is switched off for this sprite and the earlier setting is restored
        // afterwards.
        IRes2DManager.setDepthEnable(false);
        string path = GameResourcesRoot.TEXTURE_PATH + "battle/tention2.png";
        float w = 37;
        float h = 16;
        //下から中央揃えで表示
        IRes2DManager.drawSprite(path, -w, -h, w, h, 0, Matrix44.createTranslate(m_target.m_pos.x, m_target.m_pos.y - m_animTime, 0), 1, 1, 1, 1, 0, 0, 0.578125f, 1);

        IRes2DManager.setDepthEnable(flag);
    }
    public BattleUnit getUnit()
    {
        // Returns null rather than m_target.
        return null;
    }

    public virtual void setLink(BattleObject obj)
    {
    }

    //攻撃終了を通知
    public virtual void linkHitEffect()
    {
    }

    //先に処理を更新するか
    public bool isFirst()
    {
        return false;
    }

    //始まりまで待つか
    public bool update_wait()
    {
        return false;
    }
}
