/*
 * Builds and draws a raid boss info panel: boss name, an HP "current/max" line, unit and character
 * thumbnails with level badges, an attribute line, four ability lines and a time readout.
 * createObject fills every field from the boss data and then calls init. init links each part to a
 * parent through its root field and loads the sprite animation used for the time digits. After
 * that, main updates the animated parts and text lines, and draw renders everything. On each draw,
 * draw_time reads the time from a delegate the caller supplies. RaidBossTimeObject.Drawer wraps a
 * QuestOneTimer and feeds it a start time and current time that every drawer shares.
 */
using System;
using System.Collections.Generic;
using IRes;
using PrilaLio;
using IRes.Math;

public class RaidBossInfomationObject
{
	public IRes_Object RaidBossInfoObject = new IRes_Object(new Vector3(0,0,0),new Vector3(1,1,1),0);
	public IRes_TextObject boss_name = new IRes_TextObject(new Vector3(130,10.29081f,0),new Vector3(1,1,1),0,"boss name",new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(10,10),UnityEngine.TextAnchor.MiddleCenter);
	public IRes_TextObject boss_hp = new IRes_TextObject(new Vector3(167.3222f,38.14319f,0),new Vector3(1,1,1),0,"999999999/999999999",new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(8,8),UnityEngine.TextAnchor.MiddleCenter);
	
	public IRes_AnimeObject boss_base = new IRes_AnimeObject(new Vector3(128,0,0),new Vector3(1,1,1),0,GameResourcesRoot.MENU_PATH+"data/anim/quest_info.bytes",new UnityEngine.Color(1,1,1,1),25,1,true);
	public IRes_AnimeObject boss_status = new IRes_AnimeObject(new Vector3(318,0,0),new Vector3(1,1,1),0,GameResourcesRoot.MENU_PATH+"data/anim/quest_info.bytes",new UnityEngine.Color(1,1,1,1),27,1,true);
	
	public IRes_AnimeObject boss_icon = new IRes_AnimeObject(new Vector3(128,-12,0),new Vector3(1,1,1),0,GameResourcesRoot.MENU_PATH+"data/anim/quest_info.bytes",new UnityEngine.Color(1,1,1,1),26,1,true);
	public IRes_AnimeObject boss_right = new IRes_AnimeObject(new Vector3(318,50,0),new Vector3(1,1,1),0,GameResourcesRoot.MENU_PATH+"data/anim/quest_info.bytes",new UnityEngine.Color(1,1,1,1),28,1,true);
	public IRes_AnimeObject boss_text = new IRes_AnimeObject(new Vector3(350,58,0),new Vector3(1,1,1),0,GameResourcesRoot.MENU_PATH+"data/anim/quest_info.bytes",new UnityEngine.Color(1,1,1,1),29,1,true);
	public IRes_AnimeObject boss_ability_base = new IRes_AnimeObject(new Vector3(128,93,0),new Vector3(1,1,1),0,GameResourcesRoot.MENU_PATH+"data/anim/quest_info.bytes",new UnityEngine.Color(1,1,1,1),77,1,true);
	
	public IRes_Sprite boss_unit = new IRes_Sprite(new Vector3(65,20,0),new Vector3(1,1,1),0,"nopath",60,60,new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(1,1),true);
	public IRes_Sprite boss_chara = new IRes_Sprite(new Vector3(125,20,0),new Vector3(1,1,1),0,"nopath",60,60,new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(1,1),true);
	
	ThumbnailLevelObject mslv;
	ThumbnailLevelObject charalv;
	
	/// <summary>
	/// A separate sprite animation, loaded in init from the same quest_info file; draw_time draws
	/// the time digits from it by sequence number instead of through IRes_AnimeObject fields.
	/// </summary>
	SpriteAnimeObject anim = new SpriteAnimeObject();
	
	/// <summary>
	/// createObject clears this when chara is 0, and draw then skips the character thumbnail and
	/// its level badge.
	/// </summary>
	bool c_flag = true;
	
	/// <summary>
	/// Ability names collected by createObject: up to three from the unit plus one from op_id, so
	/// at most four, one per ability line.
	/// </summary>
	public List<string> m_ability = new List<string>();
	public List<IRes_TextObject> m_textObj = new List<IRes_TextObject>();
	
	short m_weapon_category;
	public delegate TimeSpan gettimeCall();
	
	/// <summary>
	/// Supplies the TimeSpan that draw_time shows; when it is null no time is drawn.
	/// </summary>
	gettimeCall call;
	
	public static RaidBossInfomationObject createObject(string name,long hp,long maxhp,long unit,int chara,int lv,gettimeCall s ,int op_id)
	{
		var r = new RaidBossInfomationObject();
		
		r.boss_name.text = name;
		// The HP text object is rebuilt so its font width can come from getStringSafeSize_Width
		// for the actual "hp/maxhp" string (size 8, limit 185), replacing the fixed 8 set by the
		// field initializer.
		float sz = IRes2DManager.getStringSafeSize_Width(hp.ToString()+"/"+maxhp.ToString(),8,185);
		r.boss_hp = new IRes_TextObject(new IRes.Math.Vector3(167.3222f,38.14319f,0),new Vector3(1,1,1),0,hp.ToString()+"/"+maxhp.ToString(),new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(sz,8),UnityEngine.TextAnchor.MiddleCenter);
		
		// IDs from 30000000 up are read as MSObject with a unit thumbnail 60 wide at x 64; lower
		// IDs are read as WSObject with a ship thumbnail 120 wide at x 4. init centres the level
		// badge at half that width, 30 or 60.
		if(unit >= 30000000L )
		{
			MSObject obj = MSObject.createObjectNoSave(unit,1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
			r.m_weapon_category = obj.getWeaponCategory();
			
			// An ability is kept only when its ID is strictly between 10000000 and 20000000 and
			// its name is non-empty and does not start with '['. A skipped slot leaves no gap, so
			// the later abilities move up one line.
			for(int i = 0;i < 3;i++)
			{
				int c = obj.getAbility(i);
				string n = DataBaseOptionParts.searchIDInfo(c).name;
				if(c > 10000000 && c < 20000000
					&& n.Length > 0 && n[0] != '[')
				{
					r.m_ability.Add(n);
				}
			}
			
			// As in the loop above, the Length check keeps opName[0] from throwing on an empty
			// name for op_id.
			string opName = DataBaseOptionParts.searchIDInfo(op_id).name;
			if(op_id > 10000000 && op_id < 20000000 && opName.Length > 0 && opName[0] != '[')
			{
				r.m_ability.Add(opName);
			}
			
			r.boss_unit.path = GameParameter.createUnitThumbnailPath(unit);
			r.boss_unit.width = 60;
			r.boss_unit.pos.x = 64;
		}
		else
		{
			WSObject obj = WSObject.createObjectNoSave(unit,1,0,GameParameter.UNIT_TYPE.NORMAL_UNIT,0);
			r.m_weapon_category = obj.getWeaponCategory();
			
			for(int i = 0;i < 3;i++)
			{
				int c = obj.getAbility(i);
				string n = DataBaseOptionParts.searchIDInfo(c).name;
				if(c > 10000000 && c < 20000000
					&& n.Length > 0 && n[0] != '[')
				{
					r.m_ability.Add(n);
				}
			}
			
			string opName = DataBaseOptionParts.searchIDInfo(op_id).name;
			if(op_id > 10000000 && op_id < 20000000 && opName.Length > 0 && opName[0] != '[')
			{
				r.m_ability.Add(opName);
			}
			
			r.boss_unit.path = GameParameter.createShipThumbnailPath(unit);
			r.boss_unit.width = 120;
			r.boss_unit.pos.x = 4;
		}
		
		r.boss_chara.path = GameParameter.createCharaThumbnailPath(chara);
		// Both badges are built from the same lv value.
		r.mslv = ThumbnailLevelObject.createObject(lv);
		r.charalv = ThumbnailLevelObject.createObject(lv);
		
		r.c_flag = (chara != 0) ? true : false;
		
		r.call = s;
		
		// The attribute line sits at y 102, and the four ability lines sit below it at y 122, 142,
		// 162 and 182. A line whose index has no collected ability shows a fixed fallback text.
		r.m_textObj.Add(new IRes_TextObject(new Vector3(140,102,0),new Vector3(1,1,1),0,"属性　　　　："+GameParameter.getAttributeNames(r.m_weapon_category),new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(9,9),UnityEngine.TextAnchor.UpperLeft));
		
		string[] str = new string[]{
			"アビリティ①：",
			"アビリティ②：",
			"アビリティ③：",
			"アビリティ④：",
		};
		
		for(int i = 0;i < 4;i++)
		{
			r.m_textObj.Add(new IRes_TextObject(new Vector3(140,(122+i*20),0),new Vector3(1,1,1),0,str[i]+((r.m_ability.Count > i)?r.m_ability[i]:"未所持"),new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(9,9),UnityEngine.TextAnchor.UpperLeft));
		}
		
		// init has to run last because it parents every entry of m_textObj and dereferences mslv
		// and charalv, which only exist at this point.
		r.init();
		
		return r;
	}
	
	/// <summary>
	/// Sets up the parent chain. Name and HP go under boss_status; the panel parts and text lines
	/// under RaidBossInfoObject; both thumbnails under boss_base; each level badge under its
	/// thumbnail.
	/// </summary>
	public void init()
	{
		boss_name.root  = boss_status;
		boss_hp.root = boss_status;
		
		boss_base.root = RaidBossInfoObject;
		boss_status.root = RaidBossInfoObject;
		boss_icon.root = RaidBossInfoObject;
		boss_right.root = RaidBossInfoObject;
		boss_text.root = RaidBossInfoObject;
		boss_ability_base.root = RaidBossInfoObject;
		
		for(int i = 0;i < m_textObj.Count;i++)
		{
			m_textObj[i].root = RaidBossInfoObject;
		}
		
		boss_unit.root = boss_base;
		boss_chara.root = boss_base;
		
		mslv.ThumbnailLevel.root = boss_unit;
		charalv.ThumbnailLevel.root = boss_chara;
		
		mslv.ThumbnailLevel.pos.x = boss_unit.width * 0.5f;
		charalv.ThumbnailLevel.pos.x = 30;
		
		mslv.ThumbnailLevel.pos.y = 42;
		charalv.ThumbnailLevel.pos.y = 42;
		
		
		anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/quest_info.bytes");
		anim.ChangeSeq(0);
		anim.Update();
		
		// Recomputes the name's font width from its text with a limit of 250; the next line leaves
		// the height as it was.
		boss_name.font.x = IRes2DManager.getStringSafeSize_Width(boss_name.text,boss_name.font.x,250);
		boss_name.font.y = boss_name.font.y;
	}
	
	/// <summary>
	/// Only the animated parts and text lines are updated here, each with null instead of the input
	/// argument.
	/// </summary>
	public void main(IResInput input)
	{
		boss_base.main(null);
		boss_status.main(null);
		
		boss_icon.main(null);
		boss_right.main(null);
		boss_text.main(null);
		boss_ability_base.main(null);
		
		for(int i = 0;i < m_textObj.Count;i++)
		{
			m_textObj[i].main(null);
		}
	}
	
	public void draw()
	{
		boss_name.draw();
		boss_hp.draw();
		
		boss_base.draw();
		boss_status.draw();
		
		boss_icon.draw();
		boss_right.draw();
		boss_text.draw();
		boss_ability_base.draw();
		
		boss_unit.draw();
		if(c_flag)
		{
			boss_chara.draw();
			charalv.draw();
		}
		
		for(int i = 0;i < m_textObj.Count;i++)
		{
			m_textObj[i].draw();
		}
		
		mslv.draw();
		
		draw_time();
	}
	
	/// <summary>
	/// Splits the span into two digits each for hours, minutes and seconds and lays them out left
	/// to right from x 120, 10 apart, relative to boss_right. The tens-of-hours digit appears only
	/// when it is nonzero, which shifts the rest right. TimeSpan.Hours excludes whole days.
	/// Example: 1:05:09 draws 1 at 120, value 10 at 130, 0 and 5 at 140 and 150, 10 at 160, then 0
	/// and 9 at 170 and 180.
	/// </summary>
	private void draw_time()
	{
		if(call == null)
			return;
		
		TimeSpan t = call();
		short s_a = (short)(t.Seconds%10);
		short s_b = (short)(t.Seconds%100/10);
		
		short m_a = (short)(t.Minutes%10);
		short m_b = (short)(t.Minutes%100/10);
		
		short h_a = (short)(t.Hours%10);
		short h_b = (short)(t.Hours%100/10);
		
		
		float p = 120;
		if(h_b != 0)
		{
			draw_number(h_b,p,10);
			p += 10;
		}
		
		draw_number(h_a,p,10);
		p += 10;
		
		// Value 10 between the fields is drawn at y 12, while the digits use y 10.
		draw_number(10,p,12);
		p += 10;
		draw_number(m_b,p,10);
		p += 10;
		draw_number(m_a,p,10);
		p += 10;
		
		draw_number(10,p,12);
		p += 10;
		draw_number(s_b,p,10);
		p += 10;
		draw_number(s_a,p,10);
		p += 10;
		
	}
	/// <summary>
	/// Adds 30 to pick the sequence, so digits 0 to 9 map to sequences 30 to 39 and value 10 maps
	/// to 40. The offset x, y is added to boss_right's position.
	/// </summary>
	private void draw_number(int p ,float x,float y)
	{
		anim.drawSetSequenceAndTime((short)(p+30),0,Matrix44.createTranslate(this.boss_right.getPos()+new Vector3(x,y,0)));
	}

}

public class RaidBossTimeObject
{
	/// <summary>
	/// Start and now times are static, so all Drawer instances share one SetStartTime value and one
	/// TimeUpdate value. main hands its timer the elapsed span, now minus start.
	/// </summary>
	public class Drawer
	{
		QuestOneTimer m_timer;
		static System.DateTime m_startTime;
		static System.DateTime m_nowTime;


		public static Drawer createObject(TimeSpan t, float x, float y)
		{
			Drawer d = new Drawer();
			d.m_timer = new QuestOneTimer(t, x, y, QuestOneTimer.CountType.RAID_BOSS);
			return d;
		}
		/// <summary>
		/// Differs from createObject only in the CountType given to QuestOneTimer.
		/// </summary>
		public static Drawer CreateAutoSortieObject(TimeSpan remainingTime, float x, float y)
		{
			Drawer d = new Drawer();
			d.m_timer = new QuestOneTimer(remainingTime, x, y, QuestOneTimer.CountType.AUTO_SORTIE);
			return d;
		}


		public static void SetStartTime(System.DateTime startTime)
		{
			//開始時間を記録
			m_startTime = startTime;
		}
		/// <summary>
		/// Call this before main on each frame; otherwise main keeps receiving the span up to the
		/// last recorded time.
		/// </summary>
		public static void TimeUpdate()
		{
			//現在時間を記録
			m_nowTime = System.DateTime.Now;
		}

		public void SetRoot(IRes_Object parent)
		{
			m_timer.SetRoot(parent);
		}

		public void main()
		{
			m_timer.Main(m_nowTime - m_startTime);
		}

		public void draw()
		{
			m_timer.Draw();
		}
	}
}
