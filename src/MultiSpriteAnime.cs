/*
 * Draws extra sprite animations behind or in front of a main one and drives them from it. Update
 * copies the main animation's position, direction, scale and speed into each sub before updating
 * it. Each Draw overload draws the back subs, then the main animation, then the front subs, and
 * isEnd also waits for the subs marked waitEnd.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主アニメーションに他のアニメーションを重ねて、同じ位置・向き・大きさで再生する
/// </summary>
public class MultiSpriteAnime : SpriteAnimeObject
{
	class SubAnime
	{
		public SpriteAnimeObject anim;
		//主アニメーションより手前に描くか
		public bool front;
		//終了判定にこのアニメーションの終了も含めるか
		public bool waitEnd;
	}

	List<SubAnime> m_subs = new List<SubAnime>();

	public void addSpriteAnime(bool front, SpriteAnimeObject anim, bool waitEnd) {
		SubAnime s = new SubAnime();
		s.anim = anim;
		s.front = front;
		s.waitEnd = waitEnd;
		m_subs.Add(s);
	}

	public override void Update() {
		base.Update();
		foreach (SubAnime s in m_subs) {
			// Values set on a sub directly are overwritten here on every Update.
			s.anim.m_pos = m_pos;
			s.anim.m_dir = m_dir;
			s.anim.m_scale = m_scale;
			s.anim.m_speed = m_speed;
			s.anim.Update();
		}
	}

	public override void Draw() {
		drawSubs(false, null);
		base.Draw();
		drawSubs(true, null);
	}

	public override void Draw(Matrix4x4 mat) {
		drawSubs(false, mat);
		base.Draw(mat);
		drawSubs(true, mat);
	}

	public override void Draw(IRes.Math.Matrix44 mat) {
		Draw(IRes.Math.Common.IResToUnityVal(mat));
	}

	void drawSubs(bool front, Matrix4x4? mat) {
		foreach (SubAnime s in m_subs) {
			if (s.front != front) {
				continue;
			}
			if (mat.HasValue) {
				s.anim.Draw(mat.Value);
			} else {
				s.anim.Draw();
			}
		}
	}

	public override bool isEnd() {
		if (!base.isEnd()) {
			return false;
		}
		// With no subs, or none marked waitEnd, this gives the same answer as base.isEnd().
		return m_subs.TrueForAll(s => !s.waitEnd || s.anim.isEnd());
	}
}
