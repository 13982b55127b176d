/// <summary>
/// Holds and draws one list row of raid-boss information: a base sprite from ticket.bytes, one or
/// two thumbnails and text. Each constructor reads entry no of a different server reply (boss
/// detail, participation, relief request) or copies a baseInfo. Each fills only the fields its
/// matching draw reads: draw shows name and HP, draw2 battles and defeats, draw3 the m_info name,
/// MVP mark and battles, and draw4 class and defeat count. update must run before any draw, because
/// every draw returns early until update creates m_base. moveset, move and draw3 share m_effect_pos
/// to slide the row sideways.
/// </summary>
public class QuestInfoObject {
    public string m_name = string.Empty;

    private SpriteAnimeObject m_base;
    private ThumbnailObject m_thumbnail;
    private ThumbnailObject m_thumbnail2;

    private SpriteAnimeObject m_mvp_anim;

    /// <summary>
    /// Top-left screen position of the row; every draw lays out sprites and text as offsets from
    /// it. update copies it into m_base only once, so only draw3, which resets the base position on
    /// each call, follows later changes.
    /// </summary>
    public IRes.Math.Vector2 m_pos = new IRes.Math.Vector2(0, 0);

    public short m_level;
    public long m_hp_now;
    public long m_hp_max;
    /// <summary>
    /// Chooses the thumbnail width in the layout: 176 when true, 88 when false. Only the
    /// boss-detail constructor sets it true.
    /// </summary>
    private bool m_ship;

    private long m_damage;
    private int m_battle_num;
    public int m_break_num;
    private bool m_mvp;
    /// <summary>
    /// Data read by draw3. The boss-detail constructor fills id, level, HP and character fields
    /// here; the baseInfo constructor fills id, level, damage, name, counts, MVP flag and character
    /// fields.
    /// </summary>
    public baseInfo m_info = new baseInfo();

    private short m_force_num;
    private int m_colosseum_level;
    private int m_attack;

    /// <summary>
    /// Slide state: 0 before any moveset, 1 while sliding, 2 once move sees the animation end;
    /// draw3 also treats 3 as pinned at the end offset.
    /// </summary>
    protected byte m_move_mode;

    protected IResAnimObjManager m_animManager = new IResAnimObjManager();

    protected TransObject m_effect_pos = new TransObject();

    protected byte m_play_se_no;
    protected bool m_play_se_falg;

    public QuestInfoObject(int no, PrilaLio.GameConnectProt.get_raid_boss_detail_R data) {
        m_hp_now = ZenleVo.Text.PsText.TryParseLong(data.hp_now[no], 0);
        m_hp_max = ZenleVo.Text.PsText.TryParseLong(data.hp_max[no], 0);

        m_info.m_hp_now = ZenleVo.Text.PsText.TryParseLong(data.hp_now[no], 0);
        m_info.m_hp_max = ZenleVo.Text.PsText.TryParseLong(data.hp_max[no], 0);
        m_info.m_level = data.unit_level[no];
        m_info.m_id = data.unit_id[no];

        m_info.chara_id = data.charcter_id[no];
        m_info.chara_lv = data.charcter_level[no];

        // An id whose integer quotient by 10000000 is 3, such as any id from 30000000 to 39999999,
        // takes the unit thumbnail and unit database name. Any other id takes the ship thumbnail
        // and ship database name. In both cases the option icon is added only for a nonzero option
        // part when raid_boss_type is 0.
        if (data.unit_id[no] / 10000000 == 3) {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(data.unit_id[no], false), false, 0);
            m_thumbnail.addLvIcon(data.unit_level[no]);
            m_level = data.unit_level[no];
            m_ship = false;
            m_name = DataBaseUnit.searchIDInfo(data.unit_id[no]).Name;
            if (data.option_part_id[no] != 0) {
                if (data.raid_boss_type == 0) {
                    //★ オプション兵装有
                    m_thumbnail.addOpIcon();
                }
            }
        }
        else {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(data.unit_id[no], false), true, 0);
            m_thumbnail.addLvIcon(data.unit_level[no]);
            m_ship = true;
            m_name = DataBaseWarShip.searchIDInfo(data.unit_id[no]).Name;
            m_level = data.unit_level[no];
            if (data.option_part_id[no] != 0) {
                if (data.raid_boss_type == 0) {
                    //★ オプション兵装有
                    m_thumbnail.addOpIcon();
                }
            }
        }
        // The second thumbnail exists only for a nonzero character id; update and draw both check
        // it to pick the base sequence and the layout.
        if (data.charcter_id[no] != 0) {
            //★キャラクタ有の場合、二つ目のサムネイルを表示する。
            m_thumbnail2 = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(data.charcter_id[no], false, false), false, 0);
            m_thumbnail2.addLvIcon(data.charcter_level[no]);
        } else {
            m_thumbnail2 = null;
        }
    }

    /// <summary>
    /// Plain data for one entry; the baseInfo constructor copies fields out of it instead of
    /// keeping the instance.
    /// </summary>
    public class baseInfo {
        public long m_id;
        public short m_level;
        public long m_hp_now;
        public long m_hp_max;
        public long m_damage;
        public int m_battle_num;
        public int m_break_num;
        public bool m_mvp;
        public string m_name = string.Empty;
        public OverwriteState m_state;
        public int chara_id;
        public int chara_lv;
    };

    /// <summary>
    /// Fills what draw2 shows. Damage is parsed from text, with 0 passed as the fallback value.
    /// </summary>
    public QuestInfoObject(int no, PrilaLio.GameConnectProt.get_raid_boss_participation_R data) {
        m_damage = ZenleVo.Text.PsText.TryParseLong(data.damege[no], 0);
        m_name = data.name[no];
        m_battle_num = data.battle_num[no];
        m_break_num = data.break_num[no];
        // Ids in the unit range show their own image with a level icon. Other ids fall back to the
        // unit thumbnail path for id 0 with no level icon. m_ship stays false either way, and the
        // other two constructors below repeat this test.
        if (data.unit_id[no] / 10000000 == 3) {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(data.unit_id[no], false), false, 0);
            m_thumbnail.addLvIcon(data.level[no]);
            m_ship = false;
        }
        else {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false, 0);
            m_ship = false;
        }
    }

    public QuestInfoObject(baseInfo info) {
        m_info.m_id = info.m_id;
        m_info.m_level = info.m_level;
        m_info.m_damage = info.m_damage;
        m_info.m_name = info.m_name;
        m_info.m_battle_num = info.m_battle_num;
        m_info.m_break_num = info.m_break_num;
        m_info.m_mvp = info.m_mvp;

        m_info.chara_id = info.chara_id;
        m_info.chara_lv = info.chara_lv;

        if (m_info.m_id / 10000000 == 3) {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_info.m_id, false), false, 0);
            m_thumbnail.addLvIcon(m_info.m_level);
            m_ship = false;
        }
        else {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false, 0);
            m_ship = false;
        }
    }

    /// <summary>
    /// Fills what draw4 shows (name, class level, defeat count), along with force and attack
    /// values.
    /// </summary>
    public QuestInfoObject(int no, PrilaLio.GameConnectProt.relief_request_R data) {
        m_name = data.name[no];
        m_force_num = data.force_num[no];
        m_colosseum_level = data.colosseum_level[no];
        m_attack = data.attack[no];
        m_break_num = data.break_num[no];
        if (data.unit_id[no] / 10000000 == 3) {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(data.unit_id[no], false), false, 0);
            m_thumbnail.addLvIcon(data.level[no]);
            m_ship = false;
        }
        else {
            m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false, 0);
            m_ship = false;
        }

    }

    /// <summary>
    /// On the first call that finds a thumbnail, builds m_base at m_pos and ends on sequence 25
    /// when a character thumbnail exists, else 24. Later calls do nothing.
    /// </summary>
    public void update() {
        if (m_base == null) {
            if (m_thumbnail != null) {
                m_base = new SpriteAnimeObject();
                m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
                m_base.m_pos = new UnityEngine.Vector3(m_pos.x, m_pos.y, 0);
                if (m_thumbnail.getisShip()) {
                    m_base.ChangeSeq(26);
                }
                if (m_thumbnail2 != null) {
                    m_base.ChangeSeq(25);
                }
                else {
                    m_base.ChangeSeq(24);
                }
                m_base.Update();
            }
        }
    }

    public delegate void TouchCallBack(bool bl);

    public void main(IResInput input, TouchCallBack call) {
    }

    public void draw() {
        if (m_base == null) return;
        m_base.Draw();
        // wid is the width allowed for the name: 385 for a unit, 300 for a ship, and 85 less when
        // a character thumbnail is also shown.
        int wid = 0;
        int add = 0;
        if (m_thumbnail != null) {
            if (m_thumbnail.getisShip()) {
                wid = 300;
            }
            else {
                wid = 385;
            }
            m_thumbnail.m_pos = new UnityEngine.Vector2(m_pos.x + 6, m_pos.y + 6);
            m_thumbnail.draw();
            m_thumbnail.drawIcon();
            // Text starts after a 6-pixel margin, the thumbnail width and a 10-pixel gap: 6 + 88 +
            // 10 = 104 for a unit, and 192 for a ship.
            add = 6 + (m_ship ? 176 : 88) + 10;
        }
        if (m_thumbnail2 != null) {
            wid -= 85;
            // The character thumbnail sits right after the main one and pushes the text a further
            // 88, so a unit row with a character starts its text at 192.
            m_thumbnail2.m_pos = new UnityEngine.Vector2(m_pos.x + 6 + (m_ship ? 176 : 88), m_pos.y + 6);
            m_thumbnail2.draw();
            m_thumbnail2.drawIcon();
            add = 6 + (m_ship ? 176 : 88) + 88 + 10;
        }
        // The name's size is computed against wid and passed where the other text calls pass 12,
        // so a long name is fitted to the space left.
        float font = IRes2DManager.getStringSafeSize_Width(m_name, 12.0f, wid);
        IRes2DManager.drawText(m_name, m_pos.x + add, m_pos.y + 16, 0, UnityEngine.Color.white, font, 12, UnityEngine.TextAnchor.UpperLeft);

        IRes2DManager.drawText("HP:", m_pos.x + add, m_pos.y + 50, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);
        // Current HP is right-aligned and the slash left-aligned at the same x (add + 160), so the
        // slash falls between it and the maximum drawn at add + 180.
        IRes2DManager.drawText(m_hp_now.ToString(), m_pos.x + add + 160, m_pos.y + 50, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperRight);
        IRes2DManager.drawText("/", m_pos.x + add + 160, m_pos.y + 50, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);
        IRes2DManager.drawText(m_hp_max.ToString(), m_pos.x + add + 180, m_pos.y + 50, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);
    }

    public void draw2() {
        if (m_base == null) return;
        m_base.Draw();
        int add = 0;
        if (m_thumbnail != null) {
            m_thumbnail.m_pos = new UnityEngine.Vector2(m_pos.x + 6, m_pos.y + 6);
            m_thumbnail.draw();
            m_thumbnail.drawIcon();
            add = 6 + (m_ship ? 176 : 88) + 10;
        }
        IRes2DManager.drawText(m_name, m_pos.x + add + 10, m_pos.y + 16, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);
        IRes2DManager.drawText("バトル数: " + m_battle_num, m_pos.x + add, m_pos.y + 45, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);
        IRes2DManager.drawText("倒した敵: " + m_break_num, m_pos.x + add + 245, m_pos.y + 45, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);
    }

    public void draw3() {
        if (m_base == null) return;

        // Mode 3 pins the offset at 820, the end value moveset animates toward, overriding what
        // the animation last wrote.
        if (m_move_mode == 3) {
            m_effect_pos.m_pos.@set(820, 0, 0);
        }

        // Unlike the other draws, this one repositions and ticks m_base on every call so the base
        // moves with the offset.
        m_base.m_pos.Set(m_pos.x + m_effect_pos.m_pos.x, m_pos.y, 0);
        m_base.Update();
        m_base.Draw();
        int add = 0;
        if (m_thumbnail != null) {
            m_thumbnail.m_pos = new UnityEngine.Vector2(m_pos.x + 6 + m_effect_pos.m_pos.x, m_pos.y + 6);
            m_thumbnail.draw();
            m_thumbnail.drawIcon();
            add = 6 + (m_ship ? 176 : 88) + 10;
        }
        IRes2DManager.drawText(m_info.m_name, m_pos.x + add + 10 + m_effect_pos.m_pos.x, m_pos.y + 16, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);

        if (m_info.m_mvp) {
            // The MVP sprite is made on the first draw3 that sees the flag and reused afterwards,
            // always placed 400 right of the text start.
            if (m_mvp_anim == null) {
                m_mvp_anim = new SpriteAnimeObject();
                m_mvp_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
                m_mvp_anim.ChangeSeq(8);
                m_mvp_anim.m_pos = new UnityEngine.Vector3(m_pos.x + add + 400 + m_effect_pos.m_pos.x, m_pos.y + 10, 0);
                m_mvp_anim.Update();
                m_mvp_anim.Draw();
            } else {
                m_mvp_anim.m_pos = new UnityEngine.Vector3(m_pos.x + add + 400 + m_effect_pos.m_pos.x, m_pos.y + 10, 0);
                m_mvp_anim.Update();
                m_mvp_anim.Draw();
            }
        }

        IRes2DManager.drawText("バトル数: " + m_info.m_battle_num, m_pos.x + add + m_effect_pos.m_pos.x, m_pos.y + 45, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);
    }

    public void draw4() {
        if (m_base == null) return;
        m_base.Draw();
        int add = 0;
        if (m_thumbnail != null) {
            m_thumbnail.m_pos = new UnityEngine.Vector2(m_pos.x + 6, m_pos.y + 6);
            m_thumbnail.draw();
            m_thumbnail.drawIcon();
            add = 6 + (m_ship ? 176 : 88) + 10;
        }
        IRes2DManager.drawText(m_name, m_pos.x + add + 10, m_pos.y + 16, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);
        IRes2DManager.drawText("階級: " + ColosseumParam.getClassName(m_colosseum_level), m_pos.x + add, m_pos.y + 45, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);
        IRes2DManager.drawText("倒した数: " + m_break_num, m_pos.x + add + 245, m_pos.y + 45, 0, UnityEngine.Color.white, 12, 12, UnityEngine.TextAnchor.UpperLeft);
    }

    public byte getMoveMode() {
        return m_move_mode;
    }
    public void setMoveMode(byte mode) {
        m_move_mode = mode;
    }

    /// <summary>
    /// The slide runs from (x, y, 0) to (820, 0, 0) over 20 frames into m_effect_pos; draw3 uses
    /// only its x. A sound number of 0 plays nothing.
    /// </summary>
    public void moveset(float x, float y, byte play_se_no = 0) {
        setAnimetionObject_pos(x, y, 0, 20, 820, 0, 0);

        m_move_mode = 1;
        m_play_se_falg = false;
        m_play_se_no = play_se_no;
    }

    /// <summary>
    /// Advances the slide by one step per call. The call on which it finishes sets mode 2 but still
    /// returns false, so true comes only from the next call. The sound plays on the first advancing
    /// call after moveset.
    /// </summary>
    public bool move() {
        if (m_move_mode == 0) return false;
        if (m_move_mode == 2) return true;

        m_animManager.update();
        if (m_animManager.isAllEnd()) {
            m_move_mode = 2;
        }
        if (!m_play_se_falg) {
            if (m_play_se_no != 0) {
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(m_play_se_no), 0);
            }
            m_play_se_falg = true;
        }
        return false;
    }

    /// <summary>
    /// Queues a one-shot animation from (px, py, pz) to (ex, ey, ez) at the given frame, linked to
    /// m_effect_pos. isLoop false lets isAllEnd in move become true.
    /// </summary>
    private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez) {
        IResAnimetionObject obj = new IResAnimetionObject(
        new IRes.Math.Vector4(px, py, pz, 1.0f),
        new IRes.Math.Vector4(0.0f, 0.0f, 0.0f, 0.0f),
        new IRes.Math.Vector4(1.0f, 1.0f, 1.0f, 1.0f),
        new IRes.Math.Vector4(0.5f, 0.5f, 0.5f, 1.0f)
        );
        obj.addTransAnim(new IResAnimetionObject.KeyState(frame, new IRes.Math.Vector4(ex, ey, ez, 0.0f)));

        obj.m_linkObject = m_effect_pos;
        obj.isLoop = false;

        m_animManager.addObject(new IResAnimObjManager.ListObject(obj, true));
        m_animManager.linkUpdate();
    }

    /// <summary>
    /// Link target for the slide: updateAnim copies the animation's vector at index 0 into m_pos,
    /// which draw3 reads as its offset.
    /// </summary>
    public class TransObject : IResAnimetionObject.IResAnimObjLinkInterface {

        public TransObject() {

        }

        public IRes.Math.Vector3  m_pos = new IRes.Math.Vector3 ();

        public void updateAnim(IResAnimetionObject obj) {

            m_pos = obj.getIResVector3(0);
        }
    }
    
}
