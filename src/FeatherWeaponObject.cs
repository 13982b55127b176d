/*
 * Turns the attacking unit itself into a dash: each update installs the flight animation as the
 * unit's draw object, moves the unit toward a fixed point just beyond the target while speeding
 * up, then coasts and slows along the last heading, striking each living enemy it passes at most
 * once. Once the speed falls to attack_min the unit shows the end animation, and when that
 * finishes the saved draw object is restored and the unit's movement, facing, offset and hit-check
 * flags are reset. draw is empty because the unit renders whichever draw object this class
 * installed.
 */
using System;
using System.Collections.Generic;
using static SpriteAnimetion;
using ZenleVo;
using IRes.Math;

class FeatherWeaponObject: AttackObjectBase
{
	//----------------------------------------------------------
	const float attack_min = 1.0f;
	/// <summary>
	/// Per-update speed multipliers: 1.05 while closing in, 0.8 while slowing down; sub_speed also
	/// scales the vertical field margin.
	/// </summary>
	const float add_speed = 1.05f;
	const float sub_speed = 0.8f;
	//----------------------------------------------------------

	SpriteAnimeObject m_animation;
	SpriteAnimeObject m_endAnimation;
	DamageObject m_damageObj;
	BattleUnit m_target;
	Boolean anime_on;
	/// <summary>
	/// Enemies already struck during this dash; isHitArea adds to it so nobody is hit twice.
	/// </summary>
	List<BattleUnit> hit_list = new List<BattleUnit>();
	float m_width;
	float m_height;
	float dir;
	byte move_flag;
	Vector2 ferst_normal;
	/// <summary>
	/// Overwritten by createObject with the animation data's speed.
	/// </summary>
	float attack_speed = attack_min;
	Boolean downSpeed;
	int wait_count = 12;
	Boolean m_animeEnd;
	Vector2 next_pos;
	/// <summary>
	/// Position on the previous approach frame, used to count frames in which the unit barely
	/// moved.
	/// </summary>
	Vector2 m_befoer_pos = new Vector2( 0.0f , 0.0f );
	int error_count;
	Vector2 debug_pos;

	private SpriteAnimeObject backup;

	public FeatherWeaponObject() { }
	public static FeatherWeaponObject createObject(BattleUnit unit, BattleAnimetionData data, BattleUnit target,float width, float height, WeaponInterface.AddParam p )
	{
		FeatherWeaponObject retval = new FeatherWeaponObject();
		retval.m_animation = new SpriteAnimeObject();
		retval.m_animation.copy( data.m_bulletAnim );
		retval.m_animation.ChangeSeq( unit.m_way );
		retval.m_animation.m_scale.Set( 1.0f , 1.0f , 1.0f );
		retval.m_endAnimation = new SpriteAnimeObject();
		retval.m_endAnimation.copy( data.m_hitAnim );
		retval.m_endAnimation.ChangeSeq( unit.m_way );
		retval.m_endAnimation.m_scale.Set( 1.0f , 1.0f , 1.0f );

		retval.m_unit = unit;
		retval.m_target = target;
		retval.m_damageObj = new DamageObject( unit, target,data.m_damagePar, p, true, false, false );
		retval.attack_speed = data.param.speed;
		retval.m_height = height;
		retval.m_width = width;
		// Saved so update can give the unit back its own draw object after the end animation.
		retval.backup = unit.draw_obj;
		return retval;
	}

	/// <summary>
	/// </summary>
	/// <param name="unit"></param>
	/// <param name="data"></param>
	/// <param name="target"></param>
	/// <param name="width"></param>
	/// <param name="height"></param>
	/// <param name="x">x</param>
	/// <param name="y">y</param>
	/// <param name="p"></param>
	/// <returns></returns>
	public static FeatherWeaponObject createObject( BattleUnit unit, BattleAnimetionData data, BattleUnit target, float width, float height, float x, float y, WeaponInterface.AddParam p )
	{
		// Picks a facing index from the dominant axis toward (x, y): 1 for non-negative x or 2
		// otherwise when |x| is larger, else 0 for non-negative y or 3 otherwise; a tie goes to
		// the y axis, and (10, -3) gives 1.
		Vector2 dir = Vector2.normal( new Vector2( x - unit.m_pos.x , y - unit.m_pos.y ) );
		byte way = 0;
		if( Common.ABS(dir.x) > Common.ABS(dir.y) )
		{
			way = (byte)( dir.x >= 0.0f ? 1 : 2 );
		}
		else
		{
			way = (byte)( dir.y >= 0.0f ? 0 : 3 );
		}
		// The unit is turned only when its facing differs and isNoWay does not lock it.
		if( way != unit.m_way && !unit.isNoWay() )
		{
			unit.m_way = way;
			unit.chenge = true;
		}

		return FeatherWeaponObject.createObject( unit , data , target , width , height , p );
	}

	public override void draw()
	{
	}

	public override void update()
	{
		// End phase: nothing moves while the end animation installed on the unit plays; once it
		// finishes the saved draw object comes back and the dash state is cleared.
		if(m_animeEnd)
		{
			if( m_unit.draw_obj.isEnd() )
			{
				m_end = true;
				m_unit.noMoveReset();
				m_unit.noWayReset();
				m_unit.m_drawOffset.copy( 0.0f , 0.0f );
				m_unit.noHitCheck = false;
				m_damageObj.m_end = true;
				m_unit.draw_obj = this.backup;
				// Only units of army 0 that are still alive are put back to state 0.
				if( m_unit.m_army == 0 && m_unit.m_nowHP > 0 )
				{
					m_unit.m_state = 0;
				}
			}
			return;
		}
		// Reinstalled every frame so the unit keeps showing the flight animation during the dash.
		m_unit.draw_obj = m_animation;
		// An ended dash or a dead unit releases the unit's locks without playing the end animation
		// or restoring the saved draw object.
		if( m_end || m_unit.m_nowHP <= 0 )
		{
			m_unit.noMoveReset();
			m_unit.noWayReset();
			m_unit.m_drawOffset.copy( 0.0f , 0.0f );
			m_unit.noHitCheck = false;
			m_damageObj.m_end = true;
			return;
		}
		m_unit.noHitCheck = true;

		float damage_range = 0.0f;
		if( !downSpeed )
		{
			// A move under 0.1 counts as stuck; more than 10 stuck frames in a row start the
			// slowdown just as arriving does.
			if( Vector2.lenght( m_befoer_pos - this.m_unit.m_pos ) < 0.1f )
			{
				error_count ++;
			}
			else
			{
				error_count = 0;
			}
			m_befoer_pos.copy( m_unit.m_pos );

			// Speed grows 5% per frame and is held within 0..8, e.g. 4 becomes 4.2, and 7.9
			// becomes 8 rather than 8.295.
			attack_speed *= add_speed;
			attack_speed = Common.CLAMP( 8.0f , 0.0f , attack_speed );
			Vector2 t_pos = this.getTargetPos( m_target );
			debug_pos = t_pos;
			float range = Vector2.lenght( t_pos - m_unit.m_pos );
			// The step never exceeds the remaining distance, so the unit cannot overshoot; a step
			// that reaches the point starts the slowdown next frame.
			damage_range = Common.MIN( range , attack_speed );
			if( damage_range >= range || error_count > 10)
			{
				downSpeed = true;
			}
			// Heading as an angle from the (0, -1) axis, signed by which side of that line the
			// destination lies.
			this.dir = m_unit.getAngleOfFire( new Vector3(0,-1.0f,0) , m_unit.m_pos , t_pos ) * m_unit.getLineToPointLeftRight( new Vector3(0,-1.0f,0) , m_unit.m_pos , t_pos );
		}
		else
		{
			// Slowdown is geometric, e.g. from 8: 6.4, 5.12, 4.1, 3.28, 2.62, 2.1, 1.68, 1.34,
			// 1.07, 0.86, ending on the tenth frame; each step equals the new speed along the last
			// heading.
			attack_speed *= sub_speed;
			damage_range = attack_speed;
			if( attack_speed <= attack_min )
			{
				m_unit.draw_obj = m_endAnimation;
				m_animeEnd = true;
				return;
			}
		}

		// Rotates the (0, -1) axis by the heading and scales it to the step length.
		Vector3 dirvec = new Vector3(0.0f , -1.0f , 0.0f) * Matrix44.createRotationZ( this.dir );
		dirvec *= damage_range;
		m_unit.m_pos.x += dirvec.x;
		m_unit.m_pos.y += dirvec.y;
		float m_size = m_unit.getSize();
		float move_limit = m_unit.getSize() * sub_speed;
		// Keeps the unit inside the 720 by 960 field, with a margin of its size horizontally and
		// 0.8 times its size vertically.
		m_unit.m_pos.x = Common.CLAMP( 720.0f - m_size , m_size , m_unit.m_pos.x );
		m_unit.m_pos.y = Common.CLAMP( 960.0f - move_limit , move_limit , m_unit.m_pos.y );
		// The area past x 440 and y 880 is blocked too; a unit entering it is pushed out along one
		// axis chosen by comparing its offsets past that corner, e.g. at (600, 900) 160 exceeds
		// 20, so y is set back to 880 minus the margin.
		if( m_unit.m_pos.x + m_size > 440.0f && m_unit.m_pos.y + move_limit > 880.0f )
		{
			if( m_unit.m_pos.x - 440.0f > m_unit.m_pos.y - 880.0f )
			{
				m_unit.m_pos.y = 880.0f - move_limit;
			}
			else
			{
				m_unit.m_pos.x = 440.0f - m_size;
			}
		}
		// Keeps the unit's move target equal to where the dash put it.
		m_unit.m_move.copy( m_unit.m_pos );

		// Opposing army index: 1 for army 0, 0 for any other.
		byte a = (byte)( m_unit.m_army == 0 ? 1 : 0 );
		List<BattleUnit> unit = m_unit.m_manager.getArrys( a );
		foreach( BattleUnit u in unit )
		{
			if( u.m_nowHP <= 0 )
			{
				continue;
			}
			if( isHitArea( u ) )
			{
				if( isHit( u , m_damageObj , 1.0f ) )
				{
					m_damageObj.attackHitAction( u , 0 , false );
				}
				else
				{
					m_damageObj.attackMissAction( u , false );
				}
				// Cleared after each hit or miss while the dash runs; the exit paths set it back
				// to true.
				m_damageObj.m_end = false;
			}
		}
	}

	/// <summary>
	/// Computes the dash destination once, then on every call turns the unit and both animations
	/// toward it and returns it.
	/// </summary>
	private Vector2 getTargetPos( BattleUnit u )
	{
		Vector2 retval = new Vector2( m_unit.m_pos.x , m_unit.m_pos.y );
		// Both conditions hold only on the first call, so the destination stays fixed even if the
		// target moves.
		if( this.move_flag == 0 && this.next_pos == null )
		{
			this.ferst_normal = Vector2.normal( u.m_pos - this.m_unit.m_pos );
			Vector2 temp = new Vector2( this.ferst_normal.x , this.ferst_normal.y );
			// The destination lies past the target's centre along the approach line by the sum of
			// both sizes, then gets the same field and corner limits as the unit, e.g. unit size
			// 30 at (0, 0) and target size 20 at (100, 0) give (150, 0), whose y is raised to the
			// 24 margin.
			float size = u.getSize() + this.m_unit.getSize();
			float msize = this.m_unit.getSize();
			float move_limit = this.m_unit.getSize() * sub_speed;
			temp.x *= size;
			temp.y *= size;
			retval.copy( u.m_pos.x , u.m_pos.y );
			retval.x += temp.x;
			retval.y += temp.y;
			retval.x = Common.CLAMP( 720.0f - msize , msize , retval.x );
			retval.y = Common.CLAMP( 960.0f - move_limit , move_limit , retval.y );
			if( retval.x + msize > 440.0f && retval.y + move_limit > 880.0f )
			{
				if( retval.x - 440.0f > retval.y - 880.0f )
				{
					retval.y = 880.0f - move_limit;
				}
				else
				{
					retval.x = 440.0f - msize;
				}
			}
			this.next_pos = new Vector2( retval );
			this.move_flag = 1;
		}
		Vector2 temp2 = new Vector2( next_pos.x - m_unit.m_pos.x , next_pos.y - m_unit.m_pos.y );
		byte way = 0;
		if( Common.ABS(temp2.x) > Common.ABS(temp2.y) )
		{
			way = (byte)( temp2.x >= 0.0f ? 1 : 2 );
		}
		else
		{
			way = (byte)( temp2.y >= 0.0f ? 0 : 3 );
		}
		if( way != m_unit.m_way )
		{
			m_unit.m_way = way;
			m_unit.chenge = true;
			m_animation.ChangeSeq( m_unit.m_way );
			m_endAnimation.ChangeSeq( m_unit.m_way );
		}
		return next_pos;
	}

	/// <summary>
	/// Returns true once per enemy: skips listed units, rejects those at or beyond m_width +
	/// m_height, then tests a box around the unit's draw position and records any unit inside it.
	/// </summary>
	public Boolean isHitArea( BattleUnit u )
	{
		if( this.hit_list.Contains( u ) )
		{
			return false;
		}
		if( BattleMath.getUnitToUnitRange( m_unit, u ) >= m_width + m_height )
		{
			return false;
		}

		float angle = 0.0f;
		// Facings 1 and 2 rotate the offset by 90 degrees so one box test serves every facing.
		switch( m_unit.m_way )
		{
		//up&down
		case 0:
		case 3:
			break;
		//right&left
		case 1:
		case 2:
			angle = 90.0f;
			break;
		}
		Vector3 target = new Vector3( u.m_pos.x - this.m_unit.draw_obj.m_pos.x , u.m_pos.y - this.m_unit.draw_obj.m_pos.y , 0.0f );
		target *= Matrix44.createRotationZDeg( angle );
		float size = 0.0f;
		// Box half-extents: the long side is m_width plus the unit's size, the short side half of
		// m_width, since size is still zero here.
		float real_width = this.m_width + size + this.m_unit.getSize();
		float real_height = (this.m_width + (size * sub_speed) ) * 0.5f;

		size = Common.ABS( target.x );
		float size_next = Common.ABS( target.y );

		if( size > real_width )
		{
			return false;
		}
		if( size_next > real_height )
		{
			return false;
		}
		this.hit_list.Add( u );
		return true;
	}
}
