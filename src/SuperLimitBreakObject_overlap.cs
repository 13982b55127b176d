/*
 * Wraps a SuperLimitBreakObject as a scene object, passes main and draw to it each frame, and ends
 * when it reports its end. The constructor arguments are kept so _restoreAnimeStartFunc can
 * rebuild the panel from scratch. With g_menu set, it raises MenuScene's on_menu flag in _init and
 * lowers it when the panel ends.
 */
using System;
using System.Collections.Generic;
using IRes.Math;

public class SuperLimitBreakObject_overlap : GGeneObjectInterface
{
	public SuperLimitBreakObject obj;
	
    private MenuScene manager;
    private Byte cardType;
    private int tag;
    private int targetId;
    private string mainCardId;
    private List<String> selectCardList;
    private int must_level;
	private int must_num;
	private int category;
	private bool g_menu;
	
    /// <summary>
    /// _category defaults to 0 here, so only the unit list is built unless -1 or another category
    /// is passed.
    /// </summary>
    public SuperLimitBreakObject_overlap(MenuScene _manager, Byte _cardType, int _tag, int _targetId, string _mainCardId, List<String> _selectCardList, int _must_level = 0, int _must_num = 0, int _category = 0, bool _g_menu = false)
    {
        manager = _manager;
        cardType = _cardType;
        tag = _tag;
        targetId = _targetId;
        mainCardId = _mainCardId;
        selectCardList = _selectCardList;
        must_level = _must_level;
        must_num = _must_num;
		category = _category;
		g_menu = _g_menu;
		obj = SuperLimitBreakObject.createObject(manager, cardType, tag, targetId, mainCardId, selectCardList, must_level, must_num, category);
    }
	
	/// <summary>
	/// During a return or scene-out transition, the transition counts as done only once the panel
	/// has finished sliding out.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		bool result = true;
		if( m_return_end_mode || m_add_scene_out_mode )
		{
			return obj.isEnd() == result;
		}
		return base._isInOutAnimetionEnd();
	}

	public override void _init()
	{
        if (g_menu)
        {
            MenuScene.m_instance.on_menu = true;
        }
	}
	
	
	public override void _main(IResInput input)
	{
		obj.main(input);
		
		if( obj.isEnd() )
		{
			m_end = true;
            if (g_menu)
            {
                MenuScene.m_instance.on_menu = false;
            }
			return;
		}
	}

	public override void _draw()
	{
		obj.draw();
	}
	
	/// <summary>
	/// Starts the panel's exit through endMode before the base transition begins.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		obj.endMode();

		base._returnAnimeStartFunc();
	}
	
	public override int getDrawState()
	{
		return 16;
	}
	
	public override void _restoreAnimeStartFunc()
	{
        // A fresh object replaces the ended one, so the panel slides in again with no saved picks.
        obj = SuperLimitBreakObject.createObject(manager, cardType, tag, targetId, mainCardId, selectCardList, must_level, must_num, category);
		base._restoreAnimeStartFunc();
	}
	
	/// <summary>
	/// Returns the guidance line for the shown list. With tag 0 every category has one; tags 1 and
	/// 2 have one only for the matching category; otherwise the result is empty.
	/// </summary>
	public override string getGuidanceText()
	{
		if(tag == 0)
		{
			if(obj.m_category == 0)
				return "あなたが所持している「モビルスーツ（ＭＳ）」のリストです。";
			else if(obj.m_category == 1)
				return "あなたが所持している「キャラクター」のリストです。";
			else if(obj.m_category == 2)
				return "あなたが所持している「戦艦」のリストです。";
		}
		else if(tag == 1)
		{
			if(obj.m_category == 1)
				return "あなたが所持している「キャラクター」のリストです。";
		}
		else if(tag == 2)
		{
			if(obj.m_category == 2)
				return "あなたが所持している「戦艦」のリストです。";
		}
		
		return string.Empty;
	}
}
