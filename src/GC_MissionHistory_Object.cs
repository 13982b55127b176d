/*
 * Builds one row of a mission history list from a gcm_colosseum_data record. The constructor
 * stores the record and places the root object and the touch area, then init parents the parts to
 * MissionObj and fills in the two times, the rank and the base sequence. Each frame, main advances
 * the animations and samples the button. A touch starts the button effect, and when that effect
 * finishes a MissionDetaile in HISTORY_LIST mode is added to the menu. draw renders every part,
 * drawing the effect only while a touch is being handled.
 */
using System;
using UnityEngine;

using static PrilaLio.GameConnectProt;

public class GC_MissionHistory_Object
{
    public IRes_Object MissionObj = new IRes_Object(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0);
    public IRes_TextObject GC_MH_O_FiTime_T = new IRes_TextObject(new IRes.Math.Vector3(475, 31, 0), new IRes.Math.Vector3(1, 1, 1), 0, "2015年03月20日 23時59分", Color.white, new Vector2(7.5f, 8),TextAnchor.UpperCenter);
    public IRes_AnimeObject GC_MH_O_BASE = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", Color.white, 34, 1f, true);
    public IRes_TextObject GC_MH_O_VaTime_T = new IRes_TextObject(new IRes.Math.Vector3(482, 9, 0), new IRes.Math.Vector3(1, 1, 1), 0, "2015年03月20日 23時59分", Color.white, new Vector2(7.5f, 8),TextAnchor.UpperCenter);
    public IRes_AnimeObject GC_MH_O_D_Anime = new IRes_AnimeObject(new IRes.Math.Vector3(1, 1, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", Color.white, 85, 1f, true);
    public IRes_AnimeObject GC_MH_O_MissionTitle = new IRes_AnimeObject(new IRes.Math.Vector3(75, 10, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", Color.white, 26, 1f, true);
    public IRes_AnimeObject GC_MH_O_M_Rank = new IRes_AnimeObject(new IRes.Math.Vector3(255, 8, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_rank.bytes", Color.white, 0, 1f, true);
    public IRes_AnimeObject GC_MH_O_D_Effect = new IRes_AnimeObject(new IRes.Math.Vector3(4, 4, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", Color.white, 98, GameParameter.button_effect_speed, true);
    public IResTouchButton GC_MH_O_D_Button = new IResTouchButton();
    private gcm_colosseum_data m_data;
    /// <summary>
    /// Set by a touch and cleared when the effect ends; it controls both the effect's update and
    /// draw and the touchup result.
    /// </summary>
    private bool touchflage;

    public GC_MissionHistory_Object(Vector3 pos, gcm_colosseum_data data)
    {
        m_data = data;
        MissionObj.pos = new IRes.Math.Vector3(pos.x, pos.y, 0);

        // The touch area is placed from pos directly, 36 right and 26 down, with a 70 by 50 hit
        // size and no text or texture, rather than through MissionObj.
        GC_MH_O_D_Button.Pos = new Vector3(pos.x + 36, pos.y + 26, 0);
        GC_MH_O_D_Button.Width = 70;
        GC_MH_O_D_Button.Height = 50;
        GC_MH_O_D_Button.m_touchSe = 4;
        GC_MH_O_D_Button.EnableText = false;
        GC_MH_O_D_Button.EnableTexture = false;
        init();
    }
    private void init()
    {
        // Parenting every part to MissionObj makes their positions relative to the row origin set
        // in the constructor.
        GC_MH_O_FiTime_T.root = MissionObj;
        GC_MH_O_BASE.root = MissionObj;
        GC_MH_O_VaTime_T.root = MissionObj;
        GC_MH_O_D_Anime.root = MissionObj;
        GC_MH_O_MissionTitle.root = MissionObj;
        GC_MH_O_M_Rank.root = MissionObj;
        GC_MH_O_D_Effect.root = MissionObj;

        // Both strings must hold at least 12 characters once colons are removed, or
        // changeTimeStyle throws.
        GC_MH_O_VaTime_T.text = changeTimeStyle(m_data.validity_time);
        GC_MH_O_FiTime_T.text = changeTimeStyle(m_data.end_time);

        // Rank id n selects sequence n-1, so rank id 1 shows sequence 0 and rank id 3 shows
        // sequence 2.
        GC_MH_O_M_Rank.anim.ChangeSeq((short)(m_data.gcm_rank_id-1));

        // Any other state keeps base sequence 34 from the field initializer.
        if (m_data.state == gcm_colosseum_data.GCMSTATE_COMPLETION)
        {
            GC_MH_O_BASE.anim.ChangeSeq(33);
        }
        else if (m_data.state == gcm_colosseum_data.GCMSTATE_RECEIVE)
        {
            GC_MH_O_BASE.anim.ChangeSeq(35);
        }
    }

    /// <summary>
    /// parestwait only blocks new touches; the animations and a running effect still advance.
    /// touchup reports touchflage after this frame's update.
    /// </summary>
    public void main(IResInput input, bool parestwait, out bool touchup)
    {
        GC_MH_O_BASE.main();
        GC_MH_O_D_Anime.main();
        GC_MH_O_MissionTitle.main();
        GC_MH_O_M_Rank.main();
        if (touchflage ==true)
        {
            GC_MH_O_D_Effect.main();
            // When the effect ends, the flag clears, the effect rewinds for the next touch and the
            // detail view opens; touchup turns false unless a new touch lands later in the same
            // call.
            if (GC_MH_O_D_Effect.isEnd() == true)
            {
                touchflage = false;
                GC_MH_O_D_Effect.reset();
                MenuScene.m_instance.addGGeneObject(new MissionDetaile(m_data, MissionDetaile.MISSION_DETAILE.HISTORY_LIST));
            }
        }
        if (parestwait == false)
        {
            // No touch is sampled while the effect plays, so repeated taps cannot open extra
            // detail views.
            if (touchflage == false)
            {
                touchflage = GC_MH_O_D_Button.isTouchUp(input);
            }
        }
        touchup = touchflage;
    }

    public void draw()
    {
        GC_MH_O_FiTime_T.draw();
        GC_MH_O_BASE.draw();
        GC_MH_O_VaTime_T.draw();
        GC_MH_O_D_Anime.draw();
        GC_MH_O_MissionTitle.draw();
        GC_MH_O_M_Rank.draw();
        if (touchflage == true)
        {
            GC_MH_O_D_Effect.draw();
        }
    }

    /// <summary>
    /// After colons are dropped, characters 0-3, 4-5, 6-7, 8-9 and 10-11 become the year, month,
    /// day, hour and minute of the output format, and anything after them is ignored.
    /// </summary>
    private string changeTimeStyle(string org)
    {
        char[] a = org.Replace(":", string.Empty).ToCharArray();

        string year = new string(a, 0, 4);
        string month = new string(a, 4, 2);
        string day = new string(a, 6, 2);
        string hour = new string(a, 8, 2);
        string min = new string(a, 10, 2);

        return String.Format("{0}年{1}月{2}日 {3}時{4}分", year, month, day, hour, min);
    }
}
