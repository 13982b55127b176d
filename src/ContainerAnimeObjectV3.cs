/*
 * Plays the pickup animation of a collected container. The sprite bounces, then flies along a
 * Bezier curve through three control points toward setpos/setposy while it spins and trails
 * particles. It then turns into a flash animation drawn additively. The owner calls main once per
 * frame, sets setpos/setposy before the flight starts, and may set m_callback, which runs once at
 * the first flash frame. isEnd turns true when the flash animation finishes, and after that main
 * does nothing.
 */
using UnityEngine;
using System;
using IRes;
using IRes.Math;
using Vector2 = UnityEngine.Vector2;

public class ContainerAnimeObjectV3
{
	public delegate void callback();
	public callback m_callback;
	private SpriteAnimeParticle m_particle;
	private SpriteAnimeObject m_anim;
	private SpriteAnimeObject m_flash;
	private Vector2 p1, p2, p3;
	private float p = 0;
	private float time = 40;
	private float add = -8.0f;
	private float addSpeed = 0.008f;
	private float scale = 1;
	private float alpha = 0.8f;
	private int wait = 0;
	private bool mode = false;
	private bool end = false;
	public float setpos;
	public float setposy;
	private bool endAnim = false;
	private bool anime_mode = false;
	private callback waitCall;
	public ContainerAnimeObjectV3 ()
	{
	}
	
	/// <summary>
	/// The given anim is reused: it is moved to pos and then gets the type-specific file. The
	/// control points start as pos, (360, pos.y) and (360, 450), and main replaces them before the
	/// flight. The particle emitter starts at the sprite and loses speed, scale and alpha over
	/// time.
	/// </summary>
	public static ContainerAnimeObjectV3 createObject(SpriteAnimeObject anim, Vector2 pos, ContainerObjectV3.TYPE type)
	{
		ContainerAnimeObjectV3 temp = new ContainerAnimeObjectV3 ();
		temp.m_anim = anim;
		temp.m_anim.m_pos.Set (pos.x, pos.y, 0);
		temp.p1.Set (pos.x,pos.y);
		temp.p2.Set(360, pos.y);
		temp.p3.Set (360,450);
		temp.m_anim.Update ();
		temp.m_flash = new SpriteAnimeObject ();
		temp.m_flash.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/res_fl.bytes");
		temp.m_flash.ChangeSeq (0);
		temp.m_flash.m_pos.Set (pos.x, pos.y, 0);
		temp.m_flash.m_scale.Set (0.5f, 0.5f, 1);
		switch (type) {
		case ContainerObjectV3.TYPE.SILVER:
			temp.m_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container01_a.bytes");
			break;
		case ContainerObjectV3.TYPE.GOLD:
			temp.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container02_a.bytes");
			break;
		case ContainerObjectV3.TYPE.HARO:
			temp.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container03_a.bytes");
			break;
		case ContainerObjectV3.TYPE.HARORAINBOW:
			temp.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container04_a.bytes");
			break;
		}
		SpriteAnimeObject anim2 = new SpriteAnimeObject ();
		anim2.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container05_a.bytes");
		temp.m_particle = SpriteAnimeParticle.createObject (anim2, 0,100, 0.6f, 60f, new Vector2 (1.0f, 0), new Vector2 (temp.m_anim.m_pos.x, temp.m_anim.m_pos.y), 60);
		temp.m_particle.setSpeedState (5, -0.01f,0);
		temp.m_particle.setScaleState (0.5f, -0.01f,0);
		temp.m_particle.setColorAState (1.0f,0f,-0.01f);
		return temp;
	}
	
	public void main()
	{
		if (end) {
			return;
		}
		// A pending wait counts down. When it reaches 0, waitCall runs once and is cleared. No
		// animation runs during these frames.
		if (wait > 0) {
			wait --;
			if(wait <= 0)
			{
				waitCall();
				waitCall = null;
			}
			return;
		}
		if (endAnim) {
			m_particle.main();
			if (m_anim.isEnd ()) {
				end = true;
			}
			m_anim.m_scale.Set (0.3f,0.3f,1f);
			m_anim.Update();
			if(m_callback != null)
			{
				m_callback ();
				m_callback = null;
			}
			return;
		}
		if(mode)
		{
			// At p = 1 the flight ends: the RGB drops to half, emission stops and m_anim reloads
			// the flash file for the final stage.
			if( p >= 1.0f)
			{
				m_anim.color.R = 0.5f;
				m_anim.color.G = 0.5f;
				m_anim.color.B = 0.5f;
				alpha = m_anim.color.A;
				endAnim = true;
				m_particle.stop = true;
				m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/res_fl.bytes");
				m_anim.ChangeSeq(0);
				return;
			}
			// p grows by addSpeed, which itself grows 5% each frame (0.008, 0.0084, 0.00882...),
			// so the flight speeds up. p is clamped at 1.
			p = IRes.Math.Common.CLAMP(1.0f,0,p + addSpeed);
			addSpeed *= 1.05f;
			Vector2 bp = Geometry2D.bezierCurve(p,new Vector2[]{p1,p2,p3});
			// v points from the new point back to the old one, opposite the motion, so the
			// particles stream out behind the sprite.
			Vector2 v = new Vector2(m_anim.m_pos.x-bp.x, m_anim.m_pos.y-bp.y);
			m_anim.m_pos.Set(bp.x,bp.y,0);
			m_particle.base_angle = v.normalized;
			m_particle.main();
			// The sprite makes one full turn as p goes from 0 to 1.
			m_anim.m_dir.Set (0,0, Common.GET_RADIAN(p*360));
		}
		else
		{
			// In the bounce, add goes from -8 to 8 in steps of 0.4, about 40 frames. y = p1.y +
			// add² - 64 gives p1.y at add = -8, p1.y - 64 at add = 0, and p1.y again at add = 8.
			if(add >= 8 )
			{
				p1.y = m_anim.m_pos.y;
				p2.y = m_anim.m_pos.y;
				p3.x = setpos;
				p3.y = setposy;
				// The middle control point goes to x 720 when the sprite is right of 360 and to x
				// 0 otherwise, so the curve first swings outward on its own side.
				if(m_anim.m_pos.x > 360)
				{
					p2.x = 0+720;
				}
				else
				{
					p2.x = 0-0;
				}
				// The flight starts after 18 frames. Then m_anim switches to the container05
				// animation.
				wait = 18;
				waitCall = delegate
				{
					m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container05_a.bytes");
					m_anim.ChangeSeq(0);
				};

				mode = true;
				return;
			}
			add += (add > 0) ? 0.4f : 0.4f;
			m_anim.m_pos.y = p1.y + (add * add) -64;
		}
		m_flash.Update ();
		// Alpha falls from 1 at p = 0 to 0.5 at p = 1.
		m_anim.color.A = 1 - (p * 0.5f);
		m_anim.Update ();
		m_particle.p.x = m_anim.m_pos.x;
		m_particle.p.y = m_anim.m_pos.y;
	}
	
	public void draw()
	{
		if(endAnim)
		{
			// Additive blending is used only in the flash stage and is switched off again after
			// drawing.
			IRes2DManager.setAddEnable(true);
		}
		m_anim.Draw ();
		m_particle.draw();
		m_flash.Draw();
		if(endAnim)
		{
			IRes2DManager.setAddEnable(false);
		}
	}
	
	public bool isEnd()
	{
		return end;
	}
}
