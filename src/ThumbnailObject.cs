/*
 * Draws a tappable thumbnail button and a set of small overlay badges on top of it. The badges
 * come from one sprite animation per thumbnail, plus one static animation used only by the
 * cost-over badge. The add* methods register badge draw delegates into one list drawn every frame
 * and five rotating lists. drawIcon runs these delegates; from each rotating list it draws only
 * the entry at a shared index, clamped to that list's last entry. The index comes from static
 * timer fields that updateAnimetion advances once per frame, so every thumbnail rotates in step.
 * The rotation length is the longest list any drawIcon call has seen since the last reset by
 * setAnimetionTime or SetSuisideMarkSkipMode.
 */
using System;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using ALVEDEX.Scene.Common.Quest;

public class ThumbnailObject {
	public enum ThumbnailType {
		MS,
		WS,
		CHARA,
		OP,
		ITEM,
	};

	/// <summary>
	/// Parameterless badge draw step; every entry in the lists below is a closure over this
	/// instance, so it reads the fields as they are at draw time, not when it was added.
	/// </summary>
	private delegate void IconDrawCall();

	private int m_itemNum			= 0;
	private bool m_isDim			= false;
	private bool m_isShip			= false;
	/// <summary>
	/// Attack badge type: drawSuicideIcon draws it only for 1 to 4, and uses the value as an index
	/// into its attack sequence table.
	/// </summary>
	private int m_suicideAttack_type = 0;
	/// <summary>
	/// Point badge type: drawn only for 1 to 3, as an index into the point sequence table of
	/// drawSuicideIcon.
	/// </summary>
	private int m_suicidePoint_type = 0;
	/// <summary>
	/// Created and loaded on the first drawIcon call. Every badge except cost-over draws through
	/// it, and the badge delegates only run from drawIcon after that load.
	/// </summary>
	private SpriteAnimeObject m_lvAnim	= null;
	/// <summary>
	/// Shared by all thumbnails and loaded lazily by updateAnimetion; drawCostOverIcon draws
	/// nothing until it exists.
	/// </summary>
	private static SpriteAnimeObject m_updateAnim = null;
	private int m_useNum			= 0;
	private bool m_sell				= false;
	private bool m_costOver			= false;
	/// <summary>
	/// Stored by addBreakRateIcon; drawBreakRateIcon overwrites it with 100 whenever it is 100 or
	/// more.
	/// </summary>
	private int m_breakRate			= 0;
	/// <summary>
	/// Set on the first drawIcon call from the button height (true above 76). It selects the larger
	/// layout offsets in every badge method and is not re-evaluated when the size changes later.
	/// </summary>
	private bool m_anim_old			= false;
	/// <summary>
	/// Only used in the non-old layout: when true, the sell and cost-over overlays are scaled to
	/// the button size instead of using fixed scales.
	/// </summary>
	public bool m_size_of_present	= false;

	/// <summary>
	/// Dark backing box for the text count; created together with m_text by drawIcon only when
	/// m_text_num_flag is set.
	/// </summary>
	public IRes_Sprite m_num_base = null;
	public IRes_TextObject m_text;
	/// <summary>
	/// Set by addNumIcon; chooses the text-object path over the sprite-digit path in drawNumIcon.
	/// </summary>
	private bool m_text_num_flag = false;

	/// <summary>
	/// Skip mode for the list-2 rotation, traced in drawIcon. 0 is normal, 1 pins the list to slot
	/// 2, and 2 hides the frame where slot 2 would be drawn. Any nonzero value also keeps list 2
	/// from lengthening the shared rotation.
	/// </summary>
	public byte									m_suicide_skip				= 0;

	public  bool								m_strengthen_flag			= false;

	/// <summary>
	/// Default 88 by 88 hit and draw area; the button position is its center, derived from m_pos
	/// before each use.
	/// </summary>
	public IResTouchButton m_button = new IResTouchButton();
	/// <summary>
	/// Top-left corner of the thumbnail; all badge offsets are relative to it.
	/// </summary>
	public UnityEngine.Vector2 m_pos = new UnityEngine.Vector2(0.0f, 0.0f);

	/// <summary>
	/// Every entry here is drawn every frame, in the order added.
	/// </summary>
	private List<IconDrawCall> m_drawList		= new List<IconDrawCall>();
	/// <summary>
	/// Rotating list: per frame only the entry at the shared animation index (clamped to the last
	/// entry) is drawn.
	/// </summary>
	private List<IconDrawCall> m_drawChengeList1	= new List<IconDrawCall>();
	/// <summary>
	/// Fixed-slot rotating list. Slot 0 is filled by addOpIcon, slot 1 by addMyFavoritesIcon and
	/// slot 2 by addSuicideIcon. The slots are prefilled with no-op placeholders only by
	/// createObject, so the setters need an object built that way.
	/// </summary>
	private List<IconDrawCall> m_drawChengeList2	= new List<IconDrawCall>();
	private List<IconDrawCall> m_drawChengeList3	= new List<IconDrawCall>();
	private List<IconDrawCall> m_drawChengeList4	= new List<IconDrawCall>();
	private List<IconDrawCall> m_drawChengeList5	= new List<IconDrawCall>();

	private float m_alpha								= 1.0f;

	/// <summary>
	/// Raised by addCostOver and cleared by the first drawCostOverIcon that runs once m_updateAnim
	/// exists. That call picks sequence 55 or 56 by its own ship flag, and the choice applies to
	/// the shared animation for all thumbnails.
	/// </summary>
	public static bool							m_update_icon_flag;

	/// <summary>
	/// Frame counter advanced by updateAnimetion; shared by every thumbnail.
	/// </summary>
	private static int m_animTime				= 0;
	/// <summary>
	/// Current slot of the rotation, equal to m_animTime / ANIM_TIME.
	/// </summary>
	private static int m_animIndex				= 0;
	/// <summary>
	/// Longest rotating-list length seen by any drawIcon call since the last reset; 0 means no
	/// rotation.
	/// </summary>
	private static int m_animIndexMax			= 0;
	/// <summary>
	/// Frames each rotation slot stays visible.
	/// </summary>
	private const  int ANIM_TIME				= 60;
	private short m_lv							= 1;

	/// <summary>
	/// Supplies the digit count, digit value and layout index for the non-old sprite count in
	/// drawNumIcon.
	/// </summary>
	private ALVEDEX.Scene.Common.Quest.QuestItemController m_questItemController = new QuestItemController();

	public ThumbnailObject() {
		this.m_button.Width  = 88.0f;
		this.m_button.Height = 88.0f;
		this.m_button.EnableText = false;
	}

	/// <summary>
	/// Ships take double width for the given height, so 88 by 88 on a ship becomes 176 by 88.
	/// </summary>
	public void setImageSize(float width, float height) {
		m_button.Width = width * ((this.m_isShip) ? 2 : 1);
		m_button.Height = height;
	}
	
	/// <summary>
	/// Builds a thumbnail with its texture. Ship thumbnails are 176 wide, or 135 when mini is 1 and
	/// 90 when mini is 2; mini is stored only for ships.
	/// </summary>
	public static ThumbnailObject createObject(string path, bool ship = false, byte mini = 0 ) {
		ThumbnailObject thumbnail = new ThumbnailObject();

		thumbnail.m_button.TextureName = path;

		thumbnail.m_isShip = ship;
		// Placeholders for slots 0 and 1 so addOpIcon and addMyFavoritesIcon can assign by index;
		// a placeholder draws nothing in its rotation slot.
		thumbnail.m_drawChengeList2.Add(() => { return; });
		thumbnail.m_drawChengeList2.Add(() => { return; });
		// Slot 2 exists only when the quest suicide lists are non-empty at creation time, which is
		// the same condition addSuicideIcon checks before writing to it.
		if( QuestDetailsObject.m_suicide_point.Count > 0 || QuestDetailsObject.m_suicide_attack.Count > 0 ) {
			thumbnail.m_drawChengeList2.Add(() => { return; });
		}
		
		if (thumbnail.m_isShip == true) {
			thumbnail.m_button.Width = 176.0f;
			thumbnail.m_button.m_mini	= mini;
			if( thumbnail.m_button.m_mini == 1 ) {
				thumbnail.m_button.Width = 135.0f;
			} else if( thumbnail.m_button.m_mini == 2 ) {
				thumbnail.m_button.Width = 90.0f;
			}
		}
		return thumbnail;
	}

	/// <summary>
	/// Resets the shared rotation for all thumbnails, so the next drawIcon calls rebuild the
	/// maximum.
	/// </summary>
	public static void setAnimetionTime() {
		m_animIndex = 0;
		m_animTime = 0;
		m_animIndexMax = 0;
	}

	/// <summary>
	/// Call once per frame. It loads the shared animation on first use, then advances the timer.
	/// Example with max 3 and ANIM_TIME 60: frames 0 to 59 give index 0, 60 to 119 give 1, 120 to
	/// 179 give 2, and reaching 180 wraps to 0. With max 0 the timer wraps every 60 frames and the
	/// index stays 0.
	/// </summary>
	public static void updateAnimetion() {
		if( m_updateAnim == null ) {
			m_updateAnim = new SpriteAnimeObject();
			m_updateAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/lv_num2.bytes");
			m_updateAnim.fullBuild();
		}
		m_animTime++;
		if( m_updateAnim != null ) {
			m_updateAnim.Update();
		}
		if( m_animIndexMax <= 0 ) {
			if( m_animTime >= ANIM_TIME ) {
				m_animIndex = 0;
				m_animTime = 0;
			}
		} else {
			m_animIndex = m_animTime / ANIM_TIME;
			if( m_animTime >= ANIM_TIME * m_animIndexMax ) {
				m_animIndex = 0;
				m_animTime = 0;
			}
		}
	}

	/// <summary>
	/// Recomputes the button center from m_pos and the current size before hit testing, since m_pos
	/// may have moved since the last draw.
	/// </summary>
	public bool isTouchUp(IResInput input) {
		m_button.Pos.Set(m_pos.x + m_button.Width * 0.5f, m_pos.y + m_button.Height * 0.5f, 0.0f);
		return this.m_button.isTouchUp(input);
	}
	
	/// <summary>
	/// Same center update, then a long-touch test with the given time.
	/// </summary>
	public bool isLongTouchUp(IResInput input, int time) {
		m_button.Pos.Set(m_pos.x + m_button.Width * 0.5f, m_pos.y + m_button.Height * 0.5f, 0.0f);
		return this.m_button.isLongTouch(input, time);
	}
	
	public void setDim(bool f) {
		this.m_isDim = f;
	}
	
	public void setAplha(float alpha) {
		this.m_alpha = alpha;
	}
	
	public bool getDim() {
		return this.m_isDim;
	}
	
	public string getTextureName() {
		return this.m_button.TextureName;
	}
	
	public bool getisShip() {
		return this.m_isShip;
	}
	
	/// <summary>
	/// Tints the base image at 0.2 per channel when dimmed and 0.5 otherwise, applies the alpha set
	/// by setAplha in both cases, then draws at the center derived from m_pos.
	/// </summary>
	public void draw() {
		
		if (this.m_isDim == true) {
			m_button.ImageColor.a = m_alpha;
			m_button.ImageColor.r = 0.2f;
			m_button.ImageColor.g = 0.2f;
			m_button.ImageColor.b = 0.2f;
		} else {
			m_button.ImageColor.a = m_alpha;
			m_button.ImageColor.r = 0.5f;
			m_button.ImageColor.g = 0.5f;
			m_button.ImageColor.b = 0.5f;
		}
		
		m_button.Pos.Set(m_pos.x + m_button.Width * 0.5f, m_pos.y + m_button.Height * 0.5f, 0.0f);
		m_button.draw();
	}
	
	/// <summary>
	/// Per-frame badge pass, meant to be called after draw. It loads the badge sprite once, builds
	/// the text overlay if needed, runs the always-drawn list and then one entry of each rotating
	/// list. Only after drawing does it raise the shared maximum, so a longer list first affects
	/// the rotation on the next frame.
	/// </summary>
	public void drawIcon() {
		if( m_lvAnim == null ) {
			m_lvAnim = new SpriteAnimeObject();
			// The height at the first call decides which sprite file and which offset set is used
			// from then on.
			if( m_button.Height > 76 ) {
				m_anim_old = true;
				m_lvAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/lv_num.bytes");
			} else {
				m_anim_old = false;
				m_lvAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/lv_num2.bytes");
			}
			m_lvAnim.fullBuild();
			
		}
		// The box and text are placed from m_pos at creation (box 38 right and 60 down, text 5
		// above the box). The string is fixed at "x" plus the count of that moment, so later moves
		// or count changes do not update it.
		if( m_num_base == null && m_text_num_flag ) {
			m_num_base = new IRes_Sprite(new Vector3(m_pos.x + 38.0f, m_pos.y + 60.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.0f, "nopath",
				                          60.0f, 30.0f, new UnityEngine.Color(0f,0f,0f,200f/255f), new UnityEngine.Vector2(30.0f, 20.0f),
				                         new UnityEngine.Vector2(0.0f, 0.0f), new UnityEngine.Vector2(1.0f, 1.0f), true);
			m_text = new IRes_TextObject(
			               new Vector3(m_num_base.pos.x,m_num_base.pos.y - 5.0f, 0.0f),
			               new Vector3(1.0f,1.0f, 1.0f),
			               0.0f,
			               "x" + m_itemNum.ToString(),
			               UnityEngine.Color.white,
			               new UnityEngine.Vector2(11.0f,11.0f),
				UnityEngine.TextAnchor.MiddleCenter
				);
		}
		foreach(IconDrawCall call in m_drawList) {
			call();
		}
		if( m_drawChengeList1.Count > 0 ) {
			// The MIN clamp lets a short list keep showing its last entry: one entry with max 3 is
			// drawn in all three slots.
			m_drawChengeList1[IRes.Math.Common.MIN(m_animIndex,m_drawChengeList1.Count-1)]();
		}
		if( m_drawChengeList2.Count > 0 ) {
			int index = m_animIndex;
			// Mode 1 always uses slot 2, clamped to the last slot when only two slots exist.
			if( m_suicide_skip == 1 ) {
				index = 2;
			}
			// In mode 2 the frame whose index is 2 draws nothing from list 2, so only slots 0 and
			// 1 appear.
			if( m_suicide_skip != 2 || index != 2 ) {
				m_drawChengeList2[IRes.Math.Common.MIN(index,m_drawChengeList2.Count-1)]();
			}
		}
		if( m_drawChengeList3.Count > 0 ) {
			m_drawChengeList3[IRes.Math.Common.MIN(m_animIndex,m_drawChengeList3.Count-1)]();
		}
		if( m_drawChengeList4.Count > 0 ) {
			m_drawChengeList4[IRes.Math.Common.MIN(m_animIndex,m_drawChengeList4.Count-1)]();
		}
		if( m_drawChengeList5.Count > 0 ) {
			m_drawChengeList5[IRes.Math.Common.MIN(m_animIndex,m_drawChengeList5.Count-1)]();
		}
		// Grows the shared maximum to the longest list. It only ever grows, so thumbnails drawn
		// later in the same frame see the larger value.
		if( m_drawChengeList1.Count > m_animIndexMax ) {
			m_animIndexMax = m_drawChengeList1.Count;
		}
		// With skip mode set, list 2 does not stretch the rotation, so its extra slot cannot add
		// an otherwise empty frame.
		if( m_drawChengeList2.Count > m_animIndexMax && m_suicide_skip == 0 ) {
			m_animIndexMax = m_drawChengeList2.Count;
		}
		if( m_drawChengeList3.Count > m_animIndexMax ) {
			m_animIndexMax = m_drawChengeList3.Count;
		}
		if( m_drawChengeList4.Count > m_animIndexMax ) {
			m_animIndexMax = m_drawChengeList4.Count;
		}
		if( m_drawChengeList5.Count > m_animIndexMax ) {
			m_animIndexMax = m_drawChengeList5.Count;
		}
	}
	private void drawNewIcon() {
		// Each badge method selects its sequence, advances it and draws at an offset from m_pos;
		// the shared sprite object keeps whichever sequence was set last.
		this.m_lvAnim.ChangeSeq(14);
		this.m_lvAnim.Update();
		this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + 2.0f, m_pos.y + 11.0f, 0.0f));
	}
	
	private void drawMyFavoritesIcon() {
		this.m_lvAnim.ChangeSeq(12);
		this.m_lvAnim.Update();
		this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + 2.0f, m_pos.y + 2.0f, 0.0f));
	}
	/// <summary>
	/// Indices 0 of both tables are never read because of the range checks below; the point badge
	/// is drawn 23 pixels right of the attack badge.
	/// </summary>
	private void drawSuicideIcon() {
		short[] anim_attack = {0,47,48,49,54};
		short[] anim_point = {0,52,51,50};

		if( m_suicideAttack_type >= 1 && m_suicideAttack_type <= 4 ) {
			this.m_lvAnim.ChangeSeq(anim_attack[m_suicideAttack_type]);
			this.m_lvAnim.Update();
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + 2.0f, m_pos.y + 2.0f, 0.0f));
		}
		if( m_suicidePoint_type >= 1 && m_suicidePoint_type <= 3 ) {
			this.m_lvAnim.ChangeSeq(anim_point[m_suicidePoint_type]);
			this.m_lvAnim.Update();
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + 2.0f + 23.0f, m_pos.y + 4.0f, 0.0f));
		}
	}
	
	private void drawTerrainIcon() {
		this.m_lvAnim.ChangeSeq(20);
		this.m_lvAnim.Update();
		// Anchored 32 pixels in from the right edge, so it follows width changes such as ship or
		// mini sizes.
		this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width - 32.0f, m_pos.y + 2.0f, 0.0f));
	}

	private void drawAlertIcon() {
	}
	
	private void drawUseIcon() {
		this.m_lvAnim.ChangeSeq(15);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 34.0f, m_pos.y + m_button.Height - 27.0f, 0.0f));
		} else {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 22.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
		}
	}
	
	private void drawUseV3Icon() {
		this.m_lvAnim.ChangeSeq(58);
		this.m_lvAnim.Update();
		// Saves the sprite color, draws in red, then restores it so later badges drawn with the
		// same sprite keep their color.
		SpriteAnimetion.Color v = m_lvAnim.color;
		m_lvAnim.color = new SpriteAnimetion.Color(1.0f, 0.0f, 0.0f, 1.0f);
		if (this.m_anim_old) {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 34.0f, m_pos.y + m_button.Height - 27.0f, 0.0f));
		} else {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 22.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
		}
		m_lvAnim.color = v;
	}

	private void drawLeaderIcon() {
		this.m_lvAnim.ChangeSeq(16);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 26.0f, m_pos.y + m_button.Height - 43.0f, 0.0f));
		} else {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 24.0f, m_pos.y + m_button.Height - 36.0f, 0.0f));
		}
	}
	
	/// <summary>
	/// Draws the label sequence, then reuses the digit value as the sequence number for each digit.
	/// Example in the old layout: level 7 draws the label at center-25, then 0 at center and 7 at
	/// center+12. Level 345 shifts the label 6 left and draws 3, 4 and 5 at -6, +6 and +18.
	/// </summary>
	private void drawLvIcon() {
		this.m_lvAnim.ChangeSeq(10);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			if (m_lv < 100) {
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 25.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				if (m_lv >= 10) {
					this.m_lvAnim.ChangeSeq((short)(m_lv / 10));
				} else {
					this.m_lvAnim.ChangeSeq(0);
				}
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv % 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 12.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
			} else
			if (m_lv < 1000) {
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 25.0f - 6.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv / 100));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 6.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv % 100 / 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 6.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv % 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 18.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
			} else {
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 31.0f - 6.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv / 1000));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 12.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv / 100 % 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv / 10 % 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 12.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv % 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 24.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
			}
		} else {
			if (m_lv < 100) {
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 24.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				// Levels below 10 get a leading zero, so two digits always show.
				if (m_lv >= 10) {
					this.m_lvAnim.ChangeSeq((short)(m_lv / 10));
				} else {
					this.m_lvAnim.ChangeSeq(0);
				}
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 1.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv % 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 11.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
			} else
			if (m_lv < 1000) {
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 24.0f - 3.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv / 100));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 10.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv % 100 / 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 2.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv % 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 14.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
			} else {
				// The four-digit case of the small layout draws the label at 0.7 scale so the
				// extra digit fits.
				this.m_lvAnim.Draw(Matrix44.createScale(0.7f,0.7f,0.7f)*Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 29.0f, m_pos.y + m_button.Height - 17.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv / 1000));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 17.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv / 100 % 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 6.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv / 10 % 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 5.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq((short)(m_lv % 10));
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 16.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
			}
		}
	}
	
	/// <summary>
	/// Three paths: red sprite digits in the old layout, controller-driven digits in the small
	/// layout, or the prebuilt text box when text mode is on.
	/// </summary>
	private void drawNumIcon() {
		if( m_text_num_flag == false ) {
			if (this.m_anim_old) {
				// Three digits, tracing the remainder. 205 draws 2, then 5 is below 10 so the
				// middle draws 0, then 5. 250 draws 2, then 5, and the zero remainder draws 0.
				if(this.m_itemNum >= 100){
					int num			= this.m_itemNum;
					this.m_lvAnim.ChangeSeq((short)(num / 100));
					this.m_lvAnim.color = new SpriteAnimetion.Color(1.0f, 0.0f, 0.0f, 1.0f);
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 7.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
					
					num %= 100;
					if(num >= 10){
						this.m_lvAnim.ChangeSeq((short)(num / 10));
						num %= 10;
					}else{
						this.m_lvAnim.ChangeSeq(0);
					}
					this.m_lvAnim.color = new SpriteAnimetion.Color(1.0f, 0.0f, 0.0f, 1.0f);
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 7.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
					
					if(num == 0)
						this.m_lvAnim.ChangeSeq(0);
					else
						this.m_lvAnim.ChangeSeq((short)(num % 10));
					this.m_lvAnim.color = new SpriteAnimetion.Color(1.0f, 0.0f, 0.0f, 1.0f);
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 21.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				}else{
					// Two digits with a leading zero, for example 7 draws 0 then 7. The sprite
					// color is not reset on this path.
					if(this.m_itemNum >= 10) {
						this.m_lvAnim.ChangeSeq((short)(this.m_itemNum / 10));
					} else {
						this.m_lvAnim.ChangeSeq(0);
					}
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 7.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
					this.m_lvAnim.ChangeSeq((short)(this.m_itemNum % 10));
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 7.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				}
			} else {
				// Both tables are indexed by the controller's layout index, so that index must be
				// 0 to 2.
				float[] x_change = { 25.0f,32.0f,35.0f };
				float[] x_offset = { 7.0f,14.0f,22.0f };

				this.m_questItemController.SetItemNum( this.m_itemNum );
				int index = this.m_questItemController.GetIndex();

				float x = m_pos.x + m_button.Width * 0.5f;
				float y = m_pos.y + m_button.Height - 20.0f;
				this.m_lvAnim.color = new SpriteAnimetion.Color(1.0f, 1.0f, 1.0f, 1.0f);
				// Sequence 23 is drawn first, shifted left by x_change, and the digits follow it.
				this.m_lvAnim.ChangeSeq(23); 
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate( x - x_change[index], y, 0.0f));
				int count = this.m_questItemController.itemNum;

				// Draws digits from least significant, each 14 pixels further left. With index 1
				// and the value 42, 2 goes to x+14 and 4 to x+0.
				for( int i = 0; i < this.m_questItemController.digit; i++ ) {
					this.m_lvAnim.ChangeSeq( (short)( count - ( count / 10 ) * 10 ) );
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate( x+ x_offset[index] - ( 14 * i ), y, 0.0f));
					count /= 10;
				}
			}
		} else {
			// Text mode relies on drawIcon having created m_num_base and m_text earlier in the
			// same call.
			this.m_num_base.main(null);
			this.m_num_base.draw();
			this.m_text.draw();
		}
	}
	
	private void drawOpIcon() {
		this.m_lvAnim.ChangeSeq(13);
		this.m_lvAnim.Update();
		this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + 2.0f, m_pos.y + 2.0f, 0.0f));
	}

	private void drawWeaponRangeIcon() {
	}

	private void drawDevelopIcon() {
		this.m_lvAnim.ChangeSeq(21);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 44.0f, m_pos.y + m_button.Height - 27.0f, 0.0f));
		} else {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 27.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
		}
	}
	
	private void drawLvMaxIcon() {
		this.m_lvAnim.ChangeSeq(22);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 40.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
		} else {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 27.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
		}
	}
	
	/// <summary>
	/// Only the last digit is drawn: 12 shows as 2, and 0 shows nothing.
	/// </summary>
	private void drawUseNumIcon() {
		if (this.m_useNum > 0) {
			this.m_lvAnim.ChangeSeq((short)(this.m_useNum % 10));
			this.m_lvAnim.Update();
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 20.0f, m_pos.y + 5.0f, 0.0f));
		}
	}
	
	/// <summary>
	/// Drawn only after setSell(true). The old layout scales the overlay by the button size over 88
	/// by 88 (180 by 88 for ships), so a 176-wide ship gets 176/180. The small layout either scales
	/// to 53 by 53 (102 by 48 for ships) with a slight up-left shift, or uses a fixed 1.25 scale
	/// for non-ships and 1.0 for ships.
	/// </summary>
	private void drawSellIcon() {
		if (this.m_sell) {
			if (m_anim_old) {
				this.m_lvAnim.ChangeSeq((this.m_isShip == false) ? ((short)24) : ((short)25));
				this.m_lvAnim.Update();
				float default_width = 88.0f;
				float default_height = 88.0f;
				if (this.m_isShip) {
					default_width = 180.0f;
				}
				this.m_lvAnim.Draw(Matrix44.createScale((this.m_isShip == false) ? (m_button.Width / default_width) : (m_button.Width / default_width),
				                                          (this.m_isShip == false) ? (m_button.Height / default_height) : (m_button.Height / default_height), 1.0f)
				                                     * Matrix44.createTranslate(m_pos.x,m_pos.y, 0.0f));
			} else {
				this.m_lvAnim.ChangeSeq((this.m_isShip == false) ? ((short)24) : ((short)25));
				this.m_lvAnim.Update();
				float default_width = 53.0f;
				float default_height = 53.0f;
				if (this.m_isShip) {
					default_width = 102.0f;
					default_height = 48.0f;
				}
				if( m_size_of_present ) {
					this.m_lvAnim.Draw(Matrix44.createScale(m_button.Width / default_width,
					                                          m_button.Height / default_height, 1.0f)
					                                     * Matrix44.createTranslate(m_pos.x - ((this.m_isShip == false) ? 2 : 8),m_pos.y - ((this.m_isShip == false) ? 2 : 5), 0.0f));
				} else {
					this.m_lvAnim.Draw(Matrix44.createScale((this.m_isShip == false) ? 1.25f : 1.0f,(this.m_isShip == false) ? 1.25f : 1.0f, 1.0f)
					                                     * Matrix44.createTranslate(m_pos.x + 2.0f,m_pos.y + 2.0f, 0.0f));
				}
			}
		}
	}

	/// <summary>
	/// Uses the shared animation, which advances only in updateAnimetion, so it has no Update call
	/// here and all cost-over badges animate in step.
	/// </summary>
	private void drawCostOverIcon() {
		if( m_updateAnim == null ) {
			return;
		}
		if( m_update_icon_flag ) {
			m_updateAnim.ChangeSeq((this.m_isShip == false) ? ((short)55) : ((short)56));
			m_update_icon_flag = false;
		}
		if (this.m_costOver) {
			if (m_anim_old) {
				float default_width = 88.0f;
				float default_height = 88.0f;
				if (this.m_isShip) {
					default_width = 180.0f;
				}
				m_updateAnim.Draw(Matrix44.createScale((this.m_isShip == false) ? (m_button.Width / default_width) : (m_button.Width / default_width),
				                                            (this.m_isShip == false) ? (m_button.Height / default_height) : (m_button.Height / default_height), 1.0f)
				                       * Matrix44.createTranslate(m_pos.x,m_pos.y, 0.0f));
			} else {
				float default_width = 53.0f;
				float default_height = 53.0f;
				float scale = 1.0f;
				int pos = 0;
				if (this.m_isShip) {
					default_width = 102.0f;
					default_height = 48.0f;
					pos = 2;
					// The strengthen flag only changes ship scale in the small layout without
					// m_size_of_present, raising it to 1.2.
					if( m_strengthen_flag ) {
						scale = 1.2f;
					}
				}
				if( m_size_of_present ) {
					m_updateAnim.Draw(Matrix44.createScale(m_button.Width / default_width,
					                                            m_button.Height / default_height, 1.0f)
					                       * Matrix44.createTranslate(m_pos.x - ((this.m_isShip == false) ? pos : 8),m_pos.y - ((this.m_isShip == false) ? pos : 5), 0.0f));
				} else {
					m_updateAnim.Draw(Matrix44.createScale((this.m_isShip == false) ? 1.25f : scale,(this.m_isShip == false) ? 1.25f : scale, 1.0f)
					                       * Matrix44.createTranslate(m_pos.x + pos,m_pos.y + pos, 0.0f));
				}
			}
		}
	}

	private void drawOperator() {
		this.m_lvAnim.ChangeSeq(26);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			// The old layout places this at a fixed 66 pixels from the left edge, ignoring the
			// width.
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + 66.0f, m_pos.y + 2.0f, 0.0f));
		} else {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 10.0f, m_pos.y + 2.0f, 0.0f));
		}
	}
	
	private void drawExhibitIcon() {
		this.m_lvAnim.ChangeSeq(27);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 34.0f, m_pos.y + m_button.Height - 27.0f, 0.0f));
		} else {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 22.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
		}
	}
	
	private void drawTradeIcon() {
		this.m_lvAnim.ChangeSeq(28);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 41.0f, m_pos.y + m_button.Height - 27.0f, 0.0f));
		} else {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 29.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
		}
	}
	
	private void drawBidIcon() {
		this.m_lvAnim.ChangeSeq(29);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 34.0f, m_pos.y + m_button.Height - 27.0f, 0.0f));
		} else {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 22.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
		}
	}
	
	/// <summary>
	/// Draws label sequence 30, then each digit as sequence 31 plus the digit, then sequence 41
	/// after the number. 45 uses 35 and 36. Below 10 the label shifts right because one digit is
	/// drawn. 100 or more is stored as 100 and drawn as 32, 31, 31.
	/// </summary>
	private void drawBreakRateIcon() {
		this.m_lvAnim.ChangeSeq(30);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			if (m_breakRate < 100) {
				if (m_breakRate >= 10) {
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 34.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
					this.m_lvAnim.ChangeSeq((short)(m_breakRate / 10 + 31));
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 9.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
					this.m_lvAnim.ChangeSeq((short)(m_breakRate % 10 + 31));
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 3.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
					this.m_lvAnim.ChangeSeq(41);
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 15.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				} else {
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 28.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
					this.m_lvAnim.ChangeSeq((short)(m_breakRate + 31));
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 3.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
					this.m_lvAnim.ChangeSeq(41);
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 9.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				}
			} else {
				m_breakRate = 100;
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 40.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq(32);
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 15.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq(31);
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 3.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq(31);
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 9.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
				this.m_lvAnim.ChangeSeq(41);
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 21.0f, m_pos.y + m_button.Height - 25.0f, 0.0f));
			}
		} else {
			if (m_breakRate < 100) {
				if (m_breakRate >= 10) {
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 25.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
					this.m_lvAnim.ChangeSeq((short)(m_breakRate / 10 + 31));
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 10.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
					this.m_lvAnim.ChangeSeq((short)(m_breakRate % 10 + 31));
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 0.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
					this.m_lvAnim.ChangeSeq(41);
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 10.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				} else {
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 20.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
					this.m_lvAnim.ChangeSeq((short)(m_breakRate + 31));
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 5.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
					this.m_lvAnim.ChangeSeq(41);
					this.m_lvAnim.Update();
					this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 5.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				}
			} else {
				m_breakRate = 100;
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 30.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq(32);
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 15.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq(31);
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 5.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq(31);
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 5.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
				this.m_lvAnim.ChangeSeq(41);
				this.m_lvAnim.Update();
				this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f + 15.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
			}
		}
	}
	
	/// <summary>
	/// The add methods append, so calling one twice adds two entries and can lengthen the shared
	/// rotation.
	/// </summary>
	public void addNewIcon() {
		m_drawChengeList1.Add(() => this.drawNewIcon());
	}
	
	public void addMyFavoritesIcon() {
		// Replaces slot 1 in place, so repeated calls do not change the list length.
		m_drawChengeList2[1] = () => this.drawMyFavoritesIcon();
	}
	/// <summary>
	/// The types are always stored, but the badge is installed only under the same quest condition
	/// that created slot 2.
	/// </summary>
	public void addSuicideIcon(int attack,int point) {
		m_suicideAttack_type = attack;
		m_suicidePoint_type = point;
		if( QuestDetailsObject.m_suicide_point.Count > 0 || QuestDetailsObject.m_suicide_attack.Count > 0 ) {
			m_drawChengeList2[2] = () => this.drawSuicideIcon();
		}
	}
	
	public void addTerrainIcon() {
		m_drawList.Add(() => this.drawTerrainIcon());
	}
	
	public void addAlertIcon() {
		m_drawChengeList1.Add(() => this.drawAlertIcon());
	}
	
	public void addUseIcon() {
		m_drawChengeList3.Add(() => this.drawUseIcon());
	}
	
	public void addUseV3Icon() {
		m_drawChengeList3.Add(() => this.drawUseV3Icon());
	}
	
	public void addLeaderIcon() {
		this.m_drawList.Add(() => this.drawLeaderIcon());
	}

	/// <summary>
	/// All level entries read the single m_lv, so the last value set is shown by every one of them.
	/// </summary>
	public void addLvIcon(short lv) {
		this.m_lv = lv;
		this.m_drawChengeList3.Add(() => this.drawLvIcon());
	}
	
	/// <summary>
	/// The count is shown by every number entry. In text mode the string is fixed when drawIcon
	/// first builds it.
	/// </summary>
	public void addNumIcon(int num, bool text_flag = false) {
		this.m_text_num_flag = text_flag;
		this.m_itemNum = num;
		this.m_drawChengeList3.Add(() => this.drawNumIcon());
	}
	
	public void addOpIcon() {
		m_drawChengeList2[0] = () => this.drawOpIcon();
	}
	
	public void addWeaponRangeIcon(int range) {
	}

	public void addDevelopIcon() {
		this.m_drawChengeList3.Add(() => this.drawDevelopIcon());
	}
	
	public void addLvMaxIcon() {
		this.m_drawChengeList3.Add(() => this.drawLvMaxIcon());
	}
	
	public void addUseNum(byte num) {
		this.m_useNum = num;
		this.m_drawChengeList4.Add(() => this.drawUseNumIcon());
	}
	
	/// <summary>
	/// Registers the overlay hidden; setSell later toggles it without adding entries.
	/// </summary>
	public void addSell() {
		this.m_sell = false;
		m_drawChengeList5.Add(() => this.drawSellIcon());
	}
	
	public void setSell(bool sell) {
		this.m_sell = sell;
	}
	
	/// <summary>
	/// Also raises the shared flag so the next cost-over draw reselects the shared animation's
	/// sequence.
	/// </summary>
	public void addCostOver() {
		this.m_costOver = false;
		m_update_icon_flag = true;
		m_drawChengeList5.Add(() => this.drawCostOverIcon());
	}
	public void setCostOver(bool cost_over, bool strengthen = false) {
		this.m_costOver			= cost_over;
		this.m_strengthen_flag	= strengthen;
	}

	public void addOperator() {
		this.m_drawList.Add(() => this.drawOperator());
	}
	
	/// <summary>
	/// Maps status 31 to exhibit, 4 or 11 to trade and 32 to bid; any other value adds nothing.
	/// </summary>
	public void addStatusIcon(short status) {
		if (status == 31) {
			this.addExhibitIcon();
		}
		if (status == 4 || status == 11) {
			this.addTradeIcon();
		}
		if (status == 32) {
			this.addBidIcon();
		}
	}
	
	public void addExhibitIcon() {
		this.m_drawChengeList3.Add(() => this.drawExhibitIcon());
	}
	
	public void addTradeIcon() {
		this.m_drawChengeList3.Add(() => this.drawTradeIcon());
	}
	
	public void addBidIcon() {
		this.m_drawChengeList3.Add(() => this.drawBidIcon());
	}
	
	/// <summary>
	/// Zero or negative rates register nothing, so the rotation length is unchanged.
	/// </summary>
	public void addBreakRateIcon(int num) {
		if (num <= 0) {
			return;
		}
		this.m_breakRate = num;
		this.m_drawChengeList3.Add(() => this.drawBreakRateIcon());
	}
	
	public void addTargetIcon() {
		this.m_drawChengeList3.Add(() => this.drawBreakRateIcon());
	}
	
	private void drawPromotionIcon() {
		this.m_lvAnim.ChangeSeq(53);
		this.m_lvAnim.Update();
		if (this.m_anim_old) {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 44.0f, m_pos.y + m_button.Height - 27.0f, 0.0f));
		} else {
			this.m_lvAnim.Draw(Matrix44.createTranslate(m_pos.x + m_button.Width * 0.5f - 27.0f, m_pos.y + m_button.Height - 20.0f, 0.0f));
		}
	}
	
	public void addPromotionIcon() {
		this.m_drawChengeList3.Add(() => this.drawPromotionIcon());
	}
	
	/// <summary>
	/// Besides setting the mode, resets the static rotation, which restarts it for every thumbnail.
	/// </summary>
	public void SetSuisideMarkSkipMode( int mode ) {
		this.m_suicide_skip = (byte)mode;
		m_animIndex						= 0;
		m_animTime						= 0;
		m_animIndexMax					= 0;
	}

}
