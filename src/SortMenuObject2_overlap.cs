/*
 * Hosts a SortMenuObject2 sort or check-box list as a scene object, forwarding main and draw to it
 * and ending when it reports isEnd. The constructors only store their arguments; _init builds the
 * list from them, and _restoreAnimeStartFunc rebuilds it the same way when the object is shown
 * again. Which factory overload is used depends on whether a filter callback was given.
 */
using IRes;
using IRes.Math;

/// <summary>
/// ソートメニューオブジェクト
/// </summary>
public class SortMenuObject2_overlap : GGeneObjectInterface
{
    SortMenuObject2 obj;

    int start_index;

    int start_series;

    SortMenuObject2.Callback call;

    SortMenuObject2.FilterCallback filter_call;

    /// <summary>
    /// リストの形式
    /// </summary>
    private byte list_type;

    int unit_type;

    bool fsuicide;

    IFilterContent filter;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SortMenuObject2_overlap(int _start_index, int _start_series, SortMenuObject2.Callback _call,byte _list_type,int _unit_type=0,bool _fsuicide =false)
    {
        // Plain callback form: filter_call and filter stay null, so _init picks the overload
        // without a filter.
        start_index = _start_index;
        start_series = _start_series;
        call = _call;
        filter_call = null;
        list_type = _list_type;
        unit_type = _unit_type;
        fsuicide = _fsuicide;
        filter = null;
    }

    public SortMenuObject2_overlap(int _start_index, int _start_series, SortMenuObject2.FilterCallback _call, byte _list_type, int _unit_type = 0, bool _fsuicide = false, IFilterContent _filter=null)
    {
        // Filter form: call stays null, and the filter callback plus the optional filter go to the
        // filter overload.
        start_index = _start_index;
        start_series = _start_series;
        call = null;
        filter_call = _call;
        list_type = _list_type;
        unit_type = _unit_type;
        fsuicide = _fsuicide;
        filter = _filter;
    }

    /// <summary>
    /// オブジェクト消えるとき用
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        bool result = true;
        // While returning or being replaced by an added scene, the transition only finishes once
        // the wrapped list has ended; otherwise the base rule applies.
        if (m_return_end_mode || m_add_scene_out_mode)
        {
            if (true == obj.isEnd())
            {
                return result;
            }
            return false;
        }
        return base._isInOutAnimetionEnd();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void _init()
    {
        if (filter_call != null)
        {
            obj = SortMenuObject2.createCheckBoxObject(start_index, start_series, filter_call, list_type, unit_type, fsuicide, filter);
        }
        else
        {
            obj = SortMenuObject2.createCheckBoxObject(start_index, start_series, call, list_type, unit_type, fsuicide);
        }
    }

    /// <summary>
    /// メイン部分
    /// </summary>
    public override void _main(IResInput input)
    {
        obj.main(input);
        if (obj.isEnd() == true)
        {
            m_end = true;
        }
    }

    /// <summary>
    /// 描画
    /// </summary>
    public override void _draw()
    {
        obj.draw();
    }

    /// <summary>
    /// 戻るアニメーション開始
    /// </summary>
    public override void _returnAnimeStartFunc()
    {
        // List type 2 is a nested view: going back returns it to type 0, resizes the frame to the
        // first tab's height and scrolls to the top, without leaving the object. Any other type
        // marks the list for its end process and starts the normal return.
        if(obj.m_list_type==2)
        {
            obj.m_list_type = 0;
            obj.m_frame.setWindowSize(670, 280, 670, obj.m_frame_height_max[0]);
            obj.m_frame.m_scroll = new Vector3(0, 0, 0);
        }
        else
        {
            obj.m_endProcess = true;
            base._returnAnimeStartFunc();
        }
    }

    public override int getDrawState()
    {
        return 16;
    }

    /// <summary>
    /// 戻り終わった後
    /// </summary>
    public override void _restoreAnimeStartFunc()
    {
        if (filter_call != null)
        {
            obj = SortMenuObject2.createCheckBoxObject(start_index, start_series, filter_call, list_type, unit_type, fsuicide, filter);
        }
        else
        {
            obj = SortMenuObject2.createCheckBoxObject(start_index, start_series, call, list_type, unit_type, fsuicide);
        }

        base._restoreAnimeStartFunc();
    }

    public override string getGuidanceText()
    {
        return "リストの並び順を変更できます｡ ソート方法を指定してください｡";
    }
}
