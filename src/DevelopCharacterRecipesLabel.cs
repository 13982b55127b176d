/*
 * Builds and runs one row of a character development recipe list. The static factory reads a
 * recipe record, counts how many owned copies of the base character qualify, and lays out
 * thumbnails, animations and texts around a given position. Those counts set the row's look
 * (dimmed when none qualify) and decide whether tapping can start development. Each frame the
 * owner calls ani_main, main and draw; main returns false once the row asks for development, and
 * getDevelopServerItemID supplies the owned copy to use.
 */
using System;
using System.Collections.Generic;

using IRes;
using UnityEngine;

public class DevelopCharacterRecipesLabel {
    public int m_baseID;
    public int m_developID = 0;
    public int m_item_id;
    public int m_developLevel;
    public ThumbnailObject m_thumbnailObjBase;
    public ThumbnailObject m_thumbnailObjDevelop;
    /// <summary>
    /// Number of owned copies of the base character that setMeetDevelop found eligible; above zero
    /// it enables development and the practicable badge.
    /// </summary>
    public int m_practicable;
    /// <summary>
    /// Owned copies with the base id, counted whether eligible or not; shown after the slash in
    /// "eligible/owned".
    /// </summary>
    int m_Num;

    /// <summary>
    /// Root object that init makes the parent of m_base_anim, and through it of every other
    /// animation.
    /// </summary>
    public IRes_Object develop_label = new IRes_Object(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0);
    /// <summary>
    /// All six animations load the same recipe.bytes resource and differ only in position and
    /// starting sequence number.
    /// </summary>
    public IRes_AnimeObject m_base_anim = new IRes_AnimeObject(
        new IRes.Math.Vector3(30f, 100f, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0, "menu/data/anim/recipe.bytes", new Color(1, 1, 1), 004, 1, true);
    public IRes_AnimeObject m_arrow_anim = new IRes_AnimeObject(
        new IRes.Math.Vector3(115f, 46.5f, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0, "menu/data/anim/recipe.bytes", new Color(1, 1, 1), 011, 1, true);
    public IRes_AnimeObject m_label_anim = new IRes_AnimeObject(
        new IRes.Math.Vector3(320f, 10f, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0, "menu/data/anim/recipe.bytes", new Color(1, 1, 1), 021, 1, true);
    public IRes_AnimeObject m_new_anim = new IRes_AnimeObject(
        new IRes.Math.Vector3(15f, 10, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0, "menu/data/anim/recipe.bytes", new Color(1, 1, 1), 009, 1, true);
    public IRes_AnimeObject m_practicable_anim = new IRes_AnimeObject(
        new IRes.Math.Vector3(50f, 95f, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0, "menu/data/anim/recipe.bytes", new Color(1, 1, 1), 006, 1, true);
    public IRes_AnimeObject m_num_anim = new IRes_AnimeObject(
        new IRes.Math.Vector3(160f, 95f, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0, "menu/data/anim/recipe.bytes", new Color(1, 1, 1), 008, 1, true);
    /// <summary>
    /// init makes m_practicable_anim the root of this touch area.
    /// </summary>
    public IRes_UnityTouchState m_practicable_touch = new IRes_UnityTouchState(
        new IRes.Math.Vector3(-36, -15, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0, new Vector2(36, 15), -1,
        new Vector2[] { new Vector2(0, 0 + 2), new Vector2(75, 0 + 2), new Vector2(75, 0 + 28), new Vector2(0, 0 + 28) });
    
    public Vector3 m_pos = new Vector3(0, 0, 0);
    /// <summary>
    /// Holds five entries in a fixed order: name, skill, period, eligible count, eligible/owned.
    /// SetPos writes to them by index, so any new or reordered text must be changed in both places.
    /// </summary>
    public List<IRes_TextObject> m_textObj = new List<IRes_TextObject>();

    bool m_new_flag;
    public string m_start_time = string.Empty;
    public string m_end_time = string.Empty;

    /// <summary>
    /// Set only by the develop detail view's callback. Once true, main returns false on every later
    /// call.
    /// </summary>
    public bool m_go_develop;

    /// <summary>
    /// m_item_id keeps the recipe id, m_developID the character it produces and m_baseID the
    /// material character. The factory lays out everything relative to pos.
    /// </summary>
    public static DevelopCharacterRecipesLabel AddDevelopRecipesLabel(Vector3 pos, int develop_id) {
        DevelopCharacterRecipesLabel new_label = new DevelopCharacterRecipesLabel();
        DataBaseDevlop.DevlopInfo info = DataBaseDevlop.searchIDInfo(develop_id);
        DateTime end_time = RecipesListObject.convertTime(info.m_end_time);
        new_label.m_item_id = develop_id;
        new_label.m_start_time = info.m_start_time;
        new_label.m_end_time = info.m_end_time;
        new_label.m_pos.Set(pos.x, pos.y, pos.z);
        new_label.m_base_anim.pos = new IRes.Math.Vector3(pos.x, pos.y, pos.z);

        new_label.m_developID = info.m_target_id;
        new_label.m_developLevel = info.m_lv;
        DataBaseChara.CharaInfo info2 = DataBaseChara.searchIDInfo(new_label.m_developID);
        new_label.m_thumbnailObjDevelop = ThumbnailObject.createObject(
            GameParameter.createCharaThumbnailPath(new_label.m_developID, false, false), false, 0);
        new_label.m_thumbnailObjDevelop.m_pos = new Vector2(pos.x + 15.5f, pos.y + 10f);

        //NEW
        if (RecipesListObject.checkRecipesNew(info.m_start_time)) {
            new_label.m_new_flag = true;
        }

        new_label.m_thumbnailObjDevelop.setImageSize(70, 70);

        new_label.m_baseID = info.m_unit_id;
        new_label.m_thumbnailObjBase = ThumbnailObject.createObject(
            GameParameter.createCharaThumbnailPath(info.m_unit_id, false, false), false, 0);
        new_label.m_thumbnailObjBase.m_pos = new Vector2(pos.x + 125.5f, pos.y + 10f);
        new_label.m_thumbnailObjBase.addLvIcon((short)new_label.m_developLevel);

        new_label.m_thumbnailObjBase.setImageSize(70, 70);

        // Must run after m_baseID and m_developLevel are assigned, because it compares owned
        // copies against both; the practicable badge, the count texts and the dimming below all
        // read its results.
        new_label.setMeetDevelop();

        //レア度
        short rarity = DataBaseChara.searchIDInfo(new_label.m_developID).rarity == 8 ? (short)45 : (short)(21 + (DataBaseChara.searchIDInfo(new_label.m_developID).rarity - 1));
        new_label.m_label_anim.anim.ChangeSeq(rarity);

        if (new_label.m_practicable > 0) {
            // The badge switches to sequence 042 only when at least one copy qualifies.
            new_label.m_practicable_anim.anim.ChangeSeq(042);
        }

        new_label.m_textObj.Add(RecipesListObject.resizeTextObject(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 367, pos.y + 16, 0), new IRes.Math.Vector3(1, 1, 1), 0, info2.name, new Color(1, 1, 1), new Vector2(9, 9), TextAnchor.UpperLeft)));
        new_label.m_textObj.Add(RecipesListObject.resizeTextObject(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 367, pos.y + 40, 0), new IRes.Math.Vector3(1, 1, 1), 0, CharaSkillData.charaSkill[(int)info2.skil, 0], new Color(1, 1, 1), new Vector2(9, 9), TextAnchor.UpperLeft)));
        // Offset for the two count texts and badges. SetPos repeats the same value, so both places
        // must change together.
        float Y = 0;
        new_label.m_textObj.Add(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 367, pos.y + 64, 0), new IRes.Math.Vector3(1, 1, 1), 0, RecipesListObject.getPeriod(end_time.Year, end_time.Month, end_time.Day), new Color(1, 1, 1), new Vector2(9, 9), TextAnchor.UpperLeft));
        new_label.m_textObj.Add(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 50.5f, pos.y + 89 + Y, 0), new IRes.Math.Vector3(1, 1, 1), 0, new_label.m_practicable.ToString(), new Color(1, 1, 1), new Vector2(8, 8), TextAnchor.UpperCenter));
        new_label.m_textObj.Add(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 160.5f, pos.y + 89 + Y, 0), new IRes.Math.Vector3(1, 1, 1), 0, new_label.m_practicable.ToString()+"/"+new_label.m_Num.ToString(), new Color(1, 1, 1), new Vector2(8, 8), TextAnchor.UpperCenter));
        new_label.m_practicable_anim.pos = new IRes.Math.Vector3(50, 95 +Y , 0);
        new_label.m_num_anim.pos = new IRes.Math.Vector3(160, 95 + Y , 0);

        // With no eligible copy, the row background is drawn at 20% brightness.
        if (new_label.m_practicable <= 0) {
            new_label.m_base_anim.setColor(0.2f,0.2f,0.2f,1);
        }
        // Parent links are set last, after every object exists.
        new_label.init();

        return new_label;
    }

    /// <summary>
    /// Repeats the factory's offsets for thumbnails and texts. As in the factory, the two badges
    /// get fixed coordinates that do not depend on pos.
    /// </summary>
    public void SetPos(Vector3 pos) {
        m_pos.Set(pos.x, pos.y, pos.z);
        m_base_anim.pos = new IRes.Math.Vector3(pos.x, pos.y, pos.z);

        m_thumbnailObjDevelop.m_pos = new Vector2(pos.x + 15.5f, pos.y + 10f);

        m_thumbnailObjBase.m_pos = new Vector2(pos.x + 125.5f, pos.y + 10f);
        m_textObj[0].pos = new IRes.Math.Vector3(pos.x + 367, pos.y + 16, 0);
        m_textObj[1].pos = new IRes.Math.Vector3(pos.x + 367, pos.y + 40, 0);
        float Y = 0;
        m_textObj[2].pos = new IRes.Math.Vector3(pos.x + 367, pos.y + 64, 0);
        m_textObj[3].pos = new IRes.Math.Vector3(pos.x + 50.5f, pos.y + 89 + Y, 0);
        m_textObj[4].pos = new IRes.Math.Vector3(pos.x + 160.5f, pos.y + 89 + Y, 0);
        m_practicable_anim.pos = new IRes.Math.Vector3(50, 95 + Y, 0);
        m_num_anim.pos = new IRes.Math.Vector3(160, 95 + Y, 0);
    }

    public void init() {
        m_base_anim.root = develop_label;
        m_arrow_anim.root = m_base_anim;
        m_label_anim.root = m_base_anim;
        m_new_anim.root = m_base_anim;
        m_practicable_anim.root = m_base_anim;
        m_num_anim.root = m_base_anim;
        m_practicable_touch.root = m_practicable_anim;
    }

    /// <summary>
    /// Advances all six animations, including the NEW badge even when draw hides it.
    /// </summary>
    public void ani_main() {
        m_base_anim.main(null);
        m_arrow_anim.main(null);
        m_label_anim.main(null);
        m_new_anim.main(null);
        m_practicable_anim.main(null);
        m_num_anim.main(null);
    }

    /// <summary>
    /// Returns true to keep the row idle. It returns false when the count badge is tapped while a
    /// copy qualifies, or once m_go_develop is set.
    /// </summary>
    public bool main(IResInput input) {
        if (m_thumbnailObjBase.isTouchUp(input)) {
            MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(
                new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_CHARA,
                m_baseID.ToString(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null, 0, 1, 0, 0, false, true, true));
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1),0);
        }
        // The detail view offers a DEVELOP centre button only when a copy qualifies.
        if (m_thumbnailObjDevelop.isTouchUp(input)) {
            MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(
                new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_CHARA,
                m_developID.ToString(), DetaileObject3.UP_BUTTON.END, m_practicable > 0 ? DetaileObject3.CENTER_BUTTON.DEVELOP : DetaileObject3.CENTER_BUTTON.END
                , null, () => {
                    // m_go_develop is set only when a copy qualifies, so main returns false on its
                    // next call after the button is used.
                    MenuScene.m_instance.setFlickFlag(true);
                    if (m_practicable > 0) {
                        m_go_develop = true;
                    }
                }, null, 0, 1, 0, 0, false, true, true));
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
        }

        // Returns false for this frame only. m_go_develop is not set, so the next call returns
        // true again unless something else has changed.
        if (m_practicable_touch.isTouchUp(input) && m_practicable > 0) {
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
            return false;
        }
        if (m_go_develop) return false;

        return true;
    }

    /// <summary>
    /// Draw order sets the layering: background and badges first, then thumbnails with their icons,
    /// then texts, with the NEW badge on top when flagged.
    /// </summary>
    public void draw() {
        m_base_anim.draw();
        m_arrow_anim.draw();
        m_label_anim.draw();
        m_practicable_anim.draw();
        m_num_anim.draw();
        m_thumbnailObjBase.draw();
        m_thumbnailObjBase.drawIcon();
        m_thumbnailObjDevelop.draw();
        m_thumbnailObjDevelop.drawIcon();

        for (int i = 0; i < m_textObj.Count; i++) {
            m_textObj[i].draw();
        }
        if (m_new_flag) {
            m_new_anim.draw();
        }
    }

    /// <summary>
    /// Counts accumulate without a reset, so each call adds to the earlier totals. The factory
    /// calls it once.
    /// </summary>
    public void setMeetDevelop() {
        // A base id of 0 leaves both counts at zero, so the row is dimmed and cannot start
        // development.
        if (m_baseID == 0) return;
        for( int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; ++i ) {
            if( GlobalDatas.m_userdata.m_chars[i].id == m_baseID ) {
                // Counted before the filters, so locked, fixed or flagged copies still appear in
                // the owned total.
                m_Num++;
                // Fixed copies, locked copies and copies with item status 0 are skipped; the rest
                // qualify only at or above the required level.
                if (GlobalDatas.m_userdata.forceCheck(GlobalDatas.m_userdata.m_chars[i].item_id, -1)) continue;             //　完全固定チェック
                if (GlobalDatas.m_userdata.m_chars[i].lock_flag == 1) continue;             //　ロック中ならチェックしない
                if (GameParameter.isItemStatus(0, GlobalDatas.m_userdata.m_chars[i].m_item_id)) continue;
                if (GlobalDatas.m_userdata.m_chars[i].level >= m_developLevel) {
                    m_practicable++;
                }
            }
        }
    }

    /// <summary>
    /// Returns three strings: the chosen copy's server item id, the target character id and "2".
    /// When no copy qualifies it returns "0" three times instead.
    /// </summary>
    public List<string> getDevelopServerItemID() {
        // Starting best surplus. The first eligible copy whose level exceeds the requirement by
        // less than this replaces it.
        int level = 999;
        List<string> data = new List<string>();

        if (m_practicable <= 0) {
            data.Add("0");
            data.Add("0");
            data.Add("0");
            return data;
        }

        CharaObject charaObj = null;
        // Applies the same fixed, lock and status filters as setMeetDevelop, but reads them
        // through CharaObject.
        for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; ++i) {
            CharaObject chara = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].m_item_id);
            if (chara.getID() != m_baseID) continue;
            if (GlobalDatas.m_userdata.forceCheck(chara.getSeverItemID(), -1)) continue;
            if (chara.isLock()) continue;
            if (GameParameter.isItemStatus(0, chara.getSeverItemID())) continue;
            // Picks the eligible copy with the smallest level above the requirement. With a
            // requirement of 30 and copies at 35, 31 and 40, the surpluses are 5, 1 and 10, so the
            // level-31 copy is chosen. Because the comparison is strict, a tie keeps the copy
            // found first.
            if (chara.getLevel() >= m_developLevel &&
                level > chara.getLevel() - m_developLevel) {
                level = chara.getLevel() - m_developLevel;
                charaObj = chara;
            }
        }
        data.Add(charaObj.getSeverItemID());
        data.Add(m_developID.ToString());
        data.Add("2");
        return data;
    }
}
