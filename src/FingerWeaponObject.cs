/*
 * Drives a close-range strike by the unit itself: after 12 idle updates the unit moves toward the
 * target with a step that grows 1.5 times per frame, and once within 2 a short lunge offset plays
 * before the hit animation is drawn on the target. When that animation ends a living unit rolls
 * one hit or miss, and finish calls dispose, which clears the unit's offset and locks and reports
 * back to the owning weapon.
 */
using System;
using static SpriteAnimetion;
using ZenleVo;
using IRes.Math;

class FingerWeaponObject: AttackObjectBase, IDisposableObject
{
	//----------------------------------------------------------
	const float add_speed = 1.5f;
	const int attack_frame = 30;
	//----------------------------------------------------------

	public SpriteAnimeObject m_animetion;
	DamageObject m_damageObj;
	BattleUnit m_target;
	int anim_frame = -4;
	int attack_count = 30;
	float attack_speed = 1.0f;
	Boolean anim_flag;
	Boolean anime_on;
	int wait_count = 12;

	FingerWeapon m_weapon;

	public FingerWeaponObject() { }
	public static FingerWeaponObject createObject(BattleUnit unit, BattleAnimetionData data, BattleUnit target, WeaponInterface.AddParam p, FingerWeapon wep )
	{
		FingerWeaponObject retval = new FingerWeaponObject();
		retval.m_animetion = new SpriteAnimeObject();
		retval.m_animetion.copy( data.m_hitAnim );
		retval.m_animetion.ChangeSeq( 0 );
		retval.m_animetion.m_scale.Set( 1.0f , 1.0f , 1.0f );
		retval.m_unit = unit;
		retval.m_target = target;
		retval.m_damageObj = new DamageObject( unit, target,data.m_damagePar, p, true, false, false );
		retval.m_weapon = wep;
		return retval;
	}

	public override void draw()
	{
		if( anim_flag )
		{
			m_animetion.Draw();
		}
	}

	public override void update()
	{
		if( m_end == true )
		{
			finish();
			return;
		}
		if( anime_on )
		{
			attack_animetion();
			return;
		}
		if( wait_count > 0 )
		{
			wait_count --;
			return;
		}
		float range = BattleMath.getUnitToUnitRange( m_unit , m_target );

		attack_speed *= add_speed;

		// The step is capped at range minus 1 and floored at 0, so the unit stops about 1 short,
		// e.g. speed 3.375 with range 2.5 moves only 1.5.
		float damage_range = Common.CLAMP( range - 1.0f , 0.0f , this.attack_speed );
		Vector2 dir = Vector2.normal( m_target.m_pos - this.m_unit.m_pos );
		dir *= damage_range;
		this.m_unit.m_pos += dir;
		m_unit.m_move.copy( m_unit.m_pos );

		range = BattleMath.getUnitToUnitRange( m_unit , m_target );
		// The lunge begins on the same frame the unit comes within 2.
		if( range <= 2.0f)
		{
			anime_on = true;
			attack_animetion();
			return;
		}
	}

	/// <summary>
	/// Frames -4 to 3 push the draw offset toward the target by 16 minus the frame squared: 0, 7,
	/// 12, 15, 16, 15, 12, 7. The hit animation is shown from frame 0 on and, after the lunge, is
	/// updated at the target until it ends, when the single roll happens.
	/// </summary>
	private void attack_animetion()
	{
		if( anim_frame < 4 )
		{
			Vector2 dir = Vector2.normal( m_target.m_pos - this.m_unit.m_pos );
			float rad = (16 - anim_frame * anim_frame);
			dir *= rad;
			m_unit.m_drawOffset.copy( dir.x , dir.y );

			anim_frame ++;
			if( anim_frame >= 0)
				anim_flag = true;
			return;
		}
		if(anim_flag)
		{
			if( m_animetion.isEnd() && !m_end )
			{
				// A dead attacker skips the roll, but the strike still finishes.
				if( m_unit.m_nowHP > 0 )
				{
					if( isHit( m_target , m_damageObj , 1.0f ) )
					{
						m_damageObj.attackHitAction( m_target , 0 , false );
					}
					else
					{
						m_damageObj.attackMissAction( m_target , false );
					}
				}
				finish();
			}
			m_animetion.m_pos.Set( m_target.m_pos.x , m_target.m_pos.y , -5.0f );
			m_animetion.m_scale.Set( 1.0f , 1.0f , 1.0f );
			m_animetion.Update();
		}
	}

	private void finish()
	{
		this.dispose();
		m_end = true;
	}

	/// <summary>
	/// Undoes what the strike changed on the unit and hands this object back to its FingerWeapon.
	/// </summary>
	public void dispose()
	{
		m_unit.m_drawOffset.copy( 0.0f , 0.0f );
		m_unit.removeFireAnime( this );
		m_unit.noMoveReset();
		m_unit.noWayReset();
		m_weapon.finish( this );
	}
}
