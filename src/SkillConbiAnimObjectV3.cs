/*
 * Builds and animates a paged list of skill bonus entries near the right edge of the battle
 * screen. CreateSkillAnimationData turns one skill's values into rows grouped under three headers,
 * cuts them into pages of up to LIST_ROW rows and stores them in m_info. It creates a page arrow
 * whenever the page count is not one. Each call to main advances one step of an animation state
 * for sliding in, fading out and swapping pages, and draw renders the current page with the offset
 * and alpha that main leaves. PageSwapTrigger, through swap, moves to the next page or toggles
 * whether the list is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZenleVo;
using IRes.Math;

using SkillCombiInfo = SkillConbiAnimObjectV2.SkillCombiInfo;

public class SkillConbiAnimObjectV3 : SkillConbiAnimObjectV2
{
    const int LIST_ROW = 10;

    /// <summary>
    /// The sprites are loaded and the pages are built here, so the list is marked visible from the
    /// start.
    /// </summary>
    public SkillConbiAnimObjectV3( SkillCombiInfo skillinfo )
    {
        this.CreateSkillAnimationData( skillinfo );
        this.isDisplayList = true;
    }

    /// <summary>
    /// swap flips this after the last page, and PageSwapTrigger sets it when a page is picked
    /// directly; draw stops early while it is false.
    /// </summary>
    public bool isDisplayList { get; protected set; }

    /// <summary>メイン更新。</summary>
    public void main( IResInput input )
    {
		switch ( m_animType )
		{
		// ENTER slides the list in by 5 per call, so an offset of 80 reaches 0 after 16 calls.
		case AnimType.NONE:
			break;
		case AnimType.ENTER:
			{
				m_anim_offset -= 5;
				if ( m_anim_offset <= 0 )
				{
					m_anim_offset = 0;
					m_animType    = AnimType.NONE;
				}
			}
			break;
		// Alpha drops by 15 per call; from 255 this takes 17 calls. The state then becomes CLOSED,
		// which has no case here, so m_onClosed runs only once.
		case AnimType.EXIT:
			{
				m_alpha = (byte)( m_alpha - 15 );
				if ( m_alpha <= 0 )
				{
					m_alpha    = 0;
					m_animType = AnimType.CLOSED;
					m_onClosed();
				}
			}
			break;
		// The list slides out by 10 per call. At 80 the next page becomes current, wrapping to
		// page 0 after the last one, and SWAP_IN slides it back to 0.
		case AnimType.SWAP_OUT:
			{
				m_anim_offset += 10;
				if ( m_anim_offset >= 80 )
				{
					m_anim_offset  = 80;
					m_animType     = AnimType.SWAP_IN;
					m_current = (m_current + 1) % m_info.Count;
				}
			}
			break;
		case AnimType.SWAP_IN:
			{
				m_anim_offset -= 10;
				if ( m_anim_offset <= 0 )
				{
					m_anim_offset = 0;
					m_animType    = AnimType.NONE;
				}
			}
			break;
		}
    }

    /// <summary>描画処理。</summary>
    public void draw()
    {
        if (m_arrow != null)
        {
            // The arrow is placed relative to the camera each frame and updated even when the list
            // is hidden.
            m_arrow.m_pos.x = IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width - 64;
            m_arrow.m_pos.y = IResSceneManager.getCameraOffset().y + BattleSceneV3.v3_height - 184;
            m_arrow.Update();
        }

        // At an offset of 720 or more the list is treated as fully off screen, so only the arrow
        // update above runs.
        if ( m_anim_offset >= 640 + 80 )  return;
        if (!this.isDisplayList)  return;

        if ( m_info.Count > 0 )
        {
            List<SkillEffectInfo> infos = m_info[ m_current ];
            for ( int i = 0; i < infos.Count; i++ )
            {
                SkillEffectInfo info = infos[i];
                // An empty value marks a header row, which is drawn 5 units further left and gets
                // no text.
                bool def = info.m_value.Length == 0;
                float x = IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width - 75 + m_anim_offset + (def ? -5 : 0);
                // Row i sits at camera y plus 40 + (Count - i) * 21. With 3 entries, i=0 gets 103
                // and i=2 gets 61.
                float y = IResSceneManager.getCameraOffset().y + 40 + (infos.Count - i) * 21;

                m_window.color.A = m_alpha / 255f;
                // The entry type selects the sequence of the window animation.
                m_window.drawSetSequenceAndTime
                (
                    (short)info.m_type,
                    0,
                    Matrix44.createTranslate( x, y, 0 )
                );

                if (!def)
                {
                    // Values are drawn in cyan at the current alpha, 34 units to the right of the
                    // icon and 4 units below its y.
                    Color color = new Color(0, 1, 1, m_alpha/255f);
                    float w = IRes2DManager.getStringSafeSize_Width(info.m_value, 8f, 34f);

                    IRes2DManager.drawText(
                        info.m_value, x + 34,
                        y + 4, 0, color, w, 8, TextAnchor.UpperLeft );
                }
            }

            if ( m_arrow != null )  m_arrow.Draw();
        }
    }

    /// <summary>表示情報リストを入れ替える。</summary>
    private void swap()
    {
		// Before the last page, a hidden list is shown again with its animation reset, and a
		// visible list starts sliding to the next page. On the last page, visibility flips and the
		// index returns to 0. Repeated calls therefore cycle through the pages, hide the list,
		// then show page 0 again. With a single page, each call only toggles visibility.
		if ( m_current < m_info.Count - 1 )
		{
			if ( this.isDisplayList == false )
			{
				this.isDisplayList = true;
				this.SetAnimationInitInfo();
			}
			else
			{
				m_animType = AnimType.SWAP_OUT;
			}
		}
		else
		{
			this.isDisplayList = !this.isDisplayList;
			m_current = 0;
		}
    }

    public void PageSwapTrigger( int page = -1 )
    {
		// The default of -1 resets the swap timer and steps like swap. Any other value jumps
		// straight to that page with no animation, and page 0 hides the list.
		if ( page == -1 )
		{
			m_swapTimer = 0;
			this.swap();
		}
		else
		{
			m_current = page;
			this.isDisplayList = (page != 0);
		}
    }

    /// <summary>スキルコンビネーション表示情報構築。</summary>
    public void CreateSkillAnimationData( SkillCombiInfo skillInfo )
    {
        if ( skillInfo == null )  throw new ArgumentNullException();

        // The window, the button and the arrow all load from this one file and differ only by
        // sequence number.
        string bytesFilePath = GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes";
        m_window.LoadFromFile( bytesFilePath );
        m_window.ChangeSeq( 19 );
        m_button.LoadFromFile( bytesFilePath );
        m_button.m_pos.Set( 682, 439, 0 );
        m_button.ChangeSeq( 43 );

        CharacterSkill skill = skillInfo.m_skill;
        List<SkillEffectInfo> addValues  = new List<SkillEffectInfo>();
        List<SkillEffectInfo> infoValues = new List<SkillEffectInfo>();

        // addAdd and addAddPercentage queue an entry only for positive values, written as "+n" or
        // "+n％". flush then appends a header followed by the queued entries.
        Action<int, int> addAdd = (_index, _value) =>
        {
            if ( _value <= 0 )  return;
            addValues.Add( new SkillEffectInfo( _index, "+" + _value ) );
        };
        Action<int, int> addAddPercentage = (_index, _value) =>
        {
            if ( _value <= 0 )  return;
            addValues.Add( new SkillEffectInfo( _index, "+" + _value + "％" ) );
        };
        Action<int> flush = (_index) =>
        {
            if ( addValues.Count == 0 )  return;

            // row is the one-based page being filled. When new entries spill past a page boundary,
            // a copy of the header is inserted at each boundary. For example, with 8 rows used, a
            // header plus 4 entries brings the count to 13, so a header copy is inserted at
            // position 10 and the count becomes 14.
            int row = infoValues.Count / LIST_ROW + 1;
            infoValues.Add( new SkillEffectInfo( _index, string.Empty ) );
            infoValues.AddRange( addValues );

            int limit = row * LIST_ROW;
            while ( infoValues.Count > limit )
            {
                infoValues.Insert( limit, new SkillEffectInfo( _index, string.Empty ) );
                row++;
                limit = row * LIST_ROW;
            }

            addValues.Clear();
        };

        addAdd.Invoke( 19, skill.ship_support_add + skill.combi_s_all );
        addAdd.Invoke( 20, skill.ship_support_add + skill.combi_m_all );
        addAdd.Invoke( 21, skill.ship_support_add + skill.combi_l_all );
        addAdd.Invoke( 62, skill.wake_attack + skill.combi_wake_all );
        // Raid boss battles use the sq_* values and other battles use the *_normal values; the
        // same choice is repeated under the third header.
        if(BattleScene.isRaidBossBattle())
		{
            addAdd.Invoke( 63, skill.sq_close );
            addAdd.Invoke( 64, skill.sq_middle );
            addAdd.Invoke( 65, skill.sq_fer );
		}
		else
		{
			addAdd.Invoke( 63, skill.sq_close_normal );
            addAdd.Invoke( 64, skill.sq_middle_normal );
            addAdd.Invoke( 65, skill.sq_fer_normal );
		}
        addAdd.Invoke( 75, skill.combi_ground_sum );
        addAdd.Invoke( 74, skill.combi_space_sum );
        addAdd.Invoke( 76, skill.combi_underwater_sum );
        addAdd.Invoke( 83, skill.combi_series_all );

        addAdd.Invoke( 66, skill.combi_def_s_all );
        addAdd.Invoke( 67, skill.combi_def_m_all );
        addAdd.Invoke( 68, skill.combi_def_l_all );
        addAdd.Invoke( 78, skill.combi_def_ground_sum );
        addAdd.Invoke( 77, skill.combi_def_space_sum );
        addAdd.Invoke( 79, skill.combi_def_underwater_sum );
        addAdd.Invoke( 86, skill.combi_def_wake_all );
        addAdd.Invoke( 84, skill.combi_def_series_all );

        addAdd.Invoke( 69, skill.combi_def_s_all );
        addAdd.Invoke( 70, skill.combi_def_m_all );
        addAdd.Invoke( 71, skill.combi_def_l_all );
        addAdd.Invoke( 81, skill.combi_def_ground_sum );
        addAdd.Invoke( 80, skill.combi_def_space_sum );
        addAdd.Invoke( 82, skill.combi_def_underwater_sum );
        addAdd.Invoke( 87, skill.combi_def_wake_all );
        addAdd.Invoke( 85, skill.combi_def_series_all );

        addAddPercentage.Invoke( 72, skill.three_way );
        addAddPercentage.Invoke( 73, skill.three_way_dis );
        // hp is scaled to a percentage and rounded, so 0.25 becomes 25.
        addAddPercentage.Invoke( 26, (int)Math.Round( 100 * skill.hp ) );

        // This closes the first group under header 47; a group with no positive values adds no
        // header at all.
        flush.Invoke( 47 );
        // The battle ground, clamped to 0..4, picks the ground-specific bonus, and 0 and 4 give
        // none. For example, ground 2 uses g_battle + a_battle, and special is added on top.
        short[] tags = { 0, (short)(skill.s_battle + skill.a_battle), (short)(skill.g_battle + skill.a_battle), (short)(skill.w_battle + skill.a_battle), 0 };
        var offensef = tags[Mathf.Clamp( (int)BattleScene.getGround(), 0, tags.Length - 1 )] + skill.special;
        addAdd.Invoke( 19, offensef + skill.add_sl_power + skill.stemi_close + skill.c_power );
        addAdd.Invoke( 20, offensef + skill.add_ml_power + skill.stemi_middle + skill.m_power );
        addAdd.Invoke( 21, offensef + skill.add_ll_power + skill.stemi_fer + skill.l_power );
        var defensef = skill.defense + skill.special;
        addAdd.Invoke( 66, defensef + skill.cc_defence + skill.add_defence );
        addAdd.Invoke( 67, defensef + skill.cm_defence + skill.add_defence );
        addAdd.Invoke( 68, defensef + skill.cf_defence + skill.add_defence );
        addAdd.Invoke( 23, skill.special + skill.response + skill.add_response );
        addAdd.Invoke( 24, skill.wake + skill.special + skill.add_wake );

        flush.Invoke( 48 );
        addAdd.Invoke( 18, skill.ship_battle );
        if (BattleScene.isRaidBossBattle())
		{
            addAdd.Invoke( 63, skill.sq_close );
            addAdd.Invoke( 64, skill.sq_middle );
            addAdd.Invoke( 65, skill.sq_fer );
		}
		else
		{
			addAdd.Invoke( 63, skill.sq_close_normal );
            addAdd.Invoke( 64, skill.sq_middle_normal );
            addAdd.Invoke( 65, skill.sq_fer_normal );
		}
        addAdd.Invoke( 88, skill.ship_defense );
        addAdd.Invoke( 23, skill.ship_response );
        addAddPercentage.Invoke( 25, skill.ship );
        addAddPercentage.Invoke( 72, skill.three_way );
        addAddPercentage.Invoke( 73, skill.three_way_dis );

        flush.Invoke( 49 );

        // The list is cut into chunks of LIST_ROW. The bound allows one chunk past a full final
        // page, and an empty chunk ends the loop.
        for ( int i = 0; i <= infoValues.Count / LIST_ROW; i++ )
        {
            var tmpInfo = PsUtility.TryGetRange( infoValues, i * LIST_ROW, LIST_ROW );
            if ( tmpInfo.Count == 0 )  break;
            tmpInfo.Reverse(); // 表示の端で終わることを期待する
            if ( tmpInfo[ 0 ].m_value.Length == 0 )  tmpInfo.RemoveAt( 0 ); // 表示の端で行が切れる場合はインデックスを消す
            m_info.Add( tmpInfo );
        }

		if(this.m_info.Count != 1)
		{
			// 情報が複数ある時
			m_arrow = new SpriteAnimeObject();
			m_arrow.LoadFromFile(bytesFilePath);
			m_arrow.m_pos.Set(682, 404, 0);
			m_arrow.ChangeSeq(44);
		}

        this.SetAnimationInitInfo();
    }
}
