/*
 * Fires a bullet from an offset beside the unit's drawn position toward the target at param.speed
 * per frame; on arrival it rolls one hit and either spawns an EffectObject carrying the damage
 * object or plays a miss, then ends itself and every linked bullet. The damage object also gets a
 * hit callback that, for key strings containing "damage" or "attack", asks the HitCallback given
 * to createObject for a list of units and applies the attack to each. The bullet ends without a
 * roll if the target enters state 6 or 4.
 */
using System;
using static SpriteAnimetion;
using IRes.Math;

class LandingBulletObject : AttackObjectBase
{
	/// <summary>
	/// Returns the units to be struck when the damage callback fires.
	/// </summary>
	public delegate BattleUnit[] HitCallback();

	protected DamageObject m_damageObj;
	protected BattleUnit m_target;
	protected LandingBulletObject.HitCallback m_callback;
	protected SpriteAnimeObject m_object = new SpriteAnimeObject();

	public LandingBulletObject() { }

	public static LandingBulletObject createObject(
																	ObjectManager manager ,
																	BattleUnit unit ,
																	BattleUnit target ,
																	BattleAnimetionData data ,
																	OSpriteInfo info ,
																	HitCallback callback ,
																	WeaponInterface.AddParam p )
	{
		LandingBulletObject retval = new LandingBulletObject();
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
		// Does nothing when the target is in state 6 or has no HP left.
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

						// The original target is always hit without a roll; every other listed
						// unit rolls against the attack's range type and element.
						if( target == units[ cou ] )
						{
							retval.m_damageObj.attackHitAction( units[ cou ] , 0 , false );
						}
						else if( BattleMath.isHit( unit , units[ cou ] , (short)p.lenType, p.element ,retval.m_damageObj, 1.0f ) )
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

	public override void draw()
	{
		m_object.Draw();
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
		Vector3 t_vec = targetVector( m_target );
		m_pos.x += t_vec.x * m_data.param.speed;
		m_pos.y += t_vec.y * m_data.param.speed;
		m_object.m_pos = Common.ValteRioToUnityVal( m_pos );
		m_object.m_dir.z = this.getTargetDir( m_target );
		m_object.Update();

		float range = Vector2.lenght( new Vector2( m_pos.x , m_pos.y ) - m_target.m_pos );

		// Arrival is within 0.9 of the target's size; both outcomes end this bullet and its linked
		// ones, which must all be LandingBulletObject instances for the cast.
		if( range <= m_target.getSize() * 0.9f)
		{
			if( isHit( m_target , m_damageObj , 1.0f ) )
			{
				m_manager.add( EffectObject.createObject( this.m_data , new Vector2( m_pos.x , m_pos.y ) , m_target , m_damageObj ) );
				m_end = true;
				for(int test =0; test < this.m_linkObject.Count; test ++ )
				{
					((LandingBulletObject)this.m_linkObject[ test ]).m_end = true;
				}
			}
			else
			{
				m_end = true;
				m_damageObj.attackMissAction( m_target , false );
				for(int test =0; test < this.m_linkObject.Count; test ++ )
				{
					((LandingBulletObject)this.m_linkObject[ test ]).m_end = true;
				}
			}
		}
	}
}
