/*
 * Provides the shared state and contract for tabbed filter menus: a window frame, tab buttons,
 * per-tab button lists and per-tab frame heights, with subclasses supplying input handling,
 * drawing, resetting and the filter content. setTab records the chosen tab and, when a frame
 * exists, scrolls it back to the top and resizes it to that tab's stored maximum height. isEnd
 * reports the m_end flag to callers polling for the menu to close.
 */
using IRes;
using IRes.Math;
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class FilterMenu
{
  protected const float BASE_POSITION = 300f;
  protected SpriteAnimeObject m_frame_anim = new SpriteAnimeObject();
  protected System.Collections.Generic.List<IResTouchButton> m_tab_buttons = new System.Collections.Generic.List<IResTouchButton>();
  /// <summary>
  /// One button list per tab, indexed by tab number like m_frame_height_max.
  /// </summary>
  protected System.Collections.Generic.List<IResTouchButton>[] m_buttons;
  protected System.Collections.Generic.List<short[,]> m_sequence_time = new System.Collections.Generic.List<short[,]>();
  protected SpriteAnimeObject m_title = new SpriteAnimeObject();
  protected SpriteAnimeObject[] m_list_title;
  protected IResTouchButton m_close = new IResTouchButton();
  protected SpriteAnimeObject m_button_anim = new SpriteAnimeObject();
  protected SpriteAnimeObject m_touch_button_anim;
  /// <summary>
  /// Holds one maximum frame height per tab; setTab indexes it directly, so it needs an entry for
  /// every tab index passed there.
  /// </summary>
  protected System.Collections.Generic.List<float> m_frame_height_max = new System.Collections.Generic.List<float>();
  protected System.Collections.Generic.List<int[]> m_bundle = new System.Collections.Generic.List<int[]>();
  public bool m_end_mode = false;
  protected float m_base_y;
  public IRes.Math.Vector3 m_pos;
  protected float m_base;
  protected IRes.Math.Matrix44 m_endMat = IRes.Math.Matrix44.identity();
  protected System.Collections.Generic.List<int>[] m_buttons_to_index;
  protected IResWindowFrame m_frame = new IResWindowFrame();
  protected int m_index;
  protected int m_max_tab;
  protected int m_tab_index;
  protected bool m_end;
  protected bool m_endProcess;
  public bool m_suicide_flag;

  protected FilterMenu()
  {
  }

  public void setBasePos(float pos)
  {
    this.m_base = pos;
  }

  public int getTabCount()
  {
    return this.m_max_tab;
  }

  public void setTab(int index)
  {
    // The index is stored before the null check, so the tab changes even when no frame exists.
    this.m_tab_index = index;
    if (this.m_frame == null)
      return;
    // The scroll is reset so the newly selected tab starts at its top.
    this.m_frame.m_scroll.y = 0.0f;
    // An index outside m_frame_height_max throws ArgumentOutOfRangeException after m_tab_index has
    // already changed.
    this.m_frame.setWindowSize(670f, 280f, 670f, this.m_frame_height_max[this.m_tab_index]);
  }

  public bool isEnd()
  {
    return this.m_end;
  }

  public abstract IFilterContent getContent();

  public abstract void update();

  public abstract void main(IResInput input);

  public abstract void draw();

  protected abstract int frame_main(IResInput input);

  protected abstract void frame_draw(IRes.Math.Vector3 scroll);

  public abstract void FilterReset();
}
