/*
 * Builds a made-up opponent for the coliseum from the static ship, unit and character databases.
 * It fills a new UserInfo with a random id, name, class and win count, then places a random ship
 * in slot 6. That ship's cost becomes a budget for up to six unit and character pairs. Finally it
 * sets up the force and sums an attack value from every occupied slot.
 */
using UnityEngine;

public class ColiseumDebugSystem {

	public static ColiseumObject.UserInfo randomCreateUserInfo()
	{
		ColiseumObject.UserInfo ui = new ColiseumObject.UserInfo();
		
        ui.m_id = GameParameter.getRandum(9999);
		ui.m_name = "名前番号" + GameParameter.getRandum(99999);

		ui.m_class = (byte)GameParameter.getRandum(14);
		ui.m_win = GameParameter.getRandum(99);

		// Number of normal slots to try filling, at least 1.
		int num = GameParameter.getRandum(6) + 1;
		
		//艦
		int loop = 100;
		long ship = 0;

		// Draws random ship entries until one has a nonzero ID and Rarity. After 100 draws it
		// falls back to the entry at index 1, so slot 6 always gets an ID from the list.
		while (true)
		{
			loop--;
			if (loop <= 0)
			{
				ship = DataBaseWarShip.m_warshipInfoList[1].ID;
				break;
			}

			int no = GameParameter.getRandum(DataBaseWarShip.m_warshipInfoList.Count-1);
			if (DataBaseWarShip.m_warshipInfoList[no].ID != 0 && DataBaseWarShip.m_warshipInfoList[no].Rarity != 0)
			{
				ship = DataBaseWarShip.m_warshipInfoList[no].ID;
				break;
			}
		}

		ui.m_force.m_unit[6] = ship;
		ui.m_force.m_unit_level[6] = 1;
		
		DataBaseWarShip.WarShipInfo inf = DataBaseWarShip.searchIDInfo(ui.m_force.m_unit[6]);
		
		// The ship's Cost is the budget that each unit and character pick below subtracts from.
		// For example, ship cost 30, then unit 12 and character 8, leaves 10 for the next slot.
		int cost = inf.Cost;

		//通常ユニット
		for (int i = 0;i < num;++i)
		{
			loop = 100;
			
			//ハズレ引いたらやり直し
			int miss = 0;
			long stay = 0;

			// Entries with zero ID or Rarity add to miss. Over-budget entries `continue` and use
			// up only the loop counter. Either limit ends the search with stay still 0, which
			// leaves the slot empty.
			while (true)
			{
				loop--;
				if (loop <= 0)
				{
					break;
				}
				if (miss >= 100)
				{
					break;
				}

				int no = GameParameter.getRandum(DataBaseUnit.m_unitInfoList.Count);
				if (DataBaseUnit.m_unitInfoList[no].ID != 0 && DataBaseUnit.m_unitInfoList[no].Rarity != 0)
				{
					if (DataBaseUnit.m_unitInfoList[no].Cost > cost)
					{
						continue;
					}

					stay = DataBaseUnit.m_unitInfoList[no].ID;
					cost -= DataBaseUnit.m_unitInfoList[no].Cost;
                    // m_num counts only slots where a unit was actually picked.
                    ++ui.m_num;
					break;
				}

				++miss;
			}

			ui.m_force.m_unit[i] = stay;
            ui.m_force.m_unit_level[i] = 1;

			miss = 0;

			loop = 100;
			
			miss = 0;
			
			long st = 0;
			
			// The character for the same slot follows the same rules, paid from whatever the unit
			// left in the budget.
			while (true)
			{
				loop--;
				if (loop <= 0)
				{
					break;
				}
				if (miss >= 100)
				{
					break;
				}
				
				int no = GameParameter.getRandum(DataBaseChara.m_charaInfoList.Count);
				if (DataBaseChara.m_charaInfoList[no].ID != 0 && DataBaseChara.m_charaInfoList[no].Rarity != 0)
				{
					if (DataBaseChara.m_charaInfoList[no].Cost > cost)
					{
						continue;
					}
				
					st = DataBaseChara.m_charaInfoList[no].ID;
					cost -= DataBaseChara.m_charaInfoList[no].Cost;
					break;
				}
				
				++miss;
			}
			
			ui.m_force.m_chara[i] = st;
			
			miss = 0;
		}

		ui.m_force.setup();

        // Slot 0's unit is the leader; it is 0 if no affordable unit was found.
        ui.m_leader = ui.m_force.m_unit[0];
		

        ui.m_attack = 0;
        // Builds fresh machine objects with no extra characters or option part just to read
        // getPower. Slots whose unit is 0 are skipped; the ship in slot 6 is included.
        for (int i = 0; i < 7; ++i)
        {
            if (ui.m_force.m_unit[i] == 0)
            {
                continue;
            }

            ui.m_attack += MachineParameter.createObjectNormal(
                ui.m_force.m_unit[i], ui.m_force.m_unit_level[i], (i == 6),
                ui.m_force.m_chara[i], ui.m_force.m_chara_level[i], 0, 0, 0, 0,
                GameParameter.UNIT_TYPE.NORMAL_UNIT, 0, 0).getPower(null);
        }
        return ui;
	}

}
