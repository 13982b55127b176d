/*
 * Shared helpers for the tutorial scenes: a factory for the network request that reports a
 * tutorial step, plus fixed stage and reward records built locally rather than fetched. Every
 * tutorial scene's startConnect in this document puts createNextTutorialThread after
 * LocalSaveData.createGetTicketThread, so a ticket is requested first and the step request then
 * sends it.
 */
using System.Collections.Generic;
using UnityEngine;
using IRes;

class TutorialMenuScene : MenuScene.MenuSubScene
{
    public static Color m_textColor1 = new Color(0.9764706f, 0.16470589f, 1f, 1f);
    public static Color m_textColor2 = new Color(0.96862745f, 0.7529412f, 0.039215688f, 1f);

    /// <summary>
    /// Builds a request that carries the user id, the saved ticket id and the step number id. On
    /// success the saved ticket is deleted, so the next step needs a new ticket from
    /// createGetTicketThread. The error callback does nothing, and ticket_error_skip is set on the
    /// thread. Callers here pass the step numbers 9, 10, 11 and 16.
    /// </summary>
    public static NetworkThreadObject createNextTutorialThread(MenuScene manager, int id, bool dummy = true)
    {
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(() =>
        {
            return new PrilaLio.GameConnectProt.tutorial_process_Q()
            {
                user_id = LocalSaveData.getUserID(),
                ticket_id = LocalSaveData.getTicketID(),
                number = id
            };
        }), manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate(PrilaLio.GameConnect.GssProtocolBase r)
        {
            LocalSaveData.deleteTicketID();
        })), manager.createErrorCall(new MenuScene.addCallback(delegate
        {
        })), dummy, 200, 0, false, string.Empty)
        {
            ticket_error_skip = true
        };
    }

    /// <summary>
    /// Builds a new record with fixed values on each call, so a caller may change the one it gets
    /// without affecting later calls.
    /// </summary>
    public static PrilaLio.GameConnectProt.stage_info_base_param getTutorialStageInfo()
    {
        PrilaLio.GameConnectProt.stage_info_base_param stageParam = new PrilaLio.GameConnectProt.stage_info_base_param();
        stageParam.id = "01001";
        stageParam.name = "チュートリアルステージ";
        stageParam.capital = 0;
        stageParam.exp = 0;
        stageParam.en = 1;
        stageParam.free_stage_id1 = "1";
        stageParam.free_stage_id2 = "1";
        stageParam.location = 1;

        return stageParam;
    }

    /// <summary>
    /// Returns two new present entries on each call. They differ only in type (1 and 8) and lv (1
    /// and 0) and name the same card_id.
    /// </summary>
    public static List<PrilaLio.GameConnectProt.present_data> getTutorialResultItem()
    {
        List<PrilaLio.GameConnectProt.present_data> itemList = new List<PrilaLio.GameConnectProt.present_data>();

        PrilaLio.GameConnectProt.present_data stageParam = new PrilaLio.GameConnectProt.present_data();
        stageParam.type = 1;
        stageParam.lv = 1;
        stageParam.text = "test"; 
        stageParam.value = 1;
        stageParam.time = "3";
        stageParam.id = "0";
        stageParam.card_id = 30000301L;
        itemList.Add(stageParam);

        stageParam = new PrilaLio.GameConnectProt.present_data();
        stageParam.type = 8;
        stageParam.lv = 0;
        stageParam.text = "test"; 
        stageParam.value = 1;
        stageParam.time = "3";
        stageParam.id = "0";
        stageParam.card_id = 30000301L;
        itemList.Add(stageParam);

        return itemList;
    }
}
