/*
 * Slides a group of popup elements (animated sprites, texts, touch buttons, an optional window
 * frame and bare positions) onto the screen, holds them while buttons take input, and slides them
 * off again. createObject stores the element lists and speed. init records a start, rest and end
 * position for each element from where it is now and from the slide types. startPopUP and
 * setEndMode choose the phase, and draw advances that phase one step per call before drawing. main
 * only forwards input while waiting, so the slide moves forward only through draw. The position
 * arrays are indexed in step with the lists, so the lists must keep their length between init and
 * the slides.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IRes;
using IRes.Math;
using Vector3 = UnityEngine.Vector3;

public class GGenePopObject
{
	/// <summary>
	/// Direction of the slide-in. NOthing skips it, so the first draw after startPopUP goes
	/// straight to waiting.
	/// </summary>
	public				SLIDETYPE		start_slide_type;
	public				SLIDETYPE		end_slide_type;

	/// <summary>
	/// Progress gained per second. Each slide step adds deltaTime times this to time_count, and a
	/// slide finishes once time_count reaches 1.
	/// </summary>
	private				float			move_speed;
	private				float			time_count;
	
	/// <summary>
	/// Per-element start, rest and end positions built by init, one entry per item at the same
	/// index as the matching list. Each array stays null until init sees a non-null list.
	/// </summary>
	private				PosInf[]		sprit_pos;
	private				PosInf[]		text_pos;
	private				PosInf[]		button_pos;
	private				PosInf[]		obj_pos;
	private				PosInf			frame_pos;
	
	/// <summary>
	/// The lists are held by reference, so slides write positions straight into the caller's
	/// objects. An item whose isInForm is true is never moved, updated, drawn or given input here.
	/// </summary>
	public List<PopupSprite>			sprites;
	public List<PopupButton>			buttons;
	public List<PopTextInf>				texts;
	public List<Vector3>				Object_Pos;

	/// <summary>
	/// Starts at INIT. Only draw moves it from SLIDEIN to WAIT and from SLIDEOUT to END. isEnd
	/// relies on END being the last value.
	/// </summary>
	private				STATE			state;

	/// <summary>
	/// Runs once when the slide-out finishes; setEndMode sets it.
	/// </summary>
	private				CALLBACK		callback;

	public				IResWindowFrame	m_listFrame;

	public enum SLIDETYPE
	{
		NOthing = 0,

		UtoD,		//上から下
		DtoU,		//下から上
		LtoR,		//左から右
		RtoL,		//右から左
	}

	private enum STATE
	{
		INIT = 0,
		SLIDEIN,
		WAIT,
		SLIDEOUT,
		END,
	}

	//---------------------------------------------
	//テキスト情報クラス
	//---------------------------------------------
	public class  PopTextInf
	{
		public string text;
		public Vector3 pos;
		public Color color;
		public float sx;
		public float sy;
		public TextAnchor textanchor;
		public bool isInForm;
		/// <summary>
		/// sx and sy are passed to IRes2DManager.drawText along with pos, colour and anchor.
		/// </summary>
		public PopTextInf(string _text, Vector3 _pos, Color _color, float _sx, float _sy, TextAnchor _textanchor, bool _Form = false)
		{
			text = _text;
			pos = _pos;
			color = _color;
			sx = _sx;
			sy = _sy;
			textanchor = _textanchor;
			isInForm = _Form;
		}
	};

	//---------------------------------------------
	//アニメスプライト情報
	//---------------------------------------------
	public class PopupSprite
	{
		public SpriteAnimeObject sprites;
		public bool isInForm;
		public PopupSprite()
		{
			sprites = new SpriteAnimeObject();
			isInForm = false;
		}
	}

	//---------------------------------------------
	//ボタン情報
	//---------------------------------------------
	public class PopupButton
	{
		public IResTouchButton button;
		public bool isInForm;
		public bool istouchup;
		public bool istouch;
		/// <summary>
		/// When true the button is still drawn, but main never fires its callback.
		/// </summary>
		public bool isbutton;
		public PopupButton()
		{
			button = new IResTouchButton();
			isInForm = false;
		}
	}

	//---------------------------------------------
	//移動アニメ情報クラス
	//---------------------------------------------
	private class PosInf
	{
		public Vector3 PointS;			//開始座標
		public Vector3 PointO;			//表示座標
		public Vector3 PointE;			//終了座標

		public PosInf(Vector3 s, Vector3 o, Vector3 e)
		{
			PointS = s;
			PointO = o;
			PointE = e;
		}
	}

	public delegate void CALLBACK();

	//-----------------------------------------------------------
	//メニューオブジェクトの作成
	//-----------------------------------------------------------
	public static GGenePopObject createObject(
		SLIDETYPE _startType,
		SLIDETYPE _endType,
		float _moveSpeed								= 1.5f,
		List<PopupSprite> _sprites						= null,
		List<PopupButton> _buttons						= null,
		List<PopTextInf>  _texts						= null,
		IResWindowFrame   _frame						= null,
		List<Vector3>	  _ObjectPos					= null)
	{
		GGenePopObject obj = new GGenePopObject();

		obj.start_slide_type = _startType;
		obj.end_slide_type = _endType;
		// Scales the requested speed by the global GameParameter.move_speed and keeps it within
		// 0.1 to 5. For example, 1.5 with a global factor of 2 gives 3.0, and with a factor of 4
		// gives 6.0, clamped to 5.0. At 3.0 and 60 frames per second a slide takes about 20
		// frames.
		obj.move_speed = Mathf.Clamp(_moveSpeed * GameParameter.move_speed, 0.1f, 5.0f);
		// Null lists are allowed; every later loop checks for null before using them.
		obj.sprites = _sprites;
		obj.buttons = _buttons;
		obj.texts = _texts;
		obj.m_listFrame = _frame;
		obj.Object_Pos = _ObjectPos;
			

		return obj;
	}

	//-----------------------------------------------------------
	//初期化
	//-----------------------------------------------------------
	public void init()
	{
		// Offset added to each resting position to get where the slide-in begins, one full window
		// height or width away. For RtoL, an element resting at x=100 starts at x=100+WINDOW_WIDTH
		// and moves left into place.
		Vector3 start = new Vector3(0, 0, 0);
		switch (start_slide_type)
		{
			case SLIDETYPE.UtoD:	start = new Vector3(0, -IResSceneManager.WINDOW_HEIGHT, 0);		break;
			case SLIDETYPE.DtoU:	start = new Vector3(0, IResSceneManager.WINDOW_HEIGHT, 0);		break;
			case SLIDETYPE.LtoR:	start = new Vector3(-IResSceneManager.WINDOW_WIDTH, 0, 0);		break;
			case SLIDETYPE.RtoL:	start = new Vector3(IResSceneManager.WINDOW_WIDTH, 0, 0);		break;
			default:				start = new Vector3(0, 0, 0);									break;
		}
		// Offset from the resting position to where the slide-out ends. Its signs are the reverse
		// of the start offset for the same type, so UtoD enters from negative y and leaves toward
		// positive y.
		Vector3 end = new Vector3(0, 0, 0);
		switch (end_slide_type)
		{
			case SLIDETYPE.UtoD:	end = new Vector3(0, IResSceneManager.WINDOW_HEIGHT, 0);		break;
			case SLIDETYPE.DtoU:	end = new Vector3(0, -IResSceneManager.WINDOW_HEIGHT, 0);		break;
			case SLIDETYPE.LtoR:	end = new Vector3(IResSceneManager.WINDOW_WIDTH, 0, 0);		break;
			case SLIDETYPE.RtoL:	end = new Vector3(-IResSceneManager.WINDOW_WIDTH, 0, 0);		break;
			default:				end = new Vector3(0, 0, 0);									break;
		}

		// Positions are taken from the elements as they are now. init must therefore run after the
		// caller has placed them and before startPopUP. Calling init again mid-slide would store
		// the half-moved positions as the new rest positions.
		if (sprites != null)
		{
			sprit_pos = new PosInf[sprites.Count];

			for (int ii = 0; ii < sprites.Count; ++ii)
			{
				sprit_pos[ii] = new PosInf(sprites[ii].sprites.m_pos + start, sprites[ii].sprites.m_pos, sprites[ii].sprites.m_pos + end);
			}
		}
		if (texts != null)
		{
			text_pos = new PosInf[texts.Count];
			
			for (int ii = 0; ii < texts.Count; ++ii)
			{
				text_pos[ii] = new PosInf(texts[ii].pos + start, texts[ii].pos, texts[ii].pos + end);
			}
		}
		if (buttons != null)
		{
			button_pos = new PosInf[buttons.Count];

			for (int ii = 0; ii < buttons.Count; ++ii)
			{
				button_pos[ii] = new PosInf(buttons[ii].button.Pos + start, buttons[ii].button.Pos, buttons[ii].button.Pos + end);
			}
		}
		if (m_listFrame != null)
		{
			// The frame position is an IRes.Math vector, copied component by component into
			// UnityEngine vectors for the lerps.
			frame_pos = new PosInf(new Vector3(m_listFrame.m_pos.x, m_listFrame.m_pos.y, m_listFrame.m_pos.z) + start, 
				new Vector3(m_listFrame.m_pos.x, m_listFrame.m_pos.y, m_listFrame.m_pos.z), 
				new Vector3(m_listFrame.m_pos.x, m_listFrame.m_pos.y, m_listFrame.m_pos.z) + end);
		}
		if (Object_Pos != null)
		{
			obj_pos = new PosInf[Object_Pos.Count];

			for (int ii = 0; ii < Object_Pos.Count; ++ii)
			{
				obj_pos[ii] = new PosInf(Object_Pos[ii] + start, Object_Pos[ii], Object_Pos[ii] + end);
			}
		}

		time_count = 0.0f;
	}
	
	//-----------------------------------------------------------
	//ＰＯＰ　ＵＰ開始
	//-----------------------------------------------------------
	public void startPopUP()
	{
		// Starts the slide-in from time 0. init must have run first, because slideIn reads the
		// position arrays.
		this.state = STATE.SLIDEIN;
		time_count = 0.0f;
	}
	//-----------------------------------------------------------
	//終了モードにセットする
	//-----------------------------------------------------------
	public void setEndMode(CALLBACK _callback = null)
	{
		// Each call replaces the callback, which may be null. It runs once the slide-out reaches
		// END.
		callback = _callback;
		this.state = STATE.SLIDEOUT;
		time_count = 0.0f;
	}
	//-----------------------------------------------------------
	//メイン処理
	//-----------------------------------------------------------
	public virtual void main(IResInput input)
	{
		// Input is ignored while sliding or finished, so buttons cannot fire while they move.
		if (state != STATE.WAIT)
		{//waitのみ動かす
			return;
		}
		//フレームのメイン
		if (this.m_listFrame != null)
		{
			m_listFrame.main(input);
		}
		//ボタンのメインの処理を行う
		if (buttons != null)
		{
			foreach(PopupButton button in buttons)
			{
				// A button fires only if it is a plain button (isbutton false), not form-managed,
				// released this frame according to isTouchUp, and has a callback. Buttons are
				// checked in list order, and several can fire in one call.
				if (button.isbutton == false && button.button.isTouchUp(input) == true && button.isInForm == false && button.button.m_callback != null)
				{
					button.button.m_callback();
				}
			}
		}
	}
	//-----------------------------------------------------------
	//描画処理
	//-----------------------------------------------------------
	public virtual void draw()
	{
		// Moves the active slide one step before drawing, so elements appear at their new
		// positions. In INIT, WAIT and END nothing moves, but everything is still drawn.
		switch(state)
		{
			case STATE.SLIDEIN:			slideIn();		break;
			case STATE.SLIDEOUT:		slideOut();		break;
		}

		//スプライトのアニメーションを更新
		if (sprites != null)
		{
			// Sprites animate on every draw call, whatever the state.
			foreach (PopupSprite sprit in sprites)
			{
				if (sprit.isInForm == false)
				{
					sprit.sprites.Update();
					sprit.sprites.Draw();
				}
			}
		}
		//テキストを表示
		if (texts != null)
		{
			foreach(PopTextInf txt in texts)
			{
				if (txt.isInForm == false)
				{
					IRes2DManager.drawText(txt.text, txt.pos.x, txt.pos.y, txt.pos.z, txt.color, txt.sx, txt.sy, txt.textanchor);
				}
			}
		}
		//ボタンの更新
		if (buttons != null)
		{
			foreach (PopupButton button in buttons)
			{
				if (button.isInForm == false)
				{
					button.button.draw();
				}
			}
		}
		//フレームの更新
		if (m_listFrame != null)
		{
			// The frame is drawn after the sprites, texts and buttons.
			m_listFrame.draw();
		}
	}

	public bool isInOutEnd()
	{
		// True only in the waiting phase, after the slide-in and before setEndMode.
		return (state == STATE.WAIT);
	}

	public virtual bool isEnd()
	{
		// True once the slide-out has finished.
		return (state >= STATE.END);
	}

	void slideIn()
	{
		// The while acts as an if: each call adds one step and returns. Only a call that finds
		// time_count already at 1 or more falls through to WAIT. With NOthing the loop breaks at
		// once and WAIT is set on the first call without moving anything.
		while(time_count < 1.0f)
		{
			if (start_slide_type == SLIDETYPE.NOthing)
			{
				break;
			}
			// time_count may pass 1 on the last step. Vector3.Lerp clamps its factor to 0..1, so
			// elements land exactly on their rest positions.
			time_count += (Time.deltaTime * move_speed);

			//スプライト
			if (sprites != null)
			{
				for (int ii = 0; ii < sprites.Count; ++ii)
				{
					if (sprites[ii].isInForm == false)
					{
						sprites[ii].sprites.m_pos = Vector3.Lerp(sprit_pos[ii].PointS, sprit_pos[ii].PointO, time_count);
						sprites[ii].sprites.Update();
					}
				}
			}
			//テキスト
			if (texts != null)
			{
				for (int ii = 0; ii < texts.Count; ++ii)
				{
					if (texts[ii].isInForm == false)
					{
						texts[ii].pos = Vector3.Lerp(text_pos[ii].PointS, text_pos[ii].PointO, time_count);
					}
				}
			}
			//ボタン
			if (buttons != null)
			{
				for (int ii = 0; ii < buttons.Count; ++ii)
				{
					if (buttons[ii].isInForm == false)
					{
						buttons[ii].button.Pos = Vector3.Lerp(button_pos[ii].PointS, button_pos[ii].PointO, time_count);
					}
				}
			}
			//通常リストフレーム
			if (m_listFrame != null)
			{
				Vector3 pos = Vector3.Lerp(frame_pos.PointS, frame_pos.PointO, time_count);
				m_listFrame.m_pos = new IRes.Math.Vector3(pos.x, pos.y, pos.z);
			}
			//オブジェクトの座標
			if (Object_Pos != null)
			{
				for (int ii = 0; ii < Object_Pos.Count; ++ii)
				{
					// Vector3 is a value type, so the new position is stored by replacing the list
					// entry.
					Object_Pos[ii] = Vector3.Lerp(obj_pos[ii].PointS, obj_pos[ii].PointO, time_count);
				}
			}

			return;
		}
		state						= STATE.WAIT;
		time_count					= 0.0f;
	}

	void slideOut()
	{
		// Same one-step-per-call pattern as slideIn, moving from rest to end positions. With
		// NOthing, elements stay where they are and END is reached on the first call.
		while(time_count < 1.0f)
		{
			if (end_slide_type == SLIDETYPE.NOthing)
			{
				break;
			}
			time_count += (Time.deltaTime * move_speed);

			//スプライト
			if (sprites != null)
			{
				for (int ii = 0; ii < sprites.Count; ++ii)
				{
					if (sprites[ii].isInForm == false)
					{
						sprites[ii].sprites.m_pos = Vector3.Lerp(sprit_pos[ii].PointO, sprit_pos[ii].PointE, time_count);
						sprites[ii].sprites.Update();
					}
				}
			}
			//テキスト
			if (texts != null)
			{
				for (int ii = 0; ii < texts.Count; ++ii)
				{
					if (texts[ii].isInForm == false)
					{
						texts[ii].pos = Vector3.Lerp(text_pos[ii].PointO, text_pos[ii].PointE, time_count);
					}
				}
			}
			//ボタン
			if (buttons != null)
			{
				for (int ii = 0; ii < buttons.Count; ++ii)
				{
					if (buttons[ii].isInForm == false)
					{
						buttons[ii].button.Pos = Vector3.Lerp(button_pos[ii].PointO, button_pos[ii].PointE, time_count);
					}
				}
			}
			//通常リストフレーム
			if (m_listFrame != null)
			{
				Vector3 pos = Vector3.Lerp(frame_pos.PointO, frame_pos.PointE, time_count);
				m_listFrame.m_pos = new IRes.Math.Vector3(pos.x, pos.y, pos.z);
			}
			//オブジェクトの座標
			if (Object_Pos != null)
			{
				for (int ii = 0; ii < Object_Pos.Count; ++ii)
				{
					Object_Pos[ii] = Vector3.Lerp(obj_pos[ii].PointO, obj_pos[ii].PointE, time_count);
				}
			}

			return;
		}
		// END is set before the callback runs, so the callback already sees isEnd as true.
		state						= STATE.END;
		time_count					= 0.0f;

		if (callback != null)
		{
			callback();
		}
	}

}
