/*
 * Variant of ReinforcementEvent for a G-break. Creation loads its animation and sound, raises the
 * static isGEvent flag, and registers a script camera event that records the current camera
 * offset, target and army. The first isEnd call after the animation finishes clears isGEvent, adds
 * 30 to the battle time, and sets the G-break flags on the scene and the checker.
 */
using UnityEngine;
using IRes.Math;
using IRes;

//-----------------------------------------------
public class GBreakEvent : ReinforcementEvent
{
    /// <summary>
    /// Keeps the end-of-animation effects to a single run.
    /// </summary>
    bool add_flag = true;

    public GBreakEvent() {  }
    public static bool isGEvent = false;

    public static GBreakEvent createObject(UnitManager managr, ScriptManager script, string srp)
    {
        GBreakEvent o = new GBreakEvent();

        o.load();
        isGEvent = true;

        o.m_cameraData = script.getCameraInfo(srp);
        o.m_unitManager = managr;
        script.addScriptEvent(srp, new ScriptManager.LabelObject.CameraEvent_Add
            (managr.m_offset, managr.m_cameraTarget, managr.m_cameraArmy, true));
        isEvent = true;

        return o;
    }

    /// <summary>
    /// Plays nothing; the G-break sound is played from load.
    /// </summary>
    public override void playSe()
    {

    }

    public override void load()
    {
        m_obj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gb2.bytes");
        m_obj.ChangeSeq(0);
        m_obj.m_pos.Set(0f, 0f, -51f);
        m_obj.m_scale.Set(1f, 1f, 1f);
        m_obj.m_speed = 1.0f;
        m_obj.Update();

        if (IResSceneManager.m_soundManager != null)
        {
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(GameParameter.SE.GBREAK), 0);
        }
    }

    //
    public override bool isEnd()
    {
        if(add_flag && m_obj.isEnd())
        {
            isGEvent = false;
            add_flag = false;
            BattleScene.addTime(30);
            BattleScene.setGbreakFlag(true);
            BattleChecker.setGbreakFlag(true);
        }
            return m_mode == 4;
    }
}
