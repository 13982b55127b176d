/*
 * Menu sub-scene that offers six named list slots as touch buttons. Touching one plays a selection
 * animation, then reports the slot name and its index through the callback and pops the scene.
 * While that animation runs, main handles nothing else, so only one choice is taken. The return
 * button or the back key pops the scene without calling the callback, and init must run before
 * main or draw.
 */
using System.Collections.Generic;

using UnityEngine;

using IRes;
using IRes.Math;

internal class ListCallWindow
	:MenuScene.MenuSubScene
{
	protected delegate void Callback2();
	public delegate void Callback(string str,byte type);

	private string[] TEXT = new string[]
	{
		"ListA", "ListB", "ListC", "ListD", "ListE", "ListF"
	};
	protected MenuScene m_manager;
	protected List<IResTouchButton> m_button = new List<IResTouchButton>();
	protected List<Callback> m_calls = new List<Callback>();
	/// <summary>
	/// Deferred action built on touch-up and run once m_select finishes; it is cleared together
	/// with m_select.
	/// </summary>
	protected Callback2 m_callback2;
	protected IResTouchButton m_return = new IResTouchButton();
	
	protected GuideObject m_guide;
	protected Callback m_callback;
	
	protected SpriteAnimeObject m_ber = new SpriteAnimeObject();
	protected SpriteAnimeObject m_berText = new SpriteAnimeObject();
	
	/// <summary>
	/// Non-null only between a touch-up and the end of its animation, and its presence blocks all
	/// input.
	/// </summary>
	protected SpriteAnimeObject m_select;
	
	
	
	
	public ListCallWindow(MenuScene manager,Callback callback)
	{
		m_manager = manager;
		m_callback = callback;
	}
	public override bool isDrawGuide()
	{
		return false;
	}
	public override void init()
	{
		for(int i=0;i<6;i++)
		{
			SpriteAnimeObject s = new SpriteAnimeObject();
			s.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/hensei.bytes");
			switch(i)
			{
			case 0:
				s.ChangeSeq(6);
				break;
			case 1:
				s.ChangeSeq(8);
				break;
			case 2:
				s.ChangeSeq(9);
				break;
			case 3:
				s.ChangeSeq(10);
				break;
			case 4:
				s.ChangeSeq(11);
				break;
			case 5:
				s.ChangeSeq(12);
				break;
			}
			
			IResTouchButton b = new IResTouchButton();
			b.Width= 235;
			b.Height =90;
			b.TextColor = Color.black;
			b.Text = TEXT[i];
			// Two columns 300 apart and rows 100 apart; for example, i=3 gives (350,220) and i=4
			// gives (50,320). For i=0, i/2 is already 0, so the special case yields the same 120.
			b.Pos.Set(50+i%2*300,120+((i==0)?0:i/2*100),0);
			b.setSpriteAnime(s,0,0,false,false);
			b.noTouchIndex=6;
			b.onTouchIndex=6;
			m_button.Add(b);
		}
		
		m_guide = GuideObject.createObject("保存した部隊を呼び出します。",610);
		m_guide.m_pos .set(0,60,0);
		
		m_return.Width = 80;
		m_return.Height =80;
		m_return.Pos.Set(630,380,0);
		
		SpriteAnimeObject sp = new SpriteAnimeObject();
		sp.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo2.bytes");
		sp.ChangeSeq(4);
		m_return.setSpriteAnime(sp,0,0,false,false); 
		
		m_return.onTouchIndex =5;
		m_return.noTouchIndex=4;
		m_return.m_touchSe =3;
		
		
		
		m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");
		// m_berText is copied from m_ber instead of loading the file again, then each picks its
		// own sequence.
		m_berText.copy(m_ber);
		
		m_ber.ChangeSeq(0);
		m_berText.ChangeSeq(17);
		m_ber.m_pos.Set(0,0,-1);
		m_berText.m_pos.Set(0,0,-1);
		m_ber.Update();
		m_berText.Update();
	}
	
	public override void main(IResInput input)
	{
		if(m_guide!=null)
		{
			m_guide.main();
		}
		if(m_select!=null)
		{
			m_select.Update();
			if(m_select.isEnd())
			{
				// Runs the stored action first, then clears both fields so that input is handled
				// again from the next frame.
				m_callback2();
				m_callback2=null;
				m_select=null;
			}
			return;
		}
		
		for(int i=0 ;i<m_button.Count ;i++)
		{
			if(m_button[i].isTouchUp(input))
			{
				// The lambda reads i only when it runs later; it still holds the touched index
				// because the return below leaves the loop before i changes.
				m_callback2 =()=>
				{
					if(m_callback!=null)
					{
						switch(i)
						{
						case 0:
							m_callback("ListA",0);
							break;
						case 1:
							m_callback("ListB",1);
							break;
						case 2:
							m_callback("ListC",2);
							break;
						case 3:
							m_callback("ListD",3);
							break;
						case 4:
							m_callback("ListE",4);
							break;
						case 5:
							m_callback("ListF",5);
							break;
						default:
							m_callback("ListG",0);
							break;
						}
						
					}
					// Pops the scene even when m_callback is null.
					m_manager.popScene();
				};
				m_select = new SpriteAnimeObject();
				m_select.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/hensei.bytes");
				m_select.ChangeSeq(14);
				// Placed at the touched button's position, with z one less.
				m_select.m_pos .Set(m_button[i].Pos.x,m_button[i].Pos.y,m_button[i].Pos.z-1);
				m_select.Update();
				
				
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
				return;
			}
		}
		
		// Reached only when no slot was touched this frame.
		if(m_return.isTouchUp(input)||input.isBackKey())
		{
			m_manager.popScene();
		}
	}
	public override void draw()
	{
		// The full 720x480 background is drawn first, and m_select is drawn last so it sits over
		// the buttons.
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH+"bg/bg_hensei.png",0,0,720,480,0,Matrix44.identity(), 1,1,1,1,0,0,1,1);
		
		if(m_guide!=null)
		{
			m_guide.draw();
		}
		
		m_ber.Draw();
		m_berText.Draw();
		
		m_return.draw();
		
		foreach(IResTouchButton b in m_button)
		{
			b.draw();
		}
		
		if(m_select!=null)
		{
			m_select.Draw();
		}
		
	}
}
