/*
 * Plays a skill-combination cut-in. The constructor builds the battle animation and the joined
 * skill names, white for army 0 and red otherwise. main advances one frame and plays VoiceID on
 * its first call. draw places the character faces and the text relative to the camera. The caller
 * polls isEnd, which turns true after CUTIN_TIME main calls or once exit is called.
 */
using IRes;
using IRes.Math;
using UnityEngine;

/// <summary>
/// スキルコンビネーション発動時のカットイン. 参加キャラの顔とスキル名を出し、CUTIN_TIMEで終わる.
/// </summary>
public class LimitBreakObject
{
	//カットインの長さ(フレーム)
	protected const int CUTIN_TIME = 120;
	//キャラ顔の間隔
	protected const float CHARA_SPACE = 120f;

	protected long[] m_ids;

	protected IRes_AnimeObject SKillCombiAnime;
	protected IRes_TextObject SkillAnimText;

	/// <summary>
	/// 発動時のボイス. 最初のmainで鳴らす.
	/// </summary>
	public string VoiceID;

	/// <summary>
	/// mainを呼んだ回数.
	/// </summary>
	public int addCount;

	public LimitBreakObject(long[] ids, string[] skills, byte army)
	{
		m_ids = ids;
		SKillCombiAnime = new IRes_AnimeObject(0f, 0f, "menu/data/anim/battle.bytes", (short)(army == 0 ? 0 : 1));
		SkillAnimText = new IRes_TextObject(360f, 480f, string.Join("\n", skills), army == 0 ? Color.white : Color.red, 16f, 16f, TextAnchor.MiddleCenter);
		// calcAnimScale is virtual and called from the constructor, so an override runs before its
		// subclass's own constructor body.
		calcAnimScale();
	}

	/// <summary>
	/// 画面に合わせてアニメのスケールを決める.
	/// </summary>
	protected virtual void calcAnimScale()
	{
	}

	public void main()
	{
		if (addCount == 0 && !string.IsNullOrEmpty(VoiceID))
		{
			IResSceneManager.m_soundManager.playVoice(VoiceID, 0);
		}
		++addCount;
		SKillCombiAnime.main(null);
	}

	public bool isEnd()
	{
		return addCount >= CUTIN_TIME;
	}

	/// <summary>
	/// 途中で飛ばされたときも、最後まで見たものとして終わらせる.
	/// </summary>
	public void exit()
	{
		addCount = CUTIN_TIME;
	}

	public void draw(float offsetz)
	{
		var cam = IResSceneManager.getCameraOffset();
		SKillCombiAnime.draw(cam.x, cam.y);
		// 顔は中央から左右に並べる
		float startX = 360f - CHARA_SPACE * (m_ids.Length - 1) * 0.5f;
		for (int i = 0; i < m_ids.Length; ++i)
		{
			float x = cam.x + startX + CHARA_SPACE * i;
			float y = cam.y + 340f;
			IRes2DManager.drawSprite(GameParameter.createCharaThumbnailPath(m_ids[i]), -50, -50, 50, 50, offsetz, Matrix44.createTranslate(x, y, 0), 1, 1, 1, 1, 0, 0, 1, 1);
		}
		// 位置はカメラからの相対なので描く間だけずらす
		SkillAnimText.pos.x += cam.x;
		SkillAnimText.pos.y += cam.y;
		SkillAnimText.draw();
		SkillAnimText.pos.x -= cam.x;
		SkillAnimText.pos.y -= cam.y;
	}
}
