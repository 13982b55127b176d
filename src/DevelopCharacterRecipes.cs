/*
 * Shows a scrollable list of development recipe labels under an animated title. It loads them 20
 * at a time: the first batch is loaded on creation, and another is added when the view is scrolled
 * to the bottom. The list frame calls back into listMain and listDraw for input and drawing. There
 * are two sources of labels. Before Sort runs, labels are built directly from
 * DataBaseDevlop.m_devlopInfoList. After Sort runs, they are taken from the prebuilt m_sortList.
 * m_add_index records how far the current source has been consumed.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevelopCharacterRecipes{
    /// <summary>
    /// Set when a visible label's main returns false; m_callback_id then holds that label's server
    /// item IDs.
    /// </summary>
    public bool m_isEnd = false;

    public Vector3 m_pos = new Vector3( 0, 0, 0 );
    /// <summary>
    /// Added to the frame and title positions every draw, so the whole panel can be shifted as one
    /// unit.
    /// </summary>
    public Vector2 m_anim_offset = new Vector2( 0, 0 );

    public IResWindowFrame m_dataFrame = new IResWindowFrame();
    public IRes_AnimeObject m_title = new IRes_AnimeObject( new IRes.Math.Vector3(40,55,0), new IRes.Math.Vector3(1,1,1), 0, "menu/data/anim/recipe.bytes", new Color( 1,1,1,1 ), 41, 1, true );

    public List<DevelopCharacterRecipesLabel> m_labelList = new List<DevelopCharacterRecipesLabel>();

    public DetaileObject3 m_detaileObj = null;
    public int m_add_index = 0;
    /// <summary>
    /// Every qualifying label, built once by Sort and then reordered by each Sort call; while it is
    /// empty, setDevelopList reads the database list instead.
    /// </summary>
    public List<DevelopCharacterRecipesLabel> m_sortList = new List<DevelopCharacterRecipesLabel>();
    public bool m_sort_flag = false;
    public List<string> m_callback_id = new List<string>();
    

	public DevelopCharacterRecipes()
	{

	}
    
    /// <summary>
    /// Returns true only while no detail object is held.
    /// </summary>
    public bool isListEnd() {
        if (m_detaileObj != null) {
            return false;
        }
        return true;
    }

    // 生成
    public static DevelopCharacterRecipes createObject()
	{
        var panel = new DevelopCharacterRecipes();
        panel.m_add_index = 0;

        // The frame calls listMain for input and listDraw for drawing the scrolled contents.
        panel.m_dataFrame.addObject(new IResCallBackObject(panel.listMain,panel.listDraw));
        panel.m_dataFrame.m_pos = new IRes.Math.Vector3(30 + panel.m_anim_offset.x,90+panel.m_anim_offset.y,panel.m_pos.z);
        panel.m_dataFrame.WidthMax = 650f;
        panel.m_dataFrame.HeightMax = 285f;
        panel.m_dataFrame.Width = 650f;
        panel.m_dataFrame.Height = 285f;
        panel.m_dataFrame.drawScrollBerWidth = false;
        panel.m_dataFrame.drawScrollBerHeight = true;
        panel.m_dataFrame.m_frameColor = new Color(1, 1, 1, 0);

        // Loads the first batch of up to 20 labels, which also sets HeightMax.
        panel.setDevelopList();

        return panel;
    }

    // メイン処理
    public void main( IResInput input )
	{
        m_dataFrame.main(input);
        if (input.m_state != IResInput.InputTouchState.INPUT_STATE_MOVE) {
            // The scope test passes only when the bottom 10 units of the content are in view, so
            // touching the frame there loads the next batch.
            if (m_dataFrame.drawScope(m_dataFrame.HeightMax - 10, m_dataFrame.HeightMax)) {
                if (m_dataFrame.isArea(input)) {
                    setDevelopList();
                }
            }
        }
	}

	// 描画
	public void draw()
	{
        // The base offsets (30, 90) and (40, 55) are the same ones createObject uses, plus the
        // animation offset.
        m_dataFrame.m_pos.set(30 + m_anim_offset.x, 90 + m_anim_offset.y, 0);
        m_dataFrame.draw();
        m_title.pos.set(40 + m_anim_offset.x, 55 + m_anim_offset.y, 0);
        m_title.draw();

    }

    public int listMain( IResInput input )
	{
        // オブジェクトの使用範囲内でスクロールをロックする
        if (m_dataFrame.isArea(input))
        {
            m_dataFrame.scroll_lock_y(false);
        }
        else
        {
            // Locking vertical scroll while input is outside the frame stops touches elsewhere
            // from dragging the list.
            m_dataFrame.scroll_lock_y(true);
        }
        for (int i = 0; i < m_labelList.Count; ++i) {
            m_labelList[i].ani_main();
            // The visibility span is 140, which is 10 more than the 130 row spacing. Only labels
            // at least partly in view receive input.
            if (m_dataFrame.drawScope(m_labelList[i].m_pos.y, m_labelList[i].m_pos.y + 140)) {
                if (!m_labelList[i].main(input)) {
                    m_isEnd = true;
                    // Stops at the first label that ends, so only one callback ID set is captured
                    // per update.
                    m_callback_id = m_labelList[i].getDevelopServerItemID();
                    break;
                }
            }
        }
        return 0;
	}
    public void listDraw(IRes.Math.Vector3 scroll)
	{
        for (int i = 0; i < m_labelList.Count; ++i) {
            if (m_dataFrame.drawScope(m_labelList[i].m_pos.y, m_labelList[i].m_pos.y + 140)) {
                m_labelList[i].draw();
            }
        }
    }

    public void setDevelopList() {
        Vector3 pos = new Vector3(0, 0, 0);
        // 建造中
        int setcount = 0;
        if (m_sortList.Count > 0) {
            // Here m_add_index indexes m_sortList. Positions were already assigned by Sort, so the
            // code only appends, up to 20 at a time.
            for (int i = m_add_index; i < m_sortList.Count; ++i) {
                m_labelList.Add(m_sortList[i]);

                ++setcount;
                if (setcount >= 20) {
                    break;
                }
            }
            m_add_index += setcount;
            // For example, 35 sorted labels give HeightMax 2600 after the first batch and 4550
            // after the second.
            m_dataFrame.HeightMax = m_labelList.Count * 130;
        }
        else {
            if (m_add_index > 0 || m_sort_flag) {
                // On later batches, new rows start just below the existing content.
                pos = new Vector3(0, m_dataFrame.HeightMax, 0);
            }
            else {
                // Only on the very first load: sorts by newest start time first, and ties go to
                // the higher id.
                DataBaseDevlop.m_devlopInfoList.Sort((a, b) => {
                    int result = RecipesListObject.convertTime(b.m_start_time).CompareTo(RecipesListObject.convertTime(a.m_start_time));
                    if (result == 0)
                        return b.m_id - a.m_id;
                    return result;
                });
            }
            // Here m_add_index indexes the database list. It advances past skipped and
            // non-matching entries too, so the next batch resumes at the right place.
            for (int i = m_add_index; i < DataBaseDevlop.m_devlopInfoList.Count; ++i) {
                System.DateTime data_time = RecipesListObject.convertTime(DataBaseDevlop.m_devlopInfoList[i].m_end_time);
                if (DataBaseDevlop.m_devlopInfoList[i].m_unit_id > 40000000 && DataBaseDevlop.m_devlopInfoList[i].m_unit_id < 50000000) {
                    // Skips entries whose target rarity is below 4 and whose end time passes
                    // getPeriod, and also entries that isBuild rejects.
                    if ((DataBaseChara.searchIDInfo(DataBaseDevlop.m_devlopInfoList[i].m_target_id).rarity < 4 && RecipesListObject.getPeriod(data_time)) || DataBaseDevlop.m_devlopInfoList[i].isBuild(GMenu_MainMenu.eventInfo.buildingEventId, DevelopTopWindow.m_build_points) == false) {
                        ++m_add_index;
                        continue;
                    }
                    var label = DevelopCharacterRecipesLabel.AddDevelopRecipesLabel(new Vector3(0, pos.y, 0), DataBaseDevlop.m_devlopInfoList[i].m_id);

                    // 工程を作っているキャラの情報
                    if (label != null) {
                        m_labelList.Add(label);
                        pos.y += 130;
                        ++setcount;
                    }
                }

                ++m_add_index;
                // Only labels actually added count toward the batch of 20.
                if (setcount >= 20) {
                    break;
                }
            }
            // pos.y equals 130 times the number of rows placed; for example, 20 rows give 2600.
            m_dataFrame.HeightMax = pos.y;
        }
    }
    public void Sort(int type) {
        Vector3 pos = new Vector3(0, 0, 0);
        // The full filtered list is built only once. Later calls just reorder it, and the pos.y
        // values given here are overwritten below.
        if (m_sortList.Count == 0) {
            // 建造中
            DevelopCharacterRecipesLabel label = null;
            for (int i = 0; i < DataBaseDevlop.m_devlopInfoList.Count; ++i) {
                System.DateTime data_time = RecipesListObject.convertTime(DataBaseDevlop.m_devlopInfoList[i].m_end_time);
                if (DataBaseDevlop.m_devlopInfoList[i].m_unit_id > 40000000 && DataBaseDevlop.m_devlopInfoList[i].m_unit_id < 50000000) {
                    if ((DataBaseChara.searchIDInfo(DataBaseDevlop.m_devlopInfoList[i].m_target_id).rarity < 4 && RecipesListObject.getPeriod(data_time)) || DataBaseDevlop.m_devlopInfoList[i].isBuild(GMenu_MainMenu.eventInfo.buildingEventId, DevelopTopWindow.m_build_points) == false) {
                        continue;
                    }
                    label = DevelopCharacterRecipesLabel.AddDevelopRecipesLabel(new Vector3(0, pos.y, 0), DataBaseDevlop.m_devlopInfoList[i].m_id);
                    if (label != null) {
                        m_sortList.Add(label);
                        pos.y += 130;
                    }
                }
            }
        }
        switch (type) {
            case 0:
                // Type 0: newest start time first, with ties going to the higher item id.
                m_sortList.Sort((a, b) => {
                    int result = RecipesListObject.convertTime(b.m_start_time).CompareTo(RecipesListObject.convertTime(a.m_start_time));
                    if (result == 0)
                        return b.m_item_id - a.m_item_id;
                    return result;
                });
                break;
            case 1:
                // Type 1: higher rarity of the developed character first.
                m_sortList.Sort((a, b) => {
                    int ra = 0, rb = 0;
                    ra = DataBaseChara.searchIDInfo(a.m_developID).rarity;
                    rb = DataBaseChara.searchIDInfo(b.m_developID).rarity;
                    if (ra != rb)
                        return rb - ra;
                    return b.m_item_id - a.m_item_id;
                });
                break;
            case 2:
                // Type 2: higher m_practicable first.
                m_sortList.Sort((a, b) => {
                    if (a.m_practicable != b.m_practicable)
                        return b.m_practicable - a.m_practicable;
                    return b.m_item_id - a.m_item_id;
                });
                break;
            case 3:
                // Type 3: earliest end time first. Any other type leaves the existing order.
                m_sortList.Sort((a, b) => {
                    int result = RecipesListObject.convertTime(a.m_end_time).CompareTo(RecipesListObject.convertTime(b.m_end_time));
                    if (result == 0)
                        return b.m_item_id - a.m_item_id;
                    return result;
                });
                break;
            default: break;
        }
        // Restarts paging: every label gets its row position, the first 20 are shown, and
        // m_add_index ends at that count.
        m_add_index = 0;
        m_sort_flag = true;
        m_labelList.Clear();
        for (int i = 0; i < m_sortList.Count; ++i) {
            m_sortList[i].SetPos(new Vector3(0, i * 130, 0));
            if (m_labelList.Count < 20) {
                m_labelList.Add(m_sortList[i]);
                ++m_add_index;
            }
        }
        // Scrolls back to the top so the first rows of the new order are visible.
        m_dataFrame.m_scroll.y = 0;
        m_dataFrame.HeightMax = m_labelList.Count * 130;
    }
}
