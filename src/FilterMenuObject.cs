/*
 * Wraps one filter menu whose concrete class is picked by filter type, and forwards per-frame
 * update, input, draw, tab and filter calls to it. createObject builds the wrapper and its menu
 * together. main latches an end flag once the inner menu reports that it has ended, and isEnd
 * exposes that flag. destroyObject drops the menu, after which update, main and draw return at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using IRes;

public class FilterMenuObject
{
    public enum FILTERTYPE
    {
        MS,
        CHARA,
        SHIP,
    };
    /// <summary>
    /// Set only in createObject, where it picks which menu factory runs.
    /// </summary>
    private FILTERTYPE			            m_filter_type;                  //!<どのフィルターか
    private FilterMenu			            m_filter_menu;                  //!<メニュー
    public delegate void Callback(IFilterContent filter);
    public Callback                         m_callback;                     //!<コールバック
    /// <summary>
    /// Latched true in main once the inner menu ends; nothing in this class clears it.
    /// </summary>
    private bool					        m_end;							//!<終了

    public void update()
    {
        if (null == m_filter_menu)
        {
            return;
        }

        m_filter_menu.update();
    }

    public void updateAnim(IResAnimetionObject anim)
    {
        update();
    }

    public void main(IResInput input)
    {
        if( m_filter_menu == null )
        {
            return;
        }

        // Once the menu has ended, input is no longer passed to it, and the flag is set whichever
        // end mode it finished with.
        if (m_filter_menu.isEnd())
        {
            if (m_filter_menu.m_end_mode)
            {
                m_end = true;
            }
            else
            {
                m_end = true;
            }
            return;
        }

        m_filter_menu.main(input);
    }

    public bool isEnd()
    {
        return m_end;
    }

    public void draw()
    {
        if (m_filter_menu == null)
        {
            return;
        }

        m_filter_menu.draw();
    }

    /// <summary>
    /// isEnd keeps its last value after this, since main returns before checking the menu.
    /// </summary>
    public void destroyObject()
    {
        m_filter_menu = null;
    }

    public int getTabCount()
    {
        return m_filter_menu.getTabCount();
    }

    public void setTab(int index)
    {
        m_filter_menu.setTab(index);
    }

    public void setBasePos(float pos)
    {
        m_filter_menu.setBasePos(pos);
    }

    public IFilterContent getFilter()
    {
        return m_filter_menu.getContent();
    }

    public void FilterReset()
    {
        m_filter_menu.FilterReset();
    }


    private int frame_main(IResInput input)
    {
        if (null == m_filter_menu)
        {
            return 0;		// 何もしない
        }

        return 0;
    }

    private void frame_draw(IRes.Math.Vector3 scroll)
    {
        if (null == m_filter_menu)
        {
            return;
        }
    }

    //! オブジェクトを作る
    public static FilterMenuObject createObject(FILTERTYPE filter_type, bool suicide_flag, IFilterContent filter = null)
    {
        FilterMenuObject p = new FilterMenuObject();
        p.m_filter_type = filter_type;
        switch (p.m_filter_type)
        {
            case FILTERTYPE.MS:
                // The optional filter is handed to the factory unchanged, so the default null
                // reaches it too.
                p.m_filter_menu = UnitFilterMenu.createObject(suicide_flag, filter);
                break;
            case FILTERTYPE.CHARA:
                p.m_filter_menu = CharaFilterMenu.createObject(suicide_flag, filter);
                break;
            case FILTERTYPE.SHIP:
                p.m_filter_menu = ShipFilterMenu.createObject(suicide_flag, filter);
                break;
        }
        // A type with no matching case, or a factory that returns null, makes this return null, so
        // callers must check the result.
        if (p.m_filter_menu == null)
        {
            return null;
        }
        return p;
    }
}
