/*
 * Runs a base level-up popup in stages: a level-up animation, then a panel that slides in with
 * stat changes, then a scrollable reward list, then a slide-out. createObject builds the popup
 * only when the server reports a level-up. setData must follow, because it stores the before and
 * after state and loads the sprites through _init. Each frame, main calls _main, which advances a
 * phase counter from 0 to 5 alongside the m_ioAnim transition delegate. _draw chooses what to
 * render from the same phase, and m_animOffset is shared by the slides and the layout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using IRes;
using IRes.Math;

public class BaseLevelUpObject {

	/// <summary>
	/// Holds the before and after base state and the raw server rewards; setupRewords turns both
	/// into display objects in m_list, which sizes and fills the reward window.
	/// </summary>
	public class LevelUpData {
		public PrilaLio.GameConnectProt.get_base_state_R m_befrInfo;
		public PrilaLio.GameConnectProt.get_base_state_R m_aftrInfo;
		
		public PrilaLio.GameConnectProt.present_data[] m_rewardSrc;
		public List<PresentsList.PresentsObject> m_list = new List<PresentsList.PresentsObject>();
		
		public void setupRewords() {
			if (m_rewardSrc != null) {
				foreach(PrilaLio.GameConnectProt.present_data data in m_rewardSrc) {
					PresentsList.PresentData p = PresentsList.PresentData.createObject(data);
					PresentsList.PresentsObject o = PresentsList.PresentsObject.createObject(p);
					m_list.Add(o);
				}
			}
			
			// Skips the operator lookup when the operator table has no entries.
			if (DataBaseOperator.InfoNum() != 0) {
				// Walks each level gained, not counting the old one: going from 3 to 5 checks
				// levels 4 and 5. FindIndex takes the first operator entry whose Lv matches. Its
				// position in m_operatorInfo becomes the entry's value, which drawLevelUpReward
				// later uses as the index.
				for (int i = m_befrInfo.base_level + 1; i < m_aftrInfo.base_level + 1; i++) {
					int index = DataBaseOperator.m_operatorInfo.FindIndex((DataBaseOperator.OperatorInfo v) => { return v.Lv == i; });
					if (index >= 0) {
						PrilaLio.GameConnectProt.present_data data = new PrilaLio.GameConnectProt.present_data();
						data.type = 0;
						data.value = index;
						PresentsList.PresentData p = PresentsList.PresentData.createObject(data);
						PresentsList.PresentsObject o = PresentsList.PresentsObject.createObject(p);
						o.m_value = data.value;
						m_list.Add(o);
					}
				}
			}
		}
	}

	#region ------------- [変数定義] ------------- //
	private const int ANIM_LENGTH = 20;
	/// <summary>
	/// Per-frame step of a running transition; returning true makes _main clear it and advance
	/// m_phase.
	/// </summary>
	private delegate bool Animator();
	
	private SpriteAnimeObject m_frame;
	private SpriteAnimeObject m_btnAnim;
	private SpriteAnimeObject m_line;
	private SpriteAnimeObject m_baseLevelUp;
	private Animator m_ioAnim;
	private IResTouchButton m_button;
	private IResWindowFrame m_wndLevelUp;

	private static readonly Color TextColorA = new Color(1f, 0.5f, 0.05f, 1f);
	private static readonly Color TextColorB = new Color(1f, 1f, 1f, 1f);
	
	
	private LevelUpData m_data;
	
	private bool m_closed;
	
	/// <summary>
	/// 0 level-up animation, 1 slide-in, 2 stat summary, 3 reward window, 4 slide-out, 5 closed.
	/// </summary>
	private int m_phase;
	
	private int m_animTimer;
	/// <summary>
	/// Applied to the frame, button, window and stat text; 700 on x places the panel off to the
	/// right, and 0 is its resting place.
	/// </summary>
	private IRes.Math.Vector2 m_animOffset = new IRes.Math.Vector2(0.0f, 0.0f);
	protected int[] m_phaseTable = new int[]{1,2,3,4,5,6};
	private enum FadeState {
		NONE = 0,
		IN,
		OUT,
	}
	
	private FadeState m_fade;
	#endregion
	
	//--------------------------------------
	private BaseLevelUpObject() {
		m_phase = 0;
		m_animTimer = 0;
		m_animOffset.copy(700, 0);
	}
	
	/// <summary>
	/// Returns null when no level-up happened; otherwise the caller must still call setData before
	/// main or draw, since the sprites are only created there.
	/// </summary>
	public static BaseLevelUpObject createObject(PrilaLio.GameConnectProt.check_base_levelup_R r) {
		if (r.level_up == 0) return null; //拠点レベルが上がってなかったら処理しない
		
		BaseLevelUpObject o = new BaseLevelUpObject();
		o.m_data = new LevelUpData();
		o.m_data.m_rewardSrc = r.list_array;

		return o;
	}
	
	public void setData(PrilaLio.GameConnectProt.get_base_state_R befor, PrilaLio.GameConnectProt.get_base_state_R after) {
		m_data.m_befrInfo = befor;
		m_data.m_aftrInfo = after;
		
		_init();
	}
	
	//--------------------------------------
	public void _init() {
		m_frame = new SpriteAnimeObject();
		m_frame.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
		m_frame.ChangeSeq(11);

		m_button = new IResTouchButton();
		SpriteAnimeObject o = new SpriteAnimeObject();
		o.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
		o.ChangeSeq(14);
		m_button = new IResTouchButton();

		m_button.setSpriteAnime(o, 0, 0f, false, false);
		m_button.noTouchIndex = m_button.onTouchIndex = (short)o.GetSeqIndex();
		m_button.Width = 88f;
		m_button.Height = 40f;

		m_button.Pos.Set(316f, 380f, 0f);
		m_button.m_touchSe = 4;

		m_line = new SpriteAnimeObject();
		m_line.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");

		// The level-up animation and the reward window are built only when the level actually
		// changed.
		if (m_data.m_befrInfo.base_level != m_data.m_aftrInfo.base_level) {
			m_baseLevelUp = new SpriteAnimeObject();
			m_baseLevelUp.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyoten_lvup.bytes");
			m_baseLevelUp.ChangeSeq(0);
		
			m_data.setupRewords();
		
			m_wndLevelUp = new IResWindowFrame();
			m_wndLevelUp.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(noact), new IResCallBackObject.DrawCallBack(drawLevelUpReward)));
			m_wndLevelUp.Width = m_wndLevelUp.WidthMax = 430f;
			// Each reward row is 82 pixels tall and 300 are visible, so the scroll bar appears
			// once the list is taller; for example, 4 rows give 328.
			int height = m_data.m_list.Count * 82;
			m_wndLevelUp.HeightMax = height;
			m_wndLevelUp.Height = 300f;
			m_wndLevelUp.drawScrollBerHeight = m_wndLevelUp.HeightMax > m_wndLevelUp.Height;
			m_wndLevelUp.drawScrollBerWidth = false;
			m_wndLevelUp.m_frameColor.a = 0;
			m_wndLevelUp.m_pos.set(144, 70, 0);
		}
	}

	private static int noact(IResInput input) {
		return 0;
	}
	
	//--------------------------------------
	public int main(IResInput input) {
		_main(input);
		// Returns 1 once phase 5 has set m_closed, otherwise 0.
		return isEnd() ? 1 : 0;
	}
	
	public void draw() {
		_draw();
	}
	
	public void _main(IResInput input) {
		bool isEnterEnd = false;
		if (m_ioAnim != null) { //アニメーション再生中
			if (m_ioAnim()) {
				m_ioAnim = null;
				// A finished transition advances the phase before the switch below, and isEnterEnd
				// lets phase 4 react in that same frame.
				m_phase++;
				isEnterEnd = true;
			}
			input = new IResInput(); //入力を受け付けない
		}

		//キー入力などについての処理
		switch (m_phase) {
			case 0: //拠点レベルアップ演出
				m_baseLevelUp.Update();
				// Leaving phase 0 needs the animation to have ended and a touch; the slide-in then
				// runs during phase 1.
				if (m_baseLevelUp.isEnd() && input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH) {
					m_phase++;
					m_ioAnim = animEnter;
					m_frame.ChangeSeq(12);
				}
				break;
			
			case 1: //何もしない時間
				break;
			
			case 2:
				// A tap only starts the button effect; the phase moves on when that effect ends.
				if (m_button.isTouchUp(input)) {
					showTouchEffect();
				}
				break;
			
			case 3:
				m_wndLevelUp.main(input);
				if (m_button.isTouchUp(input)) {
					showTouchEffect();
				}
				break;
			
			case 4:
				// Reached when the button effect from phase 3 has just ended; starts the slide-out
				// and background fade, whose completion moves to phase 5.
				if (isEnterEnd) {
					m_ioAnim = animExit;
					m_fade = FadeState.OUT;
				}
				break;
			
			case 5:
				m_closed = true;
				break;
		}

		// Reapplies the slide offset every frame so every part moves together.
		m_frame.m_pos.Set(m_animOffset.x, m_animOffset.y, 0f);
		m_button.Pos.Set(m_animOffset.x + 316f, m_animOffset.y + 380f, 0f);
		if (m_wndLevelUp != null) {
			m_wndLevelUp.m_pos.set(m_animOffset.x + 144, m_animOffset.y + 70, 0);
		}

		m_frame.Update();
		m_button.m_object.Update();
	}

	private void showTouchEffect() {
		m_btnAnim = new SpriteAnimeObject();
		m_btnAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
		m_btnAnim.ChangeSeq(15);
		
		UnityEngine.Vector3 v = m_button.Pos;
		m_btnAnim.m_pos.Set(v.x, v.y, 0);
		// Installing the delegate blocks input until the effect ends.
		m_ioAnim = animButton;
	}

	private bool animButton() {
		m_btnAnim.Update();
		return m_btnAnim.isEnd();
	}

	private bool animEnter() {
		m_animTimer++;
		// On the last frame the offset snaps to its end value and the timer resets for the next
		// transition.
		if (m_animTimer == ANIM_LENGTH) {
			m_animOffset.copy(0, 0);
			m_animTimer = 0;
			return true;
		}
		// Linear slide from 700 to 0 over 20 frames; frame 5 gives (1 - 0.25) * 700 = 525.
		m_animOffset.x = (1f - m_animTimer / (float)ANIM_LENGTH) * 700f;
		return false;
	}

	private bool animExit() {
		m_animTimer++;
		if (m_animTimer == ANIM_LENGTH) {
			m_animOffset.copy(700, 0);
			m_animTimer = 0;
			return true;
		}
		// Mirror of animEnter: frame 5 gives 0.25 * 700 = 175, moving toward 700.
		m_animOffset.x = (m_animTimer / (float)ANIM_LENGTH) * 700f;
		return false;
	}
	//--------------------------------------
	public void _draw() {
		Color bgcolor = new Color(0, 0, 0, 0.75f);
		// Black at 0.75 alpha, scaled by the timer while fading; at slide-out frame 5 the alpha is
		// 0.75 * 0.75 = 0.5625.
		if (m_fade == FadeState.IN)
		{
			bgcolor.a *= m_animTimer / (float)ANIM_LENGTH;
		} else if (m_fade == FadeState.OUT) {
			bgcolor.a *= 1f - (m_animTimer / (float)ANIM_LENGTH);
		}

		IRes2DManager.drawSprite(string.Empty, 0, 0,
		                         720, 480, 0,
		                         bgcolor.r, bgcolor.g, bgcolor.b, bgcolor.a,
		                         0f, 0f, 0f, 0f);

		if (m_phase != 0) { //アニメ再生中は枠表示しない
			m_frame.Draw();
		}
		
		// Phases 0 to 2 show the stat summary; later phases show the reward window.
		if (m_phase <= 2) {
			drawLevelUp();
		} else {
			m_wndLevelUp.draw();
		}
		
		m_button.draw();

		if (m_btnAnim != null) {
			m_btnAnim.Draw();
		}

		if (m_phase == 0) {
			m_baseLevelUp.Draw();
		}
	}
	
	private void drawLevelUp() {
		string level = string.Format("拠点レベルが{0}⇒{1}にアップしました！", m_data.m_befrInfo.base_level, m_data.m_aftrInfo.base_level);
		IRes2DManager.drawText(level, m_animOffset.x + 360, m_animOffset.y + 90, 0, TextColorA, 8f, 8f, TextAnchor.UpperCenter);
		
		string[] names = new string[] { "クエストEN", "フレンド枠", "戦艦倉庫", "MS倉庫", "キャラクター倉庫", "オプション倉庫" };
		// Each stat is a before/after pair, so names[i] maps to values[i*2] and values[i*2+1].
		int[] values = new int[] { m_data.m_befrInfo.en_max, m_data.m_aftrInfo.en_max, 
			m_data.m_befrInfo.friend_max, m_data.m_aftrInfo.friend_max,
			m_data.m_befrInfo.ship_storage, m_data.m_aftrInfo.ship_storage,
			m_data.m_befrInfo.unit_storage, m_data.m_aftrInfo.unit_storage,
			m_data.m_befrInfo.character_storage, m_data.m_aftrInfo.character_storage,
			m_data.m_befrInfo.option_part_storage, m_data.m_aftrInfo.option_part_storage};
		for (int i = 0; i < names.Length; i++) {
			float x = m_animOffset.x;
			float y = m_animOffset.y + 120f + i * 22;
			IRes2DManager.drawText(names[i], x + 345, y, 0, TextColorB, 8f, 8f, TextAnchor.UpperRight);

			int befr = values[i * 2];
			int aftr = values[i * 2 + 1];
			IRes2DManager.drawText("" + befr, x + 400, y, 0, TextColorB, 10f, 8f, TextAnchor.UpperRight);
			IRes2DManager.drawText("⇒", x + 424, y, 0, TextColorB, 8f, 8f, TextAnchor.UpperRight);
			Color c = befr == aftr ? TextColorB : Color.yellow;
			IRes2DManager.drawText("" + aftr, x + 458, y, 0, c, 10f, 8f, TextAnchor.UpperRight);
		}
	}
	
	private void drawLevelUpReward(IRes.Math.Vector3 scroll) {
		for(int i = 0 ; i < m_data.m_list.Count ; i++) {
			PresentsList.PresentsObject p = m_data.m_list[i];
			
			string texpath = string.Empty;
			string name = string.Empty;
			string value = string.Empty;
			switch (p.getType()) {
			case PresentsList.PresentData.ITEM_KIND.KIND_OPERATOR:
				texpath = GameResourcesRoot.TEXTURE_PATH + string.Format("menu/operator/ope_ct_{0:D3}.png", p.m_value);
				name = "[オペレータ]";
				// m_value is the m_operatorInfo index set by setupRewords, which also numbers the
				// portrait file with three digits.
				value = DataBaseOperator.m_operatorInfo[p.m_value].Name;
				break;
			case PresentsList.PresentData.ITEM_KIND.KIND_OPTION:
				texpath = p.m_texpath;
				name = "[オプションパーツ]";
				value = p.m_cardName;
				break;
			case PresentsList.PresentData.ITEM_KIND.KIND_ITEM:
				texpath = p.m_texpath;
				name = "[アイテム]";
				value = p.m_cardName;
				break;
			case PresentsList.PresentData.ITEM_KIND.KIND_GOLD:
				texpath = p.m_texpath;
				name = string.Empty;
				value = string.Format("CAPITAL ＋ {0}", p.m_value);
				break;
			}
			
			int height = i * 82;
			// The icon spans 32 pixels either side of a centre placed at x 70, 40 below the row
			// top.
			IRes2DManager.drawSprite(texpath, -32, -32, 32, 32, 0f,
			                         Matrix44.createTranslate(70, height + 40, 0),
			                         1f, 1f, 1f, 1f,
			                         0f, 0f, 1f, 1f);
			
			IRes2DManager.drawText(name, 105, height + ANIM_LENGTH, 0, TextColorB, 8f, 8f, TextAnchor.UpperLeft);
			IRes2DManager.drawText(value, 115, height + 45, 0, TextColorB, 8f, 8f, TextAnchor.UpperLeft);
			
			// A separator line goes under every row except the last.
			if (i != m_data.m_list.Count - 1) {
				IRes.Math.Vector3 pos = new IRes.Math.Vector3(10, height + 80, 0);
				m_line.drawSetSequenceAndTime(13, 0f, Matrix44.createTranslate(pos));
			}
		}
	}

	public bool isEnd() {
		return m_closed;
	}
}
