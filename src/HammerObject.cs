/*
 * Flies a hammer sprite from an offset beside the unit to the target, rolls one hit on arrival,
 * then flies it back to that offset before reporting the end. The outbound leg runs while m_end is
 * false; a hit, a miss or a target in state 6 or 4 sets m_end, which starts the return leg, and
 * isEnd reports m_allEnd so the object stays alive until the hammer is back. While outbound the
 * unit's draw player has m_deleteSeqIndex set to 0; it becomes -1 on return.
 */
using System;
using static SpriteAnimetion;
using IRes.Math;

class HammerObject : AttackObjectBase
{
	public SpriteAnimeObject m_animetion = new SpriteAnimeObject();
	DamageObject m_damageObj;
	BattleUnit m_target;
	Boolean m_allEnd;
	private OSpriteInfo m_info;

	//----------------------------------------------
	public static HammerObject createObject(
														ObjectManager manager , 
														BattleUnit unit , 
														BattleAnimetionData data ,
														BattleUnit target ,
														OSpriteInfo info ,
														WeaponInterface.AddParam p
														)
	{
		HammerObject retval = new HammerObject();
		retval.m_manager = manager;
		retval.m_animetion.copy( data.m_bulletAnim );
		retval.m_animetion.ChangeSeq( 0 );
		retval.m_animetion.m_scale.Set( 1.0f , 1.0f , 1.0f );
		retval.m_animetion.Update();
		retval.m_unit = unit;
		retval.m_target = target;
		// The start point is the info offset from the unit's logical position; the return leg aims
		// at the same offset, recomputed from where the unit is then.
		retval.m_pos.copy( info.m_posX + unit.m_pos.x , info.m_posY + unit.m_pos.y , 0 );
		retval.m_first = (info.m_flip & 2) == 2 ? true : false;
		retval.m_data = data;
		retval.m_damageObj = new DamageObject( unit, target, data.m_damagePar, p, true, false, false );
		retval.m_info = info;
		return retval;
	}

	//----------------------------------------------
	public override void draw()
	{
		m_animetion.Draw();
	}

	//----------------------------------------------
	public override Boolean isEnd()
	{
		return m_allEnd;
	}

	public override void update()
	{
		if( this.m_allEnd )
		{
			return;
		}
		if( this.m_end )
		{
			// The return step is the remaining distance capped at param.speed; when less than a
			// full step was left the hammer has arrived, e.g. speed 10 with 25 remaining takes
			// steps of 10, 10 and 5, ending on the third.
			Vector2 t_vec = Vector2.normal( new Vector2( m_info.m_posX + m_unit.m_pos.x , m_info.m_posY + m_unit.m_pos.y ) - new Vector2( m_pos.x , m_pos.y ) );
			float range = Vector2.lenght( new Vector2( m_info.m_posX + m_unit.m_pos.x , m_info.m_posY + m_unit.m_pos.y ) - new Vector2( m_pos.x , m_pos.y ) );
			range = Common.MIN( range , m_data.param.speed );
			m_pos.x += t_vec.x * range;
			m_pos.y += t_vec.y * range;
			m_animetion.m_pos = Common.ValteRioToUnityVal( m_pos );
			m_animetion.Update();
			if( range < m_data.param.speed )
			{
				m_unit.noMoveReset();
				m_unit.noWayReset();
				m_allEnd = true;
				m_unit.draw_obj.m_player.m_deleteSeqIndex = -1;
			}
		}
		else
		{
			if( m_target.m_state == 6 || m_target.m_state == 4 )
			{
				m_end = true;
				return;
			}
			m_unit.draw_obj.m_player.m_deleteSeqIndex = 0;
			Vector3 t_vec = targetVector( m_target );
			// Moves param.speed per frame along targetVector in the same space as m_target.m_pos;
			// only the sprite gets the converted position.
			m_pos.x += t_vec.x * m_data.param.speed;
			m_pos.y += t_vec.y * m_data.param.speed;
			m_animetion.m_pos = Common.ValteRioToUnityVal( m_pos );
			m_animetion.m_dir.z = getTargetDir( m_target );
			m_animetion.Update();

			float range = Vector2.lenght( new Vector2( m_pos.x , m_pos.y ) - m_target.m_pos );
			// Arrival is within 0.9 of the target's size.
			if( range <= m_target.getSize() * 0.9f )
			{
				if( isHit( m_target , m_damageObj , 1.0f ) )
				{
					m_manager.add( EffectObject.createObject( this.m_data , new Vector2( m_pos.x , m_pos.y ) , m_target , m_damageObj )  );
					m_end = true;
					// Linked hammers end together with this one and each starts its own return;
					// every linked object must be a HammerObject or the cast throws.
					for(int test =0; test < this.m_linkObject.Count; test ++ )
					{
						((HammerObject)this.m_linkObject[ test ]).m_end = true;
					}
				}
				else
				{
					m_damageObj.attackMissAction( m_target , false );
					m_end = true;
					for(int test =0; test < this.m_linkObject.Count; test ++ )
					{
						((HammerObject)this.m_linkObject[ test ]).m_end = true;
					}
				}
			}
		}
	}
}
