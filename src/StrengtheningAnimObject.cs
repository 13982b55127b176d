/// <summary>
/// Plays an enhancement sequence for one MSObject, WSObject or CharaObject: a sprite animation that
/// shows the target's texture with the textures of 1 to 16 materials, an experience bar, and a
/// panel comparing stats before and after. Each constructor calls creareAnim, which picks the
/// animation file by the number of materials and puts the code textures into its slots. It then
/// builds an ExpBer from the before and after experience fractions and binds the matching
/// stat-drawing method to m_drawState. The caller calls main once per frame and then draw, until
/// isEnd returns true. main starts the bar after frame 85 and the stat panel when the bar ends, and
/// it loops frames 240–359 until a press and release ends the loop.
/// </summary>
public class StrengtheningAnimObject
{
    #region Member
    /// <summary>
    /// ループアニメーションのスタート位置.
    /// </summary>
    protected float loop_start;

    /// <summary>
    /// ループアニメーションの終了位置.
    /// </summary>
    protected float loop_end;

    /// <summary>
    /// Set when the loop point is reached after the stat panel has started, or by a skip tap. Once
    /// set, it turns on the blinking touch prompt and lets a press and release end the loop.
    /// </summary>
    protected bool m_touch;
    /// <summary>
    /// Records a press seen while m_touch is already set. A release ends the loop only when this is
    /// true, so the release must follow a press made after the prompt appeared.
    /// </summary>
    protected bool m_isTouch;
    /// <summary>
    /// Copied from m_anim.isEnd() at the end of each main call. Once true, main and draw return at
    /// once.
    /// </summary>
    protected bool m_isEnd;
    /// <summary>
    /// Set when the bar finishes or a tap skips. While set, main lowers stateAnimTime each frame
    /// and draw calls m_drawState during the loop.
    /// </summary>
    protected bool stateAnimFlag;

    /// <summary>
    /// バーが表示しだすタイミング.
    /// </summary>
    protected float berDrawFrame;
    /// <summary>
    /// Set when the animation passes berDrawFrame or a tap skips. Until then main does not advance
    /// m_ber and draw does not show it.
    /// </summary>
    protected bool expBerAnimFlag;

    /// <summary>
    /// ループフラグ.
    /// </summary>
    protected bool m_loop = true;
    /// <summary>
    /// Main animation. creareAnim replaces it with a kyouka_NN animation. The default branch keeps
    /// this empty initial instance.
    /// </summary>
    protected SpriteAnimeObject m_anim = new SpriteAnimeObject();
    /// <summary>
    /// Touch prompt, drawn only while looping and m_touch is set. Its alpha is rewritten each frame
    /// from m_textAnim.
    /// </summary>
    protected SpriteAnimeObject m_touchAnim = new SpriteAnimeObject();
    /// <summary>
    /// Phase of the prompt blink. It steps by 0.02 from -1 toward 1, so one cycle is 100 frames,
    /// and alpha is phase squared times 255: 255 at -1, 0 at 0, about 63 at 0.5.
    /// </summary>
    protected float m_textAnim = -1;
    /// <summary>
    /// Only one before/after pair is filled, the pair of the constructor used. The bound
    /// m_drawState method reads only that pair.
    /// </summary>
    private MSObject m_msBefoer;
    private MSObject m_msAfter;
    /// <summary>
    /// Filled only by the WSObject constructor and read by ws_state_draw.
    /// </summary>
    protected WSObject m_wsBefoer;
    protected WSObject m_wsAfter;
    /// <summary>
    /// Filled only by the CharaObject constructor and read by chara_state_draw.
    /// </summary>
    protected CharaObject m_charaBefoer;
    protected CharaObject m_charaAfter;
    /// <summary>
    /// Bound by each constructor to ms_state_draw, ws_state_draw or chara_state_draw, so draw needs
    /// no type checks.
    /// </summary>
    protected callback m_drawState;
    /// <summary>
    /// Experience bar that the constructors build from the level difference and the before and
    /// after exp fractions.
    /// </summary>
    protected ExpBer m_ber;
    /// <summary>
    /// Picks the limit-break label shown when the level cap changed. It is set only through
    /// setSuperLimitBreak.
    /// </summary>
    protected bool m_superLimitBreak;
    /// <summary>
    /// ステータスアニメーション時間.
    /// </summary>
    protected float stateAnimTime = 40;
    /// <summary>
    /// ステータス表示カラー.
    /// </summary>
    protected float color_par = 0.025f;
    #endregion

    #region コンストラクタ
    /// <summary>
    /// Builds the sequence for an MSObject. befor supplies the ID whose texture goes into the
    /// animation's first slot, and ids lists the material IDs. The ids count selects the animation
    /// file.
    /// </summary>
    public StrengtheningAnimObject( MSObject befor, MSObject after, params int[] ids ) {
        // Runs before m_msBefoer and m_msAfter are stored. Because creareAnim is virtual, an
        // override in a derived class also runs before any derived constructor body, so it cannot
        // rely on fields set later.
        creareAnim( befor.getID(), ids );
        m_msBefoer = befor;
        m_msAfter = after;
        // The bar gets its own timer.bytes animation instance. ExpBer draws its sequences 0 and 1
        // by explicit time.
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFileResouce( "FrameWork/anim/timer.bytes" );
        // The level gain and two fractions of 0..1 drive the bar. With nowExp 30 of nextExp 100
        // the start is 0.3. A zero nowExp short-circuits to 0, so 0/0 never becomes a NaN
        // fraction.
        m_ber = new ExpBer( after.getLevel() - befor.getLevel(),
            ( befor.getNowExp() == 0 ) ? 0 : ( float )befor.getNowExp() / ( float )befor.getNextExp(),
            ( after.getNowExp() == 0 ) ? 0 : ( float )after.getNowExp() / ( float )after.getNextExp(),
            anim );
        // Binds the MS layout. draw calls it only after the bar ends and while the loop still
        // runs.
        m_drawState = new callback( ms_state_draw );
    }

    /// <summary>
    /// Same setup as the MSObject constructor, for a WSObject. Only the stored pair and the bound
    /// draw method differ.
    /// </summary>
    public StrengtheningAnimObject( WSObject befor, WSObject after, params int[] ids ) {
        creareAnim( befor.getID(), ids );
        m_wsBefoer = befor;
        m_wsAfter = after;
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFileResouce( "FrameWork/anim/timer.bytes" );
        m_ber = new ExpBer( after.getLevel() - befor.getLevel(),
            ( befor.getNowExp() == 0 ) ? 0 : ( float )befor.getNowExp() / ( float )befor.getNextExp(),
            ( after.getNowExp() == 0 ) ? 0 : ( float )after.getNowExp() / ( float )after.getNextExp(),
            anim );
        // Binds the WS layout, which adds the 搭載 row and shifts the band up to y 340.
        m_drawState = new callback( ws_state_draw );
    }

    /// <summary>
    /// Same setup again for a CharaObject. Its stat panel shows close, middle and far attack and 覚醒
    /// in place of HP and weapon power.
    /// </summary>
    public StrengtheningAnimObject( CharaObject befor, CharaObject after, params int[] ids ) {
        creareAnim( befor.getID(), ids );
        m_charaBefoer = befor;
        m_charaAfter = after;
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFileResouce( "FrameWork/anim/timer.bytes" );
        m_ber = new ExpBer( after.getLevel() - befor.getLevel(),
            ( befor.getNowExp() == 0 ) ? 0 : ( float )befor.getNowExp() / ( float )befor.getNextExp(),
            ( after.getNowExp() == 0 ) ? 0 : ( float )after.getNowExp() / ( float )after.getNextExp(),
            anim );
        // Binds the character layout, drawn by draw after the bar finishes.
        m_drawState = new callback( chara_state_draw );
    }
    #endregion

    #region 非公開関数
    /// <summary>
    /// Passes the ID to GameParameter.getCordPath. Every texture path in the createAnimation
    /// methods comes from here, so the same ID always yields the same string for load, file name
    /// and texture lookup.
    /// </summary>
    private string getCordPath( long id ) {
        return GameParameter.getCordPath( id );
    }

    /// <summary>
    /// アニメーションオブジェクト生成.
    /// </summary>
    protected SpriteAnimeObject createAnimation_01( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_01.bytes" );
        anim.ChangeSeq( 1 );
        //コードをロード
        IResTextureManager.load( getCordPath( id ) );
        IResTextureManager.load( getCordPath( ids[0] ) );
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[0] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        return anim;
    }
    /// <summary>
    /// Two materials: ids[0] goes to slot 4 and ids[1] to slot 1. For files 01 to 08 the first
    /// material always sits at slot N+2, where N is the material count, and the rest fill slots 1
    /// to N-1.
    /// </summary>
    protected SpriteAnimeObject createAnimation_02( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_02.bytes" );
        anim.ChangeSeq( 1 );
        //コードをロード
        IResTextureManager.load( getCordPath( id ) );
        IResTextureManager.load( getCordPath( ids[0] ) );
        IResTextureManager.load( getCordPath( ids[1] ) );
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[1] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        return anim;
    }
    /// <summary>
    /// Three materials: ids[0] goes to slot 5 and ids[1], ids[2] to slots 1 and 2. The loop loads
    /// every ids entry, but only the first three are mapped, so ids must hold at least three.
    /// </summary>
    protected SpriteAnimeObject createAnimation_03( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_03.bytes" );
        anim.ChangeSeq( 1 );
        //コードをロード
        IResTextureManager.load( getCordPath( id ) );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[2] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        return anim;
    }
    /// <summary>
    /// Four materials: ids[0] goes to slot 6 (4+2) and ids[1..3] to slots 1–3. The header's file
    /// table and m_tex need at least seven entries, and their size comes from kyouka_04.bytes.
    /// </summary>
    protected SpriteAnimeObject createAnimation_04( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_04.bytes" );
        anim.ChangeSeq( 1 );
        //コードをロード
        IResTextureManager.load( getCordPath( id ) );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[3] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        return anim;
    }
    /// <summary>
    /// Five materials: ids[0] goes to slot 7 and ids[1..4] to slots 1–4. The steps are the same as
    /// in the smaller variants: load, rename slot, then replace the texture info.
    /// </summary>
    protected SpriteAnimeObject createAnimation_05( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_05.bytes" );
        anim.ChangeSeq( 1 );
        //コードをロード
        IResTextureManager.load( getCordPath( id ) );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[7].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[4] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[7] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        return anim;
    }
    /// <summary>
    /// Six materials: ids[0] goes to slot 8 and ids[1..5] to slots 1–5. Slot 0 always holds the
    /// target's texture.
    /// </summary>
    protected SpriteAnimeObject createAnimation_06( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_06.bytes" );
        anim.ChangeSeq( 1 );
        //コードをロード
        IResTextureManager.load( getCordPath( id ) );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[8].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[5] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[8] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        return anim;
    }
    /// <summary>
    /// Seven materials: ids[0] goes to slot 9 and ids[1..6] to slots 1–6.
    /// </summary>
    protected SpriteAnimeObject createAnimation_07( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_07.bytes" );
        anim.ChangeSeq( 1 );
        //コードをロード
        IResTextureManager.load( getCordPath( id ) );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[9].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[5] );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[6] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[9] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[6] ) );
        return anim;
    }
    /// <summary>
    /// Eight materials: ids[0] goes to slot 10 and ids[1..7] to slots 1–7. This is the last variant
    /// that plays sequence 1.
    /// </summary>
    protected SpriteAnimeObject createAnimation_08( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_08.bytes" );
        anim.ChangeSeq( 1 );
        // Only the material textures are loaded here. Slot 0 still gets the target's path and
        // texture info below.
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[10].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[5] );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[6] );
        anim.m_player.m_anim.m_header.m_filePtr[7].m_unityName = getCordPath( ids[7] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[10] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[6] ) );
        anim.m_player.m_tex[7] = IResTextureManager.getTextureInfo( getCordPath( ids[7] ) );
        return anim;
    }
    /// <summary>
    /// From nine materials on, the file plays sequence 0 and uses another layout. ids[0..6] go in
    /// order to slots 1–7, ids[7] to slot 10, and each later material counts down from slot 20.
    /// </summary>
    protected SpriteAnimeObject createAnimation_09( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_09.bytes" );
        anim.ChangeSeq( 0 );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[5] );
        anim.m_player.m_anim.m_header.m_filePtr[7].m_unityName = getCordPath( ids[6] );
        anim.m_player.m_anim.m_header.m_filePtr[10].m_unityName = getCordPath( ids[7] );
        // For k of 8 or more, ids[k] lands in slot 28 - k. Here ids[8] goes to slot 20, and in the
        // sixteen-material case ids[15] goes to slot 13.
        anim.m_player.m_anim.m_header.m_filePtr[20].m_unityName = getCordPath( ids[8] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        anim.m_player.m_tex[7] = IResTextureManager.getTextureInfo( getCordPath( ids[6] ) );
        anim.m_player.m_tex[10] = IResTextureManager.getTextureInfo( getCordPath( ids[7] ) );
        anim.m_player.m_tex[20] = IResTextureManager.getTextureInfo( getCordPath( ids[8] ) );
        return anim;
    }
    /// <summary>
    /// Ten materials: the nine-material layout plus ids[9] in slot 19.
    /// </summary>
    protected SpriteAnimeObject createAnimation_10( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_10.bytes" );
        anim.ChangeSeq( 0 );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[5] );
        anim.m_player.m_anim.m_header.m_filePtr[7].m_unityName = getCordPath( ids[6] );
        anim.m_player.m_anim.m_header.m_filePtr[10].m_unityName = getCordPath( ids[7] );
        anim.m_player.m_anim.m_header.m_filePtr[20].m_unityName = getCordPath( ids[8] );
        anim.m_player.m_anim.m_header.m_filePtr[19].m_unityName = getCordPath( ids[9] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        anim.m_player.m_tex[7] = IResTextureManager.getTextureInfo( getCordPath( ids[6] ) );
        anim.m_player.m_tex[10] = IResTextureManager.getTextureInfo( getCordPath( ids[7] ) );
        anim.m_player.m_tex[20] = IResTextureManager.getTextureInfo( getCordPath( ids[8] ) );
        anim.m_player.m_tex[19] = IResTextureManager.getTextureInfo( getCordPath( ids[9] ) );
        return anim;
    }
    /// <summary>
    /// Eleven materials: the ten-material layout plus ids[10] in slot 18.
    /// </summary>
    protected SpriteAnimeObject createAnimation_11( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_11.bytes" );
        anim.ChangeSeq( 0 );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[5] );
        anim.m_player.m_anim.m_header.m_filePtr[7].m_unityName = getCordPath( ids[6] );
        anim.m_player.m_anim.m_header.m_filePtr[10].m_unityName = getCordPath( ids[7] );
        anim.m_player.m_anim.m_header.m_filePtr[20].m_unityName = getCordPath( ids[8] );
        anim.m_player.m_anim.m_header.m_filePtr[19].m_unityName = getCordPath( ids[9] );
        anim.m_player.m_anim.m_header.m_filePtr[18].m_unityName = getCordPath( ids[10] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        anim.m_player.m_tex[7] = IResTextureManager.getTextureInfo( getCordPath( ids[6] ) );
        anim.m_player.m_tex[10] = IResTextureManager.getTextureInfo( getCordPath( ids[7] ) );
        anim.m_player.m_tex[20] = IResTextureManager.getTextureInfo( getCordPath( ids[8] ) );
        anim.m_player.m_tex[19] = IResTextureManager.getTextureInfo( getCordPath( ids[9] ) );
        anim.m_player.m_tex[18] = IResTextureManager.getTextureInfo( getCordPath( ids[10] ) );
        return anim;
    }
    /// <summary>
    /// Twelve materials: the eleven-material layout plus ids[11] in slot 17.
    /// </summary>
    protected SpriteAnimeObject createAnimation_12( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_12.bytes" );
        anim.ChangeSeq( 0 );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[5] );
        anim.m_player.m_anim.m_header.m_filePtr[7].m_unityName = getCordPath( ids[6] );
        anim.m_player.m_anim.m_header.m_filePtr[10].m_unityName = getCordPath( ids[7] );
        anim.m_player.m_anim.m_header.m_filePtr[20].m_unityName = getCordPath( ids[8] );
        anim.m_player.m_anim.m_header.m_filePtr[19].m_unityName = getCordPath( ids[9] );
        anim.m_player.m_anim.m_header.m_filePtr[18].m_unityName = getCordPath( ids[10] );
        anim.m_player.m_anim.m_header.m_filePtr[17].m_unityName = getCordPath( ids[11] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        anim.m_player.m_tex[7] = IResTextureManager.getTextureInfo( getCordPath( ids[6] ) );
        anim.m_player.m_tex[10] = IResTextureManager.getTextureInfo( getCordPath( ids[7] ) );
        anim.m_player.m_tex[20] = IResTextureManager.getTextureInfo( getCordPath( ids[8] ) );
        anim.m_player.m_tex[19] = IResTextureManager.getTextureInfo( getCordPath( ids[9] ) );
        anim.m_player.m_tex[18] = IResTextureManager.getTextureInfo( getCordPath( ids[10] ) );
        anim.m_player.m_tex[17] = IResTextureManager.getTextureInfo( getCordPath( ids[11] ) );
        return anim;
    }
    /// <summary>
    /// Thirteen materials: the twelve-material layout plus ids[12] in slot 16.
    /// </summary>
    protected SpriteAnimeObject createAnimation_13( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_13.bytes" );
        anim.ChangeSeq( 0 );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[5] );
        anim.m_player.m_anim.m_header.m_filePtr[7].m_unityName = getCordPath( ids[6] );
        anim.m_player.m_anim.m_header.m_filePtr[10].m_unityName = getCordPath( ids[7] );
        anim.m_player.m_anim.m_header.m_filePtr[20].m_unityName = getCordPath( ids[8] );
        anim.m_player.m_anim.m_header.m_filePtr[19].m_unityName = getCordPath( ids[9] );
        anim.m_player.m_anim.m_header.m_filePtr[18].m_unityName = getCordPath( ids[10] );
        anim.m_player.m_anim.m_header.m_filePtr[17].m_unityName = getCordPath( ids[11] );
        anim.m_player.m_anim.m_header.m_filePtr[16].m_unityName = getCordPath( ids[12] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        anim.m_player.m_tex[7] = IResTextureManager.getTextureInfo( getCordPath( ids[6] ) );
        anim.m_player.m_tex[10] = IResTextureManager.getTextureInfo( getCordPath( ids[7] ) );
        anim.m_player.m_tex[20] = IResTextureManager.getTextureInfo( getCordPath( ids[8] ) );
        anim.m_player.m_tex[19] = IResTextureManager.getTextureInfo( getCordPath( ids[9] ) );
        anim.m_player.m_tex[18] = IResTextureManager.getTextureInfo( getCordPath( ids[10] ) );
        anim.m_player.m_tex[17] = IResTextureManager.getTextureInfo( getCordPath( ids[11] ) );
        anim.m_player.m_tex[16] = IResTextureManager.getTextureInfo( getCordPath( ids[12] ) );
        return anim;
    }
    /// <summary>
    /// Fourteen materials: the thirteen-material layout plus ids[13] in slot 15.
    /// </summary>
    protected SpriteAnimeObject createAnimation_14( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_14.bytes" );
        anim.ChangeSeq( 0 );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[5] );
        anim.m_player.m_anim.m_header.m_filePtr[7].m_unityName = getCordPath( ids[6] );
        anim.m_player.m_anim.m_header.m_filePtr[10].m_unityName = getCordPath( ids[7] );
        anim.m_player.m_anim.m_header.m_filePtr[20].m_unityName = getCordPath( ids[8] );
        anim.m_player.m_anim.m_header.m_filePtr[19].m_unityName = getCordPath( ids[9] );
        anim.m_player.m_anim.m_header.m_filePtr[18].m_unityName = getCordPath( ids[10] );
        anim.m_player.m_anim.m_header.m_filePtr[17].m_unityName = getCordPath( ids[11] );
        anim.m_player.m_anim.m_header.m_filePtr[16].m_unityName = getCordPath( ids[12] );
        anim.m_player.m_anim.m_header.m_filePtr[15].m_unityName = getCordPath( ids[13] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        anim.m_player.m_tex[7] = IResTextureManager.getTextureInfo( getCordPath( ids[6] ) );
        anim.m_player.m_tex[10] = IResTextureManager.getTextureInfo( getCordPath( ids[7] ) );
        anim.m_player.m_tex[20] = IResTextureManager.getTextureInfo( getCordPath( ids[8] ) );
        anim.m_player.m_tex[19] = IResTextureManager.getTextureInfo( getCordPath( ids[9] ) );
        anim.m_player.m_tex[18] = IResTextureManager.getTextureInfo( getCordPath( ids[10] ) );
        anim.m_player.m_tex[17] = IResTextureManager.getTextureInfo( getCordPath( ids[11] ) );
        anim.m_player.m_tex[16] = IResTextureManager.getTextureInfo( getCordPath( ids[12] ) );
        anim.m_player.m_tex[15] = IResTextureManager.getTextureInfo( getCordPath( ids[13] ) );
        return anim;
    }
    /// <summary>
    /// Fifteen materials: the fourteen-material layout plus ids[14] in slot 14.
    /// </summary>
    protected SpriteAnimeObject createAnimation_15( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_15.bytes" );
        anim.ChangeSeq( 0 );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[5] );
        anim.m_player.m_anim.m_header.m_filePtr[7].m_unityName = getCordPath( ids[6] );
        anim.m_player.m_anim.m_header.m_filePtr[10].m_unityName = getCordPath( ids[7] );
        anim.m_player.m_anim.m_header.m_filePtr[20].m_unityName = getCordPath( ids[8] );
        anim.m_player.m_anim.m_header.m_filePtr[19].m_unityName = getCordPath( ids[9] );
        anim.m_player.m_anim.m_header.m_filePtr[18].m_unityName = getCordPath( ids[10] );
        anim.m_player.m_anim.m_header.m_filePtr[17].m_unityName = getCordPath( ids[11] );
        anim.m_player.m_anim.m_header.m_filePtr[16].m_unityName = getCordPath( ids[12] );
        anim.m_player.m_anim.m_header.m_filePtr[15].m_unityName = getCordPath( ids[13] );
        anim.m_player.m_anim.m_header.m_filePtr[14].m_unityName = getCordPath( ids[14] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        anim.m_player.m_tex[7] = IResTextureManager.getTextureInfo( getCordPath( ids[6] ) );
        anim.m_player.m_tex[10] = IResTextureManager.getTextureInfo( getCordPath( ids[7] ) );
        anim.m_player.m_tex[20] = IResTextureManager.getTextureInfo( getCordPath( ids[8] ) );
        anim.m_player.m_tex[19] = IResTextureManager.getTextureInfo( getCordPath( ids[9] ) );
        anim.m_player.m_tex[18] = IResTextureManager.getTextureInfo( getCordPath( ids[10] ) );
        anim.m_player.m_tex[17] = IResTextureManager.getTextureInfo( getCordPath( ids[11] ) );
        anim.m_player.m_tex[16] = IResTextureManager.getTextureInfo( getCordPath( ids[12] ) );
        anim.m_player.m_tex[15] = IResTextureManager.getTextureInfo( getCordPath( ids[13] ) );
        anim.m_player.m_tex[14] = IResTextureManager.getTextureInfo( getCordPath( ids[14] ) );
        return anim;
    }
    /// <summary>
    /// Sixteen materials, the most that creareAnim handles: ids[15] goes to slot 13, filling the
    /// count-down from slot 20 to slot 13.
    /// </summary>
    protected SpriteAnimeObject createAnimation_16( long id, int[] ids ) {
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kyouka_16.bytes" );
        anim.ChangeSeq( 0 );
        for( int i = 0; i < ids.Length; ++i ) {
            IResTextureManager.load( getCordPath( ids[i] ) );
        }
        //ファイルアドレスを書き換える
        anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( id );
        anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( ids[0] );
        anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath( ids[1] );
        anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = getCordPath( ids[2] );
        anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = getCordPath( ids[3] );
        anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = getCordPath( ids[4] );
        anim.m_player.m_anim.m_header.m_filePtr[6].m_unityName = getCordPath( ids[5] );
        anim.m_player.m_anim.m_header.m_filePtr[7].m_unityName = getCordPath( ids[6] );
        anim.m_player.m_anim.m_header.m_filePtr[10].m_unityName = getCordPath( ids[7] );
        anim.m_player.m_anim.m_header.m_filePtr[20].m_unityName = getCordPath( ids[8] );
        anim.m_player.m_anim.m_header.m_filePtr[19].m_unityName = getCordPath( ids[9] );
        anim.m_player.m_anim.m_header.m_filePtr[18].m_unityName = getCordPath( ids[10] );
        anim.m_player.m_anim.m_header.m_filePtr[17].m_unityName = getCordPath( ids[11] );
        anim.m_player.m_anim.m_header.m_filePtr[16].m_unityName = getCordPath( ids[12] );
        anim.m_player.m_anim.m_header.m_filePtr[15].m_unityName = getCordPath( ids[13] );
        anim.m_player.m_anim.m_header.m_filePtr[14].m_unityName = getCordPath( ids[14] );
        anim.m_player.m_anim.m_header.m_filePtr[13].m_unityName = getCordPath( ids[15] );
        //テクスチャ情報を変更
        anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( id ) );
        anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( ids[0] ) );
        anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath( ids[1] ) );
        anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( getCordPath( ids[2] ) );
        anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( getCordPath( ids[3] ) );
        anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo( getCordPath( ids[4] ) );
        anim.m_player.m_tex[6] = IResTextureManager.getTextureInfo( getCordPath( ids[5] ) );
        anim.m_player.m_tex[7] = IResTextureManager.getTextureInfo( getCordPath( ids[6] ) );
        anim.m_player.m_tex[10] = IResTextureManager.getTextureInfo( getCordPath( ids[7] ) );
        anim.m_player.m_tex[20] = IResTextureManager.getTextureInfo( getCordPath( ids[8] ) );
        anim.m_player.m_tex[19] = IResTextureManager.getTextureInfo( getCordPath( ids[9] ) );
        anim.m_player.m_tex[18] = IResTextureManager.getTextureInfo( getCordPath( ids[10] ) );
        anim.m_player.m_tex[17] = IResTextureManager.getTextureInfo( getCordPath( ids[11] ) );
        anim.m_player.m_tex[16] = IResTextureManager.getTextureInfo( getCordPath( ids[12] ) );
        anim.m_player.m_tex[15] = IResTextureManager.getTextureInfo( getCordPath( ids[13] ) );
        anim.m_player.m_tex[14] = IResTextureManager.getTextureInfo( getCordPath( ids[14] ) );
        anim.m_player.m_tex[13] = IResTextureManager.getTextureInfo( getCordPath( ids[15] ) );
        return anim;
    }

    /// <summary>
    /// 素材数によってアニメーションオブジェクトと煽るアニメーションの設定をする.
    /// </summary>
    public virtual void creareAnim( long id, int[] ids ) {
        // The material count picks the variant. Counts of 0 or more than 16 fall to default and
        // leave m_anim as it was. The loop and bar frames below are set in every case.
        switch( ids.Length ) {
            case 1:
                m_anim = createAnimation_01( id, ids );
                break;
            case 2:
                m_anim = createAnimation_02( id, ids );
                break;
            case 3:
                m_anim = createAnimation_03( id, ids );
                break;
            case 4:
                m_anim = createAnimation_04( id, ids );
                break;
            case 5:
                m_anim = createAnimation_05( id, ids );
                break;
            case 6:
                m_anim = createAnimation_06( id, ids );
                break;
            case 7:
                m_anim = createAnimation_07( id, ids );
                break;
            case 8:
                m_anim = createAnimation_08( id, ids );
                break;
            case 9:
                m_anim = createAnimation_09( id, ids );
                break;
            case 10:
                m_anim = createAnimation_10( id, ids );
                break;
            case 11:
                m_anim = createAnimation_11( id, ids );
                break;
            case 12:
                m_anim = createAnimation_12( id, ids );
                break;
            case 13:
                m_anim = createAnimation_13( id, ids );
                break;
            case 14:
                m_anim = createAnimation_14( id, ids );
                break;
            case 15:
                m_anim = createAnimation_15( id, ids );
                break;
            case 16:
                m_anim = createAnimation_16( id, ids );
                break;
            default:
                break;
        }
        // The loop covers frames 240 to 359. main jumps back to 240 each time totalTime reaches
        // 359, and it ends the loop by jumping past 359.
        loop_start = 240;
        loop_end = 359;
        // main starts the experience bar once the animation's total time reaches frame 85.
        berDrawFrame = 85;

        //タッチ用
        m_touchAnim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes" );
        m_touchAnim.m_scale.Set( 1.5f, 1.5f, 1.0f );
        m_touchAnim.m_pos.Set( 200, 300, 0 );
        // One Update applies the scale and position before the first draw, because main never
        // updates m_touchAnim.
        m_touchAnim.Update();
    }
    #endregion

    #region 公開関数
    public void main( IResInput input ) {
        if( m_isEnd ) {
            return;
        }

        // The bar runs only after expBerAnimFlag is set, either by passing berDrawFrame on an
        // earlier frame or by a skip tap.
        if( expBerAnimFlag ) {
            m_ber.main();
            if( m_ber.isEnd() ) {
                //ステータスアニメーション開始前なら音を出す
                if( m_ber.levelUpNum > 0 && !stateAnimFlag ) {
                    IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 33 ) , 0 );
                }
                stateAnimFlag = true;
            }
        }

        if( stateAnimFlag ) {
            // The -= inside the argument lowers the field by 2 before CLAMP runs, and the CLAMP
            // result is then assigned back. At 40 the stat alpha 1 - 40*0.025 is 0, and at 0 it is
            // fully opaque.
            stateAnimTime = IRes.Math.Common.CLAMP( 60, 0, stateAnimTime -= 2 );
        }

        // m_loop stays true until a press and release while the prompt shows. After that the
        // animation plays out to its end with no input handling.
        if( m_loop ) {
            if( m_touch ) {
                //タップで終了
                if( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH ) {
                    m_isTouch = true;
                }
                else if( input.m_state == IResInput.InputTouchState.INPUT_STATE_UP ) {
                    if( m_isTouch ) {
                        // Ending the loop: the restart and the step of loop_end make the next
                        // Update land past the loop range, so the animation plays to its end.
                        // Sound effects are off for the jump.
                        m_loop = false;
                        m_anim.m_player.RestartSeq();
                        m_anim.m_speed = loop_end;
                        m_anim.setSeFlag( false );
                    }
                }
                // Advances the blink phase, which wraps from 1 back to -1. The squared phase keeps
                // the alpha cast to byte within 0..255.
                m_textAnim += 0.02f;
                if( m_textAnim >= 1.0f ) {
                    m_textAnim = -1;
                }
                m_touchAnim.color.setA( ( byte )( m_textAnim * m_textAnim * 255 ) );
            }
            //アニメーション時間
            if( m_anim.m_player.m_totalTime >= loop_end ) {
                m_anim.m_player.RestartSeq();
                m_anim.m_speed = loop_start;
                m_anim.setSeFlag( false );
                if( stateAnimFlag ) {
                    m_touch = true;
                }
            }
            // Any press during the loop skips ahead. It completes the bar, makes the stats fully
            // opaque, jumps to the loop start, enables the prompt and the stat panel, and stops
            // all playing sound effects.
            if( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH ) {
                m_ber.skip();
                stateAnimTime = 0;
                m_anim.m_player.RestartSeq();
                m_anim.m_speed = loop_start;
                stateAnimFlag = true;
                m_touch = true;
                expBerAnimFlag = true;
                IResSceneManager.m_soundManager.stopSeAll();
                m_anim.setSeFlag( false );
            }
        }

        // Uses the m_speed set above as this frame's step. Sound effects come back on only after
        // the update, so a jump made above plays no sound.
        m_anim.Update();
        m_anim.setSeFlag( true );

        //バーのタイミングを調整
        if( m_anim.m_player.m_totalTime >= berDrawFrame ) {
            expBerAnimFlag = true;
        }

        // The normal step is 0.7 per frame. Any jump step set earlier has already been used by
        // this frame's Update.
        m_anim.m_speed = 0.7f;

        m_isEnd = m_anim.isEnd();
    }

    /// <summary>
    /// Draws with depth off and restores the caller's setting afterward. The touch prompt, bar and
    /// stat panel appear only while looping, so after the loop ends only the main animation is
    /// drawn.
    /// </summary>
    public virtual void draw() {
        if( m_isEnd ) {
            return;
        }
        // Saves the depth state so the line at the end can put it back.
        bool depth = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable( false );

        m_anim.Draw();
        if( m_loop && m_touch ) {
            m_touchAnim.Draw();
        }

        // The bar draws after the animation and the prompt, so it appears on top of them.
        if( expBerAnimFlag && m_loop ) {
            m_ber.draw();
        }

        if( stateAnimFlag && m_loop ) {
            // Calls the stat method bound by the constructor, which reads the current
            // stateAnimTime for its fade and slide.
            m_drawState();
        }

        IRes2DManager.setDepthEnable( depth );
    }

    /// <summary>
    /// True once the main animation has ended after leaving the loop. The caller polls this to know
    /// when to stop calling main and draw.
    /// </summary>
    public bool isEnd() {
        return m_isEnd;
    }

    /// <summary>
    /// Signature shared by the three stat-drawing methods so one field can hold any of them.
    /// </summary>
    protected delegate void callback();

    /// <summary>
    /// ステータスレベルアップ描画.
    /// </summary>
    private void ms_state_draw() {
        int level_up = m_msAfter.getLevel() - m_msBefoer.getLevel();
        int cap_up = m_msAfter.getLevelcap() - m_msBefoer.getLevelcap();

        if( level_up == 0 && cap_up == 0 ) {
            return;
        }

        // All three colours share the fade alpha. Yellow marks a changed value, white an unchanged
        // one, and red the limit-break label.
        UnityEngine.Color white = new UnityEngine.Color( 1, 1, 1, 1.0f - stateAnimTime * color_par );
        UnityEngine.Color yellow = new UnityEngine.Color( 1, 1, 0, 1.0f - stateAnimTime * color_par );
        UnityEngine.Color red = new UnityEngine.Color( 1, 0, 0, 1.0f - stateAnimTime * color_par );

        //帯
        IRes2DManager.drawSprite( string.Empty, 0, 370, 720, 480, 0, IRes.Math.Matrix44.identity(), 0, 0, 0, ( 1 - stateAnimTime * color_par ) * 0.5f, 0, 0, 0, 0 );
        // The level-up image appears only on a real level gain, not when only the cap rose.
        if( level_up > 0 ) {
            IRes2DManager.drawSprite( GameResourcesRoot.TEXTURE_PATH + "common/kyouka_lvup.png",
                -135.5f, -34,
                 135.5f, 34,
                0, IRes.Math.Matrix44.createTranslate( 360, 40 + stateAnimTime, 0 ), 1, 1, 1, 1 - stateAnimTime * color_par, 0, 0, 1, 1 );
        }

        // The level line appends the gain, so level 12 after 3 ups reads "Ｌｖ :12 (3UP!)".
        IRes2DManager.drawText( "Ｌｖ :" + m_msAfter.getLevel() + ( ( level_up == 0 ) ? string.Empty : " (" + level_up + "UP!)" ),
                                 70, 380 - stateAnimTime, 0, ( level_up == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );
        if( cap_up != 0 ) {
            // m_superLimitBreak chooses between the two limit-break labels. This layout uses size
            // 12, while the others use 14.
            IRes2DManager.drawText( !m_superLimitBreak ? "!限界突破!" : "!超限界突破!", 380, 380 - stateAnimTime, 0, red, 12, 12, ( UnityEngine.TextAnchor )0 );
        }

        // HP uses long for the difference. The other stats are int.
        long hp = m_msAfter.getHp() - m_msBefoer.getHp();
        IRes2DManager.drawText( "ＨＰ :" + m_msAfter.getHp() + ( ( hp == 0 ) ? string.Empty : " (+" + hp + ")" ),
                                 70, 410 - stateAnimTime, 0, ( hp == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );

        // Each stat pair puts the left column at x 70 and the right at x 380, with rows 30 apart.
        int def = m_msAfter.getDefence() - m_msBefoer.getDefence();
        IRes2DManager.drawText( "防御 :" + m_msAfter.getDefence() + ( ( def == 0 ) ? string.Empty : " (+" + def + ")" ),
                                 380, 410 - stateAnimTime, 0, ( def == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );

        int atk = m_msAfter.getWeaponPower() - m_msBefoer.getWeaponPower();
        IRes2DManager.drawText( "攻撃 :" + m_msAfter.getWeaponPower() + ( ( atk == 0 ) ? string.Empty : " (+" + atk + ")" ),
                                 70, 440 - stateAnimTime, 0, ( atk == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );

        int abs = m_msAfter.getAbs() - m_msBefoer.getAbs();
        IRes2DManager.drawText( "反応 :" + m_msAfter.getAbs() + ( ( abs == 0 ) ? string.Empty : " (+" + abs + ")" ),
                                 380, 440 - stateAnimTime, 0, ( abs == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );
    }

    /// <summary>
    /// Same fade and slide as ms_state_draw, but the band and level row sit 30 higher, at 340 and
    /// 350, to make room for the extra 搭載 row.
    /// </summary>
    private void ws_state_draw() {
        int level_up = m_wsAfter.getLevel() - m_wsBefoer.getLevel();
        // A change in either level or level cap shows the panel.
        int cap_up = m_wsAfter.getLevelcap() - m_wsBefoer.getLevelcap();

        if( level_up == 0 && cap_up == 0 ) {
            return;
        }

        //帯
        IRes2DManager.drawSprite( string.Empty, 0, 340, 720, 480, 0, IRes.Math.Matrix44.identity(), 0, 0, 0, ( 1 - stateAnimTime * color_par ) * 0.5f, 0, 0, 0, 0 );
        if( level_up > 0 ) {
            IRes2DManager.drawSprite( GameResourcesRoot.TEXTURE_PATH + "common/kyouka_lvup.png",
                -135.5f, -34,
                 135.5f, 34,
                0, IRes.Math.Matrix44.createTranslate( 360, 40 + stateAnimTime, 0 ), 1, 1, 1, 1 - stateAnimTime * color_par, 0, 0, 1, 1 );
        }

        // At stateAnimTime 20 these have alpha 0.5 and the rows are 20 pixels above their final
        // place.
        UnityEngine.Color white = new UnityEngine.Color( 1, 1, 1, 1 - stateAnimTime * color_par );
        UnityEngine.Color yellow = new UnityEngine.Color( 1, 1, 0, 1 - stateAnimTime * color_par );
        UnityEngine.Color red = new UnityEngine.Color( 1, 0, 0, 1 - stateAnimTime * color_par );

        IRes2DManager.drawText( "Ｌｖ :" + m_wsAfter.getLevel() + ( ( level_up == 0 ) ? string.Empty : " (" + level_up + "UP!)" ),
                                 70, 350 - stateAnimTime, 0, ( level_up == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );
        if( cap_up != 0 ) {
            // The limit-break label is drawn at size 14, larger than the stat rows.
            IRes2DManager.drawText( !m_superLimitBreak ? "!限界突破!" : "!超限界突破!", 380, 350 - stateAnimTime, 0, red, 14, 14, ( UnityEngine.TextAnchor )0 );
        }

        // The extra row shows the change in getCost.
        int cost = m_wsAfter.getCost() - m_wsBefoer.getCost();
        IRes2DManager.drawText( "搭載 :" + m_wsAfter.getCost() + ( ( cost == 0 ) ? string.Empty : " (+" + cost + ")" ),
                                 70, 380 - stateAnimTime, 0, ( cost == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );
        long hp = m_wsAfter.getHp() - m_wsBefoer.getHp();
        IRes2DManager.drawText( "ＨＰ :" + m_wsAfter.getHp() + ( ( hp == 0 ) ? string.Empty : " (+" + hp + ")" ),
                                70, 410 - stateAnimTime, 0, ( hp == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );

        int def = m_wsAfter.getDefence() - m_wsBefoer.getDefence();
        IRes2DManager.drawText( "防御 :" + m_wsAfter.getDefence() + ( ( def == 0 ) ? string.Empty : " (+" + def + ")" ),
                                380, 410 - stateAnimTime, 0, ( def == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );

        int atk = m_wsAfter.getWeaponPower() - m_wsBefoer.getWeaponPower();
        IRes2DManager.drawText( "攻撃 :" + m_wsAfter.getWeaponPower() + ( ( atk == 0 ) ? string.Empty : " (+" + atk + ")" ),
                                 70, 440 - stateAnimTime, 0, ( atk == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );
        int abs = m_wsAfter.getAbs() - m_wsBefoer.getAbs();
        IRes2DManager.drawText( "反応 :" + m_wsAfter.getAbs() + ( ( abs == 0 ) ? string.Empty : " (+" + abs + ")" ),
                                 380, 440 - stateAnimTime, 0, ( abs == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );
    }

    /// <summary>
    /// Character layout: the same band, level and cap rows as the WS panel, followed by three rows
    /// that pair close, middle and far attack on the left with defence, 反応 and 覚醒 on the right.
    /// </summary>
    private void chara_state_draw() {
        int level_up = m_charaAfter.getLevel() - m_charaBefoer.getLevel();
        // A change in either level or level cap shows the panel.
        int cap_up = m_charaAfter.getLevelcap() - m_charaBefoer.getLevelcap();

        if( level_up == 0 && cap_up == 0 ) {
            return;
        }


        //帯
        IRes2DManager.drawSprite( string.Empty, 0, 340, 720, 480, 0, IRes.Math.Matrix44.identity(), 0, 0, 0, ( 1 - stateAnimTime * color_par ) * 0.5f, 0, 0, 0, 0 );
        if( level_up > 0 ) {
            IRes2DManager.drawSprite( GameResourcesRoot.TEXTURE_PATH + "common/kyouka_lvup.png",
                -135.5f, -34,
                 135.5f, 34,
                0, IRes.Math.Matrix44.createTranslate( 360, 40 + stateAnimTime, 0 ), 1, 1, 1, 1 - stateAnimTime * color_par, 0, 0, 1, 1 );
        }


        // Colours share the fade alpha used by the band and the image.
        UnityEngine.Color white = new UnityEngine.Color( 1, 1, 1, 1 - stateAnimTime * color_par );
        UnityEngine.Color yellow = new UnityEngine.Color( 1, 1, 0, 1 - stateAnimTime * color_par );
        UnityEngine.Color red = new UnityEngine.Color( 1, 0, 0, 1 - stateAnimTime * color_par );

        IRes2DManager.drawText( "Ｌｖ :" + m_charaAfter.getLevel() + ( ( level_up == 0 ) ? string.Empty : " (" + level_up + "UP!)" ),
                                 70, 350 - stateAnimTime, 0, ( level_up == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );
        if( cap_up != 0 ) {
            IRes2DManager.drawText( !m_superLimitBreak ? "!限界突破!" : "!超限界突破!", 380, 350 - stateAnimTime, 0, red, 14, 14, ( UnityEngine.TextAnchor )0 );
        }

        // Each row shows the after value and, when it differs from the before value, the
        // difference in parentheses, drawn in yellow.
        int power = m_charaAfter.getPower_Close() - m_charaBefoer.getPower_Close();
        IRes2DManager.drawText( "近攻 :" + m_charaAfter.getPower_Close() + ( ( power == 0 ) ? string.Empty : " (+" + power + ")" ),
                                 70, 380 - stateAnimTime, 0, ( power == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );

        int def = m_charaAfter.getDefence() - m_charaBefoer.getDefence();
        IRes2DManager.drawText( "防御 :" + m_charaAfter.getDefence() + ( ( def == 0 ) ? string.Empty : " (+" + def + ")" ),
                                380, 380 - stateAnimTime, 0, ( def == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );

        int power_Middle = m_charaAfter.getPower_Middle() - m_charaBefoer.getPower_Middle();
        IRes2DManager.drawText( "中攻 :" + m_charaAfter.getPower_Middle() + ( ( power_Middle == 0 ) ? string.Empty : " (+" + power_Middle + ")" ),
                                 70, 410 - stateAnimTime, 0, ( power_Middle == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );

        int abs = m_charaAfter.getAbs() - m_charaBefoer.getAbs();
        IRes2DManager.drawText( "反応 :" + m_charaAfter.getAbs() + ( ( abs == 0 ) ? string.Empty : " (+" + abs + ")" ),
                                 380, 410 - stateAnimTime, 0, ( abs == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );

        int power_Far = m_charaAfter.getPower_Far() - m_charaBefoer.getPower_Far();
        IRes2DManager.drawText( "遠攻 :" + m_charaAfter.getPower_Far() + ( ( power_Far == 0 ) ? string.Empty : " (+" + power_Far + ")" ),
                                 70, 440 - stateAnimTime, 0, ( power_Far == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );

        int arousal = m_charaAfter.getArousal() - m_charaBefoer.getArousal();
        IRes2DManager.drawText( "覚醒 :" + m_charaAfter.getArousal() + ( ( arousal == 0 ) ? string.Empty : " (+" + arousal + ")" ),
                                 380, 440 - stateAnimTime, 0, ( arousal == 0 ) ? white : yellow, 12, 12, ( UnityEngine.TextAnchor )0 );
    }
    /// <summary>
    /// Only changes which label is shown. It takes effect on the next draw, so it can be called any
    /// time after construction.
    /// </summary>
    public void setSuperLimitBreak( bool flag ) {
        m_superLimitBreak = flag;
    }
    #endregion

    /// <summary>
    /// Experience bar measured in percent of one level. m_now is the fill position from 0 to 99,
    /// and m_time is how much is still to add, with each full 100 wrapping to a new level.
    /// </summary>
    public class ExpBer
    {
        /// <summary>
        /// Current fill in percent. It wraps back below 100 whenever it reaches 100.
        /// </summary>
        private int m_now;
        /// <summary>
        /// Percent still to add. It falls to 0 as main advances or at once on skip.
        /// </summary>
        private int m_time;
        /// <summary>
        /// Used as the CLAMP bound on how much main adds to the fill in one call.
        /// </summary>
        private const int speed = 2;
        /// <summary>
        /// Levels gained. The outer main reads it to decide whether to play the level-up sound.
        /// </summary>
        public int levelUpNum;
        private SpriteAnimeObject m_anim;

        /// <summary>
        /// Read by draw and isEnd. isEnd reports an end only while this list is empty.
        /// </summary>
        private System.Collections.Generic.List<float> m_levelup = new System.Collections.Generic.List<float>();

        /// <summary>
        /// up is the level gain, and s and e are the start and end fractions of a level. The fill
        /// starts at s times 100 truncated, so 0.3 gives 30.
        /// </summary>
        public ExpBer( int up, float s, float e,  SpriteAnimeObject anim ) {
            m_anim = anim;
            levelUpNum = up;
            m_now = ( int )( 100f * s );

            // With a gain, the travel is the rest of the first level, plus full levels between,
            // plus e. For up 2, s 0.3 and e 0.5: 0.7 + 1 + 0.5 = 2.2, giving m_time 220.
            if( up > 0 ) {
                float a = 1.0f - s;
                //１レベルにつき１００加算
                a += levelUpNum - 1;
                a += e;
                m_time = ( int )( a * 100f );
            }
            else {
                // Without a gain, only the difference within the level is travelled: s 0.3 and e
                // 0.5 give 20. A negative gain yields a negative time, and main then does nothing.
                m_time = ( int )( 100f * ( e - s ) );
            }
        }

        /// <summary>
        /// Called each frame by the outer main once the bar is shown. It stops once m_time reaches
        /// 0.
        /// </summary>
        public void main() {
            if( m_time <= 0 ) {
                return;
            }
            // The step taken this frame is the remaining time passed through CLAMP with 0 and
            // speed. The same amount is added to the fill and taken off the remainder, so their
            // sum stays constant.
            int v = IRes.Math.Common.CLAMP( m_time, 0, speed );
            m_now += v;
            m_time -= v;
            // Wraps the fill on reaching 100. In the example of 30 plus 220 it wraps twice and
            // finishes at 50, which is e times 100.
            if( m_now >= 100 ) {
                m_now -= 100;
            }
        }

        /// <summary>
        /// Draws the track at (194, 60) and the fill at (210, 64), scaled in x by 300 times the
        /// fill fraction, so a fill of 50 gives 150. Both use time 0 of their sequence.
        /// </summary>
        public void draw() {
            float scale = 0;
            if( m_levelup.Count > 0 ) {
                scale = ( m_levelup[0] * 0.05f );
            }

            //道
            m_anim.drawSetSequenceAndTime( 0, 0,
                IRes.Math.Matrix44.createTranslate( 194, 60, 0 ) );
            //玉
            m_anim.drawSetSequenceAndTime( 1, 0,
                IRes.Math.Matrix44.createScale( 300 * ( m_now * 0.01f ), 1, 1 ) * IRes.Math.Matrix44.createTranslate( 210, 64, 0 ) );
        }

        /// <summary>
        /// Jumps straight to the final fill: it adds all remaining time, then keeps the remainder
        /// below 100. With 30 and 220 left, this gives 250 % 100 = 50, the same end point that main
        /// reaches step by step.
        /// </summary>
        public void skip() {
            m_now += m_time;
            m_time = 0;
            m_now = m_now % 100;
        }

        //動作終了確認用
        public bool isEnd() {
            // The outer main treats true as the bar having finished. It then starts the stat panel
            // and may play the level-up sound.
            return m_time <= 0 && m_levelup.Count == 0;
        }
    }
}
