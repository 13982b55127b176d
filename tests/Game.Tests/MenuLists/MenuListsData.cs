namespace Game.Tests.MenuLists
{
    /// <summary>
    /// The player's cards and their master entries for the list tests.
    /// </summary>
    internal static class MenuListsData
    {
        public static void Reset()
        {
            GlobalDatas.m_userdata = new UserData();
            // the three forces' ids, as load_force gives them
            GlobalDatas.m_userdata.m_force_item_id.AddRange(new[] { "101", "102", "103" });
            GlobalDatas.m_userdata.m_force_id.AddRange(new byte[] { 1, 2, 3 });
            DataBaseUnit.m_unitInfoList.Clear();
            DataBaseWarShip.m_warshipInfoList.Clear();
            DataBaseDesign.m_designInfoList.Clear();
            DataBaseLimitBreak.clear();
            // the tables emptied: their versions go with them, so a login loads them again
            DataBaseManager.reset();
        }

        /// <summary>
        /// The unit's master entry, made on the first use of the id (the master lists are searched
        /// by id, so they stay sorted).
        /// </summary>
        public static DataBaseUnit.UnitInfo Info(long id)
        {
            if (DataBaseUnit.searchIDInfo(id).ID != id)
            {
                DataBaseUnit.UnitInfo info = new DataBaseUnit.UnitInfo();
                info.ID = id;
                info.Rarity = 1;
                info.WeaponRange = 1;
                info.Cost = 1;
                DataBaseUnit.m_unitInfoList.Add(info);
                DataBaseUnit.m_unitInfoList.Sort((a, b) => a.ID.CompareTo(b.ID));
            }
            return DataBaseUnit.searchIDInfo(id);
        }

        /// <summary>
        /// An owned unit; its master entry is made on the first use of the id.
        /// </summary>
        public static MSObject Unit(long id, short level, string itemId, byte rarity = 1, short range = 1, short cost = 1)
        {
            if (DataBaseUnit.searchIDInfo(id).ID != id)
            {
                DataBaseUnit.UnitInfo info = Info(id);
                info.Rarity = rarity;
                info.WeaponRange = range;
                info.Cost = cost;
            }
            UnitData save = UnitData.createObject((int)id, level, 0, itemId);
            GlobalDatas.m_userdata.m_units.Add(save);
            return new MSObject(save);
        }

        public static void Ship(long id, string itemId, short cost, byte deployment)
        {
            DataBaseWarShip.WarShipInfo info = new DataBaseWarShip.WarShipInfo();
            info.ID = id;
            info.Cost = cost;
            info.Deployment = deployment;
            DataBaseWarShip.m_warshipInfoList.Add(info);
            DataBaseWarShip.m_warshipInfoList.Sort((a, b) => a.ID.CompareTo(b.ID));
            ShipData save = ShipData.createObject((int)id, 1, 0, itemId);
            GlobalDatas.m_userdata.m_ships.Add(save);
        }

        /// <summary>
        /// A design recipe: part A at levelA and part B at levelB make the result.
        /// </summary>
        public static void Design(int id, long partA, byte levelA, int partB, byte levelB, int result)
        {
            DataBaseDesign.DesignInfo info = new DataBaseDesign.DesignInfo();
            info.m_id = id;
            info.m_unit_id_1 = partA;
            info.m_unit_lv_1 = levelA;
            info.m_unit_id_2 = partB;
            info.m_unit_lv_2 = levelB;
            info.m_design_unit_id = result;
            DataBaseDesign.m_designInfoList.Add(info);
        }
    }
}
