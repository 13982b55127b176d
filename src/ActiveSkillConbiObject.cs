/*
 * Builds a vertical panel of skill entries for the selected battle units and slides it on and off
 * screen. The constructor loads three sprite animations and stores one id and name pair per
 * selected unit. Each call to main moves the shared x offset m_anim_offset according to the
 * m_inAnim, m_inAnim2 and m_pause flags. draw lays out the rows and a title from that offset, and
 * isEnd turns true once the exit slide reaches 720.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IRes;
using IRes.Math;

public class ActiveSkillConbiObject
{
    private const int SPEED = 10;
    private const int SIZE = 38;

    private float m_anim_offset;
    
    private SpriteAnimeObject m_window = new SpriteAnimeObject();
    private SpriteAnimeObject m_title = new SpriteAnimeObject();
    private SpriteAnimeObject m_title2 = new SpriteAnimeObject();
    private class SkillObject
    {
        public long m_id;
        public string m_skill_name = string.Empty;

        public void draw(SpriteAnimeObject anim,float x, float y)
        {
            // Only ids strictly between 40000000 and 50000000 are drawn. Entries whose lookup
            // failed in the constructor keep id 0, so they are skipped here but still hold their
            // row slot.
            if (m_id > 40000000 && m_id < 50000000)
            {
                if (anim != null && anim.m_player != null)
                {
                    //アニメのセットの変更
                    anim.drawSetSequenceAndTime(1, 0.0f, Matrix44.createTranslate(x+38, y+15, 0.0f));
                    //アイコン
                    IRes2DManager.drawSprite(GameParameter.createCharaThumbnailPath(m_id), 0, 0, 38, 38, 0, Matrix44.createTranslate(x, y, 0.0f), 0.5f, 0.5f, 0.5f, 1f, 0, 0, 1, 1);
                    //スキル名
                    float stringsize=IRes2DManager.getStringSafeSize_Width(m_skill_name, 11, 285);
                    // The name starts 5 units right of the 38-wide icon, and its width argument is
                    // the value measured just above for the same string.
                    IRes2DManager.drawText(m_skill_name, x + 38 + 5, y + 16, 0.0f, new UnityEngine.Color(1f, 1f, 1f), stringsize, 11, TextAnchor.UpperLeft);
                }
            }
        }
    }
    private List<SkillObject> m_list = new List<SkillObject>();

    public bool m_inAnim = true;
    public bool m_inAnim2 = true;
    public bool m_start = true;
    public bool m_pause;

    public ActiveSkillConbiObject(List<BattleUnit> units, List<int> select)
    {
        //アニメロード
        m_window.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
        m_window.ChangeSeq(1);
        m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
        m_title.ChangeSeq(44);
        m_title2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
        m_title2.ChangeSeq(2);
        //スキル情報の抜き出し
        for (int i = 0; i < select.Count; i++)
        {
            // A failed lookup is swallowed and the entry is still added with id 0 and an empty
            // name, so list order keeps matching the order of select.
            SkillObject temp = new SkillObject();
            try
            {
                temp.m_id = units[select[i]].m_machine.m_chara.getID();
                temp.m_skill_name = CharaSkillData.charaSkill[(int)units[select[i]].m_machine.m_chara.getSkill().id, 0];
            }
            catch (Exception)
            {
            }
            m_list.Add(temp);
        }
        //初期状態セット
        m_inAnim=true;
        // m_inAnim2 starts false, so main begins in the m_inAnim branch rather than the
        // 33.5-per-call slide.
        m_inAnim2=false;
        m_start = true;
    }

    //終わったかどうか
    public bool isEnd()
    {
        //アニメが終了
        if (!m_inAnim && m_anim_offset >= 720.0f)
        {
            // This needs both the exit phase (m_inAnim false) and an offset of at least 720, the
            // same value at which draw stops drawing.
            return true;
        }
        return false;
    }

    public void main()
    {
        if (!m_inAnim2)
        {
            if (m_inAnim)
            {
                if (m_pause && m_anim_offset < 682)
                {
                    // While paused and below 682, the offset grows by 33.5 per call, with 682 and
                    // 385 passed as the CLAMP bounds.
                    m_anim_offset = Common.CLAMP(682, 385, m_anim_offset + 33.5f);
                }
                else
                {
                    // When not paused, the offset falls by 5 per call with 720 and 682 passed as
                    // bounds, so 682 is the resting position.
                    m_anim_offset = Common.CLAMP(720, 682, m_anim_offset - 5f);
                }
            }
            else
            {
                //終了アニメ中
                m_anim_offset = Common.CLAMP(720, 682, m_anim_offset + 5f);
            }
        }
        else
        {
            // With m_inAnim2 set, the offset drops by 33.5 per call, for example 682 → 648.5 →
            // 615, with 720 and 385 as the bounds.
            m_anim_offset = Common.CLAMP(720, 385, m_anim_offset - 33.5f);
        }
    }

    public void draw()
    {
        // Offset 720 is the hidden position, so nothing is drawn once the exit slide completes.
        if (m_anim_offset >= 720) return;

        for (int i = 0; i < m_list.Count; i++)
        {
            // Row i is drawn at camera y + 22 + (8 - i) * 38. Entry 0 sits at +326, and each later
            // entry is 38 units higher, up to entry 8 at +22; all rows use m_anim_offset as x.
            m_list[i].draw(m_window, m_anim_offset, IResSceneManager.getCameraOffset().y + 22 + (8-i) * SIZE);
        }
        if (!m_pause)
        {
            // The normal title follows the slide at 52 units left of the offset, while the paused
            // title below stays at a fixed x of 380.
            m_title.m_pos.Set(m_anim_offset- 52, (IResSceneManager.getCameraOffset().y + 60 + 304 + 4), 0);
            m_title.Update();
            m_title.Draw();
        }
        else
        {
            m_title2.m_pos.Set(380, (IResSceneManager.getCameraOffset().y + 60 + 304 + 10), 0);
            m_title2.Update();
            m_title2.Draw();

        }

    }
}
