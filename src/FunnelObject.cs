/*
 * Plays a randomly rotated attack animation pinned to the target's drawn position after an
 * optional delay. Key strings in the animation containing "attack" or "damage" each trigger a hit
 * roll, which spawns an EffectObject carrying the damage on success or plays a miss otherwise;
 * when the animation ends, one more roll happens if the damage object is not marked ended. The
 * object stops early once the target is in state 6 or 4.
 */
using System;
using static SpriteAnimetion;
using IRes.Math;

class FunnelObject : AttackObjectBase
{
	SpriteAnimeObject m_object = new SpriteAnimeObject();
	DamageObject m_damageObj;
	BattleUnit m_target;

	float m_dir;
	float par = 1.0f;
	float wait_time;

	//----------------------------------------------
	public static FunnelObject createObject(
														ObjectManager manager ,
														BattleUnit unit ,
														BattleUnit target ,
														BattleAnimetionData data ,
														SpriteAnimetion.OSpriteInfo info ,
														float par ,
														float wait ,
														WeaponInterface.AddParam p
														)
	{
		FunnelObject retval = new FunnelObject();
		retval.m_manager = manager;

		retval.m_object.copy( data.m_bulletAnim );
		retval.m_object.ChangeSeq( 0 );
		retval.m_object.m_scale.Set( 1.0f , 1.0f , 1.0f );

		retval.m_unit = unit;
		retval.m_target = target;
		// The value 2 in m_flip sets m_first.
		retval.m_first = (info.m_flip & 2) == 2 ? true : false;
		retval.m_data = data;
		// par scales both the damage factor and the hit rate, and is passed again to each hit
		// roll.
		retval.m_damageObj = new DamageObject( retval.m_unit, target, data.m_damagePar  * par, p, true, false, false );
		retval.m_damageObj.m_hitRate = par;
		// A random rotation, converted by GET_RADIAN, drawn once and reused every frame.
		retval.m_dir = GameParameter.getRandum( 360 );
		retval.par = par;
		retval.wait_time = wait;
		// The callback reads the target and the damage object, so a key on the first frame may
		// fire only once they are set.
		retval.m_object.setUserDataCallback( retval.animCallback );
		retval.m_object.Update();
		// Rotation and position are set before the second Update so the sprite starts on the
		// target.
		retval.m_object.m_dir.z = Common.GET_RADIAN( retval.m_dir );
		retval.m_object.m_pos = target.draw_obj.m_pos;
		retval.m_object.Update();
		return retval;
	}

	//----------------------------------------------
	public override void draw()
	{
		m_object.Draw();
	}

	//----------------------------------------------
	public override void update()
	{
		if( m_end )
		{
			return;
		}
		// Counts down by one per update; the animation is not advanced and nothing is rolled until
		// it reaches zero, though draw still renders it.
		if( wait_time > 0 )
		{
			wait_time --;
			return;
		}
		if( m_target.m_state == 6 || m_target.m_state == 4 )
		{
			m_end = true;
			return;
		}
		m_object.m_dir.z = Common.GET_RADIAN( m_dir );
		m_object.m_pos = m_target.draw_obj.m_pos;
		m_object.Update();
		// End of animation: a final roll only while the damage object is not marked ended.
		if( m_object.isEnd() )
		{
			if( !m_damageObj.m_end )
			{
				if( isHit( m_target , m_damageObj , this.par ) )
				{
					m_manager.add( EffectObject.createObject( this.m_data , new Vector2( m_target.draw_obj.m_pos.x , m_target.draw_obj.m_pos.y ) , m_target , m_damageObj ) );
				}
				else
				{
					m_damageObj.attackMissAction( m_target , false );
				}
			}
			m_end = true;
		}
	}

	//----------------------------------------------
	void animCallback( String str )
	{
		// Keys arriving after the target entered state 6 or 4 are ignored.
		if( m_target.m_state == 6 || m_target.m_state == 4 )
		{
			return;
		}

		if( str.Contains( "attack" ) || str.Contains( "damage" ) )
		{
			if( isHit( m_target , m_damageObj , this.par ) )
			{
				m_manager.add( EffectObject.createObject( this.m_data , new Vector2( m_target.draw_obj.m_pos.x , m_target.draw_obj.m_pos.y ) , m_target , m_damageObj ) );
			}
			else
			{
				m_damageObj.attackMissAction( m_target , false );
			}
		}
	}
}
