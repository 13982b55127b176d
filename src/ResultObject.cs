/*
 * Nested classes draw the quest result screen in two families. StageDrawObjectBase and its
 * subclasses draw the top banner: a terrain strip that scrolls back and forth, the gained capital
 * and experience, and a capital total read from GlobalDatas.m_userdata. ResultObjectBase and its
 * subclasses draw one result ticket each (unit, ship, character, option part, friend or item),
 * which slides along a keyframe animation. For a ticket, call init first, then moveset to start
 * the slide, then move and draw every frame until move reports the end. The banner needs no setup
 * call because its draw creates its sprite object on first use.
 */
using System;
using UnityEngine;
using IRes;
using IRes.Math;

public class ResultObject
{
	/// <summary>
	/// Base for the banner. draw creates m_useful on its first call and moves the scroll one step
	/// per call. Subclasses call base.draw before touching m_useful, so it is never null when they
	/// use it.
	/// </summary>
	public class StageDrawObjectBase{

		/// <summary>
		/// Set by the constructor from loc: 1 selects terrain_04.png and any other value selects
		/// terrain_05.png.
		/// </summary>
		protected string tipPath = string.Empty;
		protected string text = string.Empty;
		
		protected SpriteAnimeObject m_useful;
		protected SpriteAnimeObject m_failure;
		/// <summary>
		/// Scroll offset of the terrain strip, always kept between 0 and 720. It changes by 1 per
		/// draw call.
		/// </summary>
		protected float m_imageAnim;
		/// <summary>
		/// Direction of the scroll: true while m_imageAnim is falling toward 0, false while it is
		/// rising toward 720.
		/// </summary>
		protected bool m_left;
		protected float m_x;
		protected float m_y;
		protected int logo;

		/// <summary>
		/// Gained amounts shown by the settlement subclasses. Both the constructor and update()
		/// write them, and draw reads them again each frame.
		/// </summary>
		protected int m_gainedExp;
		protected int m_gainedCapital;

		/// <summary>
		/// Last capital total worked out while notUpdate was false. It is shown in place of the
		/// live sum while notUpdate is true.
		/// </summary>
		protected int m_capital_upDate;

		/// <summary>
		/// Only ResultStageObject and ResultRaidBoss read this flag to freeze their capital total.
		/// The other banner classes show m_userdata.m_capital whatever its value.
		/// </summary>
		protected bool notUpdate;
		
		/// <summary>
		/// Of the arguments, only name, logo and loc are kept. loc picks the terrain image.
		/// </summary>
		public StageDrawObjectBase(int id, string t, byte loc, int logo, string name)
		{
			text = name;
			this.logo = logo;
			
			if(loc == 1)
				tipPath = "terrain_04.png";
			else
				tipPath = "terrain_05.png";
		}

		public void setPos(float x, float y) {
			m_x = x;
			m_y = y;
		}

		/// <summary>
		/// Replaces the gained values. The settlement subclasses show the new numbers on their next
		/// draw.
		/// </summary>
		public void update(int exp, int capital) {
			m_gainedExp = exp;
			m_gainedCapital = capital;
		}
		
		public void setnotupdate(bool bl) {
			notUpdate = bl;
		}

		//********************************
		//* 更新
		//********************************
		virtual public void draw() {
			// Creating the sprite lazily here gives every subclass that calls base.draw a loaded
			// m_useful before it uses it.
			if(m_useful == null) {
				m_useful = new SpriteAnimeObject();
				m_useful.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
				m_useful.ChangeSeq(0);
			}

			// Ping-pong step. Starting from 0, the offset climbs for 720 calls until it reaches
			// 720, then the flag flips and it falls back to 0 over another 720 calls.
			if(m_left) {
				m_imageAnim = Common.MAX(0, m_imageAnim - 1);
				if(m_imageAnim <= 0)
					m_left = false;
			}else{
				m_imageAnim = Common.MIN(720, m_imageAnim + 1);
				if(m_imageAnim >= 720)
					m_left = true;
			}
			
			// Draws the 1440-wide strip moved left by the offset, so the visible part slides
			// across the strip and back, 55 units down.
			IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "quest/" + tipPath, 0, 0, 1440, 136, 0, Matrix44.createTranslate(- m_imageAnim, 55, 0));
		}		
	}

	/// <summary>
	/// Banner for a normal quest settlement. It shows gained capital, gained experience with an
	/// optional multiplier note, and the capital total.
	/// </summary>
	public class ResultStageObject : StageDrawObjectBase {

		byte m_state;
		int m_itemID;
		bool m_bonus;
		string m_addExpText = string.Empty;
		int m_minus_cap;

		/// <summary>
		/// Passes a fixed title as t. The item id only chooses the experience suffix.
		/// </summary>
		public ResultStageObject(string name, int logo, int id, int exp, int cap, byte state, byte loc, int item = 0, bool bonus = false, int minus_cap = 0) : base(id , "クエスト精算", loc, logo, name)
		{
			m_gainedExp = exp;
			m_gainedCapital = cap;
			m_minus_cap = minus_cap;
			m_state = state;
			m_itemID = item;
			m_bonus = bonus;

			// Each of the six known item ids maps to a multiplier note added after the experience
			// number. Any other id, including the default 0, leaves the suffix empty.
			switch(item){
				case 80000601:
					m_addExpText = " (1.5倍 ユニット)";
					break;
				case 80000602:
					m_addExpText = " (2.0倍 ユニット)";
					break;
				case 80000603:
					m_addExpText = " (3.0倍 ユニット)";
					break;
				case 80000701:
					m_addExpText = " (1.5倍 キャラクター)";
					break;
				case 80000702:
					m_addExpText = " (2.0倍 キャラクター)";
					break;
				case 80000703:
					m_addExpText = " (3.0倍 キャラクター)";
					break;
			}
		}
		
		//********************************
		//* 更新
		//********************************
		override public void draw() {
			// Must run first: it creates m_useful, which the lines below use.
			base.draw();
			
			// A bonus switches the capital and experience label sequences from 18 and 19 to 48 and
			// 49.
			m_useful.drawSetSequenceAndTime((short)(m_bonus ? 48 : 18), 0, Matrix44.createTranslate(0, 15, -1));
			IRes2DManager.drawText(m_gainedCapital.ToString() , m_x + 180, m_y + 2 + 240, 0, Color.white, 10, 10, TextAnchor.MiddleCenter);
			m_useful.drawSetSequenceAndTime((short)(m_bonus ? 49 : 19), 0, Matrix44.createTranslate(0, 15, -1));
			IRes2DManager.drawText(m_gainedExp.ToString() + m_addExpText, m_x + 180 + 360, m_y + 2 + 240, 0, Color.white, 10, 10, TextAnchor.MiddleCenter);
			
			m_useful.drawSetSequenceAndTime(23, 0, Matrix44.createTranslate(0, 0, 0));

			// Total is stored-before capital plus gained capital. A negative before value counts
			// as 0, and the sum is capped: before 999999990 plus 20 gained shows 999999999, not
			// 1000000010.
			int r_val = m_gainedCapital;
			int b_val = GlobalDatas.m_userdata.m_capital_before;
			if(b_val < 0) b_val = 0;
			if(b_val + r_val >= 999999999) {b_val = 999999999; r_val = 0;}

			// While notUpdate is set, the total stops following m_gainedCapital and the stored before
			// value. It keeps showing the last sum worked out while updating was on.
			if(!notUpdate)
				m_capital_upDate = b_val + r_val;

			// Drawn twice, black at (709,25) and then white at (708,24), so the white number has a
			// one-unit dark shadow.
			IRes2DManager.drawText((!notUpdate ? (b_val + r_val) : m_capital_upDate).ToString(), 709, 25, 1, Color.black, 12, 12, TextAnchor.MiddleRight);
			IRes2DManager.drawText((!notUpdate ? (b_val + r_val) : m_capital_upDate).ToString(), 708, 24, 1, Color.white, 12, 12, TextAnchor.MiddleRight);
		}		
	}
	
	/// <summary>
	/// Clear-reward banner. It shows m_userdata.m_capital directly, with no gained values and no
	/// freeze.
	/// </summary>
	public class ResultCompensation : StageDrawObjectBase
	{
		public ResultCompensation(string name, int logo, int id, byte loc)
			: base(id, "クエストクリア報酬", loc, logo, name)
		{

		}

		//********************************
		//* 更新
		//********************************
		override public void draw()
		{
			base.draw();

			m_useful.drawSetSequenceAndTime(23, 0, Matrix44.createTranslate(0, 0, 0));
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 709, 25, 1, Color.black, 12, 12, TextAnchor.MiddleRight);
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 708, 24, 1, Color.white, 12, 12, TextAnchor.MiddleRight);
		}
	}

	/// <summary>
	/// Banner for an emergency quest settlement. It has an extra reward notice and a separate
	/// layout for an ended event.
	/// </summary>
	public class ResultRaidBoss : StageDrawObjectBase {

		private int m_exp;
		private int m_capital;
		private byte m_state;
		private int m_itemID;
		private bool m_bonus;
		private string m_addExpText = string.Empty;
		int m_minus_cap;

		/// <summary>
		/// Nonzero selects the event-ended layout in draw.
		/// </summary>
		byte m_event_end;
		
		public ResultRaidBoss(string name, int logo, int id, int exp, int cap, byte state, byte loc, int item = 0, bool bonus = false, int minus_cap = 0, byte event_end = 0) : base(id , "緊急クエスト精算", loc, logo, name)
		{
			m_gainedExp = exp;
			m_gainedCapital = cap;
			m_minus_cap = minus_cap;
			m_state = state;
			m_itemID = item;
			m_bonus = bonus;
			m_event_end = event_end;

			// A state of 1 clears the ended flag, so that state always gets the normal layout.
			if(m_event_end == 1 && state == 1) m_event_end = 0;
			
			switch(item){
				case 80000601:
					m_addExpText = " (1.5倍 ユニット)";
					break;
				case 80000602:
					m_addExpText = " (2.0倍 ユニット)";
					break;
				case 80000603:
					m_addExpText = " (3.0倍 ユニット)";
					break;
				case 80000701:
					m_addExpText = " (1.5倍 キャラクター)";
					break;
				case 80000702:
					m_addExpText = " (2.0倍 キャラクター)";
					break;
				case 80000703:
					m_addExpText = " (3.0倍 キャラクター)";
					break;
			}
		}
		
		//********************************
		//* 更新
		//********************************
		override public void draw() {

			// Normal layout. Only this branch calls base.draw.
			if(m_event_end == 0) {

				base.draw(); 
				float w = 0;

				// State 4 adds a notice band and sets w to 50, which pushes the label rows below
				// it down. The capital text, for example, moves from m_y+242 to m_y+292.
				if(m_state == 4){ // 報酬あり
									
					// A 720-by-50 band moved down 192, drawn behind the two-layer notice text.
					IRes2DManager.drawSprite(string.Empty , m_x, m_y, m_x + 720, m_y + 50, 0, Matrix44.createTranslate(0, 192, 0) ,0 , 0, 0, 1, 0, 0, 0, 0);
					IRes2DManager.drawText("報酬品は受け取りBOXに送られました" ,m_x + 360 + 2, m_y + 194 + 25, 0, Color.black, 12, 12, TextAnchor.MiddleCenter);
					IRes2DManager.drawText("報酬品は受け取りBOXに送られました" ,m_x + 360, m_y + 194 + 23, 0, Color.yellow, 12, 12, TextAnchor.MiddleCenter);
			
					w = 50;
				}
			
				// Same rows as ResultStageObject.draw, shifted down by w.
				m_useful.drawSetSequenceAndTime((short)(m_bonus ? 48 : 18), 0, Matrix44.createTranslate(0, 15 + w, -1));
				IRes2DManager.drawText(m_gainedCapital.ToString() , m_x + 180, m_y + 2 + 240 + w, 0, Color.white, 10, 10, TextAnchor.MiddleCenter);
				m_useful.drawSetSequenceAndTime((short)(m_bonus ? 49 : 19), 0, Matrix44.createTranslate(0, 15 + w, -1));
				IRes2DManager.drawText(m_gainedExp.ToString() + m_addExpText, m_x + 180 + 360, m_y + 2 + 240 + w, 0, Color.white, 10, 10, TextAnchor.MiddleCenter);
			
			}else{
				// This branch skips base.draw, so it creates m_useful itself (starting at sequence
				// 23) and also m_failure.
				if(m_useful == null) {
					m_useful = new SpriteAnimeObject();
					m_useful.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
					m_useful.ChangeSeq(23);
				}

				if(m_failure == null) {
					m_failure = new SpriteAnimeObject();
					m_failure.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
					m_failure.ChangeSeq(35);
				}


				// Repeats the base class scroll step, because base.draw is not called in this
				// branch.
				if(m_left) {
					m_imageAnim = Common.MAX(0, m_imageAnim - 1);
					if(m_imageAnim <= 0)
						m_left = false;
				}else{
					m_imageAnim = Common.MIN(720, m_imageAnim + 1);
					if(m_imageAnim >= 720)
						m_left = true;
				}

				// A band 50 units down behind the two-layer event-ended message.
				IRes2DManager.drawSprite(string.Empty, m_x, m_y, m_x + 720, m_y + 50, 0, Matrix44.createTranslate(0, 50, 0) ,0 , 0, 0, 1, 0, 0, 0, 0);
						
				IRes2DManager.drawText("本イベントは終了しました" ,m_x + 360 + 2, m_y + 50 + 27, 0, Color.black, 12, 12, TextAnchor.MiddleCenter);
				IRes2DManager.drawText("本イベントは終了しました" ,m_x + 360, m_y + 50 + 25, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);

				// This layout always uses terrain_04.png whatever loc was, and draws it 100 units
				// down instead of 55.
				IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "quest/terrain_04.png", 0, 0, 1440, 136, 0, Matrix44.createTranslate(- m_imageAnim, 100, 0));
			}
			
			// Runs in both layouts. m_useful exists by now because either base.draw or the branch
			// above created it.
			m_useful.drawSetSequenceAndTime(23, 0, Matrix44.createTranslate(0, 0, -1));

			// Same clamp and freeze rule as ResultStageObject.draw.
			int r_val = m_gainedCapital;
			int b_val = GlobalDatas.m_userdata.m_capital_before;
			if(b_val < 0) b_val = 0;
			if(b_val + r_val >= 999999999) {b_val = 999999999; r_val = 0;}

			if(!notUpdate)
				m_capital_upDate = b_val + r_val;

			IRes2DManager.drawText((!notUpdate ? (b_val + r_val) : m_capital_upDate).ToString(), 709, 25, 1, Color.black, 12, 12, TextAnchor.MiddleRight);
			IRes2DManager.drawText((!notUpdate ? (b_val + r_val) : m_capital_upDate).ToString(), 708, 24, 1, Color.white, 12, 12, TextAnchor.MiddleRight);
		}		
	}
	
	/// <summary>
	/// Raid banner that shows only the current capital. m_state is stored but draw does not read
	/// it.
	/// </summary>
	public class ResultEntrantRaidBoss : StageDrawObjectBase
	{
		byte m_state;
		
		public ResultEntrantRaidBoss(string name, int logo, int id, byte state, byte loc)
			: base(id, "緊急クエスト精算", loc, logo, name)
		{
			m_state = state;
		}
		
		//********************************
		//* 更新
		//********************************
		override public void draw() {
			
			base.draw();
			
			m_useful.drawSetSequenceAndTime(23, 0, Matrix44.createTranslate(0, 0, 0));
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 709, 25, 1, Color.black, 12, 12, TextAnchor.MiddleRight);
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 708, 24, 1, Color.white, 12, 12, TextAnchor.MiddleRight);
		}		
	}
	
	/// <summary>
	/// Raid clear-reward banner. It draws the same as ResultCompensation but with a different
	/// title.
	/// </summary>
	public class ResultCompensationRaidBoss : StageDrawObjectBase
	{
		public ResultCompensationRaidBoss(string name, int logo, int id, byte loc)
			: base(id, "緊急クエストクリア報酬", loc, logo, name)
		{

		}

		//********************************
		//* 更新
		//********************************
		override public void draw()
		{
			base.draw();

			m_useful.drawSetSequenceAndTime(23, 0, Matrix44.createTranslate(0, 0, 0));
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 709, 25, 1, Color.black, 12, 12, TextAnchor.MiddleRight);
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 708, 24, 1, Color.white, 12, 12, TextAnchor.MiddleRight);
		}
	}

	/// <summary>
	/// Base for one result ticket. m_anim holds the ticket graphic, and m_animManager plus
	/// m_effect_pos supply the horizontal slide offset that every draw adds to its x positions.
	/// </summary>
	public class ResultObjectBase {

		protected float m_x;
		protected float m_y;
		protected bool m_lost;
		protected bool m_levelup;
		protected bool m_mvp;
		protected byte m_lasting;
		protected bool m_isOp;
		protected bool m_isWS;
		protected int m_level;
		protected int m_next;
		/// <summary>
		/// Created only by the unit and ship tickets, when both weapon type and weapon category are
		/// 10 or more. The draw methods test it for null to choose the weapon-text layout.
		/// </summary>
		protected SpriteAnimeObject m_multweapon;

		/// <summary>
		/// 0 means not started, 1 sliding, 2 finished, and 3 draws at the fixed end offset of 820.
		/// </summary>
		protected byte m_move_mode;
		protected byte m_play_se_no;
		protected bool m_play_se_flag;

		protected string m_name = string.Empty;
		protected string m_weapon_name = string.Empty;

		protected SpriteAnimeObject m_anim		 = new SpriteAnimeObject();
		protected SpriteAnimeObject m_levelupAnim = new SpriteAnimeObject();
		protected SpriteAnimeObject m_lostAnim	 = new SpriteAnimeObject();
		protected SpriteAnimeObject m_mvpAnim	 = new SpriteAnimeObject();

		/// <summary>
		/// Runs the slide animation. Through m_linkObject it writes the current translation into
		/// m_effect_pos.
		/// </summary>
		protected IResAnimObjManager m_animManager = new IResAnimObjManager();
		
		protected TransObject m_effect_pos = new TransObject();
		/// <summary>
		/// Link target that receives position index 0 of the animation on each update. draw reads
		/// its x.
		/// </summary>
		public class TransObject : IResAnimetionObject.IResAnimObjLinkInterface{
			public IRes.Math.Vector3 m_pos = new IRes.Math.Vector3();

			#region IResAnimObjLinkInterface メンバ

			public void updateAnim(IResAnimetionObject obj)
			{
				m_pos = obj.getIResVector3(0);
			}

			#endregion
		}

		/// <summary>
		/// Loads ticket.bytes into m_anim and copies it into the level-up, lost and MVP animations.
		/// Each copy then switches to its own sequence (10, 29, 8), so the load has to come before
		/// the copies.
		/// </summary>
		public void init(){
			
			m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
			
			m_levelupAnim.copy(m_anim);
			m_levelupAnim.ChangeSeq(10);
			
			m_lostAnim.copy(m_anim);
			m_lostAnim.ChangeSeq(29);
			
			m_mvpAnim.copy(m_anim);
			m_mvpAnim.ChangeSeq(8);

			m_move_mode = 0;
			m_play_se_flag = false;
		}

		/// <summary>
		/// Also places m_anim. ResultShipObject overrides this to move the ticket 88 units left.
		/// </summary>
		virtual public void setPos(float x, float y) {
			m_x = x;
			m_y = y;
			
			m_anim.m_pos.Set(x, y, 0);
		}
		public float getPosY() { return m_y; }

		public byte getMoveMode() { return m_move_mode; }
		public void setMoveMode(byte mode) { m_move_mode = mode; }
		//********************************
		//* 移動更新
		//********************************
		public void moveset(float x, float y, byte play_se_no = 0)
		{
			setAnimetionObject_pos( x, y, 0, 20, 820, 0, 0);
			m_move_mode = 1;

			m_play_se_flag = false;
			m_play_se_no = play_se_no;

			if(m_levelup) {
				m_play_se_no = 33;
			}
		}

		/// <summary>
		/// Returns false in mode 0 without updating. In mode 1 it advances the animation and plays
		/// the sound once on the first call, unless the sound number is 0. When all animations end
		/// it sets mode 2 but still returns false, so true comes on the next call.
		/// </summary>
		public bool move()
		{
			if(m_move_mode == 0)	return false;
			if(m_move_mode == 2)	return true;

			m_animManager.update();
			if(m_animManager.isAllEnd())
			{
				m_move_mode = 2;
			}
			if(!m_play_se_flag)
			{
				if(m_play_se_no != 0){
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(m_play_se_no), 0);
				}
				m_play_se_flag = true;
			}
			return false;
		}
		/// <summary>
		/// Builds a non-looping animation that starts at (px,py,pz) with one translation key at the
		/// given frame. It links the animation to m_effect_pos and adds it to m_animManager.
		/// </summary>
		private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
		{
			IResAnimetionObject anim = new IResAnimetionObject(new IRes.Math.Vector4(px, py, pz , 1.0f), new IRes.Math.Vector4(0.0f, 0.0f, 0.0f, 0.0f), new IRes.Math.Vector4(1.0f, 1.0f, 1.0f, 1.0f), new IRes.Math.Vector4(0.5f, 0.5f, 0.5f, 1.0f));
			
			anim.addTransAnim(new IResAnimetionObject.KeyState(frame, new IRes.Math.Vector4(ex, ey, ez, 0) ));
			anim.m_linkObject = m_effect_pos;
			anim.isLoop = false;
			
			m_animManager.addObject(new IResAnimObjManager.ListObject(anim, true));
			m_animManager.linkUpdate();
		}

		public bool isWS() { return m_isWS; }

		/// <summary>
		/// In mode 3 the offset is pinned at 820 whatever the animation state. The ticket frame is
		/// drawn at m_x plus the current offset.
		/// </summary>
		virtual public void draw() {
			
			if(m_move_mode == 3){
				m_effect_pos.m_pos.set(820, 0, 0);
			}
			m_anim.Draw(Matrix44.createTranslate(m_x + m_effect_pos.m_pos.x, m_y, 0));
		}
	}
	
	/// <summary>
	/// Ticket for a unit: thumbnail, level or level-up, weapon name and unit name.
	/// </summary>
	public class ResultUnitObject : ResultObjectBase
	{
		MSObject m_object;
		string path = string.Empty;
		
		float m_nameSize = 10;
		float m_weaponNameSize = 10;
		
		/// <summary>
		/// m_next takes the created object's level, and m_level subtracts next from it. If getLevel
		/// returns 12 and next is 3, the ticket reads "Lv 9 → 12".
		/// </summary>
		public ResultUnitObject(long id, bool levelup, bool lost, bool mvp, int level = 1, int next = 0)
		{
			m_object = MSObject.createObjectNoSave(id, (short)level, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);
			path = GameParameter.createUnitThumbnailPath(id, false);
			m_levelup = levelup;
			m_lost = lost;
			m_mvp = mvp;
			
			m_next = m_object.getLevel();
			m_level = m_object.getLevel() - next;
			
			m_name = m_object.getName();					
			
			m_isWS = false;
			m_isOp = false;
			
			m_lasting = m_object.getLasting();

			// Lowers the size in steps of 0.1 until the measured width is 375 or less.
			while(IRes2DManager.getStringWidth(m_name, m_nameSize) > 375)
				m_nameSize -= 0.1f;
			
			while(IRes2DManager.getStringWidth(m_object.getWeaponName(), m_weaponNameSize) > 315)
				m_weaponNameSize -= 0.1f;

			m_weapon_name = m_object.getWeaponName();

			// For a multi-weapon, only the text before the first comma is kept ("A,B" becomes
			// "A"), and a marker sprite at sequence 33 is created.
			if( m_object.getWeaponType() >= 10 && m_object.getWeaponCategory() >= 10) {
				if (m_weapon_name.Split(',').Length >= 2) {
					m_weapon_name = m_weapon_name.Split(',')[0];
				}
				m_multweapon = new SpriteAnimeObject();
				m_multweapon.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
				m_multweapon.ChangeSeq(33);
			}
		}

		override public void draw() {
			// Switches the ticket frame to sequence 5 only when it differs, so the sequence is not
			// restarted on every frame.
			if(m_anim.GetSeqIndex() != 5){
				m_anim.ChangeSeq(5);
				m_anim.Update();
			}
			
			base.draw();
			
			IRes2DManager.drawSprite(path, 0, 0, 1 * 88, 1 * 88, 0, Matrix44.createTranslate(m_x + 10 + m_effect_pos.m_pos.x , m_y + 8, 0) , 1, 1, 1, 1, 0, 0 ,1, 1);
			
			// A level-up shows the before and after levels at scale 1.2 next to the level-up
			// animation. Otherwise only the current level is shown.
			if(m_levelup){
				IRes2DManager.drawText(
					m_x + 120 + m_effect_pos.m_pos.x, m_y + 8, 0, TextAnchor.UpperLeft, new IResFontSystem.IResStringData[] 
					{
						IResFontSystem.IResStringData.createObject("Lv " + m_level + " → " + m_next, 1.2f, Color.black) 
					});
				
				m_levelupAnim.Update();
				m_levelupAnim.Draw(Matrix44.createTranslate(m_x + 310 + m_effect_pos.m_pos.x, m_y + 8, 0));
			}else
			{
				IRes2DManager.drawText("Lv " + m_level, m_x + 120 + m_effect_pos.m_pos.x, m_y + 8, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
			}
			float newSize = 0;
			// With the marker, the weapon text starts at +200 with a maximum width of 300. Without
			// it, the text starts at +180 with a maximum width of 320.
			if( m_multweapon != null) {
				newSize = IRes2DManager.getStringSafeSize_Width(m_weapon_name, 10, 300);
				m_multweapon.m_pos = new UnityEngine.Vector3(m_x + 190 + m_effect_pos.m_pos.x, m_y + 83, 0 );
				m_multweapon.Update();
				m_multweapon.Draw();
				IRes2DManager.drawText(m_weapon_name ,m_x + 200 + m_effect_pos.m_pos.x , m_y + 83, 0, Color.black, newSize, 10, TextAnchor.LowerLeft);
			}else{
				newSize = IRes2DManager.getStringSafeSize_Width(m_weapon_name, 10, 320);
				IRes2DManager.drawText(m_weapon_name ,m_x + 180 + m_effect_pos.m_pos.x , m_y + 83, 0, Color.black, newSize, 10, TextAnchor.LowerLeft);
			}
			
			// The name is scaled so that it fits within a width of 380.
			newSize = IRes2DManager.getStringSafeSize_Width(m_name, 10, 380);
			IRes2DManager.drawText(m_name, m_x + 120 + m_effect_pos.m_pos.x, m_y + 50, 0, Color.black, newSize, 10, TextAnchor.LowerLeft);
		}
	}
	
	/// <summary>
	/// Ticket for a ship. Its thumbnail is twice as wide (176), so the text columns sit 90 units
	/// further right than on a unit ticket.
	/// </summary>
	public class ResultShipObject : ResultObjectBase
	{
		WSObject m_object;
		string path = string.Empty;
		
		float m_nameSize = 10;
		float m_weaponNameSize = 10;

		public ResultShipObject(long id, bool levelup, bool lost, bool mvp, int level = 1, int next = 0)
		{
			m_object = WSObject.createObjectNoSave(id, (short)level, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);
			path = GameParameter.createShipThumbnailPath(id, false);
			m_levelup = levelup;
			m_lost = lost;
			m_mvp = mvp;
						
			m_next = m_object.getLevel();
			m_level = m_object.getLevel() - next;
			
			m_name = m_object.getName();
			
			
			m_isWS = true;
			m_isOp = false;
			
			m_lasting = m_object.getLasting();
			
			while(IRes2DManager.getStringWidth(m_name, m_nameSize) > 375)
				m_nameSize -= 0.1f;
			
			while(IRes2DManager.getStringWidth(m_object.getWeaponName(), m_weaponNameSize) > 315)
				m_weaponNameSize -= 0.1f;

			m_weapon_name = m_object.getWeaponName();

			if( m_object.getWeaponType() >= 10 && m_object.getWeaponCategory() >= 10) {
				if (m_weapon_name.Split(',').Length >= 2) {
					m_weapon_name = m_weapon_name.Split(',')[0];
				}
				m_multweapon = new SpriteAnimeObject();
				m_multweapon.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
				m_multweapon.ChangeSeq(33);
			}
		}
		
		/// <summary>
		/// Moves the ticket 88 units left, so setPos(100, y) stores m_x = 12 and leaves room for
		/// the wide thumbnail.
		/// </summary>
		override public void setPos(float x, float y) {
			base.setPos(x - (1 * 88), y);
		}
		
		override public void draw() {
			if(m_anim.GetSeqIndex() != 3){
				m_anim.ChangeSeq(3);
				m_anim.Update();				
			}
			
			base.draw();

			IRes2DManager.drawSprite(path, 0, 0, 2 * 88, 1 * 88, 0, Matrix44.createTranslate(m_x + 10 + m_effect_pos.m_pos.x , m_y + 8, 0) , 1, 1, 1, 1, 0, 0 ,1, 1);
			
			if(m_levelup){
				IRes2DManager.drawText(
					m_x + 210 + m_effect_pos.m_pos.x, m_y + 8, 0, TextAnchor.UpperLeft, new IResFontSystem.IResStringData[] 
					{
						IResFontSystem.IResStringData.createObject("Lv " + m_level + " → " + m_next, 1.2f, Color.black) 
					});
				
				m_levelupAnim.Update();
				m_levelupAnim.Draw(Matrix44.createTranslate(m_x + 410 + m_effect_pos.m_pos.x, m_y + 8, 0));
			}else
			{
				IRes2DManager.drawText("Lv " + m_level, m_x + 210 + m_effect_pos.m_pos.x, m_y + 8, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
			}
			
			float newSize = 0;
			if( m_multweapon != null) {
				newSize = IRes2DManager.getStringSafeSize_Width(m_weapon_name, 10, 300);
				m_multweapon.m_pos = new UnityEngine.Vector3(m_x + 280 + m_effect_pos.m_pos.x, m_y + 83, 0 );
				m_multweapon.Update();
				m_multweapon.Draw();
				IRes2DManager.drawText(m_weapon_name ,m_x + 290 + m_effect_pos.m_pos.x , m_y + 83, 0, Color.black, newSize, 10, TextAnchor.LowerLeft);
			}else{
				newSize = IRes2DManager.getStringSafeSize_Width(m_weapon_name, 10, 320);
				IRes2DManager.drawText(m_weapon_name ,m_x + 270 + m_effect_pos.m_pos.x , m_y + 83, 0, Color.black, newSize, 10, TextAnchor.LowerLeft);
			}
			
			newSize = IRes2DManager.getStringSafeSize_Width(m_name, 10, 380);
			IRes2DManager.drawText(m_name, m_x + 210 + m_effect_pos.m_pos.x, m_y + 50, 0, Color.black, newSize, 10, TextAnchor.LowerLeft);
		}
	}
	
	/// <summary>
	/// Ticket for a character, with no weapon line.
	/// </summary>
	public class ResultCharaObject : ResultObjectBase
	{
		CharaObject m_object;
		string path = string.Empty;
		
		float m_nameSize = 10;
		
		public ResultCharaObject(long id, bool levelup, bool lost, bool mvp, int level = 1, int next = 0)
		{
			m_object = CharaObject.createObjectNoSave(id, (short)level, 0);
			path = GameParameter.createCharaThumbnailPath(id, false, false);
			m_levelup = levelup;
			m_lost = lost;
			m_mvp = mvp;

			// This value is replaced on the next line, so m_next ends up as the object's level, as
			// in the unit ticket.
			m_next = next;
			m_next = m_object.getLevel();
			m_level = m_object.getLevel() - next;
			
			m_isWS = false;
			m_isOp = false;
			
			m_lasting = m_object.getLasting();
			
			m_name = m_object.getName();
		}

		override public void draw() {
			if(m_anim.GetSeqIndex() != 23){
				m_anim.ChangeSeq(23);
				m_anim.Update();
			}
			
			base.draw();

			IRes2DManager.drawSprite(path, 0, 0, 1 * 88, 1 * 88, 0, Matrix44.createTranslate(m_x + 10 + m_effect_pos.m_pos.x , m_y + 8, 0) , 1, 1, 1, 1, 0, 0 ,1, 1);
			
			if(m_levelup){
				IRes2DManager.drawText(
					m_x + 120 + m_effect_pos.m_pos.x, m_y + 8, 0, TextAnchor.UpperLeft, new IResFontSystem.IResStringData[] 
					{
						IResFontSystem.IResStringData.createObject("Lv " + m_level + " → " + m_next, 1.2f, Color.black) 
					});
				
				m_levelupAnim.Update();
				m_levelupAnim.Draw(Matrix44.createTranslate(m_x + 310 + m_effect_pos.m_pos.x, m_y + 8, 0));
			}else
			{
				IRes2DManager.drawText("Lv " + m_level, m_x + 120 + m_effect_pos.m_pos.x, m_y + 8, 0, Color.black, 10, 10, TextAnchor.UpperLeft);
			}
			
			float newSize = IRes2DManager.getStringSafeSize_Width(m_name, 10, 380);
			IRes2DManager.drawText(m_name, m_x + 120 + m_effect_pos.m_pos.x, m_y + 50, 0, Color.black, newSize, 10, TextAnchor.LowerLeft);
		}
	}
	
	/// <summary>
	/// Ticket for an option part, with thumbnail and name only. Level and flags are stored but draw
	/// does not show them.
	/// </summary>
	public class ResultOptionPartObject : ResultObjectBase
	{
		OpObject m_object;
		string path = string.Empty;
		
		public ResultOptionPartObject(int id, bool levelup, bool lost, bool mvp, short next = 0)
		{
			m_object = OpObject.createObjectNoSave(id, 1);
			path = GameParameter.createOptionPartThumbnailPath(id, false);
			m_levelup = levelup;
			m_lost = lost;
			m_mvp = mvp;
			m_next = next;
			
			m_name = m_object.getName();
			
			m_isWS = false;
			m_isOp = true;
		}
		
		override public void draw() {
			// Sequence 22 is used only for option-part tickets.
			if(m_anim.GetSeqIndex() != 22){
				m_anim.ChangeSeq(22);
				m_anim.Update();
			}
			
			base.draw();
			
			IRes2DManager.drawSprite(path, 0, 0, 1 * 88, 1 * 88, 0, Matrix44.createTranslate(m_x + 5 + m_effect_pos.m_pos.x , m_y + 8, 0) , 1, 1, 1, 1, 0, 0 ,1, 1);

			float newSize = IRes2DManager.getStringSafeSize_Width(m_name, 10, 380);
			IRes2DManager.drawText(m_name, m_x + 120 + m_effect_pos.m_pos.x, m_y + 50, 0, Color.black, newSize, 10, TextAnchor.LowerLeft);
		}
	}

	/// <summary>
	/// Ticket for a supporting friend. It shows the leader unit's thumbnail, the friend's name and
	/// a fixed bonus message.
	/// </summary>
	public class ResultFriendObject : ResultObjectBase {

		public FriendData_Quest m_friend;
		
		string path = string.Empty;
		
		float m_nameSize = 10;
		
		public ResultFriendObject(FriendData_Quest friend)
		{
			path = GameParameter.createUnitThumbnailPath(friend.m_leader_id, false);
			m_isWS = false;
			m_isOp = false;

			m_name = friend.m_friend_name;
		}

		override public void draw() {
			if(m_anim.GetSeqIndex() != 23){
				m_anim.ChangeSeq(23);
				m_anim.Update();
			}
			
			base.draw();
			IRes2DManager.drawSprite(path, 0, 0, 88, 88, 0, Matrix44.createTranslate(m_x + 10 + m_effect_pos.m_pos.x , m_y + 8, 0) , 1, 1, 1, 1, 0, 0 ,1, 1);
			
			// Worked out again on every draw, so the stored size always matches the current name.
			m_nameSize = IRes2DManager.getStringSafeSize_Width(m_name, 10, 380);
			IRes2DManager.drawText(m_name, m_x + 120 + m_effect_pos.m_pos.x, m_y + 10, 0, Color.black, m_nameSize, 10, TextAnchor.UpperLeft);
			IRes2DManager.drawText("援護ボーナスとして\n５ ＧＪポイントを送りました。" , m_x + 120 + m_effect_pos.m_pos.x, m_y + 40, 0,Color.black, 10, 10, TextAnchor.UpperLeft);
		}
	}
	/// <summary>
	/// Ticket for a received item. It uses the present's texture path and card name.
	/// </summary>
	public class ResultOpItemObject : ResultObjectBase
	{
		string path = string.Empty;
		public ResultOpItemObject(PresentsList.PresentsObject present)
		{
			path = present.m_texpath;
			
			m_levelup = false;
			m_lost = false;
			m_mvp = false;
			m_next = 0;
			
			m_name = present.m_cardName;
			
			m_isWS = false;
			m_isOp = true;
			
			// For id 60000001 with a count above 1, the name becomes the ticket name plus the
			// count, so a value of 3 reads "フリーガシャ券3枚".
			if(present.getID() == 60000001 && present.getValue() > 1)
				m_name = "フリーガシャ券" + present.getValue() + "枚";
		}
		
		override public void draw() {
			if(m_anim.GetSeqIndex() != 23){
				m_anim.ChangeSeq(23);
				m_anim.Update();
			}
			
			base.draw();
			
			IRes2DManager.drawSprite(path, 0, 0, 1 * 88, 1 * 88, 0, Matrix44.createTranslate(m_x + 5 + m_effect_pos.m_pos.x , m_y + 8, 0) , 1, 1, 1, 1, 0, 0 ,1, 1);
			
			float newSize = IRes2DManager.getStringSafeSize_Width(m_name, 10, 380);
			IRes2DManager.drawText(m_name, m_x + 120 + m_effect_pos.m_pos.x, m_y + 50, 0, Color.black, newSize, 10, TextAnchor.LowerLeft);
		}
	}
}
