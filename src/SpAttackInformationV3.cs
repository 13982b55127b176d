/*
 * Tracks special-attack ammunition for the unit team's rarity-8 members that are not ships.
 * HasBullet asks whether any usable member still has ammunition, and Reset refills them all.
 */
using System;
using System.Collections.Generic;

public class SpAttackInformationV3
{
	public class Data
	{
		public int index;

		public BattleUnitV3 unit;

		public int bulletCount;

		public int BULLET_MAX;

		public string spWeaponName;

		public Data(BattleUnitV3 bunit, int index)
		{
			this.index = index;
			this.unit = bunit;
			// bulletCount starts at 0, so this gives 1, or 2 when the chara rarity is also 8;
			// BULLET_MAX keeps that value for ResetBullet.
			this.bulletCount++;
			if (bunit.MachineV3.m_chara.getRarity() == SFR_rarity)
			{
				this.bulletCount++;
			}
			this.BULLET_MAX = this.bulletCount;
			this.spWeaponName = SpAttackInformation.SpWeaponName(bunit.MachineV3.m_unit.getWeaponName());
		}

		public void ResetBullet()
		{
			this.bulletCount = this.BULLET_MAX;
		}
	}

	public const byte SFR_rarity = 8;

	private List<SpAttackInformationV3.Data> listData;

	public List<SpAttackInformationV3.Data> ListData
	{
		get
		{
			return this.listData;
		}
	}

	public bool IsFire { get; set; }

	public SpAttackInformationV3(UnitManagerV3 _unitManager)
	{
		List<BattleUnit> arrys = _unitManager.getArrys(Team.Index.Unit);
		this.listData = new List<SpAttackInformationV3.Data>();
		// The index counts only the entries that are added, so the indices run on without gaps.
		int num = 0;
		foreach (BattleUnitV3 current in arrys)
		{
			if (current.MachineV3.m_unit.getRarity() == SFR_rarity && !current.isShip())
			{
				SpAttackInformationV3.Data item = new SpAttackInformationV3.Data(current, num++);
				this.listData.Add(item);
			}
		}
	}

	public bool procUseSpAttack(BattleUnitV3 unit, List<BattleUnit> enemyList, int index)
	{
		if (unit.isAlive())
		{
			unit.m_state = 0;
			// IsFire changes only for a living unit; for a dead unit the call returns the previous
			// value.
			this.IsFire = (unit.m_spAttackUnit = true);
			if (BattleScene.isSpTimeStopCheck())
			{
				for (int i = 0; i < enemyList.Count; i++)
				{
					if (enemyList[i].isAlive())
					{
						enemyList[i].m_spAttackStart = true;
					}
				}
			}
		}
		return this.IsFire;
	}

	public bool HasBullet()
	{
		foreach (SpAttackInformationV3.Data current in this.listData)
		{
			// A member counts only if its state is not 4, 7 or 9, its HP is not zero and it has
			// ammunition left.
			if (current.unit.m_state != 4 && current.unit.m_state != 7 && current.unit.m_nowHP != 0L && current.unit.m_state != 9 && current.bulletCount > 0)
			{
				return true;
			}
		}
		return false;
	}

	public void Reset()
	{
		foreach (SpAttackInformationV3.Data current in this.listData)
		{
			current.ResetBullet();
		}
	}
}
