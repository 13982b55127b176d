/*
 * Shows a start banner animation over a dimmed screen and plays the quest-start sound and voice on
 * the first exec. The event ends when the animation ends and returns EVENT_STOP until then, so
 * lower-priority events wait. BattleStartEvent reuses all of this and overrides only load, to pick
 * the battle-start animation.
 */
using UnityEngine;
using IRes.Math;
using IRes;

//-----------------------------------------------
/// <summary>
///		開始イベント
/// </summary>
public class GameStartEvent : EventManager.EventObjectInterface
{
    protected SpriteAnimeObject m_obj = new SpriteAnimeObject();
    protected EventTrigger m_trigger;
    protected string m_startVoice;
    /// <summary>
    /// Set by the first exec so the sound and voice play only once.
    /// </summary>
    bool isSe = false;
    //インスタンス
    public GameStartEvent()
    {

    }
    public static GameStartEvent createObject(EventTrigger trigger,string startVoice)
    {
        GameStartEvent o = new GameStartEvent();
        o.load();
        o.m_trigger = trigger;
        o.m_startVoice = startVoice;
        return o;

    }

    public virtual void load()
    {
        m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/queststart.bytes");
        m_obj.ChangeSeq(0);
        m_obj.m_pos.Set(0f, 0f, -51f);
        m_obj.m_scale.Set(1.8f, 1.8f, 1f);
        m_obj.m_speed = 1.5f;
        m_obj.Update();
    }

    public bool isEnd()
    {
        return m_obj.isEnd();
    }

    public bool isActive()
    {
        return m_trigger.isTrigger();
    }
    public void exec(IResInput input)
    {
        // The banner is placed at the camera's y every frame so it stays on screen while the view
        // scrolls.
        m_obj.m_pos.Set(0f, IResSceneManager.getCameraOffset().y, -51f);

        if (!isSe)
        {
            isSe = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.QUEST_START), 0);
            IResSceneManager.m_soundManager.playVoice(m_startVoice, 0);
        }

        m_obj.Update();
    }
    public int getPriority()
    {
        return 600;
    }

    public byte getChengeMode()
    {
        return (!isEnd() && m_trigger.isTrigger()) ? EventManager.EVENT_STOP : EventManager.EVENT_NONE;
    }

    public void draw()
    {
        bool depth_flag = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable(false);
        // A rectangle shifted by the camera offset, with opacity 0.5, dims the view under the
        // banner. Depth testing is off only for these draws.
        IRes2DManager.drawSprite("notexture", -1, -1, 480 + 322, 320 + 162, -20, Matrix44.createTranslate(0f, (IResSceneManager.getCameraOffset().y), 0f), 0, 0f, 0, 0.5f, 0f, 0, 0, 0);
        m_obj.Draw();
        IRes2DManager.setDepthEnable(depth_flag);
    }

    public bool isAddUnit()
    {
        return false;
    }
    public void update()
    {
        m_trigger.update();
    }
}

public class BattleStartEvent : GameStartEvent
{
    public BattleStartEvent() { }

    /// <summary>
    /// new hides the base factory, so this one builds a BattleStartEvent, whose overridden load
    /// picks the battle-start file.
    /// </summary>
    public static new BattleStartEvent createObject(EventTrigger trigger, string startVoice)
    {
        BattleStartEvent o = new BattleStartEvent();
        o.load();
        o.m_trigger = trigger;
        o.m_startVoice = startVoice;
        return o;

    }

    public override void load()
    {
        m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battlestart.bytes");
        m_obj.ChangeSeq(0);
        m_obj.m_pos.Set(0f, 0f, -51f);
        m_obj.m_scale.Set(1.8f, 1.8f, 1f);
        m_obj.m_speed = 1.5f;
        m_obj.Update();
    }

}
