using System.Collections.Generic;
using IRes.Math;

/// <summary>
/// 位置・回転・拡縮・色の4つの値をキーフレームで補間するアニメーション。
/// 生成時の値がフレーム0の値になり、update()ごとに1フレーム進む。
/// </summary>
public class IResAnimetionObject
{
	public const int TRANS = 0;
	public const int ROTATION = 1;
	public const int SCALE = 2;
	public const int COLOR = 3;

	/// <summary>
	/// アニメーションの値を受け取るオブジェクト
	/// </summary>
	public interface IResAnimObjLinkInterface
	{
		void updateAnim(IResAnimetionObject obj);
	}

	public delegate void updateCallBack(IResAnimetionObject obj);

	/// <summary>
	/// キーフレーム（フレーム数と値）
	/// </summary>
	public class KeyState
	{
		public float m_frame;
		public Vector4 m_value;

		public KeyState(float frame, Vector4 value) {
			m_frame = frame;
			m_value = value;
		}
	}

	//最後まで進んだら最初に戻る
	public bool isLoop = true;
	public IResAnimObjLinkInterface m_linkObject = null;

	/// <summary>
	/// Indexed by TRANS, ROTATION, SCALE and COLOR.
	/// </summary>
	Vector4[] m_start = new Vector4[4];
	Vector4[] m_now = new Vector4[4];
	List<KeyState>[] m_keys = new List<KeyState>[4];
	float m_time = 0f;
	updateCallBack m_updateCallBack = null;

	public IResAnimetionObject(Vector4 pos, Vector4 rot, Vector4 scale, Vector4 color) {
		m_start[TRANS] = pos;
		m_start[ROTATION] = rot;
		m_start[SCALE] = scale;
		m_start[COLOR] = color;
		for (int i = 0; i < 4; i++) {
			m_now[i] = m_start[i];
			m_keys[i] = new List<KeyState>();
		}
	}

	void addKey(int type, KeyState key) {
		m_keys[type].Add(key);
		// Kept sorted by frame because calc walks the keys in order and stops at the first key not
		// yet passed.
		m_keys[type].Sort((a, b) => a.m_frame.CompareTo(b.m_frame));
	}

	public void addTransAnim(KeyState key) {
		addKey(TRANS, key);
	}

	public void addScaleAnim(KeyState key) {
		addKey(SCALE, key);
	}

	public void setUpdateCallBack(updateCallBack call) {
		m_updateCallBack = call;
	}

	/// <summary>
	/// 最後のキーのフレーム
	/// </summary>
	public float getEndFrame() {
		// With no keys at all the end frame is 0.
		float end = 0f;
		for (int i = 0; i < 4; i++) {
			if (m_keys[i].Count > 0) {
				end = Common.MAX(end, m_keys[i][m_keys[i].Count - 1].m_frame);
			}
		}
		return end;
	}

	public bool isEnd() {
		// A looping animation never counts as ended.
		return !isLoop && m_time >= getEndFrame();
	}

	/// <summary>
	/// 1フレーム進め、値を受け取り側へ渡す
	/// </summary>
	public void update() {
		if (isEnd()) {
			return;
		}
		m_time++;
		// Wraps once the time passes the last key. With the last key at 20, frame 21 becomes 0,
		// which shows the start value again.
		if (isLoop && m_time > getEndFrame()) {
			m_time = 0f;
		}
		calc();
		link();
	}

	/// <summary>
	/// 今の値を受け取り側へ渡す
	/// </summary>
	public void link() {
		if (m_linkObject != null) {
			m_linkObject.updateAnim(this);
		}
		if (m_updateCallBack != null) {
			m_updateCallBack(this);
		}
	}

	void calc() {
		for (int i = 0; i < 4; i++) {
			Vector4 from = m_start[i];
			float fromFrame = 0f;
			Vector4 v = from;
			foreach (KeyState k in m_keys[i]) {
				if (m_time <= k.m_frame) {
					// A key on the same frame as the one before applies its value fully instead of
					// dividing by zero. Example: start 0, key (10, 100), time 4 gives 40.
					float r = k.m_frame == fromFrame ? 1f : (m_time - fromFrame) / (k.m_frame - fromFrame);
					v = new Vector4(
						from.x + (k.m_value.x - from.x) * r,
						from.y + (k.m_value.y - from.y) * r,
						from.z + (k.m_value.z - from.z) * r,
						from.w + (k.m_value.w - from.w) * r);
					break;
				}
				// This key is passed, so it becomes the new start. After the last key the value
				// stays at that key.
				from = k.m_value;
				fromFrame = k.m_frame;
				v = from;
			}
			m_now[i] = v;
		}
	}

	/// <summary>
	/// 値のxyz（0:位置 1:回転 2:拡縮 3:色）
	/// </summary>
	public Vector3 getIResVector3(int type) {
		// The w component is dropped.
		return new Vector3(m_now[type].x, m_now[type].y, m_now[type].z);
	}
}
