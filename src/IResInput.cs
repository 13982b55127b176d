/*
 * Turns Unity mouse or touch input into one per-frame tap state, position and tap flag. Call
 * `update` once per frame before any reads, and `endUpdate` after them. `update` first polls the
 * static key-lock callbacks. While any remain, it returns early, and every getter returns a
 * neutral value. Otherwise it maps the mouse button or one chosen touch to a 0–4 code in
 * `m_mouseState`. From that code it derives `m_state`. It then converts the position into window
 * coordinates, with y flipped.
 */
using UnityEngine;
using System.Collections.Generic;


public class IResInput {

	public byte m_mouseState;

	public Vector2 m_touchPos = new Vector2(0.0f, 0.0f);
	public Vector2 m_touchOffset = new Vector2(0.0f, 0.0f);
	public bool m_isTouch;

	public InputTouchState m_state;

	public bool m_update;

	public enum InputTouchState
	{	
		INPUT_STATE_NO_TOUCH  =	0,
		INPUT_STATE_TOUCH		,
		INPUT_STATE_MOVE		,
		INPUT_STATE_UP			,
		INPUT_STATE_MAX			,
	};
	public Vector2 m_beforTouchPos = new Vector2 (0.0f, 0.0f);
	public bool m_touchOn;

	private static float MOVE_SPPED = 10f;
	private static float MAX_SPPED = 100f;
	public Vector2 m_beeforMoveParam;
	private bool updateCheck;
	public delegate bool keyWaitCallback();
	/// <summary>
	/// Lock callbacks are shared by every instance. Each `update` calls them all and drops each one
	/// that returns true. Input stays blocked until the list is empty.
	/// </summary>
	public static List<keyWaitCallback> m_keyLockList = new List<keyWaitCallback >();
	public static void addLockWait( params keyWaitCallback[] calls ) {
		m_keyLockList.AddRange (calls);
	}

	//タップ(クリック)処理更新
	public void update () {
		if (m_keyLockList.Count > 0) {
			// `--i` re-checks the slot that `RemoveAt` just shifted down. Without it, the callback
			// after a removed one would be skipped for this frame.
			for (int i = 0; i < m_keyLockList.Count; ++i) {
				if (m_keyLockList[i]()) {
					m_keyLockList.RemoveAt(i);
					--i;
				}
			}
		}
		if (m_keyLockList.Count > 0)
			return;

		// This is the index of the chosen touch, and -1 means none. It is not reset by the mouse
		// path, so later code uses it to tell the two sources apart.
		int _touchContidion = -1;
		backKey = true;

		if (Input.touchCount <= 0) {
			// The `m_mouseState == 0` check means a press registers as code 1 only when the
			// previous gesture is fully finished.
			if (Input.GetMouseButtonDown (0) && m_mouseState == 0) {
				m_mouseState = 1;
			} else if (Input.GetMouseButton (0)) {
				m_mouseState = 2;
			} else if (Input.GetMouseButtonUp (0)) {
				m_mouseState = 3;
			}
		} else {
			// One touch is picked from the active touches by comparing finger ids against the
			// running pick. Only that touch's phase drives the state.
			for( int i = 0 ;i < Input.touchCount;++i ) {
				if (Input.GetTouch (i).fingerId > _touchContidion) {
					_touchContidion = i;
				}
			}
			if (_touchContidion == -1) {
				return;
			}

			switch (Input.GetTouch (_touchContidion).phase) 
			{
			case UnityEngine.TouchPhase.Began:
				m_mouseState = 1;
				break;
			case UnityEngine.TouchPhase.Moved:
				m_mouseState = 2;
				break;
			case UnityEngine.TouchPhase.Ended:
				m_mouseState = 3;
				break;
			case UnityEngine.TouchPhase.Canceled:
				m_mouseState = 3;
				break;
			}
		}

		m_update = true;
		// Codes are 0 idle, 1 began, 2 moving, 3 released and 4 release-consumed. Code 3 becomes
		// 4, so the release is still counted as a touch in this frame.
		switch (m_mouseState) {
		case 0:
			m_state = InputTouchState.INPUT_STATE_NO_TOUCH;
			m_touchOn = false;
			break;
		case 1:
			m_state = InputTouchState.INPUT_STATE_TOUCH;
			m_touchOn = true;
			break;
		case 2:
			m_state = InputTouchState.INPUT_STATE_MOVE;
			break;
		case 3:
			m_state = InputTouchState.INPUT_STATE_UP;
			m_mouseState = 4;
			m_touchOn = false;
			break;
		}
		// The result is nonzero whenever a touch exists or the code is not 0. For example, a mouse
		// release gives code 4, so this frame counts as a touch; the code then drops to 0, and the
		// next frame is idle.
		int _touchCount = Input.touchCount | ( m_mouseState != 0 ? 1 : 0 );
		if (m_mouseState == 4) {
			m_mouseState = 0;
		}
		m_isTouch = _touchCount > 0;

		if (!m_isTouch) {
			m_touchPos.x = 0.0f;
			m_touchPos.y = 0.0f;
			m_isTouch = false;
			m_state = InputTouchState.INPUT_STATE_NO_TOUCH;
			return;
		}

		
		if (Input.GetMouseButtonDown (0)) {
			m_touchPos = Input.mousePosition;
			m_beforTouchPos = Input.mousePosition;

		} else if (Input.GetMouseButtonUp (0)) {
			m_touchPos = Input.mousePosition;
		} else if (Input.GetMouseButton (0)) {
			m_touchPos = Input.mousePosition;
			// Moving more than 30 screen units from the press point cancels the tap flag, so a
			// drag is not reported as a tap.
			if( (m_touchPos - m_beforTouchPos).magnitude > 30f ) {
				m_touchOn = false;
			}
		} else if (_touchContidion >= 0) {
			m_touchPos = Input.GetTouch (_touchContidion).position;
			if( m_state == InputTouchState.INPUT_STATE_TOUCH ) {
				m_beforTouchPos = m_touchPos;
			} else if( m_state == InputTouchState.INPUT_STATE_MOVE ) {
				if( (m_touchPos - m_beforTouchPos).magnitude > 30f ) {
					m_touchOn = false;
				}
			}
		}

		// Maps screen space to window space and flips y. For example, with offsets 0, x_par 1,
		// y_par 1 and WINDOW_HEIGHT 720, a screen y of 100 becomes 620.
		m_touchPos.x -= IResSceneManager.offset_touchx;
		m_touchPos.x *= IResSceneManager.x_par;

		m_touchPos.y -= IResSceneManager.offset_touchy;
		m_touchPos.y = IResSceneManager.WINDOW_HEIGHT - (m_touchPos.y * IResSceneManager.y_par);
		//タップ( タッチ ) 状態に応じて処理
		switch (m_state)
		{
		case InputTouchState.INPUT_STATE_TOUCH:
			//計算用変数にタップ( タッチ ) 座標をセット
			m_beeforMoveParam.Set(m_touchPos.x, m_touchPos.y);
			updateCheck = true;
			IResSceneManager.TouchEffect.addEffect( m_touchPos.x + IResSceneManager.getCameraOffset().x , m_touchPos.y + IResSceneManager.getCameraOffset().y );
			break;
		case InputTouchState.INPUT_STATE_MOVE:
			if(m_state == InputTouchState.INPUT_STATE_MOVE)
			{
				m_beeforMoveParam.Set(m_touchPos.x, m_touchPos.y);
			}
			break;

		case InputTouchState.INPUT_STATE_UP:
			//計算用変数より現在の移動量( ベクトル : 移動する向きと距離 ) を計算
			if( updateCheck) {
				// Gives the release vector doubled. For example, with a last recorded point of
				// (100,200) and a release at (130,190), the result is (60,-20).
				m_beeforMoveParam = m_touchPos - m_beeforMoveParam;
				m_beeforMoveParam.x *= 2;
				m_beeforMoveParam.y *= 2;
				updateCheck = false;
			}
			break;
		default:
			break;
		}

		m_isTouch = true;
	}
	/// <summary>
	/// Moves a began state (code 1) to MOVE after one frame, so TOUCH is reported for exactly one
	/// frame. It also clears a finished UP state back to idle.
	/// </summary>
	public void endUpdate () {
		if (m_update) {
			if (m_mouseState == 1)
			{
				m_mouseState = 2;
				m_state = InputTouchState.INPUT_STATE_MOVE;
			}
			m_update = false;
		}
		if (m_state == InputTouchState.INPUT_STATE_UP)
		{
			m_state = InputTouchState.INPUT_STATE_NO_TOUCH;
			m_isTouch = false;
			m_mouseState = 0;
		}
	}

	//現在タップ( クリック )されているか調べる
	public bool isTouch ( int idx = 0 ) {

		if (m_keyLockList.Count > 0)
			return false;
		return m_isTouch;
	}
	public bool backKey;
	public bool isBackKey () {
		
		if ( m_keyLockList.Count > 0) 
			return false;
		if (!backKey)
			return false;
		return Input.GetKeyDown (KeyCode.Escape);
	}

	public InputTouchState getState ( int idx = 0 ) {
	
		if ( m_keyLockList.Count > 0) 
			return InputTouchState.INPUT_STATE_NO_TOUCH;
		return m_state;
	}
	public Vector2 getTouchPos () {
		// While locked, this returns a position far off screen so that no hit test matches.
		if ( m_keyLockList.Count > 0) 
			return new Vector2 (-10000,-10000);
		return m_touchPos + m_touchOffset;
	}
	public bool isTouchOn () 
	{
		if ( m_keyLockList.Count > 0)
			return false;

		return m_touchOn;
	}
}
