/*
 * Builds multi-shot attacks in which each attack position in the weapon's animation data spawns
 * objects aimed at the chosen target and at nearby living enemies. The base weapon makes one
 * wide-area object per position and hands it to the unit's bullet animation. The funnel subclass
 * makes several funnel objects per position, picking extra targets at random. It adds them to the
 * object manager only when that position's fire animation signals "attack".
 */
using UnityEngine;
using System.Collections.Generic;
using ZenleVo;
using IRes.Math;


namespace ForceFix
{
	//フリー支点あり多弾多重攻撃に対応した多重攻撃的な武器クラス（パルクソード）
	class FixedAllRangeWeaponV3 : WeaponInterfaceV3
	{
		/// <summary>
		/// Starts at 99; FixedFunnelWeaponV3.createObject overwrites it from the weapon's speed
		/// parameter.
		/// </summary>
		public int attack_num = 99;
	
		public FixedAllRangeWeaponV3()
		{
		}
	
		public static FixedAllRangeWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
		{
			FixedAllRangeWeaponV3 obj = new FixedAllRangeWeaponV3 ();
			
			obj.init (unit, data, p);
			
			return obj;
		}
		
		public override int attackAdd( ObjectManager manager, BattleUnit temp )
		{
			List<BattleObject> link = new List<BattleObject> ();
	
			BattleUnitV3 unit = (BattleUnitV3)m_unit;
	
			// Attack positions are 1-based, so each is reduced by one before it indexes the
			// sequence info and the fire animations.
			for (int i = 0; i < m_data.attackNum (); i++) 
			{
				BattleUnit[] targets = getTargetListWideWeapon ( unit, temp, m_data );
				
				BattleObject obj = null;
				
				obj = WideWeaponObjectV3.createObject(manager,unit,m_data,
				                                                       unit.draw_obj.m_player.getSeqInfoNow( (short)(m_data.getAttackPos ()[i] - 1) ), m_addParam, targets);
	
				link.Add(obj);
				
				// The plain fire animation gets no callback, and the bullet animation gets the
				// wide object's fireAnimCallBack. This method never calls manager.add itself.
				unit.addFireAnim(m_data.m_fireAnim,(short)( m_data.getAttackPos ()[i] - 1 ), null, this);
				unit.addFireAnim(m_data.m_bulletAnim, (short)( m_data.getAttackPos ()[i] - 1 ), ((WideWeaponObjectV3)obj).fireAnimCallBack, this);
			}
	
			linkObjects (link);
			
			if( link.Count > 0 )
			{
				return 3;
			}
			
			return 0;
		}
	
		/// <summary>
		/// 範囲内の目標物リストを返す
		/// </summary>
		/// <returns>The target list wide weapon.</returns>
		protected BattleUnit[] getTargetListWideWeapon( BattleUnit unit, BattleUnit target, BattleAnimetionData data )
		{
			List<BattleUnit> r = new List<BattleUnit> ();
	
			List<BattleUnit> targets = unit.m_manager.getTargets (unit.getArmy ());
	
			// The passed target always comes first, even if it is dead or out of range; the loop
			// skips it so it is not listed twice.
			r.Add (target);
	
			for (int i = 0; i < targets.Count; i ++) 
			{
				if(targets[i].isAlive() == false ){
					continue;
				}
				
				if(targets[i] == target)
				{
					continue;
				}
					
				// The distance from the attacker is compared with the unit's attack area for this
				// weapon. For example, an enemy at 120 with an area of 100 is left out.
				if(unitToUnitLength(targets[i], unit) > ((BattleUnitV3)unit).getWeaponAttackArea ( this ) )
				{
					continue;
				}
				
				r.Add(targets[i]);
			}
			
			return r.ToArray();
		}
	
	}
	
	class FixedFunnelWeaponV3 : FixedAllRangeWeaponV3
	{
		public bool m_overlap;
	
		public FixedFunnelWeaponV3()
		{
	
		}
	
		public static FixedFunnelWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p,bool overlap = false)
		{
			FixedFunnelWeaponV3 obj = new FixedFunnelWeaponV3 ();
			
			obj.init (unit, data, p);
			
			obj.attack_num = Common.CLAMP (16, 1, ((int)data.param.speed));
			
			obj.m_overlap = overlap;
			
			return obj;
		}
	
	
		public override int attackAdd(ObjectManager manager,BattleUnit temp)
		{
			List<Funnel> link = new List<Funnel> ();
			
			for (int i = 0; i < m_data.attackNum (); i ++) {
				
				// A fresh copy is made per position, because non-overlapping mode removes each
				// chosen target from the list.
				List<BattleUnit> targets = new List<BattleUnit>(getTargetListWideWeapon ( m_unit, temp, m_data));
				// num has one zero slot per target and grows by 6 each time that slot is picked.
				// Its current value is passed to the next funnel sent to that target.
				List<float> num = new List<float>(Common.MAX (1, targets.Count));

				byte pos_temp = m_data.getAttackPos()[i];

				for(int j = 0; j < targets.Count; j ++)
				{
					num.Add ( 0.0f );
				}

				// This is the number of extra rolls after the first funnel, which goes to
				// targets[0] when any target exists.
				int count = Common.CLAMP( 16, 0 , (int) m_data.param.speed ) - 1;
				
				if (targets.Count > 0) {
					
					BattleObject obj = null;

					obj = FunnelObjectV3.createObject(manager, m_unit, targets[0], m_data,
					                                  m_unit.draw_obj.m_player.getSeqInfoNow (m_data.getAttackPos () [i] - 1), 1.0f, 0.0f,  m_addParam);
					link.Add (new Funnel (obj, pos_temp));

					num [0] += 6.0f;

					if( m_overlap == false )
					{
						targets.RemoveAt (0);
					}
				}
				for (int j = 0; j < count; j ++) {

					if(targets.Count == 0)
					{
						break;
					}
					int rand = GameParameter.getRandum(100);
					// An extra funnel is made only if the roll is at or below the threshold for
					// the character's rarity. For example, rarity 1 keeps 10 but skips 11, and
					// rarities outside 0 to 8 skip the gate. A failed roll still uses up one
					// iteration of count.
					switch( MachineV3.m_chara.getRarity() )
					{
						case 0:
							if(rand > 50)
							{
								continue;
							}
							break;
						case 1:
							if(rand > 10)
							{
								continue;
							}
							break;
						case 2:
							if(rand > 20)
							{
								continue;
							}
							break;
						case 3:
							if(rand > 30)
							{
								continue;
							}
							break;
						case 4:
							if(rand > 40)
							{
								continue;
							}
							break;
						case 5:
							if(rand > 55)
							{
								continue;
							}
							break;
						case 6:
							if(rand > 75)
							{
								continue;
							}
							break;
						case 7:
							if(rand > 90)
							{
								continue;
							}
							break;
						case 8:
							if(rand > 90)
							{
								continue;
							}
							break;
					}
					int temp_num = GameParameter.getRandum(targets.Count);

					if(temp_num >= targets.Count )
					{
						continue;
					}

					BattleObject obj = null;

					obj = FunnelObjectV3.createObject(manager, m_unit, targets[temp_num], m_data,
					                                  m_unit.draw_obj.m_player.getSeqInfoNow (m_data.getAttackPos () [i] - 1), 0.75f,num[temp_num] , m_addParam);
					
					link.Add (new Funnel (obj, pos_temp));

					num [temp_num] += 6.0f;

					if( m_overlap == false )
					{
						targets.RemoveAt (temp_num);
					}
					
				}
				// On this position's "attack" event, every funnel in link whose stored position
				// equals pos_temp is added to the manager.
				m_unit.addFireAnim (m_data.m_fireAnim, (short)( m_data.getAttackPos ()[i] - 1 ), (str) => {
					if(str == "attack")
					{
						
						for (int j = 0; j < link.Count; j ++) {
							
							if( link[j].m_pos == pos_temp )
							{
								manager.add (link[j].m_obj);
							}
						}
					}
				}, this);
			}
			
			
			if (link.Count > 0) {
				return 3;
			}

			return 0;
		}
		/// <summary>
		/// Pairs a funnel object with the 1-based attack position it was made for, so the fire
		/// callback can match them.
		/// </summary>
		public struct Funnel
		{
			public BattleObject m_obj;
			public short m_pos;
			
			public Funnel(BattleObject obj ,short pos)
			{
				m_pos = pos;
				m_obj = obj;
			}
		}
	
	}
}
