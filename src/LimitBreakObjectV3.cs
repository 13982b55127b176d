/*
 * Limit-break object whose skill animation is scaled to the V3 screen width.
 */
using UnityEngine;
using IRes;
using IRes.Math;

public class LimitBreakObjectV3 : LimitBreakObject
{

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public LimitBreakObjectV3( long[] ids, string[] skills, byte army ) : base( ids, skills, army )
	{
	}
	
	/// <summary>
	/// スキルアニメのスケールを変更する
	/// </summary>
	protected override void calcAnimScale()
	{
		SKillCombiAnime.scale.x = SKillCombiAnime.scale.y = BattleSceneV3.v3_width / 720f;
		SKillCombiAnime.scale.y *= 1.2f;
		// With a v3_width of 720, x is 1 and y becomes 1.2, so the text moves down by 0.2 ×
		// v3_height.
		SkillAnimText.pos.y -= SKillCombiAnime.scale.y*BattleSceneV3.v3_height-BattleSceneV3.v3_height;
	}
}
