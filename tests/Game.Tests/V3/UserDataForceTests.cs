/*
 * Checks a full round trip of team 0 through createForceItemID and createDataToServer on the
 * static user data objects, which the constructor and Dispose replace. Owned items sit in
 * GlobalDatas.m_userdata and the slots in GlobalDatas_V3.m_userdata. After sending, the V3 data is
 * replaced and rebuilt only from the sent team, so the asserted slots come from the save data. An
 * id not among the owned items comes back empty.
 */
using System;
using Xunit;

namespace Game.Tests.V3
{
    /// <summary>
    /// A V3 team has 17 slots: units 0-5, ship 6, leader 7, sub-pilots 8-16. Sent to the server,
    /// the sub-pilots follow the six unit pilots (slot i at position i - 2); loading the save
    /// data puts them back, keeping only items the player still owns.
    /// </summary>
    public class UserDataForceTests : IDisposable
    {
        public UserDataForceTests()
        {
            GlobalDatas.m_userdata = new UserData();
            GlobalDatas_V3.m_userdata = new UserData_V3();
        }

        public void Dispose()
        {
            GlobalDatas.m_userdata = new UserData();
            GlobalDatas_V3.m_userdata = new UserData_V3();
        }

        private static void Slot(int index, string unit, string chara)
        {
            // Writes team 0 only; an unused unit or character field is given as "0".
            GlobalDatas_V3.m_userdata.m_force[0][index].UnitNumber = unit;
            GlobalDatas_V3.m_userdata.m_force[0][index].CharNumber = chara;
        }

        [Fact]
        public void TeamGoesToTheServerAndComesBackInTheSameSlots()
        {
            UserData owned = GlobalDatas.m_userdata;
            owned.m_units.Add(UnitData.createObject(30000001, 1, 0, "u1"));
            owned.m_ships.Add(ShipData.createObject(20000001, 1, 0, "s1"));
            owned.m_chars.Add(CharData.createObject(40000001, 1, 0, "c1"));
            owned.m_chars.Add(CharData.createObject(40000002, 1, 0, "c2"));
            owned.m_chars.Add(CharData.createObject(40000003, 1, 0, "c3"));
            Slot(2, "u1", "c1");
            Slot(UserDef_V3.ForceSeqIndexShip, "s1", "0");
            Slot(8, "0", "c2");
            Slot(16, "0", "c3");
            // The leader goes in the unit field and is sent as leader_id unchanged, even though no
            // owned item has this id.
            Slot(UserDef_V3.ForceSeqIndexLeader, "lost", "0");

            // The list flags which teams to send; team 0 comes back with force_index 1.
            PrilaLio.GameConnectProt.v3_force_save_data_ace sent = GlobalDatas_V3.m_userdata.createForceItemID(new System.Collections.Generic.List<bool> { true, false, false }).force[0];

            Assert.Equal(1, sent.force_index);
            Assert.Equal("u1", sent.unit_user_item_ids[2]);
            Assert.Equal("s1", sent.ship_user_item_id);
            Assert.Equal("lost", sent.leader_id);
            // Sub-pilot slot 8 lands at character position 6 and slot 16 at position 14, after the
            // six unit pilots at positions 0 to 5.
            Assert.Equal("c2", sent.character_user_item_ids[6]);
            Assert.Equal("c3", sent.character_user_item_ids[14]);

            // A fresh V3 object with empty slots, so what follows can only come from the sent
            // team.
            GlobalDatas_V3.m_userdata = new UserData_V3();
            GlobalDatas_V3.m_userdata.createDataToServer(new PrilaLio.GameConnectProt.v3_player_save_data_ace
            {
                unit_save_array_ace = new PrilaLio.GameConnectProt.v3_unit_save_data_ace[0],
                character_save_array_ace = new PrilaLio.GameConnectProt.v3_character_save_data_ace[0],
                force_num_ace = 1,
                force_data_ace = new[] { sent },
            });

            ForceInfo_V3[] team = GlobalDatas_V3.m_userdata.m_force[0];
            Assert.Equal("u1", team[2].UnitNumber);
            Assert.Equal("c1", team[2].CharNumber);
            Assert.Equal("s1", team[UserDef_V3.ForceSeqIndexShip].UnitNumber);
            Assert.Equal("c2", team[8].CharNumber);
            Assert.Equal("c3", team[16].CharNumber);
            // an ace the player no longer owns is not kept
            Assert.Equal("0", team[UserDef_V3.ForceSeqIndexLeader].UnitNumber);
        }
    }
}
