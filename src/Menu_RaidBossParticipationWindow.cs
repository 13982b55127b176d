/*
 * Shows the raid participant list inside a scrolling window frame. Each
 * RaidBoss_ParticipationObject is one row with a base panel, a user panel, an ID, a name, two
 * counts and a unit thumbnail, parented through the root fields set in its init.
 * RaidBoss_ParticipationWindow receives the rows when it is created and sizes the frame's content
 * height from their count. It gives the frame two callbacks: frame_main updates every row, and
 * frame_draw draws a header with the row count and then stacks the rows 80 apart.
 */
using System.Collections.Generic;
using IRes;
using IRes.Math;

public class RaidBoss_ParticipationObject
{
	public IRes_Object ParticipationPlayerInfo = new IRes_Object(new Vector3(0,0,0),new Vector3(1,1,1),0);
	public IRes_TextObject id = new IRes_TextObject(new Vector3(440,14,0),new Vector3(1,1,1),0,"00000000",new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(10,10),UnityEngine.TextAnchor.MiddleRight);
	public IRes_TextObject a_num = new IRes_TextObject(new Vector3(82,39,0),new Vector3(1,1,1),0,"9999",new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(8,8),UnityEngine.TextAnchor.MiddleLeft);
	public IRes_TextObject b_num = new IRes_TextObject(new Vector3(308f+0.1137f,39,0),new Vector3(1,1,1),0,"9999",new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(8,8),UnityEngine.TextAnchor.MiddleLeft);
	public IRes_TextObject name = new IRes_TextObject(new Vector3(275,14,0),new Vector3(1,1,1),0,"ユーザー名",new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(10,10),UnityEngine.TextAnchor.MiddleRight);
	
	public IRes_AnimeObject m_base = new IRes_AnimeObject(new Vector3(0,0,0),new Vector3(0.8f,0.8f,1),0,GameResourcesRoot.MENU_PATH+"data/anim/quest_info.bytes",new UnityEngine.Color(1,1,1,1),7,1,true);
	public IRes_AnimeObject user_base = new IRes_AnimeObject(new Vector3(75,10,0),new Vector3(1,1,1),0,GameResourcesRoot.MENU_PATH+"data/anim/quest_info.bytes",new UnityEngine.Color(1,1,1,1),8,1,true);
	
	public IRes_Sprite unit = new IRes_Sprite(new Vector3(-66,-5,0),new Vector3(1,1,1),0,"nopath",60,60,new UnityEngine.Color(1,1,1,1),new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(0,0),new UnityEngine.Vector2(1,1),true);
	
	public void init()
	{
		id.root = user_base;
		a_num.root = user_base;
		b_num.root = user_base;
		name.root = user_base;
		
		m_base.root = ParticipationPlayerInfo;
		
		user_base.root = ParticipationPlayerInfo;
		
		unit.root = user_base;
	}
	
	
	public void main(IResInput input)
	{
		m_base.main(null);
		user_base.main(null);
	}
	
	public void draw()
	{
		
		id.draw();
		a_num.draw();
		b_num.draw();
		name.draw();
		
		m_base.draw();
		user_base.draw();
		
		unit.draw();
	}
	
	/// <summary>
	/// init runs first so the root links exist before the texts are set. The parameters arrive as b
	/// then a, but a goes to a_num and b to b_num. The name's font width comes from
	/// getStringSafeSize_Width(name, 9, 155), with height 10.
	/// </summary>
	public static RaidBoss_ParticipationObject createObject(int id,string name,int b,int a,int unitID)
	{
		RaidBoss_ParticipationObject ret = new RaidBoss_ParticipationObject();
		ret.init();
		
		ret.id.text = id.ToString();
		
		float nameSz = IRes2DManager.getStringSafeSize_Width(name,9,155);
		
		ret.name.font = new UnityEngine.Vector2(nameSz,10);
		ret.name.text = name;
		
		ret.a_num.text = a.ToString();
		ret.b_num.text = b.ToString();
		
		ret.unit.path = GameParameter.createUnitThumbnailPath(unitID);
		
		return ret;
	}
}


public class RaidBoss_ParticipationWindow
{
	public IRes_Object node = new IRes_Object(new Vector3(0,0,0),new Vector3(1,1,1),0);
	
	IResWindowFrame frame = new IResWindowFrame();
	
	List<RaidBoss_ParticipationObject> list = new List<RaidBoss_ParticipationObject>();
	
	SpriteAnimeObject anim = new SpriteAnimeObject();
	
	public static RaidBoss_ParticipationWindow createObject(params RaidBoss_ParticipationObject[] p)
	{
		RaidBoss_ParticipationWindow r = new RaidBoss_ParticipationWindow();
		// Rows must be in the list before init, because init sizes the frame through getHeight,
		// which counts them.
		r.list.AddRange(p);
		
		r.init();
		
		return r;
	}
	
	public void init()
	{
		frame.drawScrollBerHeight = true;
		frame.drawBackSprite = false;
		frame.drawScrollBerWidth = false;
		
		frame.setWindowSize(570f,230f,570f,getHeight());
		
		frame.addObject(new IResCallBackObject(frame_main,frame_draw));
		
		anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/quest_info.bytes");
		anim.ChangeSeq(0);
		anim.Update();
		
		frame.m_pos.set(node.pos.x + 70, node.pos.y + 150, 0);
	}
	
	public void main(IResInput input)
	{
		// Reads node.root, so node must have a parent before the first main call. Each frame the
		// window is placed 70 right of and 150 below that parent's position.
		Vector3 SP = node.root.getPos();
		frame.m_pos.set(SP.x + 70, SP.y + 150, 0);
		
		frame.main(input);
	}
	
	public void draw()
	{
		
		frame.draw();
	}
	
	int frame_main(IResInput input)
	{
		for(int i = 0;i < list.Count;i++)
		{
			list[i].main(input);
		}
		
		return 0;
	}
	
	float getHeight()
	{
		// Header 30 plus 80 per row, e.g. 3 rows give 270. This has to match the spacing
		// frame_draw uses.
		float ret = 0;
		
		ret += 30;//左側のヘッダー分
		
		for(int i = 0;i < list.Count;i++)
		{
			ret += 80;
		}
		
		return ret;
	}
	
	void frame_draw(Vector3 s)
	{
		float sizepos = 0;
		
		/*自列*/
		{
			draw_anim(11,0,sizepos);
			drawNumbers(list.Count,80,sizepos+2);
			
			sizepos += 30;
		}
		
		for(int i = 0;i < list.Count;i++)
		{
			// Each row's y is rewritten just before it is drawn, so the rows sit at 30, 110, 190
			// and so on.
			list[i].ParticipationPlayerInfo.pos.y = sizepos;
			list[i].draw();
			sizepos += 80;
		}
	}
	
	/// <summary>
	/// Sequences 12 to 21 are digits 0 to 9, collected lowest digit first (123 is stored as 3,2,1)
	/// and drawn from the last; zero gets one explicit "0" because the loop adds nothing for it.
	/// </summary>
	public void drawNumbers(int number,float x,float y)
	{
		List<short> str = new List<short>();
		
		int d = 1;
		if(number == 0)
		{
			str.Add(12);
		}
		while(true)
		{
			if(number >= d)
			{
				int n = number%(d*10)/d;
				str.Add((short)(n+12));
				d *= 10;
			}
			else break;
		}
		
		int f = 0;
		
		// Draws sequence 23, then the digits 12 apart starting 10 right of x, then sequence 22,
		// and 18 further on sequence 24. For 45: 16 at x+10, 17 at x+22, 22 at x+34, 24 at x+52. A
		// negative number adds no digits.
		draw_anim(23,x,y);
		f += 10;
		
		for(int i = str.Count - 1;i >= 0;i--)
		{
			draw_anim(str[i],x+f,y);
			f+=12;
		}
		
		draw_anim(22,x+f,y);
		f+=18;
		
		draw_anim(24,x+f,y);
		f+=10;
	}
	
	void draw_anim(short index,float x,float y)
	{
		anim.drawSetSequenceAndTime(index,0,Matrix44.createTranslate(x,y,0));
	}
	
}
