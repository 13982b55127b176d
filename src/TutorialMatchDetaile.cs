using System;



using IRes;
using IRes.Math;



#if UNITY_EDITOR
#endif


// 対人戦の相手の情報を詳細に示す画面
internal class TutorialMatchDetaile : MatchUpUserDetaile
{
    private TutorialNaviObject m_navi;
    private FingerAnimObject m_finger;
    private ColiseumObject.UserInfo m_info;

    private CautionObject m_caution;

    //============================================================================
    //============================================================================
    public TutorialMatchDetaile( MenuScene manager, ColiseumObject.UserInfo info ) : base(manager, TimeSpan.FromHours(3), info )
    {
        m_info = info;
    }

    //============================================================================
    //============================================================================
    /** このクラスが、初期化された時に呼ばれるメソッドです。*/
    public override NetworkThreadObject[] startConnect(){ return null; }

    //============================================================================
    //============================================================================
    /** このクラスのストップ条件を満たした時に呼ばれるメソッドです。*/
    public override NetworkThreadObject[] returnConnect() {  return null; }

    //============================================================================
    //============================================================================
    /** 初期化メソッドです。このクラスが生成されて、マネージャークラスに渡される時に
        呼ばれます。*/
    public override void init()
    {
        base.init();

        m_finger = new FingerAnimObject( 668, 115, 225f );
        m_navi = new TutorialNaviObject
        (
            TutorialTextDataBase.createTutorialText(new int[]
            {
                87, 88, 89
            }),
            false,
            false
        );
    }

    //============================================================================
    //============================================================================
    /** メインメソッドです。Updateで呼ばれます。*/
    public override void main( IResInput input )
    {
        if( !m_navi.getEndCheck() )
        {
            m_detail.update();
            m_navi.main(input);
            return ;
        }

        m_finger.main();

        if( m_caution != null )
        {
            m_caution.main( input );
            return ;
        }

        m_frame.main(input);

        if( m_battle.isTouchUp(input) )
        {
            m_caution = CautionObject.createYesNoObjectTutorial
            (
                () =>
                {
                    m_manager.clearAddScene( new MenuScene.MenuSubScene[] { new TutorialCoBattleScene(m_manager, m_info) } );
                }
                ,
                () =>
                {
                    m_caution = null;
                },
                new IResFontSystem.IResStringData[]
                {
                    GameParameter.T("チケットを消費して、バトルを行いますか？\nチケット数：", 1f, UnityEngine.Color.black),
                    GameParameter.T("1", 1f, UnityEngine.Color.blue),
                    GameParameter.T(" → ", 1f, UnityEngine.Color.black),
                    GameParameter.T("0", 1f, UnityEngine.Color.red)
                }
            );
            return ;
        }
    }

    //============================================================================
    //============================================================================
    /** 描画メソッドです。Updateの終わりで呼ばれます。*/
    public override void draw()
    {
        base.draw();

        if( m_navi.getEndCheck()==true )
        {
            m_finger.draw();
        }
        else
        {
            IRes2DManager.sendBuffer();
            m_navi.draw();
        }

        if( m_caution != null )
        {
            m_caution.draw();
        }
    }

}

internal class FingerAnimObject
{
    protected float m_dir;
    protected Vector3 normal = new Vector3(0f, 0f, 0f);
    protected Vector3 m_pos = new Vector3(0f, 0f, 0f);

    private float m_point = -6f;
    protected string m_path = GameResourcesRoot.MENU_PATH + "data/anim/tex/tutorial.png";

    public FingerAnimObject( float x, float y, float dir )
    {
        m_pos.copy(x, y, 0f);
        Vector3 dest = new Vector3(0f, -1f, 0f) * Matrix44.createRotationZDeg(dir);
        normal = Vector3.normal(dest);
        m_dir = Common.GET_RADIAN(dir);
    }

    public virtual void main()
    {
        m_point += 0.2f;
        if (m_point >= 6.0f)
        {
            m_point = -6.0f;
        }
    }

    public virtual void draw()
    {
        Vector3 pos = m_pos + normal * (m_point * m_point);

        IRes2DManager.drawSprite
        (
            m_path, -26f, -62f, 24f, 0, 0,
            Matrix44.createRotationZ(m_dir) * Matrix44.createTranslate(pos),
            1f, 1f, 1f, 1f,
            127.0f / 128.0f, 124.0f / 128.0f,
            77.0f / 128.0f, 1f / 128.0f
        );
    }
}

internal class MoveFingerAnimObject : FingerAnimObject
{
    public float m_time;
    public float m_lenght;
    public float m_moveLenght;
    public int m_mode;

    public float f_wait = 30f;
    public float e_wait = 30f;
    public float m_speed = 1f;

    public Vector3 m_targetPos = new Vector3();
    public Vector3 m_startPos = new Vector3();

    public MoveFingerAnimObject
    (
        Vector3 start, Vector3 end,
        float fwait, float ewait,
        float speed, float dir
    )
        : base(0f, 0f, dir)
    {
        f_wait = fwait;
        e_wait = ewait;
        m_startPos = start;
        m_targetPos = end;
        m_speed = speed;
        normal = Vector3.normal(end - start);
        m_lenght = Vector3.lenght(end - start);

        m_time = 0;
        m_mode = 0;
    }

    public override void main()
    {
        switch (m_mode)
        {
            case 0:
                ++m_time;
                if (m_time >= f_wait)
                {
                    m_mode = 1;
                    m_time = 0;
                }
                break ;

            case 1:
                m_moveLenght = Common.MIN(m_lenght, m_moveLenght + m_speed);
                if (m_moveLenght >= m_lenght)
                {
                    m_moveLenght = m_lenght;
                    m_mode = 2;
                }
                break ;

            case 2:
                ++m_time;
                if (m_time >= e_wait)
                {
                    m_mode = 0;
                    m_time = 0;
                    m_moveLenght = 0;
                }
                break ;
        }
    }

    public override void draw()
    {
        bool depth = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable(false);
        Vector3 pos = m_startPos + normal * m_moveLenght;
        IRes2DManager.drawSprite
        (
            m_path, -26f, -62f, 24f, 0, 0,
            Matrix44.createRotationZ(m_dir) * Matrix44.createTranslate(pos),
            1f, 1f, 1f, 1f,
            127.0f / 128.0f, 124.0f / 128.0f,
            77.0f / 128.0f, 1f / 128.0f
        );
        IRes2DManager.setDepthEnable(depth);
    }
}
