/*
 * Skips the tutorial by running a fixed series of server requests and marking the tutorial as
 * finished locally. startConnect returns six NetworkThreadObjects: load the save data, fetch a
 * ticket, upload the three forces, fetch another ticket, report tutorial end, and reload the
 * forces. Their success callbacks rebuild GlobalDatas.m_userdata from the responses, write a small
 * tutorial marker file and delete the ticket ID. main sets m_tutorialEnd, saves locally and swaps
 * to MainWindow.
 */
using System;

public class TutorialSkipScene : MenuScene.MenuSubScene
{
    private MenuScene m_manager;

    public TutorialSkipScene(MenuScene manager, int unit_id)
    {
        this.m_manager = manager;
    }

    public override NetworkThreadObject[] startConnect()
    {
        // Each request that carries a ticket ID (save_force and tutorial_end) directly follows its
        // own createGetTicketThread entry in the array below; load_save_data and load_force send
        // only the user ID.
        NetworkThreadObject createLoadSaveDataThread = this.createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE);
        NetworkThreadObject getTicket = LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false, string.Empty);
        NetworkThreadObject createSaveForceThread = this.createSaveForceThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE);
        NetworkThreadObject getTicket2 = LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false, string.Empty);
        NetworkThreadObject tutorialEndThread = this.createTutorialEndThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE);
        // Placed last in the array, after the force upload, so the local force table is rebuilt
        // from the server's reply.
        NetworkThreadObject createLoadForce = this.createLoadForce(NetworkSetting.IS_DUMMY_CONNECT_TITLE);
        return new NetworkThreadObject[]
        {
            createLoadSaveDataThread,
            getTicket,
            createSaveForceThread,
            getTicket2,
            tutorialEndThread,
            createLoadForce
        };
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override void main(IResInput input)
    {
        // Runs on the first main call with no input check: the local flag is set and saved before
        // the scene is replaced.
        LocalSaveData.m_tutorialEnd = 1;
        LocalSaveData.save_file();
        this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
        {
            new MainWindow(this.m_manager, false, false)
        });
    }

    public override void draw()
    {
    }

    public override NetworkThreadObject[] returnConnect()
    {
        return null;
    }

    private NetworkThreadObject createTutorialEndThread(bool dummy = true)
    {
        NetworkThreadObject networkThreadObject = new NetworkThreadObject(new NetworkThreadObject.connectSetup(() =>
        {
            PrilaLio.GameConnectProt.tutorial_end_Q tutorial_end_Q = new PrilaLio.GameConnectProt.tutorial_end_Q();
            tutorial_end_Q.user_id = LocalSaveData.getUserID();
            tutorial_end_Q.ticket_id = LocalSaveData.getTicketID();
            tutorial_end_Q.flag = 1;
            return tutorial_end_Q;
        }), this.m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            // Once the ticket ID is deleted, any later ticket-carrying request needs a fresh
            // ticket.
            LocalSaveData.deleteTicketID();
        })), this.m_manager.createErrorCall(new MenuScene.addCallback(() =>
        {
        })), dummy, 200, 0, false, string.Empty);
        // Set on both ticket-carrying requests in this scene; the two load requests leave it at
        // its default.
        networkThreadObject.ticket_error_skip = true;
        return networkThreadObject;
    }

    private NetworkThreadObject createSaveForceThread(bool dummy = true)
    {
        NetworkThreadObject networkThreadObject = new NetworkThreadObject(new NetworkThreadObject.connectSetup(() =>
        {
            PrilaLio.GameConnectProt.save_force_Q save_force_Q = new PrilaLio.GameConnectProt.save_force_Q();
            save_force_Q.user_id = LocalSaveData.getUserID();
            save_force_Q.ticket_id = LocalSaveData.getTicketID();
            // Always uploads exactly three forces, so m_force_item_id and m_force need at least
            // three entries, and each m_force row needs seven slots: six unit slots plus the ship
            // in slot 6.
            save_force_Q.make_force(3);
            save_force_Q.num = 3;
            for (int i = 0; i < 3; i++)
            {
                // Force indexes sent to the server are 1-based: local row 0 goes out as
                // force_index 1.
                save_force_Q.force[i].force_index = (byte)(i + 1);
                save_force_Q.force[i].force_id = GlobalDatas.m_userdata.m_force_item_id[i];
                for (int j = 0; j < 6; j++)
                {
                    save_force_Q.force[i].unit_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].UnitNumber;
                    save_force_Q.force[i].character_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].CharNumber;
                    save_force_Q.force[i].option_part_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].OpNumber;
                }
                // Slot 6 holds the ship, its character and its option part, sent in separate ship
                // fields rather than in the six-slot arrays.
                save_force_Q.force[i].ship_user_item_id = GlobalDatas.m_userdata.m_force[i][6].UnitNumber;
                save_force_Q.force[i].ship_character_user_item_id = GlobalDatas.m_userdata.m_force[i][6].CharNumber;
                save_force_Q.force[i].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[i][6].OpNumber;
                // The leader fields come from the MachineParameter built for force i, not from the
                // slot table.
                MachineParameter machineParameter = MachineParameter.createObject(0, i);
                save_force_Q.force[i].leader_id = machineParameter.m_unit.getSeverItemID();
                save_force_Q.force[i].leader_character_id = machineParameter.m_chara.getSeverItemID();
                save_force_Q.force[i].leader_option_part = machineParameter.m_part.getSeverItemID();
            }
            return save_force_Q;
        }), this.m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            // Builds a five-byte marker: BitConverter's bytes of the user ID (machine byte order)
            // from offset 0, and 1 at index 4.
            byte[] array = new byte[5];
            byte[] bytes = BitConverter.GetBytes(LocalSaveData.getUserID());
            Array.Copy(bytes, 0, array, 0, bytes.Length);
            array[4] = 1;
            FileWriter.fileWriter3Des(array, GameResourcesRoot.TUTORIAL_SAVE_FILE_PATH);
        })), this.m_manager.createErrorCall(new MenuScene.addCallback(() =>
        {
        })), dummy, 200, 0, false, string.Empty);
        networkThreadObject.ticket_error_skip = true;
        return networkThreadObject;
    }

    private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
    {
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(() =>
        {
            PrilaLio.GameConnectProt.load_save_data_Q load_save_data_Q = new PrilaLio.GameConnectProt.load_save_data_Q();
            load_save_data_Q.user_id = LocalSaveData.getUserID();
            return load_save_data_Q;
        }), this.m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            // Exceptions from the cast, the save_data lookup or force building are printed and
            // swallowed, so they do not escape the success callback.
            try
            {
                // A null response leaves the user data untouched.
                if (r == null)
                {
                    return;
                }
                PrilaLio.GameConnectProt.load_save_data_R load_save_data_R = (PrilaLio.GameConnectProt.load_save_data_R)r;
                // Only the first save_data entry is used to rebuild the local user data.
                GlobalDatas.m_userdata.createDataToServer(load_save_data_R.save_data[0]);
                ForceBulider forceBulider = new ForceBulider();
                forceBulider.init();
                forceBulider.createForce(0, 0, new int[0], 0, new ForceBulider.callback(() =>
                {
                }));
                forceBulider.exit();
            }
            catch (Exception ex)
            {
                ZenleVo.PsUtility.PrintStackTrace(ex);
            }
        })), this.m_manager.createErrorCall(new MenuScene.addCallback(() =>
        {
        })), dummy, 200, 0, false, string.Empty);
    }

    private NetworkThreadObject createLoadForce(bool dummy = true)
    {
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(() =>
        {
            PrilaLio.GameConnectProt.load_force_Q load_force_Q = new PrilaLio.GameConnectProt.load_force_Q();
            load_force_Q.user_id = LocalSaveData.getUserID();
            return load_force_Q;
        }), this.m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            PrilaLio.GameConnectProt.load_force_R load_force_R = (PrilaLio.GameConnectProt.load_force_R)r;
            int num = load_force_R.force.Length;
            // The force ID lists are cleared and refilled, so their length ends equal to the
            // number of returned forces; the m_force rows are overwritten in place, not cleared,
            // so rows past that count keep their old values.
            GlobalDatas.m_userdata.m_force_id.Clear();
            GlobalDatas.m_userdata.m_force_item_id.Clear();
            for (int i = 0; i < num; i++)
            {
                GlobalDatas.m_userdata.m_force_id.Add(load_force_R.force[i].force_index);
                GlobalDatas.m_userdata.m_force_item_id.Add(load_force_R.force[i].force_id);
                for (int j = 0; j < 6; j++)
                {
                    // Each server item ID is mapped to a local item by searching the save data; an
                    // ID with no match is stored as the string "0".
                    UnitData unitData = GlobalDatas.m_userdata.searchItemIDUnitSaveData(load_force_R.force[i].unit_user_item_ids[j]);
                    CharData charData = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_R.force[i].character_user_item_ids[j]);
                    OpData opData = GlobalDatas.m_userdata.searchItemIDOpSaveData(load_force_R.force[i].option_part_user_item_ids[j]);
                    GlobalDatas.m_userdata.m_force[i][j].UnitNumber = ((unitData == null) ? "0" : unitData.item_id);
                    GlobalDatas.m_userdata.m_force[i][j].CharNumber = ((charData == null) ? "0" : charData.item_id);
                    GlobalDatas.m_userdata.m_force[i][j].OpNumber = ((opData == null) ? "0" : opData.item_id);
                }
            }
            // Ships are resolved in a second pass over the same forces, using the ship search for
            // slot 6 while the character and option part use the ordinary searches.
            for (int k = 0; k < num; k++)
            {
                ShipData shipData = GlobalDatas.m_userdata.searchItemIDShipSaveData(load_force_R.force[k].ship_user_item_id);
                CharData charData2 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_R.force[k].ship_character_user_item_id);
                OpData opData2 = GlobalDatas.m_userdata.searchItemIDOpSaveData(load_force_R.force[k].ship_option_part_user_item_id);
                GlobalDatas.m_userdata.m_force[k][6].UnitNumber = ((shipData == null) ? "0" : shipData.item_id);
                GlobalDatas.m_userdata.m_force[k][6].CharNumber = ((charData2 == null) ? "0" : charData2.item_id);
                GlobalDatas.m_userdata.m_force[k][6].OpNumber = ((opData2 == null) ? "0" : opData2.item_id);
            }
        })), this.m_manager.createErrorCall(new MenuScene.addCallback(() =>
        {
        })), dummy, 200, 0, false, string.Empty);
    }
}
