/// <summary>
/// Builds three candidate lists (units, ships and characters) from the user's owned data, and lets
/// callers sort them by a chosen stat. createLists reads owned entries from GlobalDatas.m_userdata
/// and checks placements in GlobalDatas_V3.m_userdata. It leaves out anything already placed in a
/// force other than the one at m_forceOffset, then calls updateWake. The sort methods store
/// location, boss array and attack type in fields before sorting, because every comparison method
/// reads those fields instead of taking arguments. createLists only appends, so calling it twice
/// without clearLists in between adds each entry twice.
/// </summary>
class ForceList_V3
{
	public System.Collections.Generic.List<ForceList_V3.MSPack> m_msList;
	public System.Collections.Generic.List<ForceList_V3.WSPack> m_wsList;
	public System.Collections.Generic.List<ForceList_V3.CharaPack> m_charaList;
	/// <summary>
	/// Highest getArousal value among m_charaList, recomputed only by updateWake, so it goes stale
	/// after removeCharacter unless updateWake is called again.
	/// </summary>
	public byte max_wake;
	/// <summary>
	/// Location from the most recent sort call; the comparison methods pass it to the packs' stat
	/// getters.
	/// </summary>
	public byte m_location;
	public int[] m_raidboss;
	/// <summary>
	/// Attack type used by the character comparisons; sort_chara sets it, and sort always passes 0.
	/// </summary>
	public short attack_type;
	/// <summary>
	/// Static, so it is shared by every instance: the force index whose own members stay eligible,
	/// while members of any other force are excluded.
	/// </summary>
	public static int m_forceOffset = 0;
	/// <summary>
	/// Wraps an MSObject with a check flag that starts true for locked objects;
	/// sortPushUnitGeneralMethod orders on that flag.
	/// </summary>
	public class MSPack
	{
		public MSObject data;
		public bool check;
		public MSPack(MSObject ms)
		{
			if (ms.isLock())
			{
				this.check = true;
			}
			this.data = ms;
		}
		/// <summary>
		/// Halves weapon power with integer division when isRightness returns 0 for this location,
		/// so 7 becomes 3; otherwise it returns the full value.
		/// </summary>
		public int getPower(byte location, int[] boss)
		{
			if (BattleMath.isRightness((int)this.data.getRightness(), location) == 0)
			{
				return this.data.getWeaponPower() / 2;
			}
			return this.data.getWeaponPower();
		}
		/// <summary>
		/// Same halving rule as getPower; getResponse and getHit below apply it to getAbs and
		/// getWeaponHit.
		/// </summary>
		public int getDefense(byte location)
		{
			if (BattleMath.isRightness((int)this.data.getRightness(), location) == 0)
			{
				return this.data.getDefence() / 2;
			}
			return this.data.getDefence();
		}
		public int getResponse(byte location)
		{
			if (BattleMath.isRightness((int)this.data.getRightness(), location) == 0)
			{
				return this.data.getAbs() / 2;
			}
			return this.data.getAbs();
		}
		public int getHit(byte location)
		{
			if (BattleMath.isRightness((int)this.data.getRightness(), location) == 0)
			{
				return this.data.getWeaponHit() / 2;
			}
			return this.data.getWeaponHit();
		}
	}
	/// <summary>
	/// Same location-halving getters as MSPack, but with no check flag.
	/// </summary>
	public class WSPack
	{
		public WSObject data;
		public WSPack(WSObject ws)
		{
			this.data = ws;
		}
		public int getPower(byte location, int[] boss)
		{
			if (BattleMath.isRightness((int)this.data.getRightness(), location) == 0)
			{
				return this.data.getWeaponPower() / 2;
			}
			return this.data.getWeaponPower();
		}
		public int getDefense(byte location)
		{
			if (BattleMath.isRightness((int)this.data.getRightness(), location) == 0)
			{
				return this.data.getDefence() / 2;
			}
			return this.data.getDefence();
		}
		public int getResponse(byte location)
		{
			if (BattleMath.isRightness((int)this.data.getRightness(), location) == 0)
			{
				return this.data.getAbs() / 2;
			}
			return this.data.getAbs();
		}
		public int getHit(byte location)
		{
			if (BattleMath.isRightness((int)this.data.getRightness(), location) == 0)
			{
				return this.data.getWeaponHit() / 2;
			}
			return this.data.getWeaponHit();
		}
	}
	public class CharaPack
	{
		public CharaObject data;
		public bool check;
		public CharaPack(CharaObject ch)
		{
			// Characters start unchecked whatever their state.
			this.check = false;
			this.data = ch;
		}
	}
	public class OpPart
	{
		public DataBaseOptionParts.OptionPartsInfo m_part;
		public OpPart(DataBaseOptionParts.OptionPartsInfo p, byte l)
		{
			this.m_part = p;
		}
	}
	public ForceList_V3()
	{
		this.m_msList = new System.Collections.Generic.List<ForceList_V3.MSPack>();
		this.m_wsList = new System.Collections.Generic.List<ForceList_V3.WSPack>();
		this.m_charaList = new System.Collections.Generic.List<ForceList_V3.CharaPack>();
	}
	/// <summary>
	/// Appends to the existing lists without clearing them, so call clearLists first to rebuild.
	/// </summary>
	public void createLists()
	{
		System.Collections.Generic.List<UnitData>.Enumerator enumerator = GlobalDatas.m_userdata.m_units.GetEnumerator();
		while (enumerator.MoveNext())
		{
			UnitData current = enumerator.Current;
			// Skips entries with id 0 or below and entries whose status GameParameter.isCheck
			// flags.
			if (current.id > 0 && !GameParameter.isCheck(current.status))
			{
				bool flag = false;
				// Scans every force except the one at m_forceOffset; a match in any of them
				// excludes the unit, and the loop keeps going after a match.
				for (int i = 0; i < GlobalDatas_V3.m_userdata.m_force.Count; i++)
				{
					if (ForceList_V3.m_forceOffset != i)
					{
						if (GlobalDatas_V3.m_userdata.forceCheck(current.item_id, i))
						{
							flag = true;
						}
					}
				}
				if (!flag)
				{
					this.m_msList.Add(new ForceList_V3.MSPack(MSObject.createObject(current.item_id)));
				}
			}
		}
		System.Collections.Generic.List<ShipData>.Enumerator enumerator2 = GlobalDatas.m_userdata.m_ships.GetEnumerator();
		while (enumerator2.MoveNext())
		{
			ShipData current2 = enumerator2.Current;
			if (current2.id > 0 && !GameParameter.isCheck(current2.status))
			{
				bool flag2 = false;
				for (int j = 0; j < GlobalDatas_V3.m_userdata.m_force.Count; j++)
				{
					if (ForceList_V3.m_forceOffset != j)
					{
						if (GlobalDatas_V3.m_userdata.forceCheck(current2.item_id, j))
						{
							flag2 = true;
						}
					}
				}
				if (!flag2)
				{
					this.m_wsList.Add(new ForceList_V3.WSPack(WSObject.createObject(current2.item_id)));
				}
			}
		}
		System.Collections.Generic.List<CharData>.Enumerator enumerator3 = GlobalDatas.m_userdata.m_chars.GetEnumerator();
		while (enumerator3.MoveNext())
		{
			CharData current3 = enumerator3.Current;
			if (current3.id > 0 && !GameParameter.isCheck(current3.status))
			{
				// Characters whose cost is 0 are never listed.
				if (CharaObject.createObject(current3.item_id).getCost() != 0)
				{
					bool flag3 = false;
					for (int k = 0; k < GlobalDatas_V3.m_userdata.m_force.Count; k++)
					{
						// For the current force only the slot-7 character check applies; when that
						// slot's CharNumber is the string "0", the check is skipped.
						if (ForceList_V3.m_forceOffset == k)
						{
							if (GlobalDatas_V3.m_userdata.m_force[k][7].CharNumber != "0")
							{
								int num = current3.id / 100;
								// Converts the slot's saved id to a string, drops the two
								// characters after the first, parses the rest and divides by 100.
								// For example 1234567 becomes "14567", then 145, which matches a
								// character whose id is 14567, since 14567 / 100 = 145. Remove
								// throws if the string has fewer than three characters.
								long num2 = long.Parse(GlobalDatas_V3.m_userdata.searchForceIndexAceCharaSaveData(k).id.ToString().Remove(1, 2)) / 100L;
								if ((long)num == num2)
								{
									flag3 = true;
								}
							}
						}
						else
						{
							// In other forces a character is excluded if either its item id or its
							// character id is already placed.
							if (GlobalDatas_V3.m_userdata.forceCheck(current3.item_id, k))
							{
								flag3 = true;
							}
							if (GlobalDatas_V3.m_userdata.forceCharacterCheck(current3.id, k))
							{
								flag3 = true;
							}
						}
					}
					if (!flag3)
					{
						this.m_charaList.Add(new ForceList_V3.CharaPack(CharaObject.createObject(current3.item_id)));
					}
				}
			}
		}
		// Runs after the character list is built, so max_wake covers every listed character.
		this.updateWake();
	}
	public void clearLists()
	{
		this.m_msList.Clear();
		this.m_wsList.Clear();
		this.m_charaList.Clear();
		// Forces a full garbage collection after the lists drop their references.
		System.GC.Collect();
	}
	/// <summary>
	/// Sort codes: 1 power, 2 HP, 3 level, 4 speed category, 5 defence; any other value sorts by
	/// combined score. Every order is descending.
	/// </summary>
	public void sort_ms(int type, byte location, params int[] boss)
	{
		// These fields must be set before Sort, because the comparers read them on each
		// comparison.
		this.m_location = location;
		this.m_raidboss = boss;
		switch (type)
		{
		case 1:
			this.m_msList.Sort(new System.Comparison<ForceList_V3.MSPack>(this.sortParameter_Power));
			break;
		case 2:
			this.m_msList.Sort(new System.Comparison<ForceList_V3.MSPack>(this.sortParameter_Hp));
			break;
		case 3:
			this.m_msList.Sort(new System.Comparison<ForceList_V3.MSPack>(this.sortParameter_Level));
			break;
		case 4:
			this.m_msList.Sort(new System.Comparison<ForceList_V3.MSPack>(this.sortParameter_Speed));
			break;
		case 5:
			this.m_msList.Sort(new System.Comparison<ForceList_V3.MSPack>(this.sortParameter_Defence));
			break;
		default:
			this.m_msList.Sort(new System.Comparison<ForceList_V3.MSPack>(this.sortParameter));
			break;
		}
	}
	public void sort_ws(int type, byte location, params int[] boss)
	{
		this.m_location = location;
		this.m_raidboss = boss;
		switch (type)
		{
		case 1:
			this.m_wsList.Sort(new System.Comparison<ForceList_V3.WSPack>(this.sortParameter_Power));
			break;
		case 2:
			this.m_wsList.Sort(new System.Comparison<ForceList_V3.WSPack>(this.sortParameter_Hp));
			break;
		case 3:
			this.m_wsList.Sort(new System.Comparison<ForceList_V3.WSPack>(this.sortParameter_Level));
			break;
		case 4:
			this.m_wsList.Sort(new System.Comparison<ForceList_V3.WSPack>(this.sortParameter_Speed));
			break;
		case 5:
			this.m_wsList.Sort(new System.Comparison<ForceList_V3.WSPack>(this.sortParameter_Defence));
			break;
		default:
			this.m_wsList.Sort(new System.Comparison<ForceList_V3.WSPack>(this.sortParameter));
			break;
		}
	}
	/// <summary>
	/// Also stores the attack type that the character power comparisons read.
	/// </summary>
	public void sort_chara(int type, byte location, short attack, params int[] boss)
	{
		this.m_location = location;
		this.m_raidboss = boss;
		this.attack_type = attack;
		switch (type)
		{
		case 1:
			this.m_charaList.Sort(new System.Comparison<ForceList_V3.CharaPack>(this.sortParameter_Power));
			break;
		case 2:
			this.m_charaList.Sort(new System.Comparison<ForceList_V3.CharaPack>(this.sortParameter_Hp));
			break;
		case 3:
			this.m_charaList.Sort(new System.Comparison<ForceList_V3.CharaPack>(this.sortParameter_Level));
			break;
		case 4:
			this.m_charaList.Sort(new System.Comparison<ForceList_V3.CharaPack>(this.sortParameter_Speed));
			break;
		case 5:
			this.m_charaList.Sort(new System.Comparison<ForceList_V3.CharaPack>(this.sortParameter_Defence));
			break;
		default:
			this.m_charaList.Sort(new System.Comparison<ForceList_V3.CharaPack>(this.sortParameter));
			break;
		}
	}
	/// <summary>
	/// Applies the same sort code to all three lists, and sorts characters with attack type 0.
	/// </summary>
	public void sort(int type, byte location, params int[] boss)
	{
		this.sort_ms(type, location, boss);
		this.sort_ws(type, location, boss);
		this.sort_chara(type, location, 0, boss);
	}
	public void updateWake()
	{
		// Resets to 0 first, so an empty character list gives 0.
		this.max_wake = 0;
		foreach (ForceList_V3.CharaPack current in this.m_charaList)
		{
			if (this.max_wake < current.data.getArousal())
			{
				this.max_wake = (byte)current.data.getArousal();
			}
		}
	}
	/// <summary>
	/// Removes every entry whose identification ID equals c's, not only the first one.
	/// </summary>
	public void removeCharacter(ForceList_V3.CharaPack c)
	{
		for (int i = 0; i < this.m_charaList.Count; i++)
		{
			if (this.m_charaList[i].data.getIdentificationID() == c.data.getIdentificationID())
			{
				this.m_charaList.RemoveAt(i);
				// Steps back so the element shifted into slot i is checked too; without this, two
				// matching neighbours at 2 and 3 would leave the second one in place.
				i--;
			}
		}
	}
	/// <summary>
	/// Combined score: location-adjusted power, defence, hit and response, plus HP times 0.001
	/// truncated (25000 HP adds 25). The higher score sorts first, and equal scores return 0.
	/// </summary>
	private int sortParameter(ForceList_V3.MSPack p1, ForceList_V3.MSPack p2)
	{
		int num = p1.getPower(this.m_location, this.m_raidboss) + p1.getDefense(this.m_location) + p1.getHit(this.m_location) + p1.getResponse(this.m_location) + (int)(p1.data.getHp() * 0.001f);
		int num2 = p2.getPower(this.m_location, this.m_raidboss) + p2.getDefense(this.m_location) + p2.getHit(this.m_location) + p2.getResponse(this.m_location) + (int)(p2.data.getHp() * 0.001f);
		int result;
		if (num > num2)
		{
			result = -1;
		}
		else
		{
			if (num < num2)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}
	private int sortParameter_Level(ForceList_V3.MSPack p1, ForceList_V3.MSPack p2)
	{
		return this.sortUnitGeneralMethod((long)p1.data.getLevel(), (long)p2.data.getLevel(), p1, p2);
	}
	private int sortParameter_Power(ForceList_V3.MSPack p1, ForceList_V3.MSPack p2)
	{
		return this.sortUnitGeneralMethod((long)p1.getPower(this.m_location, this.m_raidboss), (long)p2.getPower(this.m_location, this.m_raidboss), p1, p2);
	}
	private int sortParameter_Defence(ForceList_V3.MSPack p1, ForceList_V3.MSPack p2)
	{
		return this.sortUnitGeneralMethod((long)p1.getDefense(this.m_location), (long)p2.getDefense(this.m_location), p1, p2);
	}
	private int sortParameter_Speed(ForceList_V3.MSPack p1, ForceList_V3.MSPack p2)
	{
		return this.sortUnitGeneralMethod((long)p1.data.getSpeedCategory(), (long)p2.data.getSpeedCategory(), p1, p2);
	}
	private int sortParameter_Hp(ForceList_V3.MSPack p1, ForceList_V3.MSPack p2)
	{
		return this.sortUnitGeneralMethod(p1.data.getHp(), p2.data.getHp(), p1, p2);
	}
	/// <summary>
	/// Orders by a descending key and breaks ties with the combined score. For example, levels 10
	/// and 10 fall through to sortParameter, while 12 against 10 returns -1.
	/// </summary>
	public int sortUnitGeneralMethod(long param1, long param2, ForceList_V3.MSPack p1, ForceList_V3.MSPack p2)
	{
		int result;
		if (param1 > param2)
		{
			result = -1;
		}
		else
		{
			if (param1 < param2)
			{
				result = 1;
			}
			else
			{
				result = this.sortParameter(p1, p2);
			}
		}
		return result;
	}
	/// <summary>
	/// Puts checked packs before unchecked ones, and returns 0 when both flags match.
	/// </summary>
	public int sortPushUnitGeneralMethod(ForceList_V3.MSPack p1, ForceList_V3.MSPack p2)
	{
		int result;
		if (p1.check && !p2.check)
		{
			result = -1;
		}
		else
		{
			if (!p1.check && p2.check)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}
	/// <summary>
	/// The ship score adds deployment times 10 and cost to the unit-style sum. For example,
	/// deployment 3 and cost 5 add 35.
	/// </summary>
	private int sortParameter(ForceList_V3.WSPack p1, ForceList_V3.WSPack p2)
	{
		int num = p1.getPower(this.m_location, this.m_raidboss) + p1.getDefense(this.m_location) + p1.getHit(this.m_location) + p1.getResponse(this.m_location) + (int)((double)p1.data.getHp() * 0.001) + p1.data.getDeployment() * 10 + p1.data.getCost();
		int num2 = p2.getPower(this.m_location, this.m_raidboss) + p2.getDefense(this.m_location) + p2.getHit(this.m_location) + p2.getResponse(this.m_location) + (int)((double)p2.data.getHp() * 0.001) + p2.data.getDeployment() * 10 + p2.data.getCost();
		int result;
		if (num > num2)
		{
			result = -1;
		}
		else
		{
			if (num < num2)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}
	/// <summary>
	/// Ship comparisons inline the same rule as sortUnitGeneralMethod: a descending key, with ties
	/// settled by the ship combined score.
	/// </summary>
	private int sortParameter_Level(ForceList_V3.WSPack p1, ForceList_V3.WSPack p2)
	{
		int result;
		if (p1.data.getLevel() > p2.data.getLevel())
		{
			result = -1;
		}
		else
		{
			if (p1.data.getLevel() < p2.data.getLevel())
			{
				result = 1;
			}
			else
			{
				result = this.sortParameter(p1, p2);
			}
		}
		return result;
	}
	private int sortParameter_Power(ForceList_V3.WSPack p1, ForceList_V3.WSPack p2)
	{
		int result;
		if (p1.getPower(this.m_location, this.m_raidboss) > p2.getPower(this.m_location, this.m_raidboss))
		{
			result = -1;
		}
		else
		{
			if (p1.getPower(this.m_location, this.m_raidboss) < p2.getPower(this.m_location, this.m_raidboss))
			{
				result = 1;
			}
			else
			{
				result = this.sortParameter(p1, p2);
			}
		}
		return result;
	}
	private int sortParameter_Defence(ForceList_V3.WSPack p1, ForceList_V3.WSPack p2)
	{
		int result;
		if (p1.getDefense(this.m_location) > p2.getDefense(this.m_location))
		{
			result = -1;
		}
		else
		{
			if (p1.getDefense(this.m_location) < p2.getDefense(this.m_location))
			{
				result = 1;
			}
			else
			{
				result = this.sortParameter(p1, p2);
			}
		}
		return result;
	}
	private int sortParameter_Speed(ForceList_V3.WSPack p1, ForceList_V3.WSPack p2)
	{
		int result;
		if (p1.data.getSpeedCategory() > p2.data.getSpeedCategory())
		{
			result = -1;
		}
		else
		{
			if (p1.data.getSpeedCategory() < p2.data.getSpeedCategory())
			{
				result = 1;
			}
			else
			{
				result = this.sortParameter(p1, p2);
			}
		}
		return result;
	}
	private int sortParameter_Hp(ForceList_V3.WSPack p1, ForceList_V3.WSPack p2)
	{
		// Comparing p2 against p1 gives a descending order without flipping the sign.
		int num = p2.data.getHp().CompareTo(p1.data.getHp());
		int result;
		if (num != 0)
		{
			result = num;
		}
		else
		{
			result = this.sortParameter(p1, p2);
		}
		return result;
	}
	/// <summary>
	/// The character score is power for attack_type plus getAbs plus getDefence, with the higher
	/// score first.
	/// </summary>
	private int sortParameter(ForceList_V3.CharaPack p1, ForceList_V3.CharaPack p2)
	{
		int num = p1.data.getPower(this.attack_type) + p1.data.getAbs() + p1.data.getDefence();
		int num2 = p2.data.getPower(this.attack_type) + p2.data.getAbs() + p2.data.getDefence();
		int result;
		if (num > num2)
		{
			result = -1;
		}
		else
		{
			if (num < num2)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}
	private int sortParameter_Level(ForceList_V3.CharaPack p1, ForceList_V3.CharaPack p2)
	{
		int result;
		if (p1.data.getLevel() > p2.data.getLevel())
		{
			result = -1;
		}
		else
		{
			if (p1.data.getLevel() < p2.data.getLevel())
			{
				result = 1;
			}
			else
			{
				result = this.sortParameter(p1, p2);
			}
		}
		return result;
	}
	private int sortParameter_Power(ForceList_V3.CharaPack p1, ForceList_V3.CharaPack p2)
	{
		int result;
		if (p1.data.getPower(this.attack_type) > p2.data.getPower(this.attack_type))
		{
			result = -1;
		}
		else
		{
			if (p1.data.getPower(this.attack_type) < p2.data.getPower(this.attack_type))
			{
				result = 1;
			}
			else
			{
				result = this.sortParameter(p1, p2);
			}
		}
		return result;
	}
	private int sortParameter_Defence(ForceList_V3.CharaPack p1, ForceList_V3.CharaPack p2)
	{
		int result;
		if (p1.data.getDefence() > p2.data.getDefence())
		{
			result = -1;
		}
		else
		{
			if (p1.data.getDefence() < p2.data.getDefence())
			{
				result = 1;
			}
			else
			{
				result = this.sortParameter(p1, p2);
			}
		}
		return result;
	}
	/// <summary>
	/// Characters have no speed key, so sort code 4 gives the same order as the default sort.
	/// </summary>
	private int sortParameter_Speed(ForceList_V3.CharaPack p1, ForceList_V3.CharaPack p2)
	{
		return this.sortParameter(p1, p2);
	}
	/// <summary>
	/// Characters have no HP key here, so sort code 2 also falls back to the combined score.
	/// </summary>
	private int sortParameter_Hp(ForceList_V3.CharaPack p1, ForceList_V3.CharaPack p2)
	{
		return this.sortParameter(p1, p2);
	}
}
