/*
 * Implements a scrollable, clipped window frame for a 2D UI. The frame holds window objects kept
 * in descending priority order, plus nested sub-frames, and each call to main or main_loop routes
 * one input event through them. That routing runs in this order: rebuild the scroll-bar hit areas
 * if the layout changed, handle a long-press drag on a scroll bar, hit-test a fresh touch, pass
 * the event to the objects and then the sub-frames, and finally let the frame drag-scroll itself
 * or continue a flick with inertia. Each step returns INPUTBREAK to consume the event or
 * INPUTCONTINUE to let the caller offer it elsewhere. The draw method clips to the frame, offsets
 * object drawing by m_pos minus m_scroll, and restores the shared 2D drawing state before it
 * returns.
 */
using UnityEngine;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class IResWindowFrame {
	public string m_tag = string.Empty;
	public IResAnimObjManager m_animManager = new IResAnimObjManager();
	public int m_frameID;//フレーム固有id
	public List<IResWindowObjectBase> m_objects = new List<IResWindowObjectBase>();//表示するオブジェクトリスト
	//表示サイズ
	private float m_width = 100;
	private float m_widthMax = 200;
	private float m_height = 100;
	private float m_heightMax = 200;
	//抽出サイズ
	public Vector3 m_pos = new Vector3();//ウィンドウの開始位置
	/// <summary>
	/// Content offset inside the frame, kept in 0..(max - visible) on each axis. Drawing subtracts
	/// it from m_pos, and input adds it to the touch offset.
	/// </summary>
	public Vector3 m_scroll = new Vector3();
	public Color m_frameColor = new Color(0.4f,0.4f,0.4f,1);//枠の背景色 

	/// <summary>
	/// Counts MOVE events during a frame drag so that the release can average the flick speed over
	/// them.
	/// </summary>
	private int m_swaipe_time;
	private bool m_auto_scroll = false;
	/// <summary>
	/// m_befor is where the current drag started and m_after is the last drag position, both in
	/// frame-local coordinates (touch position plus touch offset).
	/// </summary>
	private Vector2 m_befor = new Vector2(0,0);
	private Vector2 m_after = new Vector2(0,0);
	//オート用パラメーター
	private Vector2 m_speed = new Vector2(0,0);
	/// <summary>
	/// Set when a touch inside the frame was not taken by any object or sub-frame, so later MOVE
	/// and UP events scroll this frame.
	/// </summary>
	public bool m_touchLock = false;
	//スクロールバーフラグ
	public bool drawScrollBerWidth = true;
	public bool drawScrollBerHeight = true;
	private Vector3 m_drawPos = new Vector3();//描画位置計算用
	public static float SCROLL_PARAM_X = 0.75f;
	public static float SCROLL_PARAM_Y = 0.75f;
	public static float SCROLL_STOP_PARAM = 1.0f;
	public static float SCROLL_START_PARAM = 2.0f;

	//親フレーム参照
	private IResWindowFrame m_manager;
	/// <summary>
	/// Child frames; they receive input only after none of this frame's objects consumed it.
	/// </summary>
	private List<IResWindowFrame> m_subFrame = new List<IResWindowFrame>();

	//背景画像描画フラグ
	public bool drawBackSprite = true;
	//各種プロパティ定義===
	public float Width {
		get { return m_width; }
		// Clamped into 0..m_widthMax; with m_widthMax 200, assigning 250 stores 200 and assigning
		// -5 stores 0.
		set { m_width = Common.CLAMP (m_widthMax, 0, value); }
	}
	public float WidthMax {
		get { return m_widthMax; }
		// Never set below the current visible width, so shrinking the content cannot leave a
		// negative scroll range.
		set { m_widthMax = Common.MAX (m_width, value); }
	}
	public float Height {
		get { return m_height; }
		set { m_height = Common.CLAMP (m_heightMax, 0, value); }
	}
	public float HeightMax {
		get { return m_heightMax; }
		set { m_heightMax = Common.MAX (m_height, value); }
	}
	//==========
	public IResWindowFrame(){
		// Each frame gets the next sequential id and a default tag built from it, such as
		// "Frame3".
		m_frameID = getNextID ();
		m_tag = "Frame" + m_frameID;
	}

	//表示ウインドウサイズの自動更新
	Vector2 m_deceleration = new Vector2(0,0);
	/// <summary>
	/// Snapshot of position, size and bar flags from the last rebuild; CheckResize compares against
	/// it to skip work when nothing changed.
	/// </summary>
	public Vector2 m_re_pos = new Vector2(0,0);
	public float m_re_width = 0;
	public float m_re_hight = 0;
	public bool m_re_drawbar_width;
	public bool m_re_drawbar_height;
	/// <summary>
	/// Rebuilds the scroll-bar touch areas only when position, size or a bar flag differs from the
	/// snapshot. Hiding a bar also ends any drag on it.
	/// </summary>
	public void CheckResize(){
		if(m_re_width!=m_width || m_re_drawbar_width!=drawScrollBerWidth || m_re_pos.x!=m_pos.x ||
		   m_re_hight!=m_height ||m_re_drawbar_height!=drawScrollBerHeight || m_re_pos.y!=m_pos.y){
			if(drawScrollBerHeight){
				float x = m_pos.x;
				// Vertical bar area: a 20-wide rectangle at the right edge, 10 taller when the
				// horizontal bar is also shown. For example, width 100 and height 80 with both
				// bars gives a 20x90 area starting at (x+100, y).
				m_bartouch_y = new IRes_UnityTouchState(new Vector3(x+m_width,m_pos.y,0),new Vector3(1,1,1),0,new Vector2(10,(m_height+(drawScrollBerWidth ?10: 0))/2),-1,new Vector2[]{new Vector2(0,0),new Vector2(0,m_height+(drawScrollBerWidth ?10: 0)),new Vector2(20,m_height+(drawScrollBerWidth ?10: 0)),new Vector2(20,0)});
			}else{
				m_bartouch_y = null;
				m_swipe_scroll_y = false;
			}
			if(drawScrollBerWidth){
				m_bartouch_x = new IRes_UnityTouchState(new Vector3(m_pos.x,m_pos.y+m_height,0),new Vector3(1,1,1),0,new Vector2((m_width+(drawScrollBerHeight ?10: 0))/2,10),-1,new Vector2[]{new Vector2(0,0),new Vector2(0,20),new Vector2(m_width+(drawScrollBerHeight ?10: 0),20),new Vector2(m_width+(drawScrollBerHeight ?10: 0),0)});
			}else{
				m_bartouch_x = null;
				m_swipe_scroll_x = false;
			}
			// The snapshot is stored after the rebuild so that later calls with unchanged layout
			// reuse the same touch areas.
			m_re_width = m_width;
			m_re_drawbar_width = drawScrollBerWidth;
			m_re_pos.x = m_pos.x;
			m_re_hight =  m_height;
			m_re_drawbar_height = drawScrollBerHeight;
			m_re_pos.y =m_pos.y;
		}
	}
	//周辺frameの位置を適正化
	private class Rect{
		public float l,r;
		public float t,b;
	}
	/// <summary>
	/// Computes the frame's rectangle clipped to its parent's rectangle, recursing up the parent
	/// chain. For example, a parent spanning x 0..100 and a child at x 80 with width 50 gives l=80,
	/// r=100.
	/// </summary>
	private static Rect getRect(IResWindowFrame f){
		Rect r = new Rect();
		Vector3 p = f.m_pos;
		if(f.m_manager != null){
			Rect ra = getRect(f.m_manager);
			r.l = Common.CLAMP(ra.r,ra.l,p.x);
			r.t = Common.CLAMP(ra.b,ra.t,p.y);
			r.r = Common.CLAMP(ra.r,ra.l,p.x+f.m_width);
			r.b = Common.CLAMP(ra.b,ra.t,p.y+f.m_height);
			return r;
		}
		r.l = p.x;
		r.t = p.y;
		r.r = p.x+f.m_width;
		r.b = p.y+f.m_height;
		return r;
	}


	//フレームid生成用
	private static int getNextID(){
		if(int.MaxValue <= m_idOffset){m_idOffset = 0;}
		m_idOffset++;
		return m_idOffset-1;
	}
	private static int m_idOffset = 0;//id管理用

	//設定===
	public void setWindowSize(float drawwidth,float drawheight,float maxwidth,float maxheight){
		m_widthMax = Common.MAX(drawwidth,maxwidth);
		m_heightMax = Common.MAX(drawheight,maxheight);
		m_width = Common.CLAMP(m_widthMax,0,drawwidth);
		m_height = Common.CLAMP(m_heightMax,0,drawheight);
	}
	/// <summary>
	/// Links the child back to this frame so getRect can clip against it.
	/// </summary>
	public void addSubFrame(IResWindowFrame f){
		m_subFrame.Add (f);
		f.m_manager = this;
	}
	public void removeFrame(IResWindowFrame f){
		m_subFrame.Remove (f);
	}
	/// <summary>
	/// Orders objects by descending getPriority, so higher priorities get main and touchMain first
	/// and are drawn first. List.Sort is not stable, so objects with equal priority may swap
	/// places.
	/// </summary>
	public void sort(){
		m_objects.Sort ((p1,p2)=>{
			if(p1.getPriority() > p2.getPriority()){return -1;}
			if(p1.getPriority() < p2.getPriority()){return 1;}
			return 0;
		});
	}
	//--
	public IRes_UnityTouchState m_bartouch_x;
	public IRes_UnityTouchState m_bartouch_y;
	public bool m_re_init = true;
	/// <summary>
	/// True while the vertical scroll bar is being dragged; m_swipe_scroll_x is the horizontal
	/// counterpart.
	/// </summary>
	public bool m_swipe_scroll_y;
	public bool m_swipe_scroll_x;
	//フレーム内処理
	public int main(IResInput input){
		CheckResize ();
		// A bar drag starts after a long touch (1.0f) on the bar, ends when the touch leaves the
		// bar or is released, and consumes every event in between.
		if(m_bartouch_y != null){
			if(!m_swipe_scroll_y){
				if(m_bartouch_y.isLongTouch(input,1.0f)){
					m_swipe_scroll_y = true;
					return IResConstant.INPUTBREAK;
				}
			}else{
				if(!m_bartouch_y.isTouch(input)){
					m_swipe_scroll_y = false;
					return IResConstant.INPUTBREAK;
				}
				if(input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE && m_swipe_scroll_y){
					// Maps the touch position along the bar to a scroll position. For example,
					// heightMax 300, height 100 and a visible horizontal bar give a bar length of
					// 110; a touch 55 below the top yields 200*(55/110) = 100.
					float f = m_heightMax - m_height;
					Vector2 s = input.getTouchPos();
					m_scroll.y =  f*((s.y-m_pos.y)/(m_height+(drawScrollBerWidth ?10: 0)));
					m_scroll.y = Common.CLAMP(m_heightMax-m_height,0,m_scroll.y);
					return IResConstant.INPUTBREAK;
				}else if(input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && m_swipe_scroll_y){
					m_swipe_scroll_y = false;
					return IResConstant.INPUTBREAK;
				}
			}
		}
		if(m_bartouch_x != null){
			if(!m_swipe_scroll_x){
				if(m_bartouch_x.isLongTouch(input,1.0f)){
					m_swipe_scroll_x = true;
					return IResConstant.INPUTBREAK;
				}
			}else{
				if(!m_bartouch_x.isTouch(input)){
					m_swipe_scroll_x = false;
					return IResConstant.INPUTBREAK;
				}
				if(input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE && m_swipe_scroll_x){
					float f = m_widthMax - m_width;
					Vector2 s = input.getTouchPos();
					m_scroll.x =  f*((s.x-m_pos.x)/(m_width+(drawScrollBerHeight ?10: 0)));
					m_scroll.x = Common.CLAMP(m_widthMax-m_width,0,m_scroll.x);
					return IResConstant.INPUTBREAK;
				}else if(input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && m_swipe_scroll_x){
					m_swipe_scroll_x = false;
					return IResConstant.INPUTBREAK;
				}
			}
		}
		IResInput _input = input;
		// A new touch always cancels inertia and any previous drag, whether or not it lands inside
		// the frame.
		if(input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH){
			m_befor = new UnityEngine.Vector2(0,0);
			m_after = new UnityEngine.Vector2(0,0);
			m_speed = new UnityEngine.Vector2(0,0);
			m_auto_scroll = false;
			m_swaipe_time = 0;
			m_touchLock = false;
			// A touch outside the visible rectangle returns INPUTCONTINUE at once, so the objects
			// and sub-frames never see it.
			if(input.m_touchPos.x > m_pos.x+m_width || input.m_touchPos.x < m_pos.x){
				_input = new IResInput();
				return IResConstant.INPUTCONTINUE;
			}
			if(input.m_touchPos.y > m_pos.y+m_height || input.m_touchPos.y < m_pos.y){
				_input = new IResInput();
				return IResConstant.INPUTCONTINUE;
			}
		}
		// Converts screen coordinates to content coordinates for the objects. With pos (50,20),
		// scroll (0,30) and a touch at (60,25), the objects see (60-50+0, 25-20+30) = (10,35).
		_input.m_touchOffset.Set(-m_pos.x+m_scroll.x,-m_pos.y+m_scroll.y);
		// Each drawn object's main runs in priority order until one returns INPUTBREAK; touchMain
		// is then offered in a separate pass.
		foreach(IResWindowObjectBase o in m_objects){
			if(!o.isDraw){continue;}
			if(o.main() == IResConstant.INPUTBREAK){break;}
		}
		foreach(IResWindowObjectBase o in m_objects){
			if(!o.isDraw){continue;}
			// The first object to consume the touch ends the call, and the offset is cleared so
			// the caller's input is back in screen coordinates.
			if(o.touchMain(_input) == IResConstant.INPUTBREAK){
                input.m_touchOffset.Set(0,0);
                return IResConstant.INPUTBREAK;
			}
		}
		// The offset is cleared before the sub-frames run, because each one adds its own offset
		// from screen coordinates.
		_input.m_touchOffset.Set(0,0);
		// Any sub-frame result other than INPUTCONTINUE is reported upward as INPUTBREAK.
		foreach(IResWindowFrame f in m_subFrame){
			int re = f.main(_input);
			if(re != IResConstant.INPUTCONTINUE){
				return IResConstant.INPUTBREAK;
			}
		}
		// No child took the touch, so the frame claims it for drag-scrolling and records the start
		// point.
		if(_input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH){
			m_touchLock = true;
			m_auto_scroll = false;
			m_befor = input.m_touchPos+input.m_touchOffset;
			m_after = input.m_touchPos+input.m_touchOffset;
			m_speed = new UnityEngine.Vector2(0,0);
			m_swaipe_time = 0;
			return IResConstant.INPUTBREAK;
		}else{
			// Inertia: each call moves the scroll by m_speed, and each speed component is stepped
			// toward zero by 1/60 of its release value. For example, a release speed of 30 drops
			// by 0.5 per call and stops after about 60 calls unless an edge stops it first.
			if(m_auto_scroll){
				m_scroll.x = Common.CLAMP(m_widthMax-m_width,0,m_scroll.x - m_speed.x);
				if(m_scroll.x > m_widthMax-m_width || m_scroll.x <= 0){
					m_speed.x = 0;
				}
				m_scroll.y = Common.CLAMP(m_heightMax-m_height,0,m_scroll.y - m_speed.y);
				if(m_scroll.y > m_heightMax-m_height || m_scroll.y <= 0){
					m_speed.y = 0;
				}
				m_speed.x = (m_speed.x > 0)?
					Common.CLAMP(m_speed.x ,0,m_speed.x - m_deceleration.x):
					Common.CLAMP(0,m_speed.x,m_speed.x - m_deceleration.x);
				m_speed.y = (m_speed.y > 0)?
					Common.CLAMP(m_speed.y ,0,m_speed.y - m_deceleration.y):
					Common.CLAMP(0,m_speed.y,m_speed.y - m_deceleration.y);
				if(m_speed.x == 0 && m_speed.y == 0){
					m_auto_scroll = false;
					m_speed = new Vector2(0,0);
				}
			}else{
				// Dragging moves the content twice the finger's movement, in the opposite
				// direction. A finger moving up 5 raises scroll.y by 10; the vertical axis is
				// skipped while m_scroll_lock_y is set.
				if(_input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE && m_touchLock){
					Vector2 m_move = input.m_touchPos+input.m_touchOffset;
					m_scroll.x = Common.CLAMP(m_widthMax-m_width,0,m_scroll.x - 2f*(m_move.x - m_after.x));
					if(!m_scroll_lock_y){
						m_scroll.y = Common.CLAMP(m_heightMax-m_height,0,m_scroll.y - 2f*(m_move.y - m_after.y));
					}
					m_after = input.m_touchPos+input.m_touchOffset;
					m_swaipe_time ++;
					return IResConstant.INPUTBREAK;
				}else if(_input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && m_touchLock){
					m_after = input.m_touchPos+input.m_touchOffset;
					Vector2 m_move = m_after - m_befor;
					if(m_swaipe_time>0){
						m_speed = (m_after - m_befor)/m_swaipe_time;
						m_speed.x = (m_speed.x > 0)? Common.CLAMP(70,0,m_speed.x): Common.CLAMP(0,-70,m_speed.x);
						m_speed.y = (m_speed.y > 0)? Common.CLAMP(70,0,m_speed.y): Common.CLAMP(0,-70,m_speed.y);
						m_deceleration.x = m_speed.x / 60.0f;
						m_deceleration.y = m_speed.y / 60.0f;
						if(Common.ABS(m_speed.x) > 10f || Common.ABS(m_speed.y) > 10f){
							m_auto_scroll = true;
						}else{
							m_speed = new Vector2(0,0);
							m_touchLock = false;
						}
					}else{
						m_speed = new Vector2(0,0);
						m_touchLock = false;
					}
					m_swaipe_time = 0;
					m_befor = input.m_touchPos+input.m_touchOffset;
					m_after = input.m_touchPos+input.m_touchOffset;
					return IResConstant.INPUTCONTINUE;
				}
			}
		}
		return IResConstant.INPUTCONTINUE;
	}
	//連続スクロールを行いたい場合の関数
	//入力先端まで他方向にスクロールしたらfastへジャンプして連続スクロール
	//入力終端まで他方向にスクロールしたらendへジャンプして連続スクロール
	public int main_loop(IResInput input,float fast=0,float end = 0){
		CheckResize ();
		if(m_bartouch_y != null){
			if(!m_swipe_scroll_y){
				if(m_bartouch_y.isLongTouch(input,1.0f)){
					m_swipe_scroll_y = true;
					return IResConstant.INPUTBREAK;
				}
			}else{
				if(!m_bartouch_y.isTouch(input)){
					m_swipe_scroll_y = false;
					return IResConstant.INPUTBREAK;
				}
				if(input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE && m_swipe_scroll_y){
					float f = m_heightMax - m_height;
					Vector2 s = input.getTouchPos();
					m_scroll.y =  f*((s.y-m_pos.y)/(m_height+(drawScrollBerWidth ?10: 0)));
					m_scroll.y = Common.CLAMP(m_heightMax-m_height,0,m_scroll.y);
					return IResConstant.INPUTBREAK;
				}else if(input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && m_swipe_scroll_y){
					m_swipe_scroll_y = false;
					return IResConstant.INPUTBREAK;
				}
			}
		}
		if(m_bartouch_x != null){
			if(!m_swipe_scroll_x){
				if(m_bartouch_x.isLongTouch(input,1.0f)){
					m_swipe_scroll_x = true;
					return IResConstant.INPUTBREAK;
				}
			}else{
				if(!m_bartouch_x.isTouch(input)){
					m_swipe_scroll_x = false;
					return IResConstant.INPUTBREAK;
				}
				if(input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE && m_swipe_scroll_x){
					float f = m_widthMax - m_width;
					Vector2 s = input.getTouchPos();
					m_scroll.x =  f*((s.x-m_pos.x)/(m_width+(drawScrollBerHeight ?10: 0)));
					m_scroll.x = Common.CLAMP(m_widthMax-m_width,0,m_scroll.x);
					return IResConstant.INPUTBREAK;
				}else if(input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && m_swipe_scroll_x){
					m_swipe_scroll_x = false;
					return IResConstant.INPUTBREAK;
				}
			}
		}
		IResInput _input = input;
		if(input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH){
			m_befor = new UnityEngine.Vector2(0,0);
			m_after = new UnityEngine.Vector2(0,0);
			m_speed = new UnityEngine.Vector2(0,0);
			m_auto_scroll = false;
			m_swaipe_time = 0;
			m_touchLock = false;
			if(input.m_touchPos.x > m_pos.x+m_width || input.m_touchPos.x < m_pos.x){
				_input = new IResInput();
				return IResConstant.INPUTCONTINUE;
			}
			if(input.m_touchPos.y > m_pos.y+m_height || input.m_touchPos.y < m_pos.y){
				_input = new IResInput();
				return IResConstant.INPUTCONTINUE;
			}
		}
		_input.m_touchOffset.Set(-m_pos.x+m_scroll.x,-m_pos.y+m_scroll.y);
		foreach(IResWindowObjectBase o in m_objects){
			if(!o.isDraw){continue;}
			if(o.main() == IResConstant.INPUTBREAK){break;}
		}
		foreach(IResWindowObjectBase o in m_objects){
			if(!o.isDraw){continue;}
			if(o.touchMain(_input) == IResConstant.INPUTBREAK){
				input.m_touchOffset.Set(0,0);
				return IResConstant.INPUTBREAK;
			}

		}
		_input.m_touchOffset.Set(0,0);
		foreach(IResWindowFrame f in m_subFrame){
			int re = f.main(_input);
			if(re != IResConstant.INPUTCONTINUE){
				return IResConstant.INPUTBREAK;
			}
		}
		if(_input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH){
			m_touchLock = true;
			m_auto_scroll = false;
			m_befor = input.m_touchPos+input.m_touchOffset;
			m_after = input.m_touchPos+input.m_touchOffset;
			m_speed = new UnityEngine.Vector2(0,0);
			m_swaipe_time = 0;
			return IResConstant.INPUTBREAK;
		}else{
			if(m_auto_scroll){
				m_scroll.x = Common.CLAMP(m_widthMax-m_width,0,m_scroll.x - m_speed.x);
				// With widthMax 1000, width 200, fast 100 and end 900, reaching 800 jumps to 100
				// and reaching 0 jumps to 700. The horizontal speed is not cleared here, so
				// inertia carries on past the wrap.
				if(m_widthMax-m_width == m_scroll.x){
					m_scroll.x = fast;
				}else if(m_scroll.x == 0){
					m_scroll.x = end-m_width;
				}
				m_scroll.y = Common.CLAMP(m_heightMax-m_height,0,m_scroll.y - m_speed.y);
				if(m_scroll.y > m_heightMax-m_height || m_scroll.y <= 0){
					m_speed.y = 0;
				}
				m_speed.x = (m_speed.x > 0)?
					Common.CLAMP(m_speed.x ,0,m_speed.x - m_deceleration.x):
					Common.CLAMP(0,m_speed.x,m_speed.x - m_deceleration.x);
				m_speed.y = (m_speed.y > 0)?
					Common.CLAMP(m_speed.y ,0,m_speed.y - m_deceleration.y):
					Common.CLAMP(0,m_speed.y,m_speed.y - m_deceleration.y);
				if(m_speed.x == 0 && m_speed.y == 0){
					m_auto_scroll = false;
					m_speed = new Vector2(0,0);
				}
			}else{
				if(_input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE && m_touchLock){
					Vector2 m_move = input.m_touchPos+input.m_touchOffset;
					m_scroll.x = Common.CLAMP(m_widthMax-m_width,0,m_scroll.x - 2f*(m_move.x - m_after.x));
					if(m_widthMax-m_width == m_scroll.x){
						m_scroll.x = fast;
					}else if(m_scroll.x == 0){
						m_scroll.x = end-m_width;
					}
					if(!m_scroll_lock_y){
						m_scroll.y = Common.CLAMP(m_heightMax-m_height,0,m_scroll.y - 2f*(m_move.y - m_after.y));
					}
					m_after = input.m_touchPos+input.m_touchOffset;
					m_swaipe_time ++;
					return IResConstant.INPUTBREAK;
				}else if(_input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && m_touchLock){
					m_after = input.m_touchPos+input.m_touchOffset;
					Vector2 m_move = m_after - m_befor;
					if(m_swaipe_time>0){
						m_speed = (m_after - m_befor)/m_swaipe_time;
						m_speed.x = (m_speed.x > 0)? Common.CLAMP(70,0,m_speed.x): Common.CLAMP(0,-70,m_speed.x);
						m_speed.y = (m_speed.y > 0)? Common.CLAMP(70,0,m_speed.y): Common.CLAMP(0,-70,m_speed.y);
						m_deceleration.x = m_speed.x / 60.0f;
						m_deceleration.y = m_speed.y / 60.0f;
						if(Common.ABS(m_speed.x) > 10f || Common.ABS(m_speed.y) > 10f){
							m_auto_scroll = true;
						}else{
							m_speed = new Vector2(0,0);
							m_touchLock = false;
						}
					}else{
						m_speed = new Vector2(0,0);
						m_touchLock = false;
					}
					m_swaipe_time = 0;
					m_befor = input.m_touchPos+input.m_touchOffset;
					m_after = input.m_touchPos+input.m_touchOffset;
					return IResConstant.INPUTCONTINUE;
				}
			}
		}
		return IResConstant.INPUTCONTINUE;
	}

	//オブジェクト追加
	public void addObject(IResWindowObjectBase obj){
		obj.m_fream = this;
		m_objects.Add(obj);
		sort ();
	}
	//オブジェクト削除
	public void removeObject(IResWindowObjectBase obj){
		m_objects.Remove (obj);
	}
	//フレーム内を名前検索する
	public IResWindowObjectBase findObjectName(string name){
		return m_objects.Find ((IResWindowObjectBase obj)=>{
			return obj.m_name==name;
		});
	}
	/// <summary>
	/// Stops the frame's animations and empties the object list; sub-frames are kept.
	/// </summary>
	public void clear(){
		m_animManager.exit ();
		m_objects.Clear ();
	}
	//フレーム内の表示
	public void draw(){
		// Pending text is flushed before clipping changes so that it is not cut by this frame's
		// rectangle.
		IRes2DManager.textBufferDraw ();
		IRes2DManager.setDrawRect (m_pos.x,m_pos.x + m_width,m_pos.y,m_pos.y + m_height);
		//フレーム表示
		if(drawBackSprite){
			// The background extends 11 past the content on each side that shows a bar, so it sits
			// under the bars.
			IRes2DManager.drawSprite("no",m_pos.x,m_pos.y,m_pos.x+m_width+(drawScrollBerWidth ? 11: 0),m_pos.y+m_height+(drawScrollBerHeight ? 11: 0),0f,Matrix44.identity(),m_frameColor.r,m_frameColor.g,m_frameColor.b,m_frameColor.a,0,0,0,0);
		}
		IRes2DManager.clearDepth(0,0,IResSceneManager.WINDOW_WIDTH,IResSceneManager.WINDOW_HEIGHT,500f);
		//フレーム範囲には描画しない様にステンシルバッファを確保する
		IRes2DManager.drawSprite("no",m_pos.x,m_pos.y,m_pos.x+m_width,m_pos.y+m_height,-100f,Matrix44.identity(),1f,1f,1f,0f,0f,0f,0,0);
		IRes2DManager.setDepthReverse (true);
		//オブジェクト表示
		m_drawPos.copy(m_pos.x - m_scroll.x,m_pos.y - m_scroll.y,m_pos.z - m_scroll.z);
		Vector3 bf = IRes2DManager.m_drawOffset;
		IRes2DManager.m_drawOffset.copy(m_pos.x - m_scroll.x,m_pos.y - m_scroll.y,m_pos.z - m_scroll.z);
		if(m_objects != null){
			foreach(IResWindowObjectBase o in m_objects){
               if (o == null) { continue; }
				if(!o.isDraw){continue;}
				o.draw(m_drawPos);
				// Text is flushed after each object so it layers in the same order as the objects.
				IRes2DManager.textBufferDraw();
			}
		}
		IRes2DManager.m_drawOffset = bf;
		IRes2DManager.setDepthReverse (false);
		// Depth reversal is switched off and depth cleared again, so drawing after this frame
		// starts from a cleared depth buffer.
		IRes2DManager.clearDepth(0,0,IResSceneManager.WINDOW_WIDTH,IResSceneManager.WINDOW_HEIGHT,500f);
		// The clip is widened by 10 on each side that shows a bar so the bars are not cut off.
		IRes2DManager.setDrawRect (m_pos.x,m_pos.x+m_width+(drawScrollBerHeight ?10: 0),m_pos.y,m_pos.y+m_height+(drawScrollBerWidth ?10: 0));
		//横スクロールバー表示
		if(drawScrollBerWidth){
			IRes2DManager.drawSprite("no",0,m_height,m_width+(drawScrollBerHeight ?10: 0),m_height+10,0f,Matrix44.createTranslate(m_pos),0.1f,0.1f,0.1f,1f,0,0,0,0);
			IRes2DManager.drawSprite("no",0,m_height,m_width+(drawScrollBerHeight ?10: 0),m_height+10,0f,Matrix44.createTranslate(m_pos),0.1f,0.1f,0.1f,1f,0,0,0,0);
			Vector3 barpos;
			barpos = new Vector3();
			// Thumb length and offset are scaled by width/widthMax. For example, width 100,
			// widthMax 400 and scroll 300 give a thumb 25 long at offset 75, ending exactly at
			// 100.
			barpos.copy(m_pos.x+(m_scroll.x*(m_width/m_widthMax)),m_pos.y,m_pos.z);
			IRes2DManager.drawSprite("no",0,m_height+1,m_width * (m_width / m_widthMax)+1,m_height + 9,0f,Matrix44.createTranslate(barpos),0.45f,0.45f,0.45f,1f,0,0,0,0);
		}
		//縦スクロールバー表示
		if(drawScrollBerHeight){
			IRes2DManager.drawSprite("no",m_width,0,m_width + 10,m_height+(drawScrollBerWidth ?10: 0),0f,Matrix44.createTranslate(m_pos),0.1f,0.1f,0.1f,1f,0,0,0,0);
			IRes2DManager.drawSprite("no",m_width,0,m_width + 10,m_height+(drawScrollBerWidth ?10: 0),0f,Matrix44.createTranslate(m_pos),0.1f,0.1f,0.1f,1f,0,0,0,0);
			Vector3 barpos;
			barpos = new Vector3();
			barpos.copy(m_pos.x,m_pos.y+(m_scroll.y*(m_height/m_heightMax)) ,m_pos.z);
			IRes2DManager.drawSprite("no",m_width+1,0,m_width+9,m_height * (m_height / m_heightMax)+1,0f,Matrix44.createTranslate(barpos),0.45f,0.45f,0.45f,1f,0,0,0,0);
		}
		// Clipping is reset to the whole window for whatever draws next.
		IRes2DManager.setDrawRect (0,IResSceneManager.WINDOW_WIDTH,0,IResSceneManager.WINDOW_HEIGHT);
	}
	/// <summary>
	/// True when sy or ey lies within the visible vertical span [scroll.y, scroll.y+Height]. A span
	/// that starts above the view and ends below it returns false.
	/// </summary>
	public bool drawScope(float sy,float ey){
		if((m_scroll.y <= sy && m_scroll.y+Height >= sy) || (m_scroll.y <= ey && m_scroll.y+Height>= ey)){
			return true;
		}
		return false;
	}
	/// <summary>
	/// True only for TOUCH or MOVE events strictly inside the visible rectangle; points on the
	/// border count as outside.
	/// </summary>
	public bool isArea(IResInput input){
		if(input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH || input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE){
			if(input.m_touchPos.x > m_pos.x && input.m_touchPos.x < m_pos.x+Width &&
			   input.m_touchPos.y > m_pos.y && input.m_touchPos.y < m_pos.y+Height){
				return true;
			}
		}
		return false;
	}

	//初期化
	public void setScrollAdjust(){
		m_scroll.x = Common.CLAMP(m_widthMax-m_width,0,m_scroll.x);
		m_scroll.y = Common.CLAMP(m_heightMax-m_height,0,m_scroll.y);
	}
	/// <summary>
	/// m_befor is set to the current touch first, so both deltas are zero. The net effect is
	/// recording the start point and clamping the scroll into range.
	/// </summary>
	public void setScrollInit (IResInput input){
		m_befor = input.getTouchPos();
		m_scroll.x = Common.CLAMP(m_widthMax-m_width,0,m_scroll.x - 2f*(input.getTouchPos().x - m_befor.x));
		m_scroll.y = Common.CLAMP(m_heightMax-m_height,0,m_scroll.y - 2f*(input.getTouchPos().y - m_befor.y));
	}

	/// <summary>
	/// While locked, frame dragging leaves vertical scroll alone; inertia and the vertical bar can
	/// still change it.
	/// </summary>
	public void scroll_lock_y (bool bl){
		m_scroll_lock_y = bl; 
	}
	bool m_scroll_lock_y;
}
