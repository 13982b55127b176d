/*
 * Builds a panel that a button reveals, listing the ids in a detail reply grouped into up to three
 * tiers, each with attack and defense multipliers, plus a final mark row. createObject runs Init
 * to wire the widgets and then createSuicideList to fill the tier lists from the reply. The owner
 * calls main and draw each frame. A button tap plays an effect, and when it ends m_mode becomes 2
 * and the scrollable frame appears. The frame calls back into listMain and listDraw, which open a
 * detail view for a tapped thumbnail and paint the labels, thumbnails and multiplier texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PrilaLio;

public class SuicideMode
{
    /// <summary>
    /// A button tap sets this, and it is cleared when m_effect_anim reports its end. While it is
    /// set, main only steps the button and the effect, and draw adds the effect on top of the
    /// button.
    /// </summary>
    public bool m_effect_flag;
    /// <summary>
    /// Root of the widget tree built in Init. The button and title hang from it, and the effect and
    /// touch area hang from the button, so moving m_base moves them all. listMain also reads its
    /// position to place the frame.
    /// </summary>
    public IRes_Object m_base = new IRes_Object(new IRes.Math.Vector3(0f,0f,0f), new IRes.Math.Vector3(1f,1f,1f), 0f);
    public IRes_AnimeObject m_effect_anim = new IRes_AnimeObject(new IRes.Math.Vector3(0f,0f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),41,GameParameter.button_effect_speed,true);
    public IRes_AnimeObject m_button_anim = new IRes_AnimeObject(new IRes.Math.Vector3(200f,112f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),43,1f,true);
    public IRes_AnimeObject m_title_anim = new IRes_AnimeObject(new IRes.Math.Vector3(60f,112f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),46,1f,true);
    /// <summary>
    /// Touch area for the button, parented to m_button_anim in Init. main polls isTouchUp on it
    /// only while no effect is running and m_mode is not 2.
    /// </summary>
    public IRes_UnityTouchState m_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f,0f,0f),new IRes.Math.Vector3(1f,1f,1f),0f, new Vector2(45,20), -1, new Vector2[] {
        new Vector2(10f,0f),
        new Vector2(80f,0f),
        new Vector2(90f,20f),
        new Vector2(80f,38f),
        new Vector2(10f,38f),
        new Vector2(0f,20f)});

    /// <summary>
    /// Section labels. createSuicideList moves the extra, normal and mark labels down to the y
    /// where their section starts. The max label keeps its initial y because its section always
    /// comes first. Each multiplier text row is placed 5 below its label's y.
    /// </summary>
    public IRes_AnimeObject m_max_label = new IRes_AnimeObject(new IRes.Math.Vector3(0f,0f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),57,1f,true);
    public IRes_AnimeObject m_extra_label = new IRes_AnimeObject(new IRes.Math.Vector3(0f,0f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),58,1f,true);
    public IRes_AnimeObject m_normal_label = new IRes_AnimeObject(new IRes.Math.Vector3(0f,0f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),59,1f,true);
    public IRes_AnimeObject m_mark_label = new IRes_AnimeObject(new IRes.Math.Vector3(0f,0f,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),60,1f,true);

    /// <summary>
    /// The thumbnail lists run parallel to the id lists below. createSuicideList sorts each id list
    /// and then adds one thumbnail per id in that order. Index i of a thumbnail list therefore
    /// belongs to index i of its id list, which listMain relies on when a thumbnail is tapped.
    /// </summary>
    public List<ThumbnailObject> m_thumbnailObj_max = new List<ThumbnailObject>();
    public List<ThumbnailObject> m_thumbnailObj_extra = new List<ThumbnailObject>();
    public List<ThumbnailObject> m_thumbnailObj_normal = new List<ThumbnailObject>();
    public List<int> m_max_id = new List<int>();
    public List<int> m_extra_id = new List<int>();
    public List<int> m_normal_id = new List<int>();
    /// <summary>
    /// Multiplier text rows, one per present section plus the final mark row. createSuicideList
    /// rebuilds them and listDraw draws them last.
    /// </summary>
    public List<IRes_TextObject> m_textObj = new List<IRes_TextObject>();

    /// <summary>
    /// Scrolling window that hosts the list. Init gives it a callback object, so its main and draw
    /// run listMain and listDraw.
    /// </summary>
    private IResWindowFrame m_info_frame = new IResWindowFrame();
    /// <summary>
    /// True when the matching id list is non-empty after createSuicideList. It gates both hit
    /// testing and drawing of that section.
    /// </summary>
    private bool m_isMax;
    private bool m_isExtra;
    private bool m_isNormal;
    /// <summary>
    /// Panel state: 0 until the button is tapped, 1 while the tap effect plays, and 2 once the
    /// effect ends and the list is shown. listMain and listDraw do nothing while it is 0.
    /// </summary>
    public int m_mode = 0;

    /// <summary>
    /// Init must run before createSuicideList. Init sets HeightMax to 230 and createSuicideList
    /// then replaces it with the measured content height, so reversing the calls would overwrite
    /// that height with 230.
    /// </summary>
    public static SuicideMode createObject(GameConnectProt.get_raid_boss_detail_R detail)
    {
        SuicideMode suicide_mode = new SuicideMode();
        suicide_mode.Init();
        suicide_mode.createSuicideList(detail);
        return suicide_mode;
    }
    /// <summary>
    /// Sets up the parent chain and rebuilds the frame from scratch. The frame offset of 70,150 set
    /// here is the same offset listMain reapplies on top of m_base on every call.
    /// </summary>
    public void Init()
    {
        m_button_anim.root = m_base;
        m_title_anim.root = m_base;
        m_effect_anim.root = m_button_anim;
        m_button_touch.root = m_button_anim;

        m_info_frame.clear();
        m_info_frame.m_scroll = new IRes.Math.Vector3(0f,0f,0f);
        // Registers listMain and listDraw as the frame's content. The frame, not this class,
        // decides when they run, which is why both re-check m_mode themselves.
        m_info_frame.addObject(new IResCallBackObject (new IResCallBackObject.MainCallBack (listMain), new IResCallBackObject.DrawCallBack (listDraw)));
        m_info_frame.m_pos = new IRes.Math.Vector3(70f,150f,0f);
        m_info_frame.WidthMax = 570f;
        m_info_frame.HeightMax = 230f;
        m_info_frame.Width = 570f;
        m_info_frame.Height = 230f;
        // Only a vertical scroll bar is drawn because the layout grows only in y. Eight thumbnails
        // per row reach x = 7*70 + 64 = 554, which fits inside the fixed 570 width.
        m_info_frame.drawScrollBerWidth = false;
        m_info_frame.drawScrollBerHeight = true;
        m_info_frame.m_frameColor = new Color(0.5f,0.5f,0.5f,0f);
    }
    /// <summary>
    /// Per-frame update. The button animation always steps, and the rest runs in priority order. An
    /// active effect takes the whole frame, mode 2 runs the title and the frame, and otherwise the
    /// dimmed button waits for a tap.
    /// </summary>
    public void main(IResInput input)
    {
        m_button_anim.main(null);
        // While the effect plays, the button shows at full colour and input is ignored. The early
        // return also keeps the frame from running until the effect ends.
        if(m_effect_flag) {
            m_button_anim.setColor(1f,1f,1f,1f);
            m_effect_anim.main(null);
            // The effect is reset before the flag clears so any later play starts from its
            // beginning. Setting mode 2 here is what reveals the list.
            if (m_effect_anim.isEnd())
            {
                m_effect_anim.reset ();
                m_effect_flag = false;
                m_mode = 2;
            }
            return;
        }

        // In mode 2 the button is neither dimmed nor hit-tested, and nothing in main leaves mode
        // 2.
        if (m_mode == 2) {
            m_title_anim.main(null);
            m_info_frame.main (input);
        } else {
            // The grey tint shows the list has not been opened yet. A tap scrolls the frame back
            // to the top, sets mode 1 and plays a sound before the effect starts on the next call.
            m_button_anim.setColor(0.3f,0.3f,0.3f,1f);

            if (m_button_touch.isTouchUp (input))
            {
                m_effect_flag = true;
                m_info_frame.m_scroll = new IRes.Math.Vector3(0f,0f,0f);
                m_mode = 1;
                IResSceneManager.m_soundManager.playSe (GameParameter.createSePath(4), 0);
            }
        }
    }
    /// <summary>
    /// Draw order puts the effect over the button and the title and frame last. The frame's draw is
    /// what invokes listDraw.
    /// </summary>
    public void draw()
    {
        m_button_anim.draw();
        if (m_effect_flag)
        {
            m_effect_anim.draw();
        }
        if (m_mode == 2) {
            m_title_anim.draw();
            m_info_frame.draw ();
        }
    }
    /// <summary>
    /// Frame callback for input. It locks vertical scrolling while the input is outside the frame
    /// and re-anchors the frame to m_base. For a tapped thumbnail it opens a detail view whose data
    /// type follows the id's range.
    /// </summary>
    public int listMain(IResInput input)
    {
        if (m_mode == 0) {
            return 0;
        }
        // Scrolling is allowed only while the input is inside the frame area, so drags elsewhere
        // on screen do not move the list.
        if (m_info_frame.isArea(input))
            m_info_frame.scroll_lock_y(false);
        else
            m_info_frame.scroll_lock_y(true);

        // The frame is re-anchored on every call. For example, with m_base at (10, -20, 0) the
        // frame sits at (80, 130, 0).
        m_info_frame.m_pos = new IRes.Math.Vector3(70f + m_base.getPos().x,150f + m_base.getPos().y, m_base.getPos().z);
        
        // The id range picks the detail type: above 30000000 and below 40000000 opens ID_UNIT,
        // above 40000000 and below 50000000 opens ID_CHARA, and above 20000000 and below 30000000
        // opens ID_WARSHIP. Bounds are exclusive, so an id of exactly 30000000, or one outside
        // every range, opens nothing and plays no sound. The loop has no break, so every thumbnail
        // reporting a tap in the same call opens its own view.
        if (m_isMax) {
            for (int i = 0; i < m_thumbnailObj_max.Count(); i++) {
                if (m_thumbnailObj_max [i].isTouchUp (input)) {
                    if (m_max_id [i] > 30000000 && m_max_id [i] < 40000000) {
                        MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0),
                                                                                  DetaileObject3.START.SLIDE_RIGHT,
                                                                                  DetaileObject3.DATATYPE.ID_UNIT,
                                                                                  m_max_id [i].ToString (),
                                                                                  DetaileObject3.UP_BUTTON.END,
                                                                                  DetaileObject3.CENTER_BUTTON.DECIDE,
                                                                                  null,
                                                                                  null,
                                                                                  null,
                                                                                  0,
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  false,
                                                                                  true,
                                                                                  true));
                        IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
                    } else if (m_max_id [i] > 40000000 && m_max_id [i] < 50000000) {
                        MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0),
                                                                                  DetaileObject3.START.SLIDE_RIGHT,
                                                                                  DetaileObject3.DATATYPE.ID_CHARA,
                                                                                  m_max_id [i].ToString (),
                                                                                  DetaileObject3.UP_BUTTON.END,
                                                                                  DetaileObject3.CENTER_BUTTON.DECIDE,
                                                                                  null,
                                                                                  null,
                                                                                  null,
                                                                                  0,
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  false,
                                                                                  true,
                                                                                  true));
                        IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
                    } else if (m_max_id [i] > 20000000 && m_max_id [i] < 30000000) {
                        MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0),
                                                                                  DetaileObject3.START.SLIDE_RIGHT,
                                                                                  DetaileObject3.DATATYPE.ID_WARSHIP,
                                                                                  m_max_id [i].ToString (),
                                                                                  DetaileObject3.UP_BUTTON.END,
                                                                                  DetaileObject3.CENTER_BUTTON.DECIDE,
                                                                                  null,
                                                                                  null,
                                                                                  null,
                                                                                  0,
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  false,
                                                                                  true,
                                                                                  true));
                        IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
                    }
                }
            }
        }
        // The extra section repeats the same range dispatch over its own parallel thumbnail and id
        // lists.
        if (m_isExtra) {
            for (int i = 0; i < m_thumbnailObj_extra.Count(); i++) {
                if (m_thumbnailObj_extra [i].isTouchUp (input)) {
                    if (m_extra_id [i] > 30000000 && m_extra_id [i] < 40000000) {

                        MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0),
                                                                                  DetaileObject3.START.SLIDE_RIGHT,
                                                                                  DetaileObject3.DATATYPE.ID_UNIT,
                                                                                  m_extra_id [i].ToString (),
                                                                                  DetaileObject3.UP_BUTTON.END,
                                                                                  DetaileObject3.CENTER_BUTTON.DECIDE,
                                                                                  null,
                                                                                  null,
                                                                                  null,
                                                                                  0,
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  false,
                                                                                  true,
                                                                                  true));
                        IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
                    } else if (m_extra_id [i] > 40000000 && m_extra_id [i] < 50000000) {
                        MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0),
                                                                                  DetaileObject3.START.SLIDE_RIGHT,
                                                                                  DetaileObject3.DATATYPE.ID_CHARA,
                                                                                  m_extra_id [i].ToString (),
                                                                                  DetaileObject3.UP_BUTTON.END,
                                                                                  DetaileObject3.CENTER_BUTTON.DECIDE,
                                                                                  null,
                                                                                  null,
                                                                                  null,
                                                                                  0,
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  false,
                                                                                  true,
                                                                                  true));
                        IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
                    } else if (m_extra_id [i] > 20000000 && m_extra_id [i] < 30000000) {
                        MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0),
                                                                                  DetaileObject3.START.SLIDE_RIGHT,
                                                                                  DetaileObject3.DATATYPE.ID_WARSHIP,
                                                                                  m_extra_id [i].ToString (),
                                                                                  DetaileObject3.UP_BUTTON.END,
                                                                                  DetaileObject3.CENTER_BUTTON.DECIDE,
                                                                                  null,
                                                                                  null,
                                                                                  null,
                                                                                  0,
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  false,
                                                                                  true,
                                                                                  true));
                        IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
                    }
                }
            }
        }
        // The normal section uses the same dispatch, so a change to the id ranges must be made in
        // all three blocks here and in the sort and thumbnail code.
        if (m_isNormal) {
            for (int i = 0; i < m_thumbnailObj_normal.Count(); i++) {
                if (m_thumbnailObj_normal [i].isTouchUp (input)) {
                    if (m_normal_id [i] > 30000000 && m_normal_id [i] < 40000000) {
                        MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0),
                                                                                  DetaileObject3.START.SLIDE_RIGHT,
                                                                                  DetaileObject3.DATATYPE.ID_UNIT,
                                                                                  m_normal_id [i].ToString (),
                                                                                  DetaileObject3.UP_BUTTON.END,
                                                                                  DetaileObject3.CENTER_BUTTON.DECIDE,
                                                                                  null,
                                                                                  null,
                                                                                  null,
                                                                                  0,
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  false,
                                                                                  true,
                                                                                  true));
                        IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
                    } else if (m_normal_id [i] > 40000000 && m_normal_id [i] < 50000000) {
                        MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0),
                                                                                  DetaileObject3.START.SLIDE_RIGHT,
                                                                                  DetaileObject3.DATATYPE.ID_CHARA,
                                                                                  m_normal_id [i].ToString (),
                                                                                  DetaileObject3.UP_BUTTON.END,
                                                                                  DetaileObject3.CENTER_BUTTON.DECIDE,
                                                                                  null,
                                                                                  null,
                                                                                  null,
                                                                                  0,
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  false,
                                                                                  true,
                                                                                  true));
                        IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
                    } else if (m_normal_id [i] > 20000000 && m_normal_id [i] < 30000000) {
                        MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0),
                                                                                  DetaileObject3.START.SLIDE_RIGHT,
                                                                                  DetaileObject3.DATATYPE.ID_WARSHIP,
                                                                                  m_normal_id [i].ToString (),
                                                                                  DetaileObject3.UP_BUTTON.END,
                                                                                  DetaileObject3.CENTER_BUTTON.DECIDE,
                                                                                  null,
                                                                                  null,
                                                                                  null,
                                                                                  0,
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  false,
                                                                                  true,
                                                                                  true));
                        IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (1), 0);
                    }
                }
            }
        }

        // The return value is constant, so the frame receives 0 whatever was tapped.
        return 0;
    }
    /// <summary>
    /// Frame callback for drawing. Each present section draws its label and then its thumbnails in
    /// list order. The mark label and every text row follow, so the mark row is drawn even when all
    /// three sections are empty.
    /// </summary>
    public void listDraw(IRes.Math.Vector3 scroll)
    {
        if (m_mode == 0) {
            return; 
        }

        if (m_isMax) {
            m_max_label.draw ();
            for (int i = 0; i < m_thumbnailObj_max.Count; i++) {
                m_thumbnailObj_max [i].draw ();
            }
        }
        if (m_isExtra) {
            m_extra_label.draw ();
            for (int i = 0; i < m_thumbnailObj_extra.Count; i++) {
                m_thumbnailObj_extra [i].draw ();
            }
        }
        if (m_isNormal) {
            m_normal_label.draw ();
            for (int i = 0; i < m_thumbnailObj_normal.Count; i++) {
                m_thumbnailObj_normal [i].draw ();
            }
        }
        m_mark_label.draw ();
        for (int i = 0; i < m_textObj.Count; i++) {
            m_textObj [i].draw ();
        }
    }
    /// <summary>
    /// Rebuilds all lists and the layout from the reply. Entries are grouped by type, and the last
    /// entry of a type sets that type's multipliers. Each non-empty id list is sorted and laid out
    /// in rows of eight, and the final running y becomes the frame's HeightMax.
    /// </summary>
    public void createSuicideList(GameConnectProt.get_raid_boss_detail_R detail)
    {
        // Clearing first makes a repeat call replace the content instead of appending to it.
        // Thumbnails and ids are cleared together so their indexes stay paired.
        m_thumbnailObj_max.Clear ();
        m_thumbnailObj_extra.Clear ();
        m_thumbnailObj_normal.Clear ();

        m_max_id.Clear ();
        m_extra_id.Clear ();
        m_normal_id.Clear ();
        m_textObj.Clear ();
        ThumbnailObject thumbnail_temp = null;
        IRes_TextObject text_temp = null;
        string id_string = string.Empty;
        // These defaults apply when the reply has no entry of a type. For example, with no type 0
        // entry the mark row shows 3 and 1.5.
        float max_atk = 5.0f;
        float max_def = 2.0f;
        float extra_atk = 5.0f;
        float extra_def = 2.0f;
        float normal_atk = 5.0f;
        float normal_def = 2.0f;
        float mark_atk = 3.0f;
        float mark_def = 1.5f;
        // A null boss_slayer_array throws on Length. An empty array hides every section and leaves
        // only the mark row, showing its default values.
        for(int page = 0; page < detail.boss_slayer_array.Length; page++) {
            int type = detail.boss_slayer_array[page].type;
            int appli_item_id = detail.boss_slayer_array[page].appli_item_id;
            float atk_pow = detail.boss_slayer_array[page].atk_pow;
            float def_pow = detail.boss_slayer_array[page].def_pow;
            // Powers arrive scaled by 100, so an atk_pow of 250 becomes 2.5. Types outside 0 to 3
            // are skipped. Each later entry of a type overwrites that type's multipliers, so only
            // the last one is shown.
            switch(type) {
                case 0:
                    mark_atk = atk_pow / 100;
                    mark_def = def_pow / 100;
                    break;
                case 1:
                    m_max_id.Add(appli_item_id);
                    max_atk = atk_pow / 100;
                    max_def = def_pow / 100;
                    break;
                case 2:
                    m_extra_id.Add(appli_item_id);
                    extra_atk = atk_pow / 100;
                    extra_def = def_pow / 100;
                    break;
                case 3:
                    m_normal_id.Add(appli_item_id);
                    normal_atk = atk_pow / 100;
                    normal_def = def_pow / 100;
                    break;
            }
        }
        m_isMax = m_max_id.Count > 0 ? true : false;
        m_isExtra = m_extra_id.Count > 0 ? true : false;
        m_isNormal = m_normal_id.Count > 0 ? true : false;
        // image_pos.y is the running top of the next row and starts at 5. The image size and add_y
        // apply per thumbnail and are reset on every iteration.
        int iamge_size = 64;
        int add_y = 0;
        Vector2 image_pos = new Vector2 (0, 5);
        if (m_isMax) {
            // Sorts in descending order of a key: 20 plus rarity for units, 10 plus rarity for
            // warships, and 0 for any other id. A unit of rarity 3 (key 23) therefore precedes a
            // warship of rarity 5 (key 15). The sort runs before the thumbnails are built so both
            // lists share one order. Each comparison looks up the database again.
            m_max_id.Sort((int a, int b) => {
                int atype = 0;
                int btype = 0;
                if (a > 30000000 && a < 40000000) {
                atype = 20 + DataBaseUnit.searchIDInfo(a).m_rarity;
                } else if (a > 20000000 && a < 30000000) {
                atype = 10 + DataBaseWarShip.searchIDInfo(a).m_rarity;
                }
                if (b > 30000000 && b < 40000000) {
                btype = 20 + DataBaseUnit.searchIDInfo(b).m_rarity;
                } else if (b > 20000000 && b < 30000000) {
                btype = 10 + DataBaseWarShip.searchIDInfo(b).m_rarity;
                }
                return btype - atype;
            });
            id_string = "最大特効ID:";
            for (int i = 0; i < m_max_id.Count; i++) {
                id_string += m_max_id [i] + ",";
            }
            // The 30 leaves room for the section label above the first row.
            image_pos.y += 30;

            // Thumbnails are laid eight per row, 70 apart in x, and each row after the first moves
            // 70 down. With 10 ids the first row sits at y 35, ids 8 and 9 sit at y 105, and the
            // section ends at y 195 after the 90 added below.
            for (int i = 0; i < m_max_id.Count; i++) {
                
                iamge_size = 64;
                add_y = 0;
                if (i % 8 == 0 && i > 0) {
                    image_pos.y += 70;
                }
                // Characters get a 64 thumbnail as units do. An id in no range creates no new
                // thumbnail, so thumbnail_temp keeps its earlier object or stays null. Positioning
                // and adding then act on that object.
                if (m_max_id [i] > 30000000 && m_max_id [i] < 40000000) {
                    thumbnail_temp = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (m_max_id [i]));
                } else if (m_max_id [i] > 40000000 && m_max_id [i] < 50000000) {
                    thumbnail_temp = ThumbnailObject.createObject (GameParameter.createCharaThumbnailPath (m_max_id [i]));
                } else if (m_max_id [i] > 20000000 && m_max_id [i] < 30000000) {
                    // Warship images are 32 square and shifted down 16, half of the 32 they lack
                    // against a 64-high cell, which centres them vertically in the row.
                    thumbnail_temp = ThumbnailObject.createObject (GameParameter.createShipThumbnailPath (m_max_id [i]), true);
                    iamge_size = 32;
                    add_y = 16;
                }
                thumbnail_temp.m_pos = new Vector2 ((((i % 8) * 70) + 0), image_pos.y + add_y);
                thumbnail_temp.setImageSize (iamge_size, iamge_size);
                m_thumbnailObj_max.Add (thumbnail_temp);
                iamge_size = 64;
                add_y = 0;
            }
            // The 90 covers the last 64-high row plus 26 of spacing before the next section's
            // label.
            image_pos.y += 90;
            // The multiplier row sits at x 180, 5 below the section label's y. The max label is
            // never moved, so this row uses the label's starting y.
            text_temp = new IRes_TextObject(new IRes.Math.Vector3(180f,m_max_label.pos.y + 5,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"★攻撃" + max_atk.ToString() + "倍 / 防御・反応" + max_def.ToString() + "倍",new Color(1f,1f,1f,1f), new Vector2(10, 10), TextAnchor.UpperLeft);
            m_textObj.Add (text_temp);
        } else {
        }
        if (m_isExtra) {
            // The extra label moves to the current running y. That is 5 with no max section, or
            // 195 after a ten-id max section.
            m_extra_label.pos.y = image_pos.y;

            m_extra_id.Sort((int a, int b) => {
                int atype = 0;
                int btype = 0;
                if (a > 30000000 && a < 40000000) {
                atype = 20 + DataBaseUnit.searchIDInfo(a).m_rarity;
                } else if (a > 20000000 && a < 30000000) {
                atype = 10 + DataBaseWarShip.searchIDInfo(a).m_rarity;
                }
                if (b > 30000000 && b < 40000000) {
                btype = 20 + DataBaseUnit.searchIDInfo(b).m_rarity;
                } else if (b > 20000000 && b < 30000000) {
                btype = 10 + DataBaseWarShip.searchIDInfo(b).m_rarity;
                }
                return btype - atype;
            });
            id_string = "Extra特効ID:";
            for (int i = 0; i < m_extra_id.Count; i++) {
                id_string += m_extra_id [i] + ",";
            }
            image_pos.y += 30;

            for (int i = 0; i < m_extra_id.Count; i++) {
                iamge_size = 64;
                add_y = 0;
                if (i % 8 == 0 && i > 0) {
                    image_pos.y += 70;
                }
                if (m_extra_id [i] > 30000000 && m_extra_id [i] < 40000000) {
                    thumbnail_temp = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (m_extra_id [i]));
                } else if (m_extra_id [i] > 40000000 && m_extra_id [i] < 50000000) {
                    thumbnail_temp = ThumbnailObject.createObject (GameParameter.createCharaThumbnailPath (m_extra_id [i]));
                } else if (m_extra_id [i] > 20000000 && m_extra_id [i] < 30000000) {
                    thumbnail_temp = ThumbnailObject.createObject (GameParameter.createShipThumbnailPath (m_extra_id [i]), true);
                    iamge_size = 32;
                    add_y = 16;
                }
                thumbnail_temp.m_pos = new Vector2 ((((i % 8) * 70) + 0), image_pos.y + add_y);
                thumbnail_temp.setImageSize (iamge_size, iamge_size);
                m_thumbnailObj_extra.Add (thumbnail_temp);
                iamge_size = 64;
                add_y = 0;
            }
            image_pos.y += 90;
            text_temp = new IRes_TextObject(new IRes.Math.Vector3(180f,m_extra_label.pos.y + 5,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"★攻撃" + extra_atk.ToString() + "倍 / 防御・反応" + extra_def.ToString() + "倍",new Color(1f,1f,1f,1f), new Vector2(10, 10), TextAnchor.UpperLeft);
            m_textObj.Add (text_temp);
         } else {
         }
        if (m_isNormal) {
            // The normal label likewise starts wherever the sections before it ended, or at 5 when
            // it is the first section.
            m_normal_label.pos.y = image_pos.y;

            m_normal_id.Sort((int a, int b) => {
                int atype = 0;
                int btype = 0;
                if (a > 30000000 && a < 40000000) {
                atype = 20 + DataBaseUnit.searchIDInfo(a).m_rarity;
                } else if (a > 20000000 && a < 30000000) {
                atype = 10 + DataBaseWarShip.searchIDInfo(a).m_rarity;
                }
                if (b > 30000000 && b < 40000000) {
                btype = 20 + DataBaseUnit.searchIDInfo(b).m_rarity;
                } else if (b > 20000000 && b < 30000000) {
                btype = 10 + DataBaseWarShip.searchIDInfo(b).m_rarity;
                }
                return btype - atype;
            });
            id_string = "特効ID:";
            for (int i = 0; i < m_normal_id.Count; i++) {
                id_string += m_normal_id [i] + ",";
            }
            image_pos.y += 30;

            for (int i = 0; i < m_normal_id.Count; i++) {
                iamge_size = 64;
                add_y = 0;
                if (i % 8 == 0 && i > 0) {
                    image_pos.y += 70;
                }
                if (m_normal_id [i] > 30000000 && m_normal_id [i] < 40000000) {
                    thumbnail_temp = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (m_normal_id [i]));
                } else if (m_normal_id [i] > 40000000 && m_normal_id [i] < 50000000) {
                    thumbnail_temp = ThumbnailObject.createObject (GameParameter.createCharaThumbnailPath (m_normal_id [i]));
                } else if(m_normal_id[i] > 20000000 && m_normal_id[i] < 30000000) {
                    thumbnail_temp = ThumbnailObject.createObject (GameParameter.createShipThumbnailPath (m_normal_id [i]), true);
                    iamge_size = 32;
                    add_y = 16;
                }
                thumbnail_temp.m_pos = new Vector2 ((((i % 8) * 70) + 0), image_pos.y + add_y);
                thumbnail_temp.setImageSize (iamge_size, iamge_size);
                m_thumbnailObj_normal.Add (thumbnail_temp);
                iamge_size = 64;
                add_y = 0;
            }
            image_pos.y += 90;
            text_temp = new IRes_TextObject(new IRes.Math.Vector3(180f,m_normal_label.pos.y + 5,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"★攻撃" + normal_atk.ToString() + "倍 / 防御・反応" + normal_def.ToString() + "倍",new Color(1f,1f,1f,1f), new Vector2(10, 10), TextAnchor.UpperLeft);
            m_textObj.Add (text_temp);
        } else {
        }
        // The mark row always follows the last present section, and its 120 of extra height ends
        // the content.
        m_mark_label.pos.y = image_pos.y;

        image_pos.y += 120;
        text_temp = new IRes_TextObject(new IRes.Math.Vector3(180f,m_mark_label.pos.y + 5,0f),new IRes.Math.Vector3(1f,1f,1f),0f,"★攻撃" + mark_atk.ToString() + "倍 / 防御・反応" + mark_def.ToString() + "倍",new Color(1f,1f,1f,1f), new Vector2(10, 10), TextAnchor.UpperLeft);
        m_textObj.Add (text_temp);

        // Scroll height is the total content height. With only the mark row it is 5 + 120 = 125,
        // and with a single ten-id section it is 195 + 120 = 315.
        m_info_frame.HeightMax = image_pos.y;
    }
    /// <summary>
    /// Collects the ids whose Suicide field equals suicide_id, units first and then warships, each
    /// in database list order. It returns an empty list when nothing matches. It reads only the
    /// global database lists and changes none of this object's state.
    /// </summary>
    public List<long> getSuicideList(int suicide_id)
    {
        List<long> ids = new List<long>();
        for(int i = 0 ; i < DataBaseUnit.m_unitInfoList.Count ; i++) {
            if(suicide_id == DataBaseUnit.m_unitInfoList[i].Suicide) {
                ids.Add(DataBaseUnit.m_unitInfoList[i].ID);                        
            }
        }
        for(int i = 0 ; i < DataBaseWarShip.m_warshipInfoList.Count ; i++) {
            if(suicide_id == DataBaseWarShip.m_warshipInfoList[i].Suicide) {
                ids.Add(DataBaseWarShip.m_warshipInfoList[i].ID);
            }
        }

        return ids;
    }
}
