/*
 * Builds a battle unit whose weapons are grouped in sets, one per form: a base set and, when an
 * option part names a transform unit, a second set for the transformed form. The constructor fills
 * m_weapons, selects set 0 as m_currentWep and mirrors its slot 0 into m_weapon. attackFunc walks
 * the current set, swapping weapons through their holders and firing any whose reach covers the
 * target. weaponReset refills every set from its holders and reselects by IsTransformed, while
 * enumWeapons and the draw methods read only the current set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleUnit2 : BattleUnit
{
	/// <summary>
	/// Keeps m_holders and m_wepList index-aligned, so slot i of the weapon list belongs to holder
	/// i; attackFunc and weaponReset both depend on that pairing.
	/// </summary>
	public class WeaponSet
	{
		public List<WeaponHolder> m_holders;
		public List<WeaponInterface> m_wepList = new List<WeaponInterface>();

		public WeaponSet()
		{
		}

		/// <summary>
		/// Holder 0 is kept even with a null weapon, so slot 0 exists; later holders with no
		/// current weapon are removed from the passed list itself, since the reference is stored,
		/// and i steps back so the shifted element is not skipped. Example: weapons [A, null, B]
		/// leave holders 0 and 2 and the list [A, B].
		/// </summary>
		public WeaponSet(List<WeaponHolder> holders)
		{
			this.m_holders = holders;
			for (int i = 0; i < this.m_holders.Count; i++)
			{
				WeaponInterface currentWeapon = this.m_holders[i].CurrentWeapon;
				if (i == 0 || currentWeapon != null)
				{
					this.m_wepList.Add(currentWeapon);
				}
				else
				{
					this.m_holders.RemoveAt(i);
					i--;
				}
			}
		}
	}

	public enum Message
	{
		FIND_CONTAINER
	}

	protected BattleUnit2.WeaponSet m_currentWep;

	protected List<BattleUnit2.WeaponSet> m_weapons = new List<BattleUnit2.WeaponSet>();

	public BattleUnit2()
	{
	}

	/// <summary>
	/// A null manager or param returns at once, leaving m_weapons empty and no machine set.
	/// </summary>
	public BattleUnit2(UnitManager manager, MachineParameter param, bool hit)
	{
		if (manager == null)
		{
			return;
		}
		if (param == null)
		{
			return;
		}
		this.m_machine = param.shallowCopy();
		this.m_machine.initBaseUnit();
		this.m_manager = manager;
		this.m_ai = new UnitAISystem(this);
		OpObject[] opObjects = this.getOpObjects(false);
		// Only the first option part with a non-zero transform unit id decides the transformed
		// form.
		int num = Array.FindIndex<OpObject>(opObjects, (OpObject v) => v.getTransformUnit() != 0);
		if (num != -1)
		{
			int transformUnit = opObjects[num].getTransformUnit();
			short level = this.m_machine.m_unit.getLevel();
			short iD = (short)this.m_machine.m_part.getID();
			GameParameter.UNIT_TYPE unitType = this.m_machine.m_unit.getUnitType();
			// Ids below 30000000 are built through WSObject, the rest through MSObject.
			if (transformUnit < 30000000)
			{
				this.m_transform = WSObject.createObjectNoSave(transformUnit, level, iD, unitType, 0);
			}
			else
			{
				this.m_transform = MSObject.createObjectNoSave(transformUnit, level, iD, unitType, 0);
			}
		}
		// Set 0 is the base form and set 1, added only when a transform exists, the transformed
		// form; weaponReset selects by this order.
		this.m_weapons.Add(new BattleUnit2.WeaponSet(WeaponHolder.createObjectDummey(this, manager, this.m_machine.m_unit.getWeaponEffect())));
		if (this.m_transform != null)
		{
			this.m_weapons.Add(new BattleUnit2.WeaponSet(WeaponHolder.createObjectDummey(this, manager, this.m_transform.getWeaponEffect())));
		}
		this.m_currentWep = this.m_weapons[0];
		// m_weapon mirrors slot 0 of the current set; attackFunc and weaponReset keep that mirror
		// updated.
		this.m_weapon = this.m_currentWep.m_wepList[0];
		this.m_appreciation = this.getWeaponAttackArea(this.m_weapon);
		this.m_nowHP = this.m_machine.getHP();
		this.m_hitFlag = hit;
		this.m_useAbilityNums[0] = this.m_machine.m_ability1.getUseNum();
		this.m_useAbilityNums[1] = this.m_machine.m_ability2.getUseNum();
		this.m_useAbilityNums[2] = this.m_machine.m_ability3.getUseNum();
		this.m_useAbilityNums[3] = this.m_machine.m_part.getUseNum();
		// Only the first option part whose id yields a BlowObject is used; the loop stops once one
		// is set.
		for (int i = 0; i < opObjects.Length; i++)
		{
			if (this.m_blowObject != null)
			{
				break;
			}
			this.m_blowObject = BlowObject.createObject(opObjects[i].getID());
		}
		if (this.m_machine.main_sub_skill != null)
		{
			this.main_sub_skill_num = this.m_machine.main_sub_skill.break_repair_num;
		}
		if (this.m_machine.sub1_skill != null)
		{
			this.sub_skill_num_1 = this.m_machine.sub1_skill.break_repair_num;
		}
		if (this.m_machine.sub2_skill != null)
		{
			this.sub_skill_num_2 = this.m_machine.sub2_skill.break_repair_num;
		}
		if (this.m_machine.sub3_skill != null)
		{
			this.sub_skill_num_3 = this.m_machine.sub3_skill.break_repair_num;
		}
		this.m_opIcon = OpIconObject.createObject(this.m_machine.m_part);
		if (Array.Exists<OpObject>(opObjects, (OpObject v) => v.isAlwaysBullishess()))
		{
			this.m_tensionMax = -1;
		}
	}

	/// <summary>
	/// Tries every slot of the current set and returns true if any weapon fired. A weapon asking
	/// for its successor is swapped for the holder's next one only while neither m_noWay nor
	/// m_noMove is set; nextReset learns whether the replacement differs, slot 0 also updates
	/// m_weapon, and a null replacement leaves the slot empty.
	/// </summary>
	protected override bool attackFunc(BattleUnit target, ObjectManager manager)
	{
		bool result = false;
		for (int i = 0; i < this.m_currentWep.m_wepList.Count; i++)
		{
			WeaponInterface weaponInterface = this.m_currentWep.m_wepList[i];
			if (weaponInterface != null)
			{
				if (weaponInterface.nextWeapon() && !this.m_noWay && !this.m_noMove)
				{
					WeaponInterface nextWeapon = this.m_currentWep.m_holders[i].getNextWeapon();
					WeaponInterface weaponInterface2 = weaponInterface;
					weaponInterface.nextReset(nextWeapon != weaponInterface2);
					this.m_currentWep.m_wepList[i] = nextWeapon;
					weaponInterface = nextWeapon;
					if (i == 0)
					{
						this.m_weapon = weaponInterface;
					}
					if (weaponInterface == null)
					{
						continue;
					}
				}
				// Param types 8 and 9 get a reach of 99999; others use getWeaponAttackArea. The
				// target must be nearer than that reach and at least minLen away, so at distance
				// 50 a weapon with minLen 60 does not fire.
				float num = (weaponInterface.getParam().param.type != 8 && weaponInterface.getParam().param.type != 9) ? this.getWeaponAttackArea(weaponInterface) : 99999f;
				float targetLength = this.getTargetLength(target);
				if (targetLength < num && weaponInterface.m_addParam.minLen <= targetLength)
				{
					this.m_state = BattleUnit.State.ATTACK;
					int num2 = weaponInterface.attack(manager);
					// Bit value 1 of attack's result sets m_noMove and 2 sets m_noWay, so 3 sets
					// both; neither is cleared here, and once set they block the swaps above.
					this.m_noMove |= ((num2 & 1) != 0);
					this.m_noWay |= ((num2 & 2) != 0);
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Picks set 1 when transformed, else set 0, then resets every holder in every set and rewrites
	/// each slot from its holder, refilling slots attackFunc emptied.
	/// </summary>
	public override void weaponReset()
	{
		this.m_currentWep = this.m_weapons[(!this.IsTransformed) ? 0 : 1];
		foreach (BattleUnit2.WeaponSet current in this.m_weapons)
		{
			for (int i = 0; i < current.m_holders.Count; i++)
			{
				WeaponHolder weaponHolder = current.m_holders[i];
				weaponHolder.resetAll();
				current.m_wepList[i] = weaponHolder.CurrentWeapon;
			}
		}
		this.m_weapon = this.m_currentWep.m_wepList[0];
	}

	/// <summary>
	/// Returns the live list, so callers see swaps made by attackFunc.
	/// </summary>
	public override List<WeaponInterface> enumWeapons()
	{
		return this.m_currentWep.m_wepList;
	}

	public List<WeaponHolder> getWeaponHolder()
	{
		return this.m_currentWep.m_holders;
	}

	/// <summary>
	/// Only weapons implementing IFireLineBeam draw; null slots fail the cast and are skipped.
	/// </summary>
	public override void drawFireLine()
	{
		if (!this.isActive())
		{
			return;
		}
		using (List<WeaponInterface>.Enumerator enumerator = this.enumWeapons().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				WeaponInterface current = enumerator.Current;
				IFireLineBeam fireLineBeam = current as IFireLineBeam;
				if (fireLineBeam != null)
				{
					fireLineBeam.fireLineDraw();
				}
			}
		}
	}

	/// <summary>
	/// Nothing is drawn once HP is 0 or below; a negative offsetz selects drawFirst, otherwise
	/// drawNormal.
	/// </summary>
	public override void hummerDraw(float offsetz)
	{
		if (this.m_nowHP <= 0L)
		{
			return;
		}
		using (List<WeaponInterface>.Enumerator enumerator = this.enumWeapons().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				WeaponInterface current = enumerator.Current;
				HammerWeapon hammerWeapon = current as HammerWeapon;
				if (hammerWeapon != null)
				{
					if (offsetz < 0f)
					{
						hammerWeapon.drawFirst();
					}
					else
					{
						hammerWeapon.drawNormal();
					}
				}
			}
		}
	}

	/// <summary>
	/// Only FIND_CONTAINER has an effect: it runs find on the first active ability that is a
	/// ContainerFinder, if there is one.
	/// </summary>
	public void sendMessage(BattleUnit2.Message msg, object obj = null)
	{
		if (msg != BattleUnit2.Message.FIND_CONTAINER)
		{
			obj.GetType();
			return;
		}
		ContainerFinder containerFinder = this.m_actAbility.Find((ActiveAbility v) => v is ContainerFinder) as ContainerFinder;
		if (containerFinder != null)
		{
			containerFinder.find();
		}
	}
}
