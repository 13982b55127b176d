/*
 * A selection marker drawn over a unit. On the first update it plays a sound effect, then it
 * shrinks from scale 3 by 0.5 per update down to 1, after which it spins 4 degrees per update.
 * Draw does nothing while m_hide is set, which it is by default, and init does not clear it.
 */
using UnityEngine;

using IRes;
using IRes.Math;
using UnityEngine.UI;

public class UnitSelectObject {
	public UnitSelectObject() {
		init();
	}
	public void init() {
		scale = 3;
		dir = 0;
		m_se = false;
	}
	
	public void update(float x,float y) {
		if(!m_se) {
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(41), 0);
			m_se = true;
		}
		if(scale > 1) {
			scale = Common.MAX(1 ,scale - 0.5f);
		} else {
			dir += 4;
			if(dir >= 360) {
				dir -= 360;
			}
		}
		m_x = x;
		m_y = y;
	}

	public void draw() {
		if(m_hide) {
			return;
		}
		// The marker is scaled by base_scale times 1.2 times the shrink scale, then rotated and
		// moved to the position from the last update.
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/select.png",-1,-1,1,1,0,
				Matrix44.createScale(base_scale*1.20f*scale,base_scale*1.20f*scale,1)*Matrix44.createRotationZDeg(dir)*
			Matrix44.createTranslate(m_x,m_y,0),1,1,1,1,0,0,1,1);						
	}
	
	private float dir;
	private float scale = 1;
	private float m_x;
	private float m_y;
	public float base_scale;
	public bool m_hide = true;
	
	public bool m_se;
}
