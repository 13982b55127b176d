/*
 * Tracks a two-finger shutter gesture. Each touch is mapped into window coordinates, and a new
 * finger takes slot 1 or 2 depending on which side of m_point it lands along m_dir1. Each slot's
 * drag from its touch-down point along its direction becomes that side's shutter offset, and the
 * offset decays once the finger is released. onGuimain steps through mode 0 (tracking), mode 1
 * (both sides pulled far enough, offsets keep growing) and mode 2 (finished), and it returns true
 * from completion onward.
 */
using UnityEngine;
using IRes.Math;
using Vector2 = UnityEngine.Vector2;

public class MultiTouchShutter {

	private int mode=0;
	
	private static int _createflag = 0;
	private static int _param = 0;
	public static int createflag {
		get {
			// The value is stored XOR-masked with _param, and XOR-ing again gives back what was
			// set. For example, setting 5 with _param 3 stores 6, and reading gives 6^3 = 5.
			return _createflag ^ _param;
		}
		set {
			// Each assignment draws a new mask, so the stored bits change even when the same value
			// is set again.
			_param = GameParameter.getRandum (int.MaxValue);
			_createflag = value ^ _param;
		}
	}

	public static MultiTouchShutter createObject(float dir,int l1,int l2,float width,float height,float x,float y) {
		return null;
	}

	private Vector2 m_pos_befoer1=new Vector2 ();
	private Vector2 m_pos_befoer2=new Vector2 ();
	private Vector2 m_point=new Vector2 ();
	private Vector2 m_dir1=new Vector2 ();
	private Vector2 m_dir2=new Vector2 ();
	private float m_shutter_offset1;
	private float m_shutter_offset2;
	private float m_dir;
	private float width;
	private float height;
	private float anim_time=-9;
	private int m_fingerID1 = -1;
	private int m_fingerID2 = -1;
	private int offsetlevel1=120;
	private int offsetlevel2=120;

	public int getTouchIndex(Vector2 p) 
	{
		
		Vector2 v = p - m_point;
		
		// The sign of the projection onto m_dir1 picks the side. A point exactly on the dividing
		// line gives 0, which is no slot.
		float ofs = Vector2.Dot (m_dir1, v);
		
		if (ofs > 0) {
			return 1;
		} else if(ofs < 0) {
			return 2;
		}
		
		return 0;
	}

	public int isFingerID(int id) {
		
		// Slot 1 is checked first, so an id held in both slots reports 1.
		if (m_fingerID1 == id) {
			return 1;
		}
		if (m_fingerID2 == id) {
			return 2;
		}
		
		return 0;
	}
	
	public bool isUseFinger(int id) {
		if (id == 1) {
			if (m_fingerID1 > -1) {
				return true;
			}
		} else if (id == 2) {
			if (m_fingerID2 > -1) {
				return true;
			}
		}
		
		return false;
	}

	public bool onGuimain() {
		
		Input.multiTouchEnabled = true;
		
		if (mode == 0) {
			
			
			bool fix1 = false;
			bool fix2 = false;
			
			// anim_time runs from -9 up to 9 in steps of 0.1 and then wraps, which is about 180
			// calls per cycle.
			anim_time += 0.1f;
			if (anim_time >= 9) {
				anim_time=-9;
			}
			
			for (int i=0; i<Input.touchCount; ++i) {
				Touch t = Input.GetTouch(i);
				Vector2 p=t.position;
				
				// The offset and scale map screen pixels to window units. The y axis is flipped so
				// that WINDOW_HEIGHT is at the bottom of the screen.
				p.x-=IResSceneManager.offset_touchx;
				p.x*=IResSceneManager.x_par;
				
				p.y-=IResSceneManager.offset_touchy;
				p.y=IResSceneManager.WINDOW_HEIGHT-p.y*IResSceneManager.y_par;
				
				if (isFingerID(t.fingerId)==1) {
					
					Vector2 v = p - m_pos_befoer1;
					float ofs = Vector2.Dot (m_dir1, v);
					// A tracked finger's offset is its travel from where it first touched,
					// projected on its slot direction and passed through Common.MAX with 0.
					m_shutter_offset1 = Common.MAX(0,ofs);
					fix1 = true;
					
				}
				else if(isFingerID(t.fingerId)==2) {
					
					Vector2 v = p - m_pos_befoer2;
					float ofs = Vector2.Dot (m_dir2, v);
					m_shutter_offset2 = Common.MAX(0,ofs);
					fix2 = true;
					
				}
				else if(isFingerID(t.fingerId)==0) {
					
					
					int no = getTouchIndex(p);
					
					// A new finger landing on a side whose slot is already held is ignored for
					// this frame.
					if (isUseFinger(no)) {
						continue;
					}
					else if (no == 1) {
						
						m_fingerID1 = t.fingerId;
						m_pos_befoer1 = p;
						m_shutter_offset1 = 0;
						fix1 = true;
					}
					else if (no == 2) {
						
						m_fingerID2 = t.fingerId;
						m_pos_befoer2 = p;
						m_shutter_offset2 = 0;
						fix2 = true;
					}
				}
			}
			// A side with no finger this frame frees its slot and shrinks its offset by 10% per
			// call, for example 100, 90, 81, and so on. The offset is set to 0 once its Common.ABS
			// is under 1.
			if (!fix1) {
				
				m_fingerID1=-1;
				m_shutter_offset1*=0.9f;
				
				if (Common.ABS(m_shutter_offset1)<1) {
					m_shutter_offset1 = 0;
				}
			}
			
			if (!fix2) {
				
				m_fingerID2=-1;
				m_shutter_offset2*=0.9f;
				
				if (Common.ABS(m_shutter_offset2)<1) {
					m_shutter_offset2 = 0;
				}
			}
			
			// Both offsets are compared with offsetlevel1 (120), and both fingers must still be
			// down.
			if (fix1 && fix2 && offsetlevel1 < Common.ABS(m_shutter_offset1) && offsetlevel1 < Common.ABS(m_shutter_offset2)) {
				
				mode=1;
				
			}
			
		} else if (mode == 1) {
			
			if (Common.ABS(m_shutter_offset1) > height && Common.ABS(m_shutter_offset2) > height) {
				
					// Completion waits until every touch is lifted, even after both offsets pass
					// height.
					if (Input.touchCount <= 0) {
						
						Input.multiTouchEnabled = false;
						mode = 2;
						return true;
					}
			}
			else {
				
				// Each call grows the offsets by 2%, for example 130 to 132.6, until both exceed
				// height.
				m_shutter_offset1 *= 1.02f;
				m_shutter_offset2 *= 1.02f;
			}
		} else if (mode == 2) {
			
			Input.multiTouchEnabled = false;
			return true;
		}
		return false;
	}

	public void draw() {
	}
}
