/*
 * Holds three screen objects built on IRes_Object: a text label drawn through IRes2DManager, a
 * button that hands position, size, sound and an optional sprite animation to an IResTouchButton,
 * and a polygon touch area. Most of the logic is in the touch area. Each of its query methods
 * reads one IResInput per call and keeps state across calls, so a query has to be called every
 * frame for its counters and hit flag to advance. The queries share m_isHit, the long-touch
 * counter and the flick mode. Calling isFlick alongside the others therefore lets a finished swipe
 * block taps and long presses.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using IRes.Math;
using Vector2 = UnityEngine.Vector2;
using Vector3 = IRes.Math.Vector3;
using Color = UnityEngine.Color;

/// <summary>
/// [指定場所]IRes素材としてプロジェクトで使用するファイル
/// クラス継承：IRes_TextObject,IRes_Button,IRes_UnityTouchState
/// </summary>

public class IRes_TextObject : IRes_Object
{

	public string text = string.Empty;

	public Color color;

	public Vector2 font;

	public TextAnchor anchor;

	public IRes_TextObject(Vector3 _pos, Vector3 _scale, float _dir, string _text, Color _color, Vector2 _font, TextAnchor _anchor = TextAnchor.UpperLeft)
        :base(_pos, _scale, _dir)
    {
        text = _text;
        color = _color;
        font = _font;
        anchor = _anchor;
    }

	public IRes_TextObject(float positionX, float positionY, string drawText, Color fontColor, float fontSizeX, float fontSizeY, TextAnchor textAnchor)
		:base(positionX, positionY)
	{
		text = drawText;
		color = fontColor;
		anchor = textAnchor;
		font.Set(fontSizeX, fontSizeY);
	}

	public override void draw()
    {
		Vector3 p = getPos();
		// Only the combined parent-chain position is used; scale and dir do not affect the text.
		IRes2DManager.drawText(text, p.x, p.y, p.z, color, font.x, font.y, anchor);
    }
	public void draw2(IResFontSystem.IResStringData[] data)
	{
		Vector3 p = getPos();
		// Draws prebuilt string data at this object's position, so the text, color and font fields
		// are not used.
		IRes2DManager.drawText(p.x, p.y, p.z, anchor, data);
    }

	public override void setColor(float r, float g, float b, float a)
	{
		color.r = r;
		color.g = g;
		color.b = b;
		color.a = a;
	}
}

public class IRes_Button : IRes_Object
{
    /// <summary> IResTouchButtonを呼び出すためのオブジェクト </summary>
	public IResTouchButton m_button = new IResTouchButton();
	public IRes_Button(Vector3 _pos, Vector3 _scale, float _dir, Vector2 _size, Vector2 _point, int _seNumber, string _anime, int _noTouchIndex, int _onTouchIndex, bool tex, Color texColor, string imagePath)
        :base(_pos, _scale, _dir)
    {
		// The button keeps its own Unity-typed copy of the position, converted once here.
		m_button.Pos = Common.IResToUnityVal(_pos);
		m_button.EnableText = tex;          // Textが入っているTrue：Falseならswitchcase
		m_button.EnableTexture = false;     // trueでイメージあり、falseでイメージなし
		m_button.ImageColor = texColor;
		m_button.TextureName = imagePath;   // image名前
		m_button.m_touchSe = _seNumber;     // 鳴らすse
		m_button.base_x = _point.x;         // 中心座標
		m_button.base_y = _point.y;
		m_button.Width = _size.x;           // 大きさ
		m_button.Height = _size.y;
		// Archive membership picks the loader. Outside the archive, LoadFromFile gets the path as
		// given; inside it, LoadFromFileResouce does. Both branches then set up the sprite the
		// same way.
		if (FileLoader.isFileInArchive(_anime) == false)
		{
			SpriteAnimeObject sao = new SpriteAnimeObject();
			sao.LoadFromFile(_anime);
			// When loading leaves m_player null, the button gets no sprite animation.
			if (sao.m_player != null)
			{
				sao.ChangeSeq((short)_noTouchIndex);
				sao.m_pos.Set(_pos.x
					, _pos.y
					, _pos.z
					);
				// The sprite gets unit scale, so the button's _scale is not passed to it.
				sao.m_scale = UnityEngine.Vector3.one;
				sao.Update();

                // ボタンの基準対象位置指定
                m_button.setSpriteAnime(sao, _point.x, _point.y, false, tex);
			}
        } else
		{
			SpriteAnimeObject sao = new SpriteAnimeObject();
			sao.LoadFromFileResouce(_anime);
			if (sao.m_player != null)
			{
				sao.ChangeSeq((short)_noTouchIndex);
				sao.m_pos.Set(_pos.x
					, _pos.y
					, _pos.z
					);
				sao.m_scale = UnityEngine.Vector3.one;
				sao.Update();

                // ボタンの基準対象位置指定
                m_button.setSpriteAnime(sao, _point.x, _point.y, false, tex);
			}
        }
	}

	public bool isTouch(IResInput input)
	{
		// Tests the raw m_touchPos of the input against the button.
		return m_button.isTouch(input.m_touchPos);
	}

	public bool isTouchUp(IResInput input)
	{
		return m_button.isTouchUp(input);
	}

	public override void draw()
    {
		m_button.draw();

    }
}

public class IRes_UnityTouchState : IRes_Object
{
	/// <summary>
	/// Each query method returns false at once while its bit is cleared; all bits start set.
	/// </summary>
	[System.Flags]
	public enum TouchStates
	{
		Non = 0,
		IsTouch = 1 << 0,
		IsTouchUp = 1 << 1,
		IsTouchUpMove = 1 << 2,
		IsLongTouch = 1 << 3,
		IsLongTouchUp = 1 << 4,
		IsFlick = 1 << 5,
	}

	private enum FLICK_MODE
	{
		NO_FLICK,
		SET,
		MOVE,
		UP,
		END
	}

	/// <summary> 画面をフリックした判定の時間 </summary>
	private const float FLICK_TIME = 40;
	/// <summary> 画面をフリックした判定の範囲 </summary>
	private const float FLICK_LEN = 100;
    /// <summary>　ボタンに設定するタッチ時間の通知音番号 </summary>
    public int seNumber = -1;

	private TouchStates m_stateFlags = TouchStates.IsTouch | TouchStates.IsTouchUp | TouchStates.IsTouchUpMove | TouchStates.IsLongTouch | TouchStates.IsLongTouchUp | TouchStates.IsFlick;
	/// <summary>
	/// Polygon corners in the object's local space. The crossing test in isTouch draws segments
	/// from center, so every corner must be visible from center without crossing an edge.
	/// </summary>
	public List<Vector2> vertex;
	public Vector2 center;
	//仮当たり判定
	private bool m_isHit;

	/// <summary>
	/// mx and my are the maximum corner, nx and ny the minimum, of a box around center and all
	/// vertices, used to reject touches cheaply.
	/// </summary>
	private float mx;
	private float my;

	private float nx;
	private float ny;

	private Vector2 touchUpmove_start_pos;

	private Vector2 touchUpmove_end_pos;

	private float long_touch_time;
	private bool long_touch;

	private float touchTime;

	private Vector2 touchPos;

	/// <summary>
	/// While normal is zero, flick distance counts in any direction; otherwise the drag is
	/// projected onto normal.
	/// </summary>
	private Vector2 normal = new Vector2(0, 0);

	/// <summary>
	/// True from a press inside the area until release or no-touch; touchTime grows only while it
	/// is set.
	/// </summary>
	private bool flickMode;
	private FLICK_MODE m_flick_mode;
	public IRes_UnityTouchState(Vector3 pos, Vector3 scale, float rot, Vector2 base_point, int index, params Vector2[] position)
		: base(pos, scale, rot)
	{
		// Box example: center (0,0) with vertices (-50,-20),(50,-20),(50,20),(-50,20) gives nx
		// -50, mx 50, ny -20, my 20. With no vertices, the box shrinks to the center point.
		vertex = new List<Vector2>(position);
		center = base_point;
		seNumber = index;
		mx = center.x;
		my = center.y;
		nx = center.x;
		ny = center.y;
		for (int i = 0; i < vertex.Count; i++)
		{
			if (mx < vertex[i].x)
			{
				mx = vertex[i].x;
			}
			if (my < vertex[i].y)
			{
				my = vertex[i].y;
			}
			if (nx > vertex[i].x)
			{
				nx = vertex[i].x;
			}
			if (ny > vertex[i].y)
			{
				ny = vertex[i].y;
			}
		}
	}

	public IRes_UnityTouchState(float positionX, float positionY, float centerX, float centerY, params Vector2[] vetexes)
		: base(positionX, positionY)
	{
		vertex = new List<Vector2>(vetexes);
		center.x = centerX;
		center.y = centerY;
		// Needs at least one vertex, because LINQ Max and Min throw InvalidOperationException on
		// an empty sequence. This constructor leaves seNumber at -1.
		mx = Mathf.Max(center.x, (from _vertex in vertex select _vertex.x).Max());
		my = Mathf.Max(center.y, (from _vertex in vertex select _vertex.y).Max());
		nx = Mathf.Min(center.x, (from _vertex in vertex select _vertex.x).Min());
		ny = Mathf.Min(center.y, (from _vertex in vertex select _vertex.y).Min());
	}

	public void ToEnable(TouchStates state)
	{
		m_stateFlags |= state;
	}

	public void ToDisable(TouchStates state)
	{
		m_stateFlags &= ~state;
	}

	/// <summary>
	/// Calls to these methods are removed at compile time unless ALVEDEX_DEBUG is defined.
	/// </summary>
	[System.Diagnostics.Conditional("ALVEDEX_DEBUG")]
	public void drawTouchArea()
	{
	}

	[System.Diagnostics.Conditional("ALVEDEX_DEBUG")]
	public void drawTouchArea(float red, float green, float blue, float alpha)
	{
	}
	public bool isTouch(IResInput input)
	{
		if ((m_stateFlags & TouchStates.IsTouch) == 0)
		{
			return false;
		}
		//タッチできる範囲にボタンがあるか
		Vector3 v = new Vector3(input.getTouchPos().x, input.getTouchPos().y, 0);
		// Multiplying by the inverse of getMatrix maps the screen point into local space, the same
		// space as vertex and center.
		v = v * Matrix44.inverse(getMatrix());
		if (mx < v.x)
		{
			return false;
		}
		if (my < v.y)
		{
			return false;
		}
		if (nx > v.x)
		{
			return false;
		}
		if (ny > v.y)
		{
			return false;
		}
		// The touch counts as inside only if the segment from center to the touch crosses none of
		// the edges, with the last vertex wrapping to the first. With the box above, (30,10)
		// crosses no edge and returns true.
		IRes.Math.Vector2 c = Common.UnityToIResVal(center);
		IRes.Math.Vector2 touchpos = new IRes.Math.Vector2(v.x, v.y);
		for (int i = 0; i < vertex.Count; i++)
		{
			IRes.Math.Vector2 v1 = Common.UnityToIResVal(vertex[i]);
			IRes.Math.Vector2 v2 = Common.UnityToIResVal(i == vertex.Count - 1 ? vertex[0] : vertex[i + 1]);
			if (Geometry2D.isCrose(c, touchpos, v1, v2).hit)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// A press inside sets m_isHit. A later release inside while the hit is set returns true once
	/// and clears it. Dragging outside in between does not clear the hit, so returning inside
	/// before release still counts.
	/// </summary>
	public bool isTouchUp(IResInput input)
	{
		if ((m_stateFlags & TouchStates.IsTouchUp) == 0)
		{
			return false;
		}
		if (input.m_state == IResInput.InputTouchState.INPUT_STATE_NO_TOUCH)
		{
			m_isHit = false;
			return false;
		}
		if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
		{
			//ボタン範囲内なら
			if (isTouch(input))
			{
				m_isHit = true;
				return false;
			}
		}
		else if (input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE)
		{
			if (m_isHit)
			{
				if(isTouch(input) == false || input.isTouchOn() == false)
				{
					return false;
				}
			}
		}
		else if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
		{
			// flickMode and touchTime are advanced only by isFlick. A quick swipe (touchTime at
			// most 40) longer than FLICK_LEN cancels the tap here; without isFlick calls, this
			// block is skipped.
			if (flickMode)
			{
				//指定サイズ以上移動していたら無視する。
				if (normal.x == 0 && normal.y == 0)
				{
					if (touchTime <= FLICK_TIME)
					{
						if ((input.getTouchPos() - touchPos).sqrMagnitude > FLICK_LEN)
						{
							m_isHit = false;
							return false;
						}
					}
				}
				else
				{
					if (touchTime <= FLICK_TIME)
					{
						if (Vector2.Dot(input.getTouchPos() - touchPos, normal) > FLICK_LEN)
						{
							m_isHit = false;
							return false;
						}
					}
				}
			}
			if (m_isHit)
			{
				//ボタン範囲内なら
				if (isTouch(input))
				{
					m_isHit = false;
					// A flick in MOVE or UP mode takes priority, so the release is not reported as
					// a tap.
					if (m_flick_mode > FLICK_MODE.SET)
					{
						return false;
					}
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// isTouchUpの移動限界あり
	/// rang_x, rang_yは移動最大値
	/// </summary>
	public bool isTouchUp_move(IResInput input, float rang_x = 0, float rang_y = 0)
	{
		if ((m_stateFlags & TouchStates.IsTouchUpMove) == 0)
		{
			return false;
		}
		// Any flick past SET blocks this query.
		if (m_flick_mode > FLICK_MODE.SET)
		{
			return false;
		}
		if (input.m_state == IResInput.InputTouchState.INPUT_STATE_NO_TOUCH)
		{
			m_isHit = false;
			return false;
		}
		if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
		{
			//ボタン範囲内なら
			if (isTouch(input))
			{
				touchUpmove_start_pos = input.getTouchPos();
				m_isHit = true;
				return false;
			}
		}
		else if (input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE)
		{
			if (m_isHit)
			{
				if (isTouch(input) == false || input.isTouchOn() == false)
				{
					return false;
				}
			}
		}
		else if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
		{
			if (m_isHit)
			{
				//ボタン範囲内なら
				if (isTouch(input))
				{
					touchUpmove_end_pos = input.getTouchPos();
					float d_x = touchUpmove_start_pos.x - touchUpmove_end_pos.x;
					float d_y = touchUpmove_start_pos.y - touchUpmove_end_pos.y;
					if (d_x < 0)
					{
						d_x = -d_x;
					}
					if (d_y < 0)
					{
						d_y = -d_y;
					}
					if (d_x <= rang_x && d_y <= rang_y)
					{
						m_isHit = false;
						return true;
					}
					// Released inside but too far from the press: the hit is dropped and false is
					// returned.
					m_isHit = false;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// isTouchUpでヒット中かどうか
	/// </summary>
	public bool isHitMode()
	{
		return m_isHit;
	}

	/// <summary>
	/// Counts calls while the press stays inside, the press frame included. With the default 20, it
	/// returns true on the 21st such call and on every later call while held. Leaving the area
	/// resets the count.
	/// </summary>
	public bool isLongTouch(IResInput input, float time = 20)
	{
		if ((m_stateFlags & TouchStates.IsLongTouch) == 0)
		{
			return false;
		}
		if (m_flick_mode > FLICK_MODE.SET)
		{
			long_touch_time = 0;
			return false;
		}
		if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
		{
			long_touch = true;
		}
		else if (input.m_state != IResInput.InputTouchState.INPUT_STATE_MOVE)
		{
			long_touch = false;
			long_touch_time = 0;
		}
		if (long_touch)
		{

			if (isTouch(input))
			{
				long_touch_time++;
			}
			else
			{
				long_touch_time = 0;
				long_touch = false;
			}
			if (long_touch_time > time)
			{
				// Clearing m_isHit stops isTouchUp from also reporting the release as a tap.
				m_isHit = false;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Shares long_touch and long_touch_time with isLongTouch, so calling both on one object in the
	/// same frame advances the counter twice.
	/// </summary>
	public bool isLongTouchUp(IResInput input, float time = 60)
	{
		if ((m_stateFlags & TouchStates.IsLongTouchUp) == 0)
		{
			return false;
		}
		if (m_flick_mode > FLICK_MODE.SET)
		{
			long_touch_time = 0;
			return false;
		}
		if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
		{
			long_touch = true;
			// isTouchUp marks a press inside as a hit, which the release below needs.
			isTouchUp(input);
		}
		else if (input.m_state != IResInput.InputTouchState.INPUT_STATE_MOVE)
		{
			// On release, true needs a press held inside for more than time counted calls (61 with
			// the default 60) and an isTouchUp hit. A shorter hold stops before isTouchUp is
			// called.
			bool released = long_touch && long_touch_time > time && isTouchUp(input);
			long_touch = false;
			long_touch_time = 0;
			return released;
		}
		if (long_touch)
		{

			if (isTouch(input))
			{
				long_touch_time++;
			}
			else
			{
				long_touch_time = 0;
				long_touch = false;
			}
			if (long_touch_time > time)
			{
				return isTouchUp(input);
			}
		}

		return false;
	}

	///<summary>
	///◯◯方向フリックのみ作成可
	/// </summary>
	public bool isFlick(IResInput input)
	{
		if ((m_stateFlags & TouchStates.IsFlick) == 0)
		{
			return false;
		}
		bool ret = false;
		// UP lasts one extra call, so queries run after isFlick in the release frame still see a
		// flick, and the next call clears it.
		if (m_flick_mode == FLICK_MODE.UP)
		{
			m_flick_mode = FLICK_MODE.NO_FLICK;
		}
		if (input.m_state == IResInput.InputTouchState.INPUT_STATE_NO_TOUCH)
		{
			flickMode = false;
		}
		else if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
		{
			//タッチ範囲内なら
			if (isTouch(input))
			{
				flickMode = true;
				touchPos = input.getTouchPos();
				m_flick_mode = FLICK_MODE.SET;
			}
		}
		else if (input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE)
		{
			if (flickMode)
			{
				if ((input.getTouchPos() - touchPos).sqrMagnitude > FLICK_LEN)
				{
					m_flick_mode = FLICK_MODE.MOVE;
				}
			}
		}
		else if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
		{
			if (m_flick_mode == FLICK_MODE.MOVE)
			{
				if (flickMode)
				{
					m_flick_mode = FLICK_MODE.UP;
					//指定サイズ以上移動していたらフリック入力とする。
					if (normal.x == 0 && normal.y == 0)
					{
						if (touchTime <= FLICK_TIME)
						{
							if ((input.getTouchPos() - touchPos).sqrMagnitude > FLICK_LEN)
							{
								ret = true;
							}
						}
					}
					else
					{
						if (touchTime <= FLICK_TIME)
						{
							if (Vector2.Dot(input.getTouchPos() - touchPos, normal) > FLICK_LEN)
							{
								ret = true;
							}
						}
					}
				}
			}
			else
			{
				// A release without a long enough drag clears the flick mode, so taps are not
				// blocked.
				m_flick_mode = FLICK_MODE.NO_FLICK;
			}
			flickMode = false;
			touchTime = 0;
		}
		if (flickMode)
		{
			// Runs after the state handling, so the press call already counts as 1.
			touchTime++;
		}
		return ret;
	}
}
