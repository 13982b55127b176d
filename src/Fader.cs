/*
 * Fades a black full-screen Image: Begin sets the start and end alpha for the style and resets the
 * timer, and each Update lerps the alpha by elapsed over total time until the count reaches the
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画面全体を覆うImageの透明度を変えてフェードする.
/// </summary>
public class Fader : MonoBehaviour
{
	public enum Style
	{
		//黒から画面を出す
		BlackIn,
	}

	[SerializeField]
	private Image image;

	private float m_from;
	private float m_to;
	private float m_time;
	private float m_count;

	/// <summary>
	/// timeで指定した秒数をかけてフェードを始める.
	/// </summary>
	public void Begin(Style style, float time)
	{
		switch (style)
		{
		case Style.BlackIn:
			m_from = 1f;
			m_to = 0f;
			break;
		}
		m_time = time;
		m_count = 0f;
		setAlpha(m_from);
	}

	void Update()
	{
		if (m_count >= m_time)
		{
			return;
		}
		m_count += Time.deltaTime;
		// Lerp clamps t, so the last frame's overshoot still ends exactly at m_to.
		setAlpha(Mathf.Lerp(m_from, m_to, m_time > 0f ? m_count / m_time : 1f));
	}

	private void setAlpha(float a)
	{
		if (image == null)
		{
			return;
		}
		Color c = Color.black;
		c.a = a;
		image.color = c;
	}
}
