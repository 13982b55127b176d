/*
 * Works like LandingBulletObject without its arrival roll: reaching the target always spawns the
 * EffectObject with the damage object, and in the damage callback every listed unit, the original
 * target included, rolls against the range type and element. createObject hides the base one with
 * new, so only a call through LandingBulletObject2 builds this type.
 */
using System;
using static SpriteAnimetion;
using IRes.Math;

class LandingBulletObject2 : LandingBulletObject
{
	public LandingBulletObject2() { }
	public new static LandingBulletObject2 createObject(
																					ObjectManager manager ,
																					BattleUnit unit ,
																					BattleUnit target ,
																					BattleAnimetionData data ,
																					OSpriteInfo info ,
																					HitCallback callback ,
																					WeaponInterface.AddParam p )
	{
		LandingBulletObject2 retval = new LandingBulletObject2();
		retval.m_manager = manager;
		retval.m_object.copy( data.m_bulletAnim );
		retval.m_object.ChangeSeq( 0 );
		retval.m_object.m_scale.Set( 1.0f , 1.0f , 1.0f );
		retval.m_object.Update();

		retval.m_unit = unit;
		retval.m_target = target;
		retval.m_pos.copy( info.m_posX + unit.draw_obj.m_pos.x , info.m_posY + unit.draw_obj.m_pos.y , 0.0f );
		retval.m_first = (info.m_flip & 2) == 2 ? true:false;
		retval.m_data = data;
		retval.m_damageObj = new DamageObject( retval.m_unit, target, data.m_damagePar , p, true, false, false );
		retval.m_damageObj.temp_hitcallBack = ( String str )=>
		{
			if( target.m_state == 6 )
			{
				return;
			}

			if( target.m_nowHP > 0 )
			{
				if( str.Contains( "damage" ) || str.Contains( "attack" ) )
				{
					BattleUnit[] units = callback.Invoke();
					for( int cou =0; cou < units.Length ; cou ++)
					{
						retval.m_damageObj.m_end = false;

						// Unlike the base class, the original target gets no automatic hit here.
						if( BattleMath.isHit( unit , units[ cou ] , (short)p.lenType, p.element ,retval.m_damageObj, 1.0f ) )
						{
							retval.m_damageObj.attackHitAction( units[ cou ] , 0 , false );
						}
						else
						{
							retval.m_damageObj.attackMissAction( units[ cou ] , false );
						}
					}
				}
			}
		};
		retval.m_callback = callback;
		return retval;
	}

	public override void update()
	{
		if( m_end )
		{
			return;
		}
		if( m_target.m_state == 6 || m_target.m_state == 4 )
		{
			m_end = true;
			return;
		}
		// Flight matches the base class: param.speed per frame along targetVector, with the sprite
		// turned toward the target.
		Vector3 t_vec = targetVector( m_target );
		m_pos.x += t_vec.x * m_data.param.speed;
		m_pos.y += t_vec.y * m_data.param.speed;
		m_object.m_pos = Common.ValteRioToUnityVal( m_pos );
		m_object.m_dir.z = this.getTargetDir( m_target );
		m_object.Update();

		float range = Vector2.lenght( new Vector2( m_pos.x , m_pos.y ) - m_target.m_pos );

		// Arrival within 0.9 of the target's size ends this bullet and all linked ones, which must
		// be LandingBulletObject2 instances for the cast.
		if( range <= m_target.getSize() * 0.9f)
		{
			m_manager.add( EffectObject.createObject( this.m_data , new Vector2( m_pos.x , m_pos.y ) , m_target , m_damageObj ) );
			m_end = true;
			for(int test =0; test < this.m_linkObject.Count; test ++ )
			{
				((LandingBulletObject2)this.m_linkObject[ test ]).m_end = true;
			}
		}
	}
}
