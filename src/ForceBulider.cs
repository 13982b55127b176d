using System.Collections.Generic;

/// <summary>
/// Automatic building of one force of GlobalDatas.m_userdata, the V2 counterpart of
/// EditForceBulider_V3: the best ship first, then one unit and pilot per deployment slot within the
/// ship's cost, then the ship's pilot from what is left. The candidate lists and their order come
/// from ForceList_V3; cards used in another V2 force stay where they are.
/// </summary>
class ForceBulider
{
	protected callback m_callback;

	ForceList_V3 m_list = new ForceList_V3();

	public delegate void callback();

	public void init()
	{
		m_list.createLists();
	}

	public void exit()
	{
		m_list.clearLists();
	}

	/// <summary>
	/// Rebuilds force offset from scratch. Returns false, with the force left empty, when no ship
	/// is available. Option parts stay with the unit that carried them.
	/// </summary>
	public bool createForce(int type, byte location, int[] boss, int offset, callback call)
	{
		m_callback = call;
		ForceInfo[] force = GlobalDatas.m_userdata.m_force[offset];

		m_list.m_msList.RemoveAll(p => isOtherForce(p.data.getSeverItemID(), offset));
		m_list.m_wsList.RemoveAll(p => isOtherForce(p.data.getSeverItemID(), offset));
		m_list.m_charaList.RemoveAll(p => isOtherForce(p.data.getSeverItemID(), offset));
		m_list.sort(type, location, boss);

		Dictionary<string, string> op = new Dictionary<string, string>();
		for (int i = 0; i < 7; i++)
		{
			if (force[i].UnitNumber != "0")
			{
				op[force[i].UnitNumber] = force[i].OpNumber;
			}
		}
		for (int i = 0; i < force.Length; i++)
		{
			force[i].UnitNumber = "0";
			force[i].CharNumber = "0";
			force[i].OpNumber = "0";
		}

		if (m_list.m_wsList.Count == 0)
		{
			return false;
		}
		force[6].UnitNumber = m_list.m_wsList[0].data.getSeverItemID();

		// The ship decides the cost budget and how many units deploy. Earlier slots get first
		// pick: with a budget of 100 and slot 0 using 60, slot 1 may use at most 40.
		MachineParameter ship = MachineParameter.createObject(6, offset);
		int cost = ship.getShipCost();
		for (int i = 0; i < ship.getDeployment(); i++)
		{
			cost = bulidOneUnit(force[i], cost, type);
		}
		foreach (ForceList_V3.CharaPack chara in m_list.m_charaList)
		{
			if (chara.data.getCost() <= cost)
			{
				m_list.m_charaList.Remove(chara);
				force[6].CharNumber = chara.data.getSeverItemID();
				break;
			}
		}

		for (int i = 0; i < 7; i++)
		{
			string part;
			if (op.TryGetValue(force[i].UnitNumber, out part))
			{
				force[i].OpNumber = part;
			}
		}
		if (m_callback != null)
		{
			m_callback();
		}
		return true;
	}

	/// <summary>
	/// Puts the first unit that fits the budget into the slot, with the first pilot that fits the
	/// rest and has the awakening the unit needs. A unit that needs awakening is skipped when no
	/// such pilot is left. Returns the budget left.
	/// </summary>
	int bulidOneUnit(ForceInfo slot, int cost, int type)
	{
		foreach (ForceList_V3.MSPack ms in m_list.m_msList)
		{
			if (ms.data.getID() <= 0 || ms.data.getCost() > cost)
			{
				continue;
			}
			m_list.sort_chara(type, m_list.m_location, ms.data.getWeaponType(), m_list.m_raidboss);
			foreach (ForceList_V3.CharaPack chara in m_list.m_charaList)
			{
				if (ms.data.getCost() + chara.data.getCost() > cost) continue;
				if (ms.data.getNeedWake() > chara.data.getArousal()) continue;

				m_list.m_msList.Remove(ms);
				m_list.removeCharacter(chara);
				m_list.updateWake();
				slot.UnitNumber = ms.data.getSeverItemID();
				slot.CharNumber = chara.data.getSeverItemID();
				return cost - (ms.data.getCost() + chara.data.getCost());
			}
			if (ms.data.getNeedWake() > 0) continue;

			m_list.m_msList.Remove(ms);
			slot.UnitNumber = ms.data.getSeverItemID();
			return cost - ms.data.getCost();
		}
		return cost;
	}

	static bool isOtherForce(string itemId, int offset)
	{
		for (int i = 0; i < GlobalDatas.m_userdata.m_force.Count; i++)
		{
			if (i != offset && GlobalDatas.m_userdata.forceCheck(itemId, i))
			{
				return true;
			}
		}
		return false;
	}
}
