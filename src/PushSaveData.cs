/*
 * Manages push notification settings. It sends per-category on/off tags to GrowthPush, exchanges
 * the seven setting values with the server through network thread objects, and decides from a
 * value in a bundled CSV whether the stored settings must be reset to all on. The persisted
 * settings are LocalSaveData's m_push_* integers, where 1 means on. The bool fields here are
 * written only by clear and the setX methods, while the getX methods and save read LocalSaveData.
 * CheckPushLocalFile and SavePushLocalFile return early until init or loadPushInitChecker has
 * filled push_init.
 */
using System.Net.Sockets;
using System.IO;

using System.Text;
using System.Security.Cryptography;





// ローカルセーブ > PUSH設定データ
internal class PushSaveData
{
    /// <summary>
    /// Local on/off flags changed by the setX methods and reset to true by clear. The getX methods
    /// and save do not read them.
    /// </summary>
    public static bool push = true;
    public static bool quest = true;
    public static bool status = true;
    public static bool market = true;
    public static bool info = true;
    public static bool friend = true;
    public static bool shop=true;
    
    // 푸쉬 초기화 날짜랑 저장되어있는 푸쉬 날짜 비교를 위한 변수
    public static string push_init = string.Empty;

    /// <summary>
    /// Set to true by save after the tags have been sent; nothing shown here sets it back to false.
    /// </summary>
    public static bool start_load = false;

    //=================================================================================
    // 초기화
    // 기존 = LoginScene.cs
    public static void init()
    {
        // Clearing the loaded flag lets createGetPushRecordThread build a fetch thread again after
        // this call.
        LocalSaveData.m_push_isLoad = false;
        // 푸쉬셋팅 초기화가 필요한지 확인 (필요하다면 불러옴)
        loadPushInitChecker();
    }



	//=================================================================================
    // 데이터 초기화
    public static void clear()
    {
        // Resets only the local bool fields. LocalSaveData's m_push_* values and the file at
        // SAVE_FILE_PUSH_PATH are left unchanged.
        push = true;
        quest = true;
        status = true;
        market = true;
        info = true;
        friend = true;
        shop = true;

        //--------------------
        // ファイル削除
        if( File.Exists(GameResourcesRoot.SAVE_FILE_ALVEDEXPushSave) == true ){
            File.Delete(GameResourcesRoot.SAVE_FILE_ALVEDEXPushSave);
        }
    }

    //=================================================================================
    // 내부 저장값으로 저장(and 로딩 시작 플래그!)
    public static void save()
    {   
        // When GrowthPushObject.activeFlag is false, no tags are sent and start_load keeps its
        // value.
        if (GrowthPushObject.activeFlag)
        {


            string throwString = "Throw GrowthPuse Data:\n";
            throwString += "PUSH_ON:" + LocalSaveData.m_push_all + "\n";
            throwString += "PUSH_INFO:" + LocalSaveData.m_push_notice + "\n";
            throwString += "PUSH_QUEST:" + LocalSaveData.m_push_quest + "\n";
            throwString += "PUSH_STATUS:" + LocalSaveData.m_push_en + "\n";
            throwString += "PUSH_MARKET:" + LocalSaveData.m_push_flea_market + "\n";
            throwString += "PUSH_FRIEND:" + LocalSaveData.m_push_friend + "\n";
            throwString += "PUSH_SHOP:" + LocalSaveData.m_push_gasha_shop + "\n";
            if (NetworkConnectList.CONNECT_NUMBER != 5)
            {
                // The user id tag is skipped when CONNECT_NUMBER equals 5; the category tags below
                // are sent either way.
                GrowthPush.GetInstance().SetTag("ggenefrontier_user_id", LocalSaveData.getUserID().ToString());

            }


           // Each category tag combines its own flag with m_push_all. For example, m_push_quest =
           // 1 with m_push_all = 0 sends "0", so turning the master flag off reports every
           // category off without changing the stored values.
           GrowthPush.GetInstance().SetTag("quest", (LocalSaveData.m_push_quest == 1 && LocalSaveData.m_push_all == 1) ? "1" : "0");
           GrowthPush.GetInstance().SetTag("status", (LocalSaveData.m_push_en == 1 && LocalSaveData.m_push_all == 1) ? "1" : "0");
           GrowthPush.GetInstance().SetTag("market", (LocalSaveData.m_push_flea_market == 1 && LocalSaveData.m_push_all == 1) ? "1" : "0");
           GrowthPush.GetInstance().SetTag("info", (LocalSaveData.m_push_notice == 1 && LocalSaveData.m_push_all == 1) ? "1" : "0");
           GrowthPush.GetInstance().SetTag("friend", (LocalSaveData.m_push_friend == 1 && LocalSaveData.m_push_all == 1) ? "1" : "0");
           GrowthPush.GetInstance().SetTag("shop", (LocalSaveData.m_push_gasha_shop == 1 && LocalSaveData.m_push_all == 1) ? "1" : "0");
           GrowthPush.GetInstance().SetTag("push", (LocalSaveData.m_push_all == 1) ? "1" : "0");
 
            
           start_load = true;

        }
        else
        {
        }

    }

    public static void setPush(bool f)
    {
        push = f;
        // Unlike save, the setters use the local bool fields. setPush resends only the push tag,
        // so the category tags keep their last values until their own setter or save runs.
        GrowthPush.GetInstance().SetTag("push", push ? "1" : "0");
    }
    public static void setQuest(bool f)
    {
        quest = f;
        GrowthPush.GetInstance().SetTag("quest", (push && quest) ? "1" : "0");
    }
    public static void setStatus(bool f)
    {
        status = f;
        GrowthPush.GetInstance().SetTag("status", (push && status) ? "1" : "0");
    }
    public static void setMarket(bool f)
    {
        market = f;
        GrowthPush.GetInstance().SetTag("market", (push && market) ? "1" : "0");
    }
    public static void setInfo(bool f)
    {
        info = f;
        GrowthPush.GetInstance().SetTag("info", (push && info) ? "1" : "0");
    }
    public static void setFriend(bool f)
    {
        friend = f;
        GrowthPush.GetInstance().SetTag("friend", (push && friend) ? "1" : "0");
    }
    public static void setShop(bool f)
    {
        shop = f;
        GrowthPush.GetInstance().SetTag("shop", (push && shop) ? "1" : "0");
    }

    /// <summary>
    /// The getters read LocalSaveData, not the bools above, so a value passed to setQuest is not
    /// what getQuest returns.
    /// </summary>
    public static bool getPush() { return LocalSaveData.m_push_all == 1; }
    public static bool getQuest() { return LocalSaveData.m_push_quest == 1 && LocalSaveData.m_push_all == 1; }
    public static bool getStatus() { return LocalSaveData.m_push_en == 1 && LocalSaveData.m_push_all == 1; }
    public static bool getMarket() { return LocalSaveData.m_push_flea_market == 1 && LocalSaveData.m_push_all == 1; }
    public static bool getInfo() { return LocalSaveData.m_push_notice == 1 && LocalSaveData.m_push_all == 1; }
    public static bool getFriend() { return LocalSaveData.m_push_friend == 1 && LocalSaveData.m_push_all == 1; }
    public static bool getShop() { return LocalSaveData.m_push_gasha_shop == 1 && LocalSaveData.m_push_all == 1; }


    //  푸쉬설정 값을 서버에 저장 스레드 생성
    //  기존 = PsMenuPush.cs
    public static NetworkThreadObject createSendPushRecordThread(bool dummy = true)
    {
        // The request values are read from LocalSaveData inside setup, not when this method is
        // called.
        return new NetworkThreadObject(
            setup: delegate(){
                return new PrilaLio.GameConnectProt.send_push_record_Q(){
                    user_id             = LocalSaveData.getUserID(),
                    ticket_id           = LocalSaveData.getTicketID(),
                    push_all            = LocalSaveData.m_push_all,            // 通知(全て)
                    push_info           = LocalSaveData.m_push_notice,            // 通知(運営からのお知らせ)
                    push_quest          = LocalSaveData.m_push_quest,            // 通知(クエスト終了・発生)
                    push_status         = LocalSaveData.m_push_en,          // 通知(EN・スキル使用、パイロットELV増加)
                    push_market         = LocalSaveData.m_push_flea_market,            // 通知(フリーマーケット)
                    push_friend         = LocalSaveData.m_push_friend,          // 通知(フレンド追加)
                    push_shop           = LocalSaveData.m_push_gasha_shop,            // 通知(ショップ商品追加)
                };
            },
            success: MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r){
                if( r == null ){                                                // 戻りなし
                    return;
                }

                PrilaLio.GameConnectProt.send_push_record_R rr = (PrilaLio.GameConnectProt.send_push_record_R)r;
                // The ticket id is deleted on any non-null reply, including one carrying an error
                // code, and also in the error callback; only a null reply leaves it in place.
                LocalSaveData.deleteTicketID();                                 // ログイン履歴削除

                if( (int)rr._error != 0 ){     // 異常
                    return;
                }

                return;
            } ),
            error: MenuScene.m_instance.createErrorCall(delegate(){
                LocalSaveData.deleteTicketID();                                 // ログイン履歴削除
            } ),
            dummy : dummy
        );
    }

    //  서버에서 푸쉬설정 값을 불러오는 스레드 생성
    //  기존 = PsMenuPush.cs
    public static NetworkThreadObject createGetPushRecordThread(bool dummy = true)
    {
        // Returns null once the settings are marked loaded, so callers must handle a null thread.
        if( LocalSaveData.m_push_isLoad ) {
            return null;
        }
        return new NetworkThreadObject(
            setup: delegate(){
                return new PrilaLio.GameConnectProt.get_push_record_Q(){
                    user_id             = LocalSaveData.getUserID()
                };
            },
            success: MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r){
                if( r == null ){                                                // 戻りなし
                    return;
                }
                
                PrilaLio.GameConnectProt.get_push_record_R rr = (PrilaLio.GameConnectProt.get_push_record_R)r;

                if( (int)rr._error != 0 ){     // 異常
                    return;
                }
                // After a null reply, an error code or success == 0, m_push_isLoad stays false, so
                // a later call builds the fetch thread again.
                if( rr.success == 0 ){
                    return;
                }

                LocalSaveData.m_push_all            = rr.push_all;
                LocalSaveData.m_push_notice         = rr.push_info;
                LocalSaveData.m_push_quest          = rr.push_quest;
                LocalSaveData.m_push_en             = rr.push_status;
                LocalSaveData.m_push_flea_market    = rr.push_market;
                LocalSaveData.m_push_friend         = rr.push_friend;
                LocalSaveData.m_push_gasha_shop     = rr.push_shop;
                
                // Marked loaded only after all seven values are copied; this blocks further
                // fetches until init clears the flag.
                LocalSaveData.m_push_isLoad = true;
            } ),
            error: MenuScene.m_instance.createErrorCall(delegate(){
                // A failed request also marks the settings loaded. That stops retries and keeps
                // the current local values.
                LocalSaveData.m_push_isLoad = true;
            } ),
            dummy : dummy
        );
    }


    #region PUSH SAVE FILE

    //=================================================================================
    // 푸쉬 초기화 데이터 로드 및 세팅
    // 푸쉬셋팅 초기화가 필요한지 확인 (필요하다면 불러옴) 기존 = LoginScene.cs
    public static void loadPushInitChecker()
    {
        // 푸쉬 초기화 날짜 CSV 파일 경로
        string pushInitFilePath = GameResourcesRoot.DATA_BASE_PATH + "push_reset_checker.bytes";

        // The CSV is read with a single string column, and the first cell of the first row becomes
        // push_init. If the file is absent or load returns null, push_init keeps its previous
        // value, which is empty at start.
        CSVReader2 buffer = null;

        // 해당 파일이 아카이브에 존재하면
        if( FileLoader.isFileInArchive(pushInitFilePath) == true )
        {
            // 해당 파일 byte 변환
            byte[] a = FileLoader.load(pushInitFilePath);
            if( a == null ){
                return;
            }

            // CSV 파일 리더 생성
            buffer =  new CSVReader2();
            buffer.createItem(
                buffer:a,
                createFunc:  new CSVReader2.createFunc[]{ CSVReader2.func_string } );

            // 푸쉬 초기화 날짜 초기화
            push_init = buffer.getItem<string>( 0, 0) ;
        }
        // 없으면
        else
        {
            // 아무 일도 하지 않는다
        }
    }

    //=================================================================================
    // 로컬 푸쉬설정 파일 체크 > 초기화가 필요하면 true / 아니면 false 반환
    public static bool CheckPushLocalFile()
    {
        bool check = false; // 세이브파일 재설정 필요한지 확인

        //=======================================
        // 에러 방지
        if( push_init == string.Empty ) {            
            // With no reset value loaded, nothing is compared and the stored settings are kept.
            return false;
        }

        string growthData = push_init;

        //=======================================
        // 파일 체크
        // 로컬 저장 푸쉬파일이 존재하지 않으면
        if( System.IO.File.Exists(GameResourcesRoot.SAVE_FILE_PUSH_PATH) == false )
        {
            check = true;
        }
        // 로컬 저장 푸쉬파일이 존재하면
        else
        {
            // The stored file is decoded as UTF-16 and parsed as a long, and so is push_init. Both
            // must hold integer text, or long.Parse throws.
            string push_date = System.Text.Encoding.Unicode.GetString(FileLoader.loadFile3Des(GameResourcesRoot.SAVE_FILE_PUSH_PATH));

            long local = long.Parse(push_date);
            long growth = long.Parse(growthData);

            // 외부데이터 날짜, 로컬데이터의 날짜 변수와
            // 이후의 시간을 비교한다.

            // 외부의 날짜가 최신? 
            if (local < growth)
            {
                // For example, a stored 100 against a bundled 200 resets the settings; equal
                // values, or a larger local value, keep them.
                check = true;
            }
                // 최신인가?
            else
            {
                check = false;
            }
        }

        //=======================================
        // 초기화가 필요하면
        if( check == true )
        {
            // 초기화 설정
            LocalSaveData.m_push_all            = 1;
            LocalSaveData.m_push_notice         = 1;
            LocalSaveData.m_push_quest          = 1;
            LocalSaveData.m_push_en             = 1;
            LocalSaveData.m_push_flea_market    = 1;
            LocalSaveData.m_push_friend         = 1;
            LocalSaveData.m_push_gasha_shop     = 1;
        }

        // True when all seven flags were set to 1, which also happens when no local file exists
        // yet.
        return check;
    }


    //=================================================================================
    // 로컬 푸쉬설정 파일 저장
    public static void SavePushLocalFile()
    {
        // 에러 방지
        if( push_init == string.Empty )
        {
            return;
        }

        string saveData = push_init;
        // The length is two bytes per character, matching the UTF-16 decoding that
        // CheckPushLocalFile applies when reading the file back.
        byte[] binaryBuffer = CacheCommon.createBuffer(saveData,sizeof(char) * saveData.Length);

        // 푸쉬파일 저장
        FileWriter.fileWriter3Des(binaryBuffer,GameResourcesRoot.SAVE_FILE_PUSH_PATH);

        // After the reset value is recorded, the current LocalSaveData flags are sent as tags, and
        // start_load is set if GrowthPush is active.
        save();
    }

    #endregion PUSH SAVE FILE

}
