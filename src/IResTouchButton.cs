using UnityEngine;

/// <summary>
/// 矩形のタッチボタン。
/// 矩形は Pos から (base_x * Width, base_y * Height) だけ左上へずらした位置にあり、
/// 既定では Pos が中心（setSpriteAnimeの既定では左上）になる。
/// 矩形内で押し始め、矩形内で離したときだけ押されたことになる（外へずらすと取り消し）。
/// </summary>
public class IResTouchButton
{
	/// <summary>
	/// 押している間の見た目。Normalは画像を暗くし、Solidは変えない
	/// </summary>
	public enum Type
	{
		Normal,
		Solid,
	}

	public delegate void TouchCallBack();

	public Vector3 Pos = new Vector3(0f, 0f, 0f);
	public float Width = 100f;
	public float Height = 100f;
	//Posに対する矩形の基準位置（幅・高さに対する割合）
	public float base_x = 0.5f;
	public float base_y = 0.5f;
	public bool m_active = true;
	public Type m_type = Type.Normal;
	//離したときに鳴らすSE番号（0以下で鳴らさない）
	public int m_touchSe = 0;
	public TouchCallBack m_callback = null;
	public int m_mini = 0;

	//画像
	public bool EnableTexture = true;
	public string TextureName = string.Empty;
	public Color ImageColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	//スプライトアニメーション（押していない時・押している時のシーケンス）
	public bool isSpriteAnime = false;
	public SpriteAnimeObject m_object = null;
	public short noTouchIndex = 0;
	public short onTouchIndex = 0;

	//文字
	public bool EnableText = true;
	public string Text = string.Empty;
	public Color TextColor = Color.white;
	public IRes.Math.Vector2 m_textScale = new IRes.Math.Vector2(1f, 1f);
	public TextAnchor m_anchor = TextAnchor.MiddleCenter;
	//幅に収まるよう文字を小さくする
	public bool isTextClamp = false;
	//矩形の外の文字を描かない
	public bool isTextClamp2 = false;

	const float TEXT_SIZE = 12f;

	bool m_isHit = false;
	float m_longTouchTime = 0f;

	float getLeft() {
		return Pos.x - Width * base_x;
	}

	float getTop() {
		return Pos.y - Height * base_y;
	}

	/// <summary>
	/// スプライトアニメーションを見た目にする。(x,y)は矩形の基準位置、textureとtextは画像・文字を描くか
	/// </summary>
	public void setSpriteAnime(SpriteAnimeObject obj, float x = 0f, float y = 0f, bool texture = false, bool text = false) {
		m_object = obj;
		isSpriteAnime = true;
		base_x = x;
		base_y = y;
		EnableTexture = texture;
		EnableText = text;
	}

	public bool isTouch(float x, float y) {
		float l = getLeft();
		float t = getTop();
		return x >= l && x <= l + Width && y >= t && y <= t + Height;
	}

	public bool isTouch(Vector2 pos) {
		return isTouch(pos.x, pos.y);
	}

	/// <summary>
	/// 矩形内で押し始め、矩形内で離したフレームだけtrue
	/// </summary>
	public bool isTouchUp(IResInput input) {
		if (!m_active) {
			m_isHit = false;
			return false;
		}
		Vector2 pos = input.getTouchPos();
		switch (input.getState(0)) {
		case IResInput.InputTouchState.INPUT_STATE_TOUCH:
			m_isHit = isTouch(pos);
			return false;
		case IResInput.InputTouchState.INPUT_STATE_MOVE:
			if (m_isHit && !isTouch(pos)) {
				m_isHit = false;
			}
			return false;
		case IResInput.InputTouchState.INPUT_STATE_UP:
			if (m_isHit && isTouch(pos)) {
				m_isHit = false;
				if (m_touchSe > 0 && IResSceneManager.m_soundManager != null) {
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(m_touchSe), 0);
				}
				return true;
			}
			m_isHit = false;
			return false;
		default:
			m_isHit = false;
			return false;
		}
	}

	/// <summary>
	/// 矩形内で押し続けたフレーム数がtimeを超えたらtrue（その後離しても押したことにはならない）
	/// </summary>
	public bool isLongTouch(IResInput input, float time = 20) {
		if (!m_active) {
			return false;
		}
		IResInput.InputTouchState state = input.getState(0);
		Vector2 pos = input.getTouchPos();
		if (state == IResInput.InputTouchState.INPUT_STATE_TOUCH && isTouch(pos)) {
			m_longTouchTime = 0f;
			m_isHit = true;
			return false;
		}
		if (state == IResInput.InputTouchState.INPUT_STATE_MOVE && m_isHit && isTouch(pos)) {
			m_longTouchTime++;
			if (m_longTouchTime > time) {
				m_isHit = false;
				m_longTouchTime = 0f;
				return true;
			}
			return false;
		}
		m_longTouchTime = 0f;
		return false;
	}

	public void draw() {
		float l = getLeft();
		float t = getTop();
		if (EnableTexture) {
			Color c = ImageColor;
			if (m_isHit && m_type == Type.Normal) {
				c.r *= 0.5f;
				c.g *= 0.5f;
				c.b *= 0.5f;
			}
			IRes2DManager.drawSprite(TextureName, l, t, l + Width, t + Height, Pos.z, IRes.Math.Matrix44.identity(), c, 0f, 0f, 1f, 1f);
		}
		if (isSpriteAnime && m_object != null) {
			short seq = m_isHit ? onTouchIndex : noTouchIndex;
			if (m_object.GetSeqIndex() != seq) {
				m_object.ChangeSeq(seq);
			}
			m_object.m_pos.Set(Pos.x, Pos.y, Pos.z);
			m_object.Update();
			m_object.Draw();
		}
		if (EnableText && !string.IsNullOrEmpty(Text)) {
			float sx = TEXT_SIZE * m_textScale.x;
			float sy = TEXT_SIZE * m_textScale.y;
			if (isTextClamp) {
				float s = IRes2DManager.getStringSafeSize_Width(Text, sx, Width);
				sy *= s / sx;
				sx = s;
			}
			float x = l + Width * 0.5f;
			float y = t + Height * 0.5f;
			switch (m_anchor) {
			case TextAnchor.UpperLeft:
			case TextAnchor.MiddleLeft:
			case TextAnchor.LowerLeft:
				x = l;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				x = l + Width;
				break;
			}
			switch (m_anchor) {
			case TextAnchor.UpperLeft:
			case TextAnchor.UpperCenter:
			case TextAnchor.UpperRight:
				y = t;
				break;
			case TextAnchor.LowerLeft:
			case TextAnchor.LowerCenter:
			case TextAnchor.LowerRight:
				y = t + Height;
				break;
			}
			if (isTextClamp2) {
				IRes2DManager.drawTextInside(Text, x, y, Pos.z - 0.1f, TextColor, sx, sy, m_anchor, new Rect(l, t, Width, Height));
			} else {
				IRes2DManager.drawText(Text, x, y, Pos.z - 0.1f, TextColor, sx, sy, m_anchor);
			}
		}
	}
}
