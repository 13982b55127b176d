/*
 * Builds and runs a list of colosseum missions. CreateObj takes the mission array, and init
 * creates a title slide plus one row per recognized state. R_Misson_Cp_2 rows, which add a retry
 * counter and a live countdown, are used for in-progress and timed-out states; R_Misson_Cp_1 rows
 * are used for completion and for states 4 and 6. While isInOutAnimationEnd is false, main only
 * advances the title and rows along their slide tracks. Afterwards it passes input to each row in
 * turn, and a touched row plays an effect and then opens a MissionDetaile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using static PrilaLio.GameConnectProt;

public class missioninfoview
{
    public MenuScene m_manager;
    public List<R_Misson_Cp_1> m_objs = new List<R_Misson_Cp_1>();
    public gcm_colosseum_data[] m_missions;
    /// <summary>
    /// Starts true, so main skips the slide until other code sets it false; main sets it back to
    /// true once the title and every row report their end.
    /// </summary>
    public bool isInOutAnimationEnd = true;
    public IRes_TransAnimeObject inoutAnime;
    /// <summary>
    /// Written only after the slide has finished; after main it is true exactly when some row
    /// reported a touch in that call.
    /// </summary>
    public bool waitwnime;
    public IRes_AnimeObject gc_mission_title = new IRes_AnimeObject(new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/gcolo4.bytes",Color.white,32,1f,true);

    /// <summary>
    /// When the array is null, returns null without running init, so callers must check the result;
    /// an empty array gives a list with only the title.
    /// </summary>
    public static missioninfoview CreateObj(MenuScene manager, gcm_colosseum_data[] _missions)
    {
        missioninfoview pta = new missioninfoview();
        pta.m_manager = manager;
        pta.m_missions = _missions;
        if (pta.m_missions == null)
        {
            return null;
        }
        pta.init();
        return pta;
    }

    public virtual void init()
    {
        // The title slides from x 780 to x -10 at y 530 over keyframes 0 to 40 at
        // GameParameter.move_speed; the immediate update applies the start position before the
        // first draw.
        inoutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, gc_mission_title, 0, new float[]{ 0,40}, new Vector3[] { new Vector3 ( 780,530,0),new Vector3(-10, 530,0)});
        inoutAnime.update();

        // Clearing lets init run again without duplicating rows.
        m_objs.Clear();
        for (int i = 0; i < m_missions.Length; i++)
        {
            // Rows stack by how many have been added, not by index i, so skipped states leave no
            // gap: the third added row sits at x 18, y 2*130+570 = 830. The two-argument Vector3
            // gives z 0.
            Vector3 pos_2 = new Vector3(10 + 8 + 0,m_objs.Count * 130 + 570 );
            // A state outside the listed cases gets no row at all.
            switch (m_missions[i].state)
            {
            case gcm_colosseum_data.GCMSTATE_EMPLOY:
                m_objs.Add(R_Misson_Cp_2.CreatObj(pos_2, m_missions[i]));
                break;
            case gcm_colosseum_data.GCMSTATE_COMPLETION:
                m_objs.Add(R_Misson_Cp_1.CreatObj(pos_2, m_missions[i]));
                break;
            // States 4 and 6 share the completion row type; R_Misson_Cp_1.init gives them a
            // different background sequence.
            case 4:
            case 6:
                m_objs.Add(R_Misson_Cp_1.CreatObj(pos_2, m_missions[i]));
                break;
            case gcm_colosseum_data.GCMSTATE_TIMEOVER:
                m_objs.Add(R_Misson_Cp_2.CreatObj(pos_2, m_missions[i]));
                break;
            }
               
        }
    }

    /// <summary>
    /// waitpersent is passed to every row and stops them from taking new touches, while their
    /// animations keep running.
    /// </summary>
    public void main(IResInput input,bool waitpersent = false)
    {

        //inout anime

        if (!isInOutAnimationEnd)
        {
            // No row receives input during the slide; the end flag is refreshed after each update,
            // so row input starts with the call after the slide finishes.
            inoutAnimeUpdate();
            isInOutAnimationEnd = _isInOutAnimetionEnd();
            return;
        }

        // Rows run in list order, and the loop stops at the first row that reports a touch, so the
        // rows after it are not advanced in that call.
        for (int i = 0; i < m_objs.Count; i++)
        {
            bool hastouchup;
            m_objs[i].main(input, waitpersent, out hastouchup);
            waitwnime = hastouchup;

            if (waitwnime == true)
            {
                return;
            }
        }
    }

    public void draw()
    {
        gc_mission_title.draw();

        for (int i = 0; i < m_objs.Count; i++)
        {
            m_objs[i].draw();

        }

    }
    public void forceendinout()
    {
        // Passing speed 60000 into inoutAnimeUpdate copies it to every row, so this single update
        // advances the title and all rows at that speed; isInOutAnimationEnd is refreshed by the
        // next main call.
        inoutAnime.speed = 60000;
        inoutAnimeUpdate();
    }

    public void inoutAnimeUpdate()
    {

        foreach (R_Misson_Cp_1 cp in m_objs)
        {
            // Each row's speed is overwritten with the title's speed before the update, keeping
            // every track in step with the title.
            cp.ObjectTrans.speed = inoutAnime.speed;
            cp.ObjectTrans.update();
        }
        inoutAnime.update();
    }
    bool _isInOutAnimetionEnd()
    {
        // The list counts as finished only when every row and then the title report their end;
        // with no rows, only the title decides.
        foreach (R_Misson_Cp_1 cp in m_objs)
        {
            if (cp.ObjectTrans.isEnd() == false)
            {
                return false;
            }
        };
        return (inoutAnime.isEnd());
    }

    /// <summary>
    /// Row for completed missions and states 4 and 6. ObjectPos is the moving root,
    /// Mission_BackGroud hangs from it, and the texts and sprites hang from the background, so
    /// ObjectTrans moves the whole row.
    /// </summary>
    public class R_Misson_Cp_1
    {
        public IRes_TransAnimeObject ObjectTrans;
        public IRes_Object ObjectPos = new IRes_Object(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0);
        /// <summary>
        /// Set by a touch on the detail button and cleared when the effect finishes; while it is
        /// set, the effect updates and draws.
        /// </summary>
        public bool button_flage;
        public IRes_TextObject mission_validitytime_t = new IRes_TextObject(new IRes.Math.Vector3(500, 59, 0), new IRes.Math.Vector3(1, 1, 1), 0, "2011年03月11日13時27分", Color.white, new Vector2(7.6f, 8),TextAnchor.UpperCenter);
        public IRes_TextObject mission_finishtime_t = new IRes_TextObject(new IRes.Math.Vector3(494, 81, 0), new IRes.Math.Vector3(1, 1, 1), 0, "2011年03月11日13時27分", Color.red, new Vector2(7.6f, 8), TextAnchor.UpperCenter);
        /// <summary>
        /// CreatObj replaces this with a button placed at the row position plus (20, 50).
        /// </summary>
        public IRes_Button mission_detail_button = new IRes_Button(new IRes.Math.Vector3(20, 50, 0), new IRes.Math.Vector3(1, 1, 1), 0, new Vector2(70, 60), new Vector2(0, 0), 4, "nopath", 0, 0, false, new Color(1, 1, 1, 0), "nopath");
        public gcm_colosseum_data m_info;
        public IRes_AnimeObject Mission_BackGroud = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo4.bytes", Color.white, 23, 1f, true);
        public IRes_AnimeObject mission_detail_effect = new IRes_AnimeObject(new IRes.Math.Vector3(22, 53, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", Color.white, 98, GameParameter.button_effect_speed, true);
        public IRes_AnimeObject mission_rank_LV = new IRes_AnimeObject(new IRes.Math.Vector3(273, 58, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_rank.bytes", Color.white, 0, 1f, true);
        public IRes_AnimeObject mission_rank_title = new IRes_AnimeObject(new IRes.Math.Vector3(90, 60, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", Color.white, 26, 1f, true);


        public static R_Misson_Cp_1 CreatObj(Vector3 pos, gcm_colosseum_data info)
        {

            // m_info must be set before init reads it, and ObjectTrans is built after init,
            // running from x 800 to pos.x at the row's y; the first update puts the row at the
            // start of that track.
            R_Misson_Cp_1 pta = new R_Misson_Cp_1();
            pta.ObjectPos.pos = new IRes.Math.Vector3(pos.x, pos.y, 0);
            pta.m_info = info;
            pta.mission_detail_button = new IRes_Button(new IRes.Math.Vector3(20 + pos.x, 50 + pos.y,0), new IRes.Math.Vector3(1, 1,1), 0, new Vector2(70, 60), new Vector2(0, 0), 4, "nopath", 0, 0, false, new Color(1, 1, 1, 0), "nopath");
			pta.init();
            pta.ObjectTrans = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, pta.ObjectPos, 0, new float[] { 0, 40 }, new Vector3[] { new Vector3(800, pos.y, 0), new Vector3(pos.x, pos.y, 0) });
            pta.ObjectTrans.update();
            return pta;

        }

        public virtual void init()
        {

            mission_validitytime_t.root = Mission_BackGroud;
            mission_finishtime_t.root = Mission_BackGroud;
            Mission_BackGroud.root = ObjectPos;
            mission_detail_effect.root = Mission_BackGroud;
            mission_rank_LV.root = Mission_BackGroud;
            mission_rank_title.root = Mission_BackGroud;

            // Other states keep background sequence 23 from the field initializer; the Update call
            // applies the change at once.
            if (m_info.state == 4 || m_info.state == 6)
            {//任務失敗

                Mission_BackGroud.anim.ChangeSeq(24);
                Mission_BackGroud.anim.Update();
            }
            //発効日時・期日

            mission_validitytime_t.text = changeTimeStyle(m_info.validity_time);
            mission_finishtime_t.text = changeTimeStyle(m_info.end_time);

            // Rank id n selects sequence n-1, so rank id 2 shows sequence 1.
            mission_rank_LV.anim.ChangeSeq((short)(m_info.gcm_rank_id-1));
        }


        public virtual void main(IResInput input, bool waitpersent, out bool hastouchup)
        {
            // hastouchup is true on the frame of a touch and on every frame while the effect is
            // still running. On the frame the effect ends, it is false and a MissionDetaile in
            // RESULT mode is added.
            hastouchup = false;
         
            Mission_BackGroud.main();
            mission_rank_LV.main();
            mission_rank_title.main();

            if (button_flage == true)
            {
                mission_detail_effect.main();
                if (mission_detail_effect.isEnd() == true)
                {
                    //ボタンON
                    button_flage = false;
                    mission_detail_effect.reset();
                    MenuScene.m_instance.addGGeneObject(new MissionDetaile(m_info, MissionDetaile.MISSION_DETAILE.RESULT));
                }
                else
                {
                    hastouchup = true;
                }
            }

            // waitpersent stops only the touch check below; a running effect still advances and
            // can still open the detail view.
            if (waitpersent == true)
            {
                return;
            }

            // The flag test keeps a second touch from restarting the effect while one is running.
            if (mission_detail_button.isTouchUp(input) == true && button_flage == false)
            {
                button_flage = true;
                hastouchup = true;
                return;
            }
        }

        public virtual void draw()
        {
            //0,50座標のとこ
            mission_validitytime_t.draw();
            mission_finishtime_t.draw();
            Mission_BackGroud.draw();
            mission_rank_LV.draw();
            mission_rank_title.draw();
            if (button_flage == true)
            {
                mission_detail_effect.draw();
            }           
        }

        //時間文字列(20110421131628)を整形し、字めく
        public string changeTimeStyle(string org)
        {
            // After colons are removed, characters 0-3, 4-5, 6-7, 8-9 and 10-11 become the year,
            // month, day, hour and minute; characters past the twelfth are dropped, and fewer than
            // twelve make the new string calls throw.
            char[] a = org.Replace(":", string.Empty).ToCharArray();

            string year = new string(a, 0, 4);
            string month = new string(a, 4, 2);
            string day = new string(a, 6, 2);
            string hour = new string(a, 8, 2);
            string min = new string(a, 10, 2);

            return String.Format("{0}年{1}月{2}日 {3}時{4}分", year, month, day, hour, min);
        }

    }
    /// <summary>
    /// Row for in-progress and timed-out missions. It adds a retry counter and an hour, minute and
    /// second countdown built from digit sprites that all hang from Mission_limit.
    /// </summary>
    public class R_Misson_Cp_2 : R_Misson_Cp_1
    {
        public IRes_TextObject Mission_retry_t = new IRes_TextObject(new IRes.Math.Vector3(610, 65, 0), new IRes.Math.Vector3(1, 1, 1), 0, "3/3回", Color.white, new Vector2(9, 9),TextAnchor.UpperCenter);
        
        public IRes_AnimeObject Mission_limit_space_1 = new IRes_AnimeObject(new IRes.Math.Vector3(0, 24, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 12, 1f, true);
        public IRes_AnimeObject Mission_limit_space_2 = new IRes_AnimeObject(new IRes.Math.Vector3(60, 24, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 12, 1f, true);
        public IRes_AnimeObject Mission_limit_byou_1 = new IRes_AnimeObject(new IRes.Math.Vector3(100, 24, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 2, 1f, true);
        public IRes_AnimeObject Mission_limit_byou_10 = new IRes_AnimeObject(new IRes.Math.Vector3(80, 24, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 2, 1f, true);
        public IRes_AnimeObject Mission_limit_zi_1 = new IRes_AnimeObject(new IRes.Math.Vector3(-20, 24, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 2, 1f, true);
        public IRes_AnimeObject Mission_limit_icon = new IRes_AnimeObject(new IRes.Math.Vector3(-45, -5, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 1, 1f, true);
        public IRes_AnimeObject Mission_limit_hun_1 = new IRes_AnimeObject(new IRes.Math.Vector3(40, 24, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 2, 1f, true);
        public IRes_AnimeObject Mission_limit = new IRes_AnimeObject(new IRes.Math.Vector3(420, 33, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 0, 1f, true);
        public IRes_AnimeObject Mission_limit_zi_10 = new IRes_AnimeObject(new IRes.Math.Vector3(-40, 24, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 2, 1f, true);
        public IRes_AnimeObject Mission_limit_zi_100 = new IRes_AnimeObject(new IRes.Math.Vector3(-60, 24, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 2, 1f, true);
        public IRes_AnimeObject Mission_limit_hun_10 = new IRes_AnimeObject(new IRes.Math.Vector3(20, 24, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_time.bytes", Color.white, 2, 1f, true);
        /// <summary>
        /// limit_time holds the remaining time and m_startTime the moment of the last update; main
        /// subtracts the time elapsed between them.
        /// </summary>
        TimeSpan limit_time; DateTime m_startTime;



        /// <summary>
        /// Hides the base CreatObj. It swaps in repositioned rank, title, validity text, effect and
        /// button objects before init, so that init parents these replacements rather than the
        /// field-initializer instances.
        /// </summary>
        public static new R_Misson_Cp_2 CreatObj(Vector3 pos, gcm_colosseum_data info)
        {

            R_Misson_Cp_2 pta = new R_Misson_Cp_2();
            pta.ObjectPos.pos = new IRes.Math.Vector3(pos.x, pos.y, 0);
            // The initial sequence 27 is overwritten in init by the rank id minus one.
            pta.mission_rank_LV = new IRes_AnimeObject(new IRes.Math.Vector3(273, 30, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo_rank.bytes", Color.white, 27, 1f, true);
            pta.mission_rank_title = new IRes_AnimeObject(new IRes.Math.Vector3(90, 28, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", Color.white, 26, 1f, true);
            pta.mission_validitytime_t = new IRes_TextObject(new IRes.Math.Vector3(230, 71, 0), new IRes.Math.Vector3(1, 1, 1), 0, "2011年03月11日13時27分", Color.white, new Vector2(8, 8), TextAnchor.UpperCenter);
            pta.mission_detail_effect = new IRes_AnimeObject(new IRes.Math.Vector3(23, 30, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", Color.white, 99, GameParameter.button_effect_speed, true);
            pta.mission_detail_button = new IRes_Button(new IRes.Math.Vector3(20 + pos.x, 30 + pos.y, 0), new IRes.Math.Vector3(1, 1, 1), 0, new Vector2(70, 60), new Vector2(0, 0), 4, "nopath", 0, 0, false, new Color(1, 1, 1, 0), "nopath");
            pta.m_info = info;

			pta.init();

            //入り処理 from Object
            pta.ObjectTrans = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, pta.ObjectPos, 0, new float[]{ 0,40}, new Vector3[] { new Vector3 ( 800,pos.y,0),new Vector3(pos.x, pos.y, 0)});
            pta.ObjectTrans.update();



            return pta;

        }

        /// <summary>
        /// The retry text shows the remaining tries out of the maximum; for example, a maximum of 3
        /// with 1 used gives 2/3.
        /// </summary>
        public override void init()
        {

            // A timed-out mission gets background 27; every other state, including in progress,
            // gets 25.
            if (m_info.state == gcm_colosseum_data.GCMSTATE_TIMEOVER)
            {
                Mission_BackGroud.anim.ChangeSeq(27);
                Mission_BackGroud.anim.Update();
            }
            else
            {
                Mission_BackGroud.anim.ChangeSeq(25);
                Mission_BackGroud.anim.Update();
            }

            mission_validitytime_t.root = Mission_BackGroud;
            mission_finishtime_t.root = Mission_BackGroud;
            mission_detail_button.root = Mission_BackGroud;
            Mission_BackGroud.root = ObjectPos;
            mission_detail_effect.root = Mission_BackGroud;
            mission_rank_LV.root = Mission_BackGroud;
            mission_rank_title.root = Mission_BackGroud;

            Mission_retry_t.root = Mission_BackGroud;
            // The digits, separators and icon hang from Mission_limit, which hangs from the
            // background, so the countdown moves as one block inside the row.
            Mission_limit_space_1.root = Mission_limit;
            Mission_limit_space_2.root = Mission_limit;
            Mission_limit_byou_1.root = Mission_limit;
            Mission_limit_byou_10.root = Mission_limit;
            Mission_limit_zi_1.root = Mission_limit;
            Mission_limit_icon.root = Mission_limit;
            Mission_limit_hun_1.root = Mission_limit;
            Mission_limit.root = Mission_BackGroud;
            Mission_limit_zi_10.root = Mission_limit;
            Mission_limit_zi_100.root = Mission_limit;
            Mission_limit_hun_10.root = Mission_limit;

            //クリア条件 ランク
            mission_rank_LV.anim.ChangeSeq((short)(m_info.gcm_rank_id-1));

			//リトライ回数
			Mission_retry_t.text = string.Format("{0}/{1}回" , (m_info.max_retry_num - m_info.retry_num) , m_info.max_retry_num);

			//発効日時・期日
			mission_validitytime_t.text = changeTimeStyle(m_info.validity_time);
			//残り時間
			char[] a = m_info.limit_time.Replace(":", string.Empty).ToArray();
			// After colons are removed, limit_time must start with 8 digits: day, hour, minute and
			// second, two each. For example, 01:02:03:04 gives 1 day, 2 h, 3 min and 4 s. Shorter
			// or non-numeric text makes new string or int.Parse throw.
			int day = int.Parse(new string(a, 0, 2));
			int hour = int.Parse(new string(a, 2, 2));
			int min = int.Parse(new string(a, 4, 2));
			int sec = int.Parse(new string(a, 6, 2));
			limit_time = new TimeSpan(day, hour, min, sec);
            // Elapsed time is measured from the moment init runs.
            m_startTime = DateTime.Now;
            
        }
        public override void main(IResInput input, bool waitpersent, out bool hastouchup)
        {
            hastouchup = false;

            Mission_BackGroud.main();
            mission_rank_title.main();
            mission_rank_LV.main();


            Mission_limit_space_1.main();
            Mission_limit_space_2.main();
            Mission_limit_byou_1.main();
            Mission_limit_byou_10.main();
            Mission_limit_zi_1.main();
            Mission_limit_icon.main();
            Mission_limit_hun_1.main();
            Mission_limit.main();
            Mission_limit_zi_10.main();
            Mission_limit_zi_100.main();
            Mission_limit_hun_10.main();

            // Only in-progress missions count down. The start time is refreshed in every state, so
            // elapsed time never builds up while the mission is not counting.
            if (m_info.state == gcm_colosseum_data.GCMSTATE_EMPLOY)
            {
                limit_time -= (DateTime.Now - m_startTime);              
            }
            m_startTime = DateTime.Now;

            // Remaining time below zero is clamped to zero, so the digits never take negative
            // values.
            if (limit_time <= TimeSpan.Zero)
            {
                limit_time = new TimeSpan(0, 0, 0);
            }

            // The digit sprites are refreshed every frame from the updated remaining time.
            set_num();

            if (button_flage == true)
            {
                mission_detail_effect.main();
                if (mission_detail_effect.isEnd() == true)
                {
                    //ボタンON
                    button_flage = false;
                    mission_detail_effect.reset();
					gcm_colosseum_data temp = m_info;
					// The detail view receives the remaining time re-encoded as two-digit day,
					// hour, minute and second, which is the layout init parses, taken at the
					// moment the effect ends.
					temp.limit_time = string.Format("{0:00}" , limit_time.Days) + string.Format("{0:00}" , limit_time.Hours) + string.Format("{0:00}" , limit_time.Minutes) + string.Format("{0:00}" , limit_time.Seconds);
					MenuScene.m_instance.addGGeneObject(new MissionDetaile(temp, MissionDetaile.MISSION_DETAILE.RESULT));
                    
                }
                else
                {
                    hastouchup = true;
                }
            }

            if (waitpersent == true)
            {
                return;
            }

            // The flag test keeps a second touch from restarting the effect while one is running;
            // waitpersent above has already skipped this check when set.
            if (mission_detail_button.isTouchUp(input) == true && button_flage == false)
            {
                button_flage = true;
                hastouchup = true;
                return;
            }
        }
        /// <summary>
        /// Unlike the base row, this draw leaves out the finish-time text and adds the retry
        /// counter and countdown.
        /// </summary>
        public override void draw()
        {
            //0,50座標のとこ
            mission_validitytime_t.draw();
            Mission_retry_t.draw();
            Mission_BackGroud.draw();
            mission_rank_LV.draw();
            mission_rank_title.draw();

            Mission_limit_space_1.draw();
            Mission_limit_space_2.draw();
            Mission_limit_byou_1.draw();
            Mission_limit_byou_10.draw();
            Mission_limit_zi_1.draw();
            Mission_limit_icon.draw();
            Mission_limit_hun_1.draw();
            Mission_limit.draw();
            Mission_limit_zi_10.draw();
            Mission_limit_zi_100.draw();
            Mission_limit_hun_10.draw();
            if (button_flage == true)
            {
                mission_detail_effect.draw();
            }
        }
        void set_num()
        {
            // Each digit's sequence is 2 plus the digit plus an offset. The offset is 22 when the
            // mission is in progress with under 3 hours left, 11 when it is in progress otherwise,
            // and 0 for any other state. Separators use 12 plus the offset. Example: in progress
            // with 1 day 3 h 5 min 9 s gives 27 hours and offset 11, so the hour digits 0, 2, 7
            // become 13, 15, 20, the minutes 0, 5 become 13, 18 and the seconds 0, 9 become 13,
            // 22.
            double sumhour = limit_time.Days*24 + limit_time.Hours;
            int min = limit_time.Minutes;
            int sec = limit_time.Seconds;
            short addanime = 0;
            if (( sumhour < 3)&&(m_info.state == gcm_colosseum_data.GCMSTATE_EMPLOY))
            {
                addanime = 22;
            }
            else if(m_info.state == gcm_colosseum_data.GCMSTATE_EMPLOY)
            {
                addanime = 11;
            }
            // Days are folded into the hour count, which is split across three sprites by /100,
            // then %100 and /10, then %10.
            Mission_limit_zi_100.anim.ChangeSeq((short)(2 + (int)(sumhour / 100)+addanime));
            sumhour = sumhour % 100;
            Mission_limit_zi_10.anim.ChangeSeq((short)(2 + (int)(sumhour / 10) + addanime));
            sumhour = sumhour % 10;
            Mission_limit_zi_1.anim.ChangeSeq((short)(2 + (int)(sumhour) + addanime));
            Mission_limit_space_1.anim.ChangeSeq((short)(12+addanime));
            Mission_limit_hun_10.anim.ChangeSeq((short)(2 + (min / 10) + addanime));
            min = min % 10;
            Mission_limit_hun_1.anim.ChangeSeq((short)(2 +min+addanime));
            Mission_limit_space_2.anim.ChangeSeq((short)(12+addanime));
            Mission_limit_byou_10.anim.ChangeSeq((short)(2 + (sec / 10)+addanime));
            sec = sec % 10;
            Mission_limit_byou_1.anim.ChangeSeq((short)(2 + sec + addanime));



        }
    }

}
