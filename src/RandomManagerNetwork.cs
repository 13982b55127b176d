/*
 * Builds request objects for the random event API. Each factory pairs a setup lambda with a
 * success lambda. The setup lambda fills a request from the saved user id and the current random
 * event id. The success lambda drops null or unsuccessful replies and passes the typed reply to
 * the caller's callback. The returned NetworkThreadObject is handed to a scene or network manager
 * to run. The menu-scene variants route success and error through MenuScene.m_instance, and the V3
 * variant routes them through the NetworkManager_V3 singleton. Only the stage-data request changes
 * local state: it consumes the saved ticket id and deducts action points.
 */
using System.Runtime.CompilerServices;
using static PrilaLio.GameConnectProt;
using UnityEngine;
using UnityEngine.UI;


public sealed class RandomManagerNetwork
{
    /// <summary>
    /// These callbacks receive the typed reply only when it is non-null and its success field
    /// equals 1; for any other reply they are not called.
    /// </summary>
    public delegate void SuccessEventDataCallback(get_random_event_R randomEventData);
    public delegate void SuccessGetStageDataCallback(excavation_random_event_quest_R getStageData);
    public delegate void SuccessFriendStageInfoCallback(get_friend_random_event_quest_R friendStageInfo);

    public NetworkThreadObject CreateLoadRandomEventInfo(SuccessEventDataCallback callback)
    {
        // The request is built inside the lambda, so the user id and event id are read when the
        // thread runs the setup, not when this factory is called.
        var setupDelegate = new NetworkThreadObject.connectSetup(() => new get_random_event_Q()
        {
            user_id = LocalSaveData.getUserID(),
            event_id = GMenu_MainMenu.eventInfo.randomEventId
        });

        var successDelegate = new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase _result) =>
        {
            if (_result == null) return;
            var result = _result as get_random_event_R;
            // Any success value other than 1 ends here silently, so neither the caller's callback
            // nor the error delegate runs.
            if (result.success != 1) return;

            // コールバック呼び出し
            callback(result);
        });

        var errorDelegate = new MenuScene.addCallback(() =>
        {
            // エラーが発生した場合の処理
        });

        return new NetworkThreadObject(
            setupDelegate,
            MenuScene.m_instance.createSuccessCall(successDelegate),
            MenuScene.m_instance.createErrorCall(errorDelegate),
            false,
            200,
            0
        );
    }

    /// <summary>
    /// ランダムイベント情報（V3用）
    /// </summary>
    public NetworkThreadObject CreateLoadRandomEventInfoV3(SuccessEventDataCallback callback)
    {
        var setupDelegate = new NetworkThreadObject.connectSetup(() => new get_random_event_Q()
        {
            user_id = LocalSaveData.getUserID(),
            event_id = GMenu_MainMenu.eventInfo.randomEventId
        });

        var successDelegate = new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase _result) =>
        {
            if (_result == null) return;
            var result = _result as get_random_event_R;
            if (result.success != 1) return;

            // コールバック呼び出し
            callback(result);
        });

        // The request and reply handling match CreateLoadRandomEventInfo; only the success and
        // error wrappers come from NetworkManager_V3, which RandomManagerScene uses for its
        // periodic reload.
        var errorDelegate = new NetworkManager_V3.addCallback(() =>
        {
            // エラーが発生した場合の処理
        });

        return new NetworkThreadObject(
            setupDelegate,
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(successDelegate),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(errorDelegate),
            false,
            200,
            0
        );
    }

    /// <summary>
    /// en is sent as use_en, alongside the current action value and the ticket id saved in
    /// LocalSaveData, which is read when the setup runs.
    /// </summary>
    public NetworkThreadObject CreateRandomGetStageData(SuccessGetStageDataCallback callback, int en)
    {
        var setupDelegate = new NetworkThreadObject.connectSetup(() => new excavation_random_event_quest_Q()
        {
            user_id = LocalSaveData.getUserID(),
            event_id = GMenu_MainMenu.eventInfo.randomEventId,
            ticket_id = LocalSaveData.getTicketID(),
            use_en = en,
            now_en = GlobalDatas.m_userdata.UpdateActionEn
        });

        var successDelegate = new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase _result) =>
        {
            if (_result == null) return;

            // The saved ticket id is deleted for every non-null reply, before success is checked;
            // the error delegate deletes it as well.
            LocalSaveData.deleteTicketID();

            var result = _result as excavation_random_event_quest_R;
            if (result.success != 1) return;

            // Points are deducted locally. For example, 10.5 points with en 3 give 7.5, which the
            // int cast truncates to 7 before updateTime stores it with the existing base time.
            float actionPoint = GlobalDatas.m_userdata.LoaclPoint;
            actionPoint -= en;

            GlobalDatas.m_userdata.updateTime((int)actionPoint, GlobalDatas.m_userdata.m_baseMathTime);
            callback(result);
        });

        var errorDelegate = new MenuScene.addCallback(() =>
        {
            LocalSaveData.deleteTicketID();
        });

        return new NetworkThreadObject(
            setupDelegate,
            MenuScene.m_instance.createSuccessCall(successDelegate),
            MenuScene.m_instance.createErrorCall(errorDelegate),
            false,
            200,
            0
        );
    }

    /// <summary>
    /// フレンド用ダンジョンの情報取得
    /// </summary>
    public NetworkThreadObject CreateRandomFriendStageInfo(SuccessFriendStageInfoCallback callback)
    {
        var setupDelegate = new NetworkThreadObject.connectSetup(() => new get_friend_random_event_quest_Q()
        {
            user_id = LocalSaveData.getUserID(),
            event_id = GMenu_MainMenu.eventInfo.randomEventId
        });

        var successDelegate = new NetworkThreadObject.connectSuccess((PrilaLio.GameConnect.GssProtocolBase _result) =>
        {
            if (_result == null) return;
            var result = _result as get_friend_random_event_quest_R;
            if (result.success != 1) return;

            // コールバック呼び出し
            callback(result);
        });

        var errorDelegate = new MenuScene.addCallback(() =>
        {
            // エラーが発生した場合の処理
        });

        return new NetworkThreadObject(
            setupDelegate,
            MenuScene.m_instance.createSuccessCall(successDelegate),
            MenuScene.m_instance.createErrorCall(errorDelegate),
            false,
            200,
            0
        );
    }
}
