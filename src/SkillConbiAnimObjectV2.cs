/*
 * Builds two battle overlays for a character skill. SkillConbiAnimObjectV2 keeps only the positive
 * bonuses, groups them under unit, character and ship header rows and cuts them into pages of at
 * most fourteen rows. Each frame, its main advances a slide, swap or fade state, and draw renders
 * the current page. Unless touched, it turns the page every 180 frames, and finish starts a fade
 * that ends in a callback. SkillConbiObject2 joins the skill's effect strings into one scrollable
 * text window that slides in from x = -720; endMode and changeMode restart its tween, and their
 * *End methods report when it has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenleVo;
using IRes;
using IRes.Math;
using UnityEngine;

public class SkillConbiAnimObjectV2
{
	/// <summary>
	/// Each TYPE_ value is later passed as the sequence index into battle.bytes when its row is
	/// drawn, so it selects that row's label graphic; 47 to 49 are used as group header rows.
	/// </summary>
	protected const int TYPE_ATK = 18;
	protected const int TYPE_S_ATK = 19;
	protected const int TYPE_M_ATK = 20;
	protected const int TYPE_L_ATK = 21;
	protected const int TYPE_WAKE_ATK = 62;
	protected const int TYPE_GROUND_ATK = 75;
	protected const int TYPE_SPACE_ATK = 74;
	protected const int TYPE_WATER_ATK = 76;
	protected const int TYPE_DEF = 88;
	protected const int TYPE_S_DEF = 66;
	protected const int TYPE_M_DEF = 67;
	protected const int TYPE_L_DEF = 68;
	protected const int TYPE_GROUND_DEF = 78;
	protected const int TYPE_SPACE_DEF = 77;
	protected const int TYPE_WATER_DEF = 79;
	protected const int TYPE_S_SP = 63;
	protected const int TYPE_M_SP = 64;
	protected const int TYPE_L_SP = 65;
	protected const int TYPE_RES = 23;
	protected const int TYPE_S_RES = 69;
	protected const int TYPE_M_RES = 70;
	protected const int TYPE_L_RES = 71;
	protected const int TYPE_GROUND_RES = 81;
	protected const int TYPE_SPACE_RES = 80;
	protected const int TYPE_WATER_RES = 82;
	protected const int TYPE_WAKE = 24;
	protected const int TYPE_AVOID = 25;
	protected const int TYPE_RECOV = 26;
	protected const int TYPE_HIT = 46;
	protected const int TYPE_TRI_ADV = 72;
	protected const int TYPE_TRI_DIS = 73;
	protected const int TYPE_UNIT = 47;
	protected const int TYPE_CHARA = 48;
	protected const int TYPE_SHIP = 49;
	/// <summary>
	/// Rows per page, header rows included; addList and the page slicing both depend on this value.
	/// </summary>
	private const int LIST_ROW = 14;

	protected const int TYPE_SERIES_ATK = 83;
	protected const int TYPE_SERIES_DEF = 84;
	protected const int TYPE_SERIES_RES = 85;

	protected const int TYPE_WAKE_DEF = 86;
	protected const int TYPE_WAKE_RES = 87;

	protected SpriteAnimeObject m_window = new SpriteAnimeObject();
	protected SpriteAnimeObject m_button = new SpriteAnimeObject();
	protected SpriteAnimeObject m_arrow = null;
	protected List<List<SkillEffectInfo>> m_info = new List<List<SkillEffectInfo>>();

	protected float m_anim_offset = 0f;
	protected bool m_isTouched = false;
	/// <summary>
	/// Index into m_info of the page currently shown; only advanced at the end of SWAP_OUT, modulo
	/// the page count.
	/// </summary>
	protected int m_current = 0;
	/// <summary>
	/// Frames since the last automatic page turn; set to -1 on any touch, which stops automatic
	/// turns for good.
	/// </summary>
	protected short m_swapTimer = 0;

	public bool isClosed { get { return m_animType == AnimType.CLOSED; } }
	protected byte m_alpha = 255;
	protected enum AnimType
	{
		NONE = 0,
		ENTER,
		SWAP_OUT,
		SWAP_IN,
		EXIT,
		CLOSED,
	}
	protected AnimType m_animType;
	protected Action m_onClosed = () => { };

	public SkillConbiAnimObjectV2() { }
	public SkillConbiAnimObjectV2(CharacterSkill skill) : this(new SkillCombiInfo() { m_skill = skill }) { }
	public SkillConbiAnimObjectV2(SkillCombiInfo skillinfo)
	{
		CreateSkillAnimationData(skillinfo);
	}

	protected class SkillEffectInfo
	{
		public int m_type;
		public string m_value;

		public SkillEffectInfo(int type, string value = "")
		{
			m_type = type; m_value = value;
		}
	}
	public class SkillCombiInfo
	{
		public CharacterSkill m_skill;
		public BattleUnit m_ship;
	}

	/// <summary>
	/// Loads the sprites, turns the skill's fields into display rows and pages, and starts the
	/// ENTER slide; throws ArgumentNullException if skillInfo is null.
	/// </summary>
	protected void CreateSkillAnimationData(SkillCombiInfo skillInfo)
	{
		if (skillInfo == null)
		{
			throw new ArgumentNullException();
		}

		string anim_file = GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes";
		m_window.LoadFromFile(anim_file);
		m_window.ChangeSeq(TYPE_S_ATK);
		m_button.LoadFromFile(anim_file);
		m_button.m_pos.Set(682, 439, 0);
		m_button.ChangeSeq(43);

		CharacterSkill skill = skillInfo.m_skill;
		List<SkillEffectInfo> addValues = new List<SkillEffectInfo>();
		List<SkillEffectInfo> infoValues = new List<SkillEffectInfo>();

		// Adds a "+N" row only for positive values, so zero or negative bonuses never appear.
		Action<int, int> addValue1 = (_index, _value) =>
		{
			if (_value > 0) addValues.Add(new SkillEffectInfo(_index, "+" + _value));
		};
		Action<int, int> addValue2 = (_index, _value) =>
		{
			// Same as addValue1, but with a full-width percent sign after the number.
			if (_value > 0) addValues.Add(new SkillEffectInfo(_index, "+" + _value + "％"));
		};
		// Moves the pending rows into infoValues behind a header of the given type, then copies
		// that header to the start of every further page the group spills onto. Example: empty
		// list plus 20 rows gives 21 entries, a header is inserted at index 14, and page two
		// begins with a header and the remaining 7 rows. A group with no pending rows adds
		// nothing, not even its header.
		Action<int> addList = (_index) =>
		{
			if (addValues.Count == 0) return;
			int counter = (infoValues.Count / LIST_ROW) + 1;
			infoValues.Add(new SkillEffectInfo(_index));
			infoValues.AddRange(addValues);
			int maxValue = counter * LIST_ROW;
			while (infoValues.Count > maxValue)
			{
				infoValues.Insert(maxValue, new SkillEffectInfo(_index));
				counter++;
				maxValue = counter * LIST_ROW;
			}
			addValues.Clear();
		};

		//ユニット効果
		addValue1.Invoke(TYPE_S_ATK, skill.ship_support_add + skill.combi_s_all);
		addValue1.Invoke(TYPE_M_ATK, skill.ship_support_add + skill.combi_m_all);
		addValue1.Invoke(TYPE_L_ATK, skill.ship_support_add + skill.combi_l_all);
		addValue1.Invoke(TYPE_WAKE_ATK, skill.wake_attack + skill.combi_wake_all);

		// Raid boss battles read the sq_* fields; other battles read the *_normal fields.
		if (BattleScene.isRaidBossBattle())
		{
			addValue1.Invoke(TYPE_S_SP, skill.sq_close);
			addValue1.Invoke(TYPE_M_SP, skill.sq_middle);
			addValue1.Invoke(TYPE_L_SP, skill.sq_fer);
		}
		else
		{
			addValue1.Invoke(TYPE_S_SP, skill.sq_close_normal);
			addValue1.Invoke(TYPE_M_SP, skill.sq_middle_normal);
			addValue1.Invoke(TYPE_L_SP, skill.sq_fer_normal);
		}

		addValue1.Invoke(TYPE_GROUND_ATK, skill.combi_ground_sum);
		addValue1.Invoke(TYPE_SPACE_ATK, skill.combi_space_sum);
		addValue1.Invoke(TYPE_WATER_ATK, skill.combi_underwater_sum);
		addValue1.Invoke(TYPE_SERIES_ATK, skill.combi_series_all);

		addValue1.Invoke(TYPE_S_DEF, skill.combi_def_s_all);
		addValue1.Invoke(TYPE_M_DEF, skill.combi_def_m_all);
		addValue1.Invoke(TYPE_L_DEF, skill.combi_def_l_all);
		addValue1.Invoke(TYPE_GROUND_DEF, skill.combi_def_ground_sum);
		addValue1.Invoke(TYPE_SPACE_DEF, skill.combi_def_space_sum);
		addValue1.Invoke(TYPE_WATER_DEF, skill.combi_def_underwater_sum);
		addValue1.Invoke(TYPE_WAKE_DEF, skill.combi_def_wake_all);
		addValue1.Invoke(TYPE_SERIES_DEF, skill.combi_def_series_all);

		addValue1.Invoke(TYPE_S_RES, skill.combi_def_s_all);
		addValue1.Invoke(TYPE_M_RES, skill.combi_def_m_all);
		addValue1.Invoke(TYPE_L_RES, skill.combi_def_l_all);
		addValue1.Invoke(TYPE_GROUND_RES, skill.combi_def_ground_sum);
		addValue1.Invoke(TYPE_SPACE_RES, skill.combi_def_space_sum);
		addValue1.Invoke(TYPE_WATER_RES, skill.combi_def_underwater_sum);
		addValue1.Invoke(TYPE_WAKE_RES, skill.combi_def_wake_all);
		addValue1.Invoke(TYPE_SERIES_RES, skill.combi_def_series_all);

		addValue2.Invoke(TYPE_TRI_ADV, skill.three_way);
		addValue2.Invoke(TYPE_TRI_DIS, skill.three_way_dis);
		// skill.hp is scaled to a percentage; Math.Round uses round-half-to-even, so 0.125 becomes
		// 12.5 and is shown as "+12％".
		addValue2.Invoke(TYPE_RECOV, (int)Math.Round(100 * skill.hp));

		//ユニット内容
		addList.Invoke(TYPE_UNIT);

		//キャラクター効果
		short[] groundAttack = new short[] { 0, (short)(skill.s_battle + skill.a_battle), (short)(skill.g_battle + skill.a_battle), (short)(skill.w_battle + skill.a_battle), 0 };
		// Picks the terrain-specific attack from the current ground: indexes 1 to 3 add a_battle
		// to s_, g_ or w_battle, while 0 and 4 give 0. Clamp keeps out-of-range ground values
		// inside the array. Example: ground 2 gives g_battle + a_battle, then special is added.
		int _atk_sum = groundAttack[Mathf.Clamp((int)BattleScene.getGround(), 0, groundAttack.Length - 1)] + skill.special;
		addValue1.Invoke(TYPE_S_ATK, _atk_sum + skill.add_sl_power + skill.stemi_close + skill.c_power);
		addValue1.Invoke(TYPE_M_ATK, _atk_sum + skill.add_ml_power + skill.stemi_middle + skill.m_power);
		addValue1.Invoke(TYPE_L_ATK, _atk_sum + skill.add_ll_power + skill.stemi_fer + skill.l_power);

		int _def_sum = skill.defense + skill.special;
		addValue1.Invoke(TYPE_S_DEF, _def_sum + skill.cc_defence + skill.add_defence);
		addValue1.Invoke(TYPE_M_DEF, _def_sum + skill.cm_defence + skill.add_defence);
		addValue1.Invoke(TYPE_L_DEF, _def_sum + skill.cf_defence + skill.add_defence);
		addValue1.Invoke(TYPE_RES, skill.special + skill.response + skill.add_response);

		addValue1.Invoke(TYPE_WAKE, skill.wake + skill.special + skill.add_wake);

		//キャラクター内容
		addList.Invoke(TYPE_CHARA);

		//艦船効果
		addValue1.Invoke(TYPE_ATK, (int)skill.ship_battle);

		if (BattleScene.isRaidBossBattle())
		{
			addValue1.Invoke(TYPE_S_SP, skill.sq_close);
			addValue1.Invoke(TYPE_M_SP, skill.sq_middle);
			addValue1.Invoke(TYPE_L_SP, skill.sq_fer);
		}
		else
		{
			addValue1.Invoke(TYPE_S_SP, skill.sq_close_normal);
			addValue1.Invoke(TYPE_M_SP, skill.sq_middle_normal);
			addValue1.Invoke(TYPE_L_SP, skill.sq_fer_normal);
		}

		addValue1.Invoke(TYPE_DEF, (int)skill.ship_defense);
		addValue1.Invoke(TYPE_RES, (int)skill.ship_response);

		addValue2.Invoke(TYPE_AVOID, (int)skill.ship);
		addValue2.Invoke(TYPE_TRI_ADV, (int)skill.three_way);
		addValue2.Invoke(TYPE_TRI_DIS, (int)skill.three_way_dis);

		//艦船内容
		addList.Invoke(TYPE_SHIP);

		// Slices the flat list into LIST_ROW-sized pages; the bound is one higher than the
		// full-page count so that a partial last page is included, and an empty slice ends the
		// loop.
		for (int i = 0; i < (infoValues.Count / LIST_ROW) + 1; i++)
		{
			List<SkillEffectInfo> views = PsUtility.TryGetRange(infoValues, i * LIST_ROW, LIST_ROW);
			if (views.Count == 0) break;
			// After reversal the last row of a page is at index 0, which draw places at the
			// largest y. A header left alone at the end of a page is then dropped.
			views.Reverse();
			if (views[0].m_value.Length == 0) views.RemoveAt(0);
			m_info.Add(views);
		}

		// The arrow is created whenever the page count is not exactly one.
		if (m_info.Count != 1)
		{
			// 矢印設定
			m_arrow = new SpriteAnimeObject();
			m_arrow.LoadFromFile(anim_file);
			m_arrow.m_pos.Set(682, 404, 0);
			m_arrow.ChangeSeq(44);
		}
		SetAnimationInitInfo();
	}

	protected void SetAnimationInitInfo()
	{
		m_anim_offset = 80f;
		m_animType = AnimType.ENTER;
	}

	/// <summary>
	/// Called each frame: handles automatic and touch-driven page turns when there is more than one
	/// page, then steps the current animation.
	/// </summary>
	public void main(IResInput input)
	{
		if (m_info.Count > 1)
		{
			if (m_swapTimer >= 0)
			{
				m_swapTimer++;
				if (m_swapTimer > 180)
				{
					m_swapTimer = 0;
					swap();
				}
			}
			// Touch input is read only while no animation runs. A touch within 34 units (1156 is
			// 34 squared) of the button at (682, 439) arms a turn, and releasing the touch
			// performs it.
			if (m_animType == AnimType.NONE)
			{
				switch (input.getState(0))
				{
					case IResInput.InputTouchState.INPUT_STATE_TOUCH:
						float length = (input.getTouchPos() - new UnityEngine.Vector2(682, 439)).sqrMagnitude;
						m_isTouched = length < 1156;
						m_swapTimer = -1;
						break;
					case IResInput.InputTouchState.INPUT_STATE_UP:
						if (m_isTouched)
						{
							swap();
						}
						m_isTouched = false;
						break;
				}
			}
		}

		switch (m_animType)
		{
			// The offset drops from 80 to 0 in steps of 5, so the entry slide takes 16 frames.
			case AnimType.ENTER:
				m_anim_offset -= 5f;
				if (m_anim_offset <= 0)
				{
					m_anim_offset = 0f;
					m_animType = AnimType.NONE;
				}
				break;
			case AnimType.EXIT:
				// Alpha falls by 15 per frame and reaches exactly 0 after 17 frames. The step has
				// to divide 255, because m_alpha is a byte: any other step would wrap past zero,
				// and the <= 0 test would never match.
				m_alpha -= 15;
				if (m_alpha <= 0)
				{
					m_alpha = 0;
					m_animType = AnimType.CLOSED;
					m_onClosed.Invoke();
				}
				break;
			// The page slides out over 8 frames, the index changes while it is fully offset, and
			// SWAP_IN brings the new page back over 8 more frames.
			case AnimType.SWAP_OUT:
				m_anim_offset += 10f;
				if (m_anim_offset >= 80)
				{
					m_anim_offset = 80f;
					m_animType = AnimType.SWAP_IN;
					m_current++;
					m_current %= m_info.Count;
				}
				break;
			case AnimType.SWAP_IN:
				m_anim_offset -= 10f;
				if (m_anim_offset <= 0)
				{
					m_anim_offset = 0f;
					m_animType = AnimType.NONE;
				}
				break;
		}
	}
	/// <summary>
	/// Arrow and button follow the camera's y offset, and rows are laid out downward from y 340 in
	/// 21-unit steps.
	/// </summary>
	public void draw()
	{
		// 矢印描画
		if (m_arrow != null)
		{
			m_arrow.m_pos.y = IResSceneManager.getCameraOffset().y + 404f;
			m_arrow.Update();
		}
		// ボタン描画
		m_button.m_pos.y = IResSceneManager.getCameraOffset().y + 439;
		m_button.Update();

		if (m_anim_offset >= 720) return;

		// 表示内容描画
		if (m_info.Count > 0)
		{
			var info = m_info[m_current];
			for (int i = 0; i < info.Count; i++)
			{
				var v = info[i];
				bool isValueNull = v.m_value.Length == 0;
				// Header rows have an empty value and are drawn 5 units further left than value
				// rows.
				float x = 645f + m_anim_offset + (isValueNull ? -5 : 0);
				float y = IResSceneManager.getCameraOffset().y + 340f - i * 21;
				m_window.color.A = (m_alpha / 255f);

				// The row's type is used directly as the sequence to draw from battle.bytes.
				m_window.drawSetSequenceAndTime((short)v.m_type, 0f, Matrix44.createTranslate(x, y, 0f));
				if (!isValueNull)
				{
					var color = new Color(0, 1, 1, m_alpha / 255f);
					float size = IRes2DManager.getStringSafeSize_Width(v.m_value, 8, 34);
					IRes2DManager.drawText(v.m_value, x + 34, y + 4, 0, color, size, 8, TextAnchor.UpperLeft);
				}
			}

			// 矢印描画
			if (m_arrow != null) m_arrow.Draw();
		}

		// ボタン描画
		m_button.color.A = (m_alpha / 255f);
		m_button.Draw();
	}
	/// <summary>
	/// Starts the fade. The callback replaces the default no-op and runs once alpha reaches 0.
	/// </summary>
	public void finish(Action callbackOnClosed)
	{
		m_animType = AnimType.EXIT;
		m_onClosed = callbackOnClosed;
	}
	/// <summary>
	/// Only starts SWAP_OUT; main does the actual page change when the slide-out completes.
	/// </summary>
	private void swap()
	{
		m_animType = AnimType.SWAP_OUT;
	}
}

public class SkillConbiObject2
{
	private string m_text = string.Empty;
	private IResWindowFrame frame = new IResWindowFrame();
	private IRes_AnimeObject m_base = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1f, 1f, 1f), 0.0f, "menu/data/anim/jouken2.bytes", Color.white, 17, 1f, true);
	public IRes_AnimeObject move = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1f, 1f, 1f), 0.0f, string.Empty, Color.white, 0, 1f, true);
	public IRes_TransAnimeObject move_anim;
	public bool m_isEnd;
	public bool m_end_mode;
	public bool m_change_mode;
	public bool m_active;

	/// <summary>
	/// Joins the effect strings, each followed by a newline. The frame is 270 units tall or as tall
	/// as the text, and its vertical scroll bar is shown only when the text is taller than 270.
	/// </summary>
	public SkillConbiObject2(CharacterSkill units)
	{
		List<string> effectList = units.getEffectList();
		m_text = string.Empty;
		foreach (string data in effectList)
			m_text = m_text + data + "\n";
		frame.setWindowSize(472f, 270f, 472f, Common.MAX(270f, IRes2DManager.getStringHeight(m_text, 9f)));
		frame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.frame_main), new IResCallBackObject.DrawCallBack(this.frame_draw)));
		frame.m_pos.set(120f, 120f, 0.0f);
		frame.drawScrollBerHeight = (double)frame.HeightMax > 270.0;
		frame.drawScrollBerWidth = false;
		frame.drawBackSprite = false;
		// Two keys, at 0 and 30, move m_base from x -720 to 0, so the window slides in from the
		// left.
		move_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, m_base, 0, new float[2]
		{
		0.0f,
		30f
		}, new UnityEngine.Vector3[2]
		{
		new UnityEngine.Vector3(-720f, 0.0f, 0.0f),
		new UnityEngine.Vector3(0.0f, 0.0f, 0.0f)
		});
		move_anim.update();
	}

	public void endMode()
	{
		// Resets the tween with mode 1 and clears its end flag; endModeEnd then reports when it
		// has finished.
		move_anim.mode = 1;
		move_anim.end = false;
		m_end_mode = true;
	}

	public bool endModeEnd()
	{
		return m_end_mode && move_anim.isEnd();
	}

	public bool isInput()
	{
		return move_anim.isEnd();
	}

	public bool isEnd()
	{
		return m_isEnd;
	}

	public void main(IResInput input)
	{
		move_anim.update();
		m_base.main(null);
		frame.main(input);
	}

	public void draw()
	{
		PsIRes.DrawWithOffset(0.0f, IResSceneManager.getCameraOffset().y, 0.0f, () =>
		{
			m_base.draw();
			// The frame is repositioned from m_base's x on every draw, so it slides together with
			// the base animation.
			frame.m_pos.set(120f + m_base.pos.x, 120f, 0.0f);
			frame.draw();
		});
	}

	public int frame_main(IResInput input)
	{
		return 0;
	}

	public void frame_draw(IRes.Math.Vector3 scroll)
	{
		// The text y subtracts both scroll values and adds the camera offset, so the text scrolls
		// inside the frame.
		IRes2DManager.drawText(m_text, 0.0f, 125f - scroll.y + IResSceneManager.getCameraOffset().y - frame.m_scroll.y, 1f, Color.white, 9f, 9f, TextAnchor.UpperLeft);
	}

	public void changeMode()
	{
		move_anim.mode = 1;
		move_anim.end = false;
		m_change_mode = true;
	}

	/// <summary>
	/// Returns true at most once for each changeMode call: on success it clears both m_change_mode
	/// and m_active.
	/// </summary>
	public bool changeModeEnd()
	{
		if (!m_change_mode || !move_anim.isEnd())
			return false;
		m_active = false;
		m_change_mode = false;
		return true;
	}
}
