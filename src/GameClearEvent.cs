/*
 * Shows the win or stage-clear animation over a dimmed screen and plays the clear music and a
 * voice once. The event ends 180 frames after it starts, or sooner on a touch. Every isEnd call
 * also reports the finished state to BattleScene's clear flag.
 */
using UnityEngine;
using IRes.Math;
using IRes;

//-----------------------------------------------
public class GameClearEvent : EventManager.EventObjectInterface {
    public SpriteAnimeObject m_obj = new SpriteAnimeObject();
    private EventTrigger m_trigger;
    private string m_voiceId;

    /// <summary>
    /// Frames left; exec lowers this by one per call, down to 0.
    /// </summary>
    private int m_time = 180;
    private bool m_playSe = true;
    //インスタンス
    public GameClearEvent()
    {
    }

    public static GameClearEvent createObject(EventTrigger trigger,string voiceId,bool co)
    {
        GameClearEvent o = new GameClearEvent();
        o.load(co);
        o.m_trigger = trigger;
        o.m_voiceId = voiceId;
        return o;

    }
    public void load(bool co)
    {
        if(co)
            m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/youwin.bytes");
        else
            m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/stageclear.bytes");
        m_obj.ChangeSeq(0);
        m_obj.m_pos.Set(0f, 0f, -51f);
        m_obj.m_scale.Set(1f, 1f, 1f);
        m_obj.m_speed = 1.0f;
        m_obj.Update();
    }

    public bool isEnd()
    {
        // This runs each time isEnd is checked, so the scene's clear flag follows m_time.
        BattleScene.setClearFlag( m_time == 0 );
        return m_time == 0;
    }

    public bool isActive()
    {
        // Passing itself lets updateEvent scan the other events for the add-unit flag without
        // calling this method again.
        m_trigger.m_eventManager.updateEvent( this );
        return m_trigger.isTrigger();
    }
    public void exec(IResInput input)
    {
        if (m_playSe)
        {
            IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(9));
            IResSceneManager.m_soundManager.playVoice(m_voiceId, 0);
            m_playSe = false;
        }

        m_obj.m_pos.Set(0f, IResSceneManager.getCameraOffset().y, -51f);
        m_obj.Update();
        // A touch counts only once m_time is 120 or less, which from 180 is after 60 exec calls.
        // The touch sets m_time to 0, and the clamp below keeps it there.
        if (input.getState(0) == IResInput.InputTouchState.INPUT_STATE_TOUCH && m_time <= 120)
        {
            m_time = 0;
        }
        m_time = Common.MAX(0, (m_time - 1));
    }
    public int getPriority()
    {
        return 100;
    }
    public byte getChengeMode()
    {
        return (!isEnd() && m_trigger.isTrigger()) ? EventManager.EVENT_STOP : EventManager.EVENT_NONE;
    }
    public void draw()
    {
        bool depth_flag = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable(false);
        IRes2DManager.drawSprite("notexture", -1, -1, 480 + 322, 320 + 162, -20, Matrix44.createTranslate(0f, (IResSceneManager.getCameraOffset().y), 0f), 0, 0f, 0, 0.5f, 0f, 0, 0, 0);
        m_obj.Draw();
        IRes2DManager.setDepthEnable(depth_flag);
    }
    public bool isAddUnit()
    {
        return true;
    }

    public void update()
    {
        m_trigger.update();
    }
}
