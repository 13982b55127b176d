/// <summary>
/// Builds one row of a trade list for a friend and draws it each frame. The static createObject
/// fills a TradeInfo with the friend, control index, state byte and time string. It then builds the
/// row's background as an IResTouchButton from the trade2 animation, picking its sequence from the
/// selection flag and the static NewTradeListTop.m_tab. Unselected rows also get a state icon, and
/// selected rows get a thumbnail path for m_ms. The caller sets m_pos, then calls draw, which
/// positions the button and writes text on top; isbaseTouchup reports a touch release on the
/// background.
/// </summary>
public class NEWTradeListBaseObject {
    //画像周りの定義
    public IResTouchButton m_base;                      //SpriteAnimemとResTouch
    public SpriteAnimeObject m_tradestate;              //トレードの状態
    public SpriteAnimeObject m_traget_tread;            //相手のトレード
    public SpriteAnimeObject m_self_tread;              //自分のトレード
    public SpriteAnimeObject m_arrow;                   //左か右の更新矢印
    public SpriteAnimeObject m_warning;                 //判定不良だった場合の警告
    public bool m_isselect;                             //個人情報表示のフラグ
    /// <summary>
    /// Created up front so createObject can assign its fields directly.
    /// </summary>
    public TradeInfo m_tradeData = new TradeInfo();     //トレードの状態
    public UnityEngine.Vector2 m_pos;
    /// <summary>
    /// createObject replaces the path only for selected rows, and draw draws this sprite only for
    /// selected rows, at m_pos plus (20, 34).
    /// </summary>
    public IRes_Sprite m_ms = new IRes_Sprite(new IRes.Math.Vector3(  20 ,34 , 0 ), new IRes.Math.Vector3( 1, 1, 1), 0, "tex/tip/unit/mst_0.png",55,55, new UnityEngine.Color(1, 1, 1, 1), new UnityEngine.Vector2( 0, 0 ), new UnityEngine.Vector2( 0, 0 ), new UnityEngine.Vector2( 1, 1 ),true); //友達がユニットを表示させていいか

    //データ生成してオブジェクト作成
    public static NEWTradeListBaseObject createObject( ALVEDEX_FriendInfo friendata ,int controlIndex , byte state ,string time , bool isSelect = false )
    {
        NEWTradeListBaseObject obj = new NEWTradeListBaseObject( );
        obj.m_tradeData.m_friendInfo = friendata;
        obj.m_tradeData.m_controlIndex = controlIndex;
        obj.m_tradeData.m_state = state;
        obj.m_tradeData.m_time = time;
        obj.m_isselect = isSelect;

        if( isSelect == false ) {
            //一人分の状態obj生成
            short[] stateSeq = new short[]{ 29,31,34,35,33,33,30,32 };
            obj.m_tradestate = new SpriteAnimeObject( );
            obj.m_tradestate.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/trade2.bytes" );
            // state is 1-based: state 1 picks sequence 29 and state 8 picks 32, while 0 or
            // anything above 8 falls outside the 8-entry table and throws.
            obj.m_tradestate.ChangeSeq( stateSeq[state-1] );
            obj.m_tradestate.m_scale = new UnityEngine.Vector3( 1f , 1f , 1f );
            obj.m_tradestate.m_pos = new UnityEngine.Vector3( 30f , 49f , 0 );
            obj.m_tradestate.Update( );
        }
        else {
            //友達の場合のみ、友達ユニットを表示させていいかの判定をして、許可の場合のみ表示される
            obj.m_ms.path = GameParameter.createUnitThumbnailPath( friendata.leader_id , true );
        }
        //選択外枠描画
        short controlSeq = 0;

        // m_tab is read only here, so the frame keeps the sequence of the tab that was active when
        // the row was created.
        if( isSelect == true ) {
            controlSeq = 18;
        }
        else if( NewTradeListTop.m_tab == 0 ) {
            controlSeq = 17;
        }
        else {
            controlSeq = 16;
        }

        // Loads the same trade2 file as the state icon, but is handed to the button as its sprite
        // instead of being kept in a field.
        SpriteAnimeObject newobject = new SpriteAnimeObject( );
        newobject.LoadFromFile( string.Format("{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "trade2") );
        newobject.m_pos = new UnityEngine.Vector3( 0 , 0 , 0 );
        newobject.ChangeSeq( controlSeq );
        newobject.m_scale = new UnityEngine.Vector3( 1.0f , 1.0f , 1.0f );
        newobject.Update( );
        obj.m_base = new IResTouchButton();
        obj.m_base.setSpriteAnime( newobject, 0 , 0 , false , false );
        obj.m_base.Pos = new UnityEngine.Vector3( 0 , 0 , 0 );
        obj.m_base.Width = 535;
        // Selected rows are 100 high against 80, which fits the extra lines draw writes at y
        // offsets 35 and 59.
        obj.m_base.Height = ( isSelect == true )?100:80;
        obj.m_base.noTouchIndex = obj.m_base.onTouchIndex = controlSeq;
        obj.m_base.m_touchSe = 1;
        return obj;
    }
    
    //タッチ判定
    public bool isbaseTouchup( IResInput input )
    {
        // An instance not made through createObject has no button and never reports a touch.
        if( m_base == null ) {
            return false;
        }
        if( m_base.isTouchUp( input ) == true ) {
            return true;
        }
        return false;
    }

    //描画
    public void draw()
    {
        // Selected rows lift only the name and user ID text by 4 units.
        int selectPosState = 0;
        if( m_base == null ) { return; }
        if (m_isselect)
        {
            selectPosState = -4;
        }
        // The button is placed from m_pos on every call, so moving a row only needs m_pos changed
        // before draw.
        m_base.Pos = new UnityEngine.Vector3( m_pos.x , m_pos.y , 0 );
        m_base.draw();

        //名前・ユーザIDテキストの描画
        float stringWidth = 0f;
        //名前
        stringWidth = IRes2DManager.getStringSafeSize_Width( m_tradeData.m_friendInfo.name ,10 , 160 );
        // Each label is drawn twice, first in black 2 units right and down, then in white at its
        // real spot, giving a shadow.
        IRes2DManager.drawText( m_tradeData.m_friendInfo.name     , m_pos.x + 140, m_pos.y + 14 + selectPosState , 0 ,new UnityEngine.Color(0,0,0) , stringWidth , 10 , UnityEngine.TextAnchor.UpperLeft );
        IRes2DManager.drawText( m_tradeData.m_friendInfo.name     , m_pos.x + 138, m_pos.y + 12 + selectPosState , 0 ,new UnityEngine.Color(1,1,1) , stringWidth , 10 , UnityEngine.TextAnchor.UpperLeft );
        //User_ID
        IRes2DManager.drawText( m_tradeData.m_friendInfo.user_id.ToString()	, m_pos.x + 357, m_pos.y + 14 + selectPosState , 0 ,new UnityEngine.Color(0,0,0) , 10 , 10 , UnityEngine.TextAnchor.UpperLeft );
        IRes2DManager.drawText( m_tradeData.m_friendInfo.user_id.ToString(), m_pos.x + 355, m_pos.y + 12 + selectPosState , 0 ,new UnityEngine.Color(1,1,1) , 10 , 10 , UnityEngine.TextAnchor.UpperLeft );

        //時間の表示
        if( (NewTradeListTop.m_tab == 0) && m_isselect == false ) {
            // A deadline appears only for these four states, only on tab 0 and only for unselected
            // rows.
            if( m_tradeData.m_state == 1 || m_tradeData.m_state == 2 || m_tradeData.m_state == 7|| m_tradeData.m_state == 8) {
                //時間を取得
                if( !string.IsNullOrEmpty( m_tradeData.m_time ) && m_tradeData.m_time != "00000000" ) {
                    // m_time is read as MMDDhhmm, so it must have at least 8 characters or this
                    // throws. For example, "03150930" becomes "03/15 09:30". An empty value or
                    // "00000000" means there is no deadline and nothing is drawn.
                    string s_Month = m_tradeData.m_time[0].ToString() + m_tradeData.m_time[1].ToString();
                    string s_Day = m_tradeData.m_time[2].ToString() + m_tradeData.m_time[3].ToString();
                    string s_Hour = m_tradeData.m_time[4].ToString() + m_tradeData.m_time[5].ToString();
                    string s_Minute = m_tradeData.m_time[6].ToString() + m_tradeData.m_time[7].ToString();
                    //時間が切れた場合は赤文字に表示
                    stringWidth = IRes2DManager.getStringSafeSize_Width(s_Month + "/" + s_Day + " " + s_Hour + ":" + s_Minute  , 10 , 130 );
                    // Seconds are dropped, so the comparison below works in whole minutes.
                    System.DateTime tmpNowTime = new System.DateTime(	GlobalDatas.m_userdata.m_baseMathTime.Year ,
                                                                        GlobalDatas.m_userdata.m_baseMathTime.Month ,
                                                                        GlobalDatas.m_userdata.m_baseMathTime.Day ,
                                                                        GlobalDatas.m_userdata.m_baseMathTime.Hour , 
                                                                        GlobalDatas.m_userdata.m_baseMathTime.Minute ,0 );

                    // The deadline takes its year from the base time because the string has none;
                    // int.Parse throws on a non-digit character.
                    System.DateTime limitTime = new System.DateTime(	GlobalDatas.m_userdata.m_baseMathTime.Year ,
                                                                        int.Parse(s_Month) ,
                                                                        int.Parse(s_Day) ,
                                                                        int.Parse(s_Hour ) , 
                                                                        int.Parse(s_Minute) ,0 );
                    //切る1時間前に設定
                    tmpNowTime = tmpNowTime.AddHours( 1 );

                    //もし時間が切れている場合は赤で表示
                    if( tmpNowTime < limitTime ) {
                        // White means more than an hour is left: with a deadline of 09:30, a base
                        // time of 08:00 becomes 09:00, which is earlier, so the text stays white.
                        IRes2DManager.drawText( s_Month + "/" + s_Day + " " + s_Hour + ":" + s_Minute  , m_pos.x + 374, m_pos.y + 51 , 0 ,new UnityEngine.Color(0,0,0) , stringWidth , 10 , UnityEngine.TextAnchor.UpperLeft );
                        IRes2DManager.drawText( s_Month + "/" + s_Day + " " + s_Hour + ":" + s_Minute  , m_pos.x + 372, m_pos.y + 48 , 0 ,new UnityEngine.Color(1,1,1) , stringWidth , 10 , UnityEngine.TextAnchor.UpperLeft );
                    }
                    else {
                        // Red covers the last hour and anything past it: a base time of 08:45
                        // becomes 09:45, not earlier than 09:30, so it turns red.
                        IRes2DManager.drawText( s_Month + "/" + s_Day + " " + s_Hour + ":" + s_Minute  , m_pos.x + 374, m_pos.y + 51 , 0 ,new UnityEngine.Color(0,0,0) , stringWidth , 10 , UnityEngine.TextAnchor.UpperLeft );
                        IRes2DManager.drawText( s_Month + "/" + s_Day + " " + s_Hour + ":" + s_Minute  , m_pos.x + 372, m_pos.y + 48 , 0 ,new UnityEngine.Color(1,0,0) , stringWidth , 10 , UnityEngine.TextAnchor.UpperLeft );
                    }
                }
            }
        }
        else if( m_isselect == true ) {
            //最終ログイン

            stringWidth = IRes2DManager.getStringSafeSize_Width( m_tradeData.m_friendInfo.end_login_time ,10 , 280 );
            // Measured with a limit of 280 and drawn without a shadow, like the level and friend
            // count below.
            IRes2DManager.drawText( m_tradeData.m_friendInfo.end_login_time , m_pos.x + 216, m_pos.y + 35 , 0 ,UnityEngine.Color.white , stringWidth , 10 , UnityEngine.TextAnchor.UpperLeft );

            //レベル
            IRes2DManager.drawText(m_tradeData.m_friendInfo.level.ToString() , m_pos.x + 254, m_pos.y + 59 , 0 ,UnityEngine.Color.white , 10 , 10 , UnityEngine.TextAnchor.UpperCenter );
            //フレンド数
            IRes2DManager.drawText(m_tradeData.m_friendInfo.friend_num.ToString() + "/" + m_tradeData.m_friendInfo.friend_max , m_pos.x + 455, m_pos.y + 59 , 0 ,UnityEngine.Color.white , 10 , 10 , UnityEngine.TextAnchor.UpperCenter );

            m_ms.pos.x = m_pos.x + 20;
            m_ms.pos.y = m_pos.y + 34;
            m_ms.draw( );
        }

        //アイコンの描画
        if( m_tradestate != null ) {
            // Drawn after the text so it sits on top; this y offset of 46 replaces the 49 set in
            // createObject.
            m_tradestate.m_pos = new UnityEngine.Vector3( 30 + m_pos.x , 46 + m_pos.y , 0 );
            m_tradestate.Update();
            m_tradestate.Draw();
        }

    }
}
