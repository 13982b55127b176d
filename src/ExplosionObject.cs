/*
 * Delays an area blast centred on a battle unit: the sprite follows the unit every frame, and on
 * the tenth update each target the unit's manager returns for its army that lies within the chosen
 * radius gets an immediate hit roll plus further rolls scheduled eight frames apart. createObject
 * fills the unit, the clamped range index and the sprite that update and draw rely on. isEnd
 * follows only the sprite, so the object can finish before its delayed hits land.
 */
using System;
using ZenleVo;
using IRes.Math;

/// <summary>
/// 爆発
/// </summary>
public class ExplosionObject : BattleObject
{
	/// <summary>
	/// Blast radius per range index; createObject clamps the index into 0..4 so it always selects
	/// one entry, and update subtracts the attacker's size from it.
	/// </summary>
	private static readonly byte[] RANGE = new byte[]{
		0 , 30 , 60, 120, 160
	};

	private const int TIME = 10;
	private const byte ELEMENT = 7;

	#region static
	public static ExplosionObject createObject( BattleUnit unit, byte range, byte count, short hit, int damage, byte flag = 0 )
	{
		ExplosionObject work = new ExplosionObject();
		work.m_unit = unit;
		work.m_count = count;
		work.m_hit = hit;
		work.m_damage = damage;
		work.m_flag = flag;
		// Out-of-range indexes are pulled into the table, e.g. a range of 9 becomes 4; the same
		// index picks the sprite file below.
		work.m_range = PsUtility.Clamp<byte>( range , 0 , (byte)(ExplosionObject.RANGE.Length - 1) );

		System.String[] path = new System.String[]{
			"3002" , "3046" , "2113" , "2204" , "2099"
		};
		SpriteAnimeObject sprite = new SpriteAnimeObject();
		sprite.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "attack/" + path[work.m_range] + "_a.bytes" );
		sprite.ChangeSeq( 0 );
		work.m_anim = sprite;

		return work;
	}

	#endregion

	#region public
	public void draw()
	{
		m_anim.Draw();
	}

	public void update()
	{
		//位置の同期
		m_anim.m_pos.Set( m_unit.m_pos.x , m_unit.m_pos.y , -1.0f );
		m_anim.Update();

		// m_time rises to 11 and then stops counting, so the equality below holds on exactly one
		// frame and the blast fires once, on the tenth update.
		if(m_time <= ExplosionObject.TIME)
		{
			m_time ++;
			if( m_time == ExplosionObject.TIME )
			{
				System.Collections.Generic.List<BattleUnit> targets = m_unit.m_manager.getTargets( m_unit.getArmy() );
				foreach( BattleUnit unit in targets )
				{
					// A target is caught when its distance is within the radius minus the
					// attacker's size, e.g. index 2 with a size of 20 reaches up to 100.
					if( BattleMath.getUnitToUnitRange( m_unit , unit ) <= ExplosionObject.RANGE[m_range] - m_unit.getSize() )
					{
						// Copied into a local so each scheduled lambda captures its own target.
						BattleUnit cap = unit;
						this.explosion( cap );
						// The first hit lands at once and each of the remaining m_count - 1 is
						// scheduled 8 frames apart, so a count of 3 gives hits now, at 8 and at
						// 16; a count of 0 or 1 gives only the immediate hit.
						for( int count = 1 ; count < m_count ; count ++ )
						{
							BattleScene.addBattleObject( WaitCallBackObject.createObject( () => { this.explosion( cap ); }, count * 8 ) );
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rolls one hit with m_hit; on success applies m_damage with the fixed ELEMENT, passing bit 0
	/// of m_flag as a switch, otherwise plays the miss. A new DamageObject is built for every roll.
	/// </summary>
	private void explosion( BattleUnit target )
	{
		WeaponInterface.AddParam add = new WeaponInterface.AddParam();
		DamageObject damageObj = new DamageObject( m_unit , target , 1.0f , add , true , false , false );
		if( BattleMath.isHit( target, m_hit ) )
		{
			damageObj.attackForceHitAction( target , m_damage , ELEMENT , !((m_flag & 1) == 0) , 1 , true );
		}
		else
		{
			damageObj.attackMissAction( target , true );
		}
	}

	public Boolean isEnd()
	{
		return m_anim.isEnd();
	}

	public BattleUnit getUnit()
	{
		return m_unit;
	}

	public void setLink( BattleObject obj )
	{
	}

	public Boolean isFirst()
	{
		return false;
	}

	public Boolean update_wait()
	{
		return false;
	}
	#endregion

	#region private
	private BattleUnit m_unit;
	private SpriteAnimeObject m_anim;
	private byte m_range;
	private byte m_count;
	private short m_hit;
	private int m_damage;
	private byte m_flag;
	private int m_time;

	#endregion
}
