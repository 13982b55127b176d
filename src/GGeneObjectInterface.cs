/*
 * Base class for screen objects run by GGeneObjectManager, driven by boolean modes for the start,
 * return, restore and add-scene-out transitions. The manager calls init and inAnimetionFunc once,
 * then main each frame, which steps the subclass's in/out animation and, once it is done, runs the
 * end handler of every set mode before _main. The end handlers decide m_end: return and
 * add-scene-out end the object, start and restore keep it alive. isEnd, isSkipInput and
 * isReturnCommand treat any set mode or a running normal animation as busy.
 */
using IRes;
using IRes.Math;
using UnityEngine;

public class GGeneObjectInterface
{
    //====================
    // id
    //====================
    public enum DRAW_CALL_TYPE
    {
        /// <summary>
        /// The manager reads these values as bit flags; this one is 0, so it sets no bit.
        /// NO_ACTIVE_SKIP (1) hides the object when it is not last in the list, and SHADOW_DRAW
        /// adds an overlay pass before it draws.
        /// </summary>
        NO_ACTIVE_DRAW,
        NO_ACTIVE_SKIP,
        SHADOW_DRAW = 0x10,
    }

    public enum MAIN_CALL_TYPE
    {
        /// <summary>
        /// How the manager calls main on an object that is not last in its list: not at all, with
        /// an empty input, or with the real input.
        /// </summary>
        NO_CALL,
        CALL_NO_INPUT,
        CALL_IN_INPUT,
        MAX,
    }

    /// <summary>
    /// True until init runs; the manager initializes each object once on seeing this flag and does
    /// not draw it before then.
    /// </summary>
    public bool m_init_flag = true;
    public bool m_input;
    public bool m_return_end_mode;

    public bool m_end;

    public bool m_restore_mode;

    public bool m_add_scene_out_mode;


    public bool m_is_gmenu_on = true;

    public string m_guidance_text;

    //in out
    public bool m_start_anime_mode;

    public bool m_add_scene_remove_on = true;


    public void init()
    {
        m_init_flag = false;
        _init();
    }

    public virtual bool isInit()
    {
        return m_init_flag;
    }

    public virtual void main(IResInput input)
    {


        // While the in/out animation runs it is stepped; if it finishes this frame the end
        // handlers run at once. Handlers run in the order add-scene, restore, return, start, so
        // the last one run sets m_end: with return and start both set, return sets it true and
        // start sets it back to false.
        if (!_isInOutAnimetionEnd())
        {
            _inOutAnimetion();
            if (_isInOutAnimetionEnd())
            {
                if (m_add_scene_out_mode)
                {
                    _addSceneAnimeEndFunc();
                }

                if (m_restore_mode)
                {
                    _restoreAnimeEndFunc();
                }

                if (m_return_end_mode)
                {
                    _returnAnimeEndFunc();
                }

                if (m_start_anime_mode)
                {
                    _startAnimeEndFunc();
                }
            }

        }
        else
        {
            // With no in/out animation pending, set modes end on the same frame; with the default
            // _isInOutAnimetionEnd of true, a start begun by inAnimetionFunc ends on the first
            // main call.
            if (m_add_scene_out_mode)
            {
                _addSceneAnimeEndFunc();
            }

            if (m_restore_mode)
            {
                _restoreAnimeEndFunc();
            }

            if (m_return_end_mode)
            {
                _returnAnimeEndFunc();
            }
            if (m_start_anime_mode)
            {
                _startAnimeEndFunc();
            }
        }

        if (_isNormalAnime())
        {
            // 共通アニメメイン
            _updateNomralAnime();
        }

        _main(input);

    }

    public virtual MAIN_CALL_TYPE getNoActiveCall()
    {
        return MAIN_CALL_TYPE.NO_CALL;
    }

    public virtual void draw()
    {
        _draw();
    }

    public virtual int getDrawState()
    {
        return (int)DRAW_CALL_TYPE.SHADOW_DRAW;
    }

    public virtual string getGuidanceText()
    {
        return m_guidance_text;
    }

    public virtual bool isReturnCommand()
    {
        if (m_add_scene_out_mode)
        {
            return false;
        }

        if (m_restore_mode)
        {
            return false;
        }

        if (m_return_end_mode)
        {
            return false;
        }

        if (m_start_anime_mode)
        {
            return false;
        }

        if (_isNormalAnime())
        {
            return false;
        }


        return true;
    }



    public virtual bool isSkipInput()
    {
        if (m_add_scene_out_mode)
        {
            return true;
        }

        if (m_restore_mode)
        {
            return true;
        }

        if (m_return_end_mode)
        {
            return true;

        }

        if (m_start_anime_mode)
        {
            return true;
        }

        if (_isNormalAnime())
        {
            return true;
        }

        // With no transition busy, input skipping is left to m_input.
        return m_input;
    }

    public virtual bool isGMenuButton()
    {
        return m_is_gmenu_on;
    }

    public virtual void returnFunc()
    {
        _returnAnimeStartFunc();
    }

    public virtual bool isEnd()
    {
        if (m_add_scene_out_mode)
        {
            return false;
        }

        if (m_start_anime_mode)
        {
            return false;
        }

        if (m_restore_mode)
        {
            return false;
        }

        if (m_return_end_mode)
        {
            return false;
        }

        if (_isNormalAnime())
        {
            return false;
        }


        return m_end;
    }

    /// <summary>
    /// The manager starts any connections returned here right after init; null means none.
    /// </summary>
    public virtual NetworkThreadObject[] startConnect()
    {
        return null;
    }

    public virtual NetworkThreadObject[] endConnect()
    {
        return null;
    }

    public virtual void endFunc()
    {
    }

    public virtual bool isAddSceneRemove()
    {
        return m_add_scene_remove_on;
    }

    public virtual void restoreFunc()
    {
        _restoreAnimeStartFunc();
    }

    public virtual void addSceneTypeOutFunc()
    {
        _addSceneAnimeStartFunc();
    }

    public virtual int getIdentificationCode()
    {
        return GetHashCode();
    }

    public virtual void inAnimetionFunc()
    {
        // アニメーション処理
        _startAnimeStartFunc();
    }

    public virtual void _init()
    {
    }

    public virtual void _inOutAnimetion()
    {
    }

    public virtual bool _isInOutAnimetionEnd()
    {
        return true;
    }

    public virtual void _main(IResInput input)
    {
    }

    public virtual void _addSceneAnimeEndFunc()
    {
        m_add_scene_out_mode = false;

        m_end = true;
    }

    public virtual void _startAnimeEndFunc()
    {
        m_start_anime_mode = false;
        m_end = false;

    }

    public virtual void _restoreAnimeEndFunc()
    {
        m_restore_mode = false;
        m_end = false;
    }

    public virtual void _returnAnimeEndFunc()
    {
        m_return_end_mode = false;
        m_end = true;
    }

    public virtual void _addSceneAnimeStartFunc()
    {
        m_add_scene_out_mode = true;
    }

    public virtual void _startAnimeStartFunc()
    {
        m_start_anime_mode = true;
    }

    public virtual void _restoreAnimeStartFunc()
    {
        m_restore_mode = true;
        m_end = false;

    }

    public virtual void _returnAnimeStartFunc()
    {
        m_return_end_mode = true;
    }

    public virtual bool _isNormalAnime()
    {
        return false;
    }

    public virtual void _updateNomralAnime()
    {
    }

    public virtual void _draw()
    {
    }

    public virtual bool _isGMenuUpperPriority()
    {
        return false;
    }
}
