/*
 * Builds and runs a selectable user card for a quest. The card shows a name, unit, character,
 * optional sub character and option part thumbnails, two numeric level readouts, guest and rookie
 * marks, and rotating badge icons. QuestFriendObject.createObject fills a card from a
 * MachineParameter, swapping in fallback thumbnails for ID 0 and looking up suicide attack and
 * point data. It then creates the two ThumbnailLevelObject readouts, calls init to parent every
 * element under fs_user_base, and calls iconSetup to register two badge patterns. Each frame, main
 * turns a touch release into select or enter flags and advances a 60-frame counter that picks
 * which badge pattern draw shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IRes;
using IRes.Math;
using UnityEngine;

using ALVEDEX.Common.Define;

using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;


/// <summary>
/// Plain data holder returned by QuestDetailsObject.searchSuicidePoint; only type is read here, and
/// setSuicidePoint accepts just types 1 to 3.
/// </summary>
public class QuestSuicidePoint
{
    public int id;
    public int type;
    public int pow;

    public QuestSuicidePoint( int _id, int _type, int _pow )
    {
        this.id = _id;
        this.type = _type;
        this.pow = _pow;
    }

}

/// <summary>
/// Plain data holder returned by searchSuicideAttack; atk, def and abs default to 100, but only
/// type is read in this file.
/// </summary>
public class QuestSuicideAttack
{
    public int id;
    public int type;
    public int atk = 100;
    public int def = 100;
    public int abs = 100;

    public QuestSuicideAttack()
    {
    }
}


/// <summary>
/// Level readout drawn as separate digit sprites taken from one animation file, positioned relative
/// to ThumbnailLevel.
/// </summary>
public class ThumbnailLevelObject
{
    /// <summary>
    /// Set only by createObject before init; the digits below are cached from it in init, so
    /// changing lv later has no visible effect until init runs again.
    /// </summary>
    private int lv;
    /// <summary>
    /// Not reduced modulo 10, so everything from the thousands up lands here; 12345 gives 12, which
    /// draw then uses as a sequence index.
    /// </summary>
    private int lv_1000;
    private int lv_100;
    private int lv_10;
    private int lv_1;

    /// <summary>
    /// Anchor whose position draw reads; QuestFriendObject parents it to a thumbnail sprite and
    /// offsets it to 30,40.
    /// </summary>
    public IRes_Object ThumbnailLevel = new IRes_Object( new IRes.Math.Vector3( 0f, 0f, 0f ), new IRes.Math.Vector3( 1f, 1f, 1f ), 0f );

    private SpriteAnimeObject anim = new SpriteAnimeObject();

    public ThumbnailLevelObject()
    {
    }


    public void init()
    {
        // Reloads the animation file on every call, so init is meant to run once per object.
        anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/lv_num2.bytes" );
        anim.ChangeSeq( 0 );

        // Example: lv 357 gives lv_1 = 7, lv_10 = 5, lv_100 = 3 and lv_1000 = 0.
        lv_1 = lv % 10;
        lv_10 = ( lv / 10 ) % 10;
        lv_100 = ( lv / 100 ) % 10;
        lv_1000 = lv / 1000;
    }


    /// <summary>
    /// Empty, but QuestFriendObject.main still calls it every frame.
    /// </summary>
    public void main( IResInput input ) {
    }



    /// <summary>
    /// Draws sequence 10 first, then the digits at 10-unit steps. The start shifts left as more
    /// digits appear. For lv 357: sequence 10 at -24, then 3 at -6, 5 at 4 and 7 at 14. For lv 57:
    /// sequence 10 at -19, 5 at -1 and 7 at 9. The tens digit is always drawn, so lv 5 shows as 0
    /// then 5.
    /// </summary>
    public void draw()
    {
        Vector3 v = ThumbnailLevel.getPos();

        int x = -19;

        if ( lv_1000 != 0 ) {
            x = -29;

            anim.drawSetSequenceAndTime( 10, 0f, Matrix44.createTranslate( v + new Vector3( x, 0f, 0f ) ) );
            x += 18;
            anim.drawSetSequenceAndTime( (short)lv_1000, 0f, Matrix44.createTranslate( v + new Vector3( x, 0f, 0f ) ) );
            x += 10;
            anim.drawSetSequenceAndTime( (short)lv_100, 0f, Matrix44.createTranslate( v + new Vector3( x, 0f, 0f ) ) );
            x += 10;
        }
        else if ( lv_100 != 0 ) {
            x = -24;

            anim.drawSetSequenceAndTime( 10, 0f, Matrix44.createTranslate( v + new Vector3( x, 0f, 0f ) ) );

            x += 18;


            anim.drawSetSequenceAndTime( (short)lv_100, 0f, Matrix44.createTranslate( v + new Vector3( x, 0f, 0f ) ) );

            x += 10;
        }
        else {
            x = -19;

            anim.drawSetSequenceAndTime( 10, 0f, Matrix44.createTranslate( v + new Vector3( x, 0f, 0f ) ) );

            x += 18;
        }

        anim.drawSetSequenceAndTime( (short)lv_10, 0f, Matrix44.createTranslate( v + new Vector3( x, 0f, 0f ) ) );

        x += 10;

        anim.drawSetSequenceAndTime( (short)lv_1, 0f, Matrix44.createTranslate( v + new Vector3( x, 0f, 0f ) ) );

        x += 10;



    }



    /*
     * @brief ユニットオブジェクトを生成する。
     * @param l レベル
     * @return 生成済みユニットオブジェクト
     */
    public static ThumbnailLevelObject createObject( int l )
    {
        // lv must be assigned before init, because init derives the digits from it.
        ThumbnailLevelObject l_object = new ThumbnailLevelObject();

        l_object.lv = l;
        l_object.init();

        return l_object;
    }
}













public class QuestFriendObject {
    /// <summary>
    /// Both stay null until createObject builds them; init, main and draw dereference them, so a
    /// card made only with the constructor fails there.
    /// </summary>
    private ThumbnailLevelObject unitlv;
    private ThumbnailLevelObject charalv;

    public IRes_AnimeObject iconPointMs;
    public IRes_AnimeObject iconPointChara;
    public IRes_AnimeObject iconPointSub;
    public IRes_AnimeObject iconSuicide;

    public IRes_Object FriendSelectObject = new IRes_Object( new IRes.Math.Vector3( 0f, 0f, 0f ), new IRes.Math.Vector3( 1f, 1f, 1f ), 0f );
    public bool fs_user_base_select_enter_flag;		// true:決定を押した false:していない
    /// <summary>
    /// Starts true, but createObject sets it to false, so new cards begin unselected.
    /// </summary>
    public bool fs_user_base_select_flag = true;		// 選択フラグ

    public IRes_TextObject fs_name = new IRes_TextObject( new Vector3( 3f, 15f, 0f ), new Vector3( 1f, 1f, 1f ), 0f, "text", new Color( 1f, 1f, 1f, 1f ), new Vector2( 10f, 10f ), TextAnchor.MiddleLeft );
    public IRes_AnimeObject fs_user_base = new IRes_AnimeObject( new IRes.Math.Vector3( 0f, 0f, 0f ), new IRes.Math.Vector3( 1f, 1f, 1f ), 0f, "menu/data/anim/friend4.bytes", new Color( 1f, 1f, 1f, 1f ), 1, 1f, true );
    public IRes_AnimeObject fs_user_base_select = new IRes_AnimeObject( new IRes.Math.Vector3( 0f, 0f, 0f ), new IRes.Math.Vector3( 1f, 1f, 1f ), 0f, "menu/data/anim/friend4.bytes", new Color( 1f, 1f, 1f, 1f ), 3, 1f, true );
    public IRes_Sprite fs_op = new IRes_Sprite( new Vector3( 183f, 30f, 0f ), new Vector3( 1f, 1f, 1f ), 0f, "nopath", 40f, 40f, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ), true );
    public IRes_Sprite fs_subchara = new IRes_Sprite( new Vector3( 140f, 30f, 0f ), new Vector3( 1f, 1f, 1f ), 0f, "nopath", 40f, 40f, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ), true );
    public IRes_Sprite fs_unit = new IRes_Sprite( new Vector3( 3f, 29f, 0f ), new Vector3( 1f, 1f, 1f ), 0f, "nopath", 60f, 60f, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ), true );
    public IRes_Sprite fs_chara = new IRes_Sprite( new Vector3( 66f, 29f, 0f ), new Vector3( 1f, 1f, 1f ), 0f, "nopath", 60f, 60f, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ), true );
    /// <summary>
    /// Touch area is a 230 by 92 rectangle with its origin at its centre, 115,46.
    /// </summary>
    public IRes_UnityTouchState fs_touch = new IRes_UnityTouchState( new IRes.Math.Vector3( 0f, 0f, 0f ), new IRes.Math.Vector3( 1f, 1f, 1f ), 0f, new Vector2( 115f, 46f ), -1, new Vector2[]{ new Vector2( 0f, 0f ), new Vector2( 230f, 0f ), new Vector2( 230f, 92f ), new Vector2( 0f, 92f ) } );

    public IRes_AnimeObject fs_user_gj = new IRes_AnimeObject( new IRes.Math.Vector3( 185f, 2f, 0f ), new IRes.Math.Vector3( 1f, 1f, 1f ), 0f, "menu/data/anim/friend4.bytes", new Color( 1f, 1f, 1f, 1f ), 4, 1f, true );  // ゲストマーク
    public IRes_AnimeObject fs_user_wakaba = new IRes_AnimeObject( new IRes.Math.Vector3( 208f, 2f, 0f ), new IRes.Math.Vector3( 1f, 1f, 1f ), 0f, "menu/data/anim/friend4.bytes", new Color( 1f, 1f, 1f, 1f ), 5, 1f, true );
    /// <summary>
    /// createObject sets this to null when BattleMath.isRightness returns nonzero; init and
    /// drawPattern1 both check for null before using it.
    /// </summary>
    public IRes_AnimeObject fs_unit_correction = new IRes_AnimeObject( new IRes.Math.Vector3( 3f, 29f, 0f ), new IRes.Math.Vector3( 1f, 1f, 1f ), 0f, "menu/data/anim/lv_num2.bytes", new Color( 1f, 1f, 1f, 1f ), 20, 1f, true );  // 相性アイコン

    /// <summary>
    /// The guest mark is drawn only while this is 0; a guest value of 1 in createObject forces it
    /// to 1, hiding the mark.
    /// </summary>
    public byte gj_flag = 1;                // ゲスト
    public byte wakaba_flag;            // ルーキー : 0:ルーキーではない 1:ルーキーだ

    public MachineParameter param;
    public int m_user_id;

    /// <summary>
    /// Badge patterns shown one at a time; m_icon_mode indexes this list and m_icon_alpha counts
    /// frames toward the next switch.
    /// </summary>
    private List<IconFunction> m_drawList = new List<IconFunction>();
    public int m_icon_mode;
    public int m_icon_alpha;

    /// <summary>
    /// Cleared when the character ID is 0, which hides the character level readout.
    /// </summary>
    private bool c_draw = true;         // キャラ|ディスクの表示


    private delegate void IconFunction();

    public QuestFriendObject()
    {
    }



    /// <summary>
    /// Builds the parent chain so each element is positioned relative to fs_user_base, which
    /// follows FriendSelectObject; unitlv and charalv must already exist.
    /// </summary>
    public void init(){
        fs_name.root				= fs_user_base;
        fs_user_base.root			= FriendSelectObject;
        fs_user_base_select.root	= fs_user_base;
        fs_op.root					= fs_user_base;
        fs_subchara.root			= fs_user_base;
        fs_unit.root				= fs_user_base;
        fs_chara.root				= fs_user_base;
        fs_touch.root				= fs_user_base;
        fs_user_gj.root				= fs_user_base;
        fs_user_wakaba.root			= fs_user_base;

        // Level readouts follow their thumbnails, offset 30,40 within each.
        unitlv.ThumbnailLevel.root = fs_unit;
        charalv.ThumbnailLevel.root = fs_chara;

        if ( fs_unit_correction != null )
        {
            fs_unit_correction.root = fs_user_base;
        }

        unitlv.ThumbnailLevel.pos.x = 30f;
        unitlv.ThumbnailLevel.pos.y = 40f;

        charalv.ThumbnailLevel.pos.x = 30f;
        charalv.ThumbnailLevel.pos.y = 40f;
    }

    /// <summary>
    /// The input argument is used only for the touch test; the child objects receive null.
    /// </summary>
    public void main( IResInput input ){
        fs_user_base.main( null );

        unitlv.main( null );
        charalv.main( null );
        fs_user_gj.main( null );
        fs_user_wakaba.main( null );

        if ( fs_user_base_select_flag ) {
            fs_user_base_select.main( null );
        }

        // Enter is set only if the card was already selected, so the first release selects and the
        // second confirms. The sound plays on every release.
        if ( fs_touch.isTouchUp( input ) ) {
            if ( fs_user_base_select_flag ) {
                fs_user_base_select_enter_flag = true;
            }

            fs_user_base_select_flag = true;

            IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 /*loopnum*/ );
        }

        // With two patterns, each stays for 60 calls to main: the counter reaches 60, resets to 0
        // and the mode steps 0→1→0. The modulo keeps the mode a valid index into m_drawList.
        if ( 0 < this.m_drawList.Count ) {
            this.m_icon_alpha ++;
            if ( 60 <= this.m_icon_alpha ) {
                this.m_icon_alpha = 0;
                this.m_icon_mode ++;
                this.m_icon_mode %= this.m_drawList.Count;
            }
        }
    }

    /// <summary>
    /// Later draws cover earlier ones, so the base is drawn under the thumbnails, and the badge
    /// pattern comes last to sit on top.
    /// </summary>
    public void draw(){
        fs_name.draw();
        fs_user_base.draw();
        fs_op.draw();

        /* 4人協力の時サブキャラを表示 */
        if ( param.m_chara_sub1 != null && param.m_chara_sub1.getID() > 0 ) {
            fs_subchara.draw();
        }

        fs_unit.draw();
        fs_chara.draw();

        if ( c_draw == true )
        {
            // Skipped when the character ID was 0, leaving the fallback thumbnail without a level.
            charalv.draw();
        }

        unitlv.draw();

        if ( gj_flag == 0 ) {
            // set please draw of guest.
            fs_user_gj.draw();
        }

        if ( wakaba_flag == 1 ) {
            // set please draw of newcomer.
            fs_user_wakaba.draw();
        }

        if ( fs_user_base_select_flag ) {
            fs_user_base_select.draw();
        }

        if ( 0 < this.m_drawList.Count ) {
            this.m_drawList[ this.m_icon_mode ].Invoke();
        }
    }

    public bool isFlag(){
        return fs_user_base_select_flag;
    }

    public bool isEnter(){
        return fs_user_base_select_enter_flag;
    }

    /// <summary>
    /// Clearing the selection also clears enter, so isEnter can never report a confirm for an
    /// unselected card.
    /// </summary>
    public void setFlag( bool f ){
        fs_user_base_select_flag = f;

        if ( fs_user_base_select_flag == false ) {
            // ユーザ選択が解除された場合は、入力も解除
            fs_user_base_select_enter_flag = false;
        }
    }


    /// <summary>
    /// Order matters: fields and thumbnail paths are set first, then the level objects are created,
    /// then init parents everything, then iconSetup resets the badge rotation.
    /// </summary>
    public static QuestFriendObject createObject(
        MachineParameter	p,
        int					user_id,
        string				name,
        byte				loc,        // マッチングの優先エリア
        byte				gj,         // ゲスト
        byte				wakaba,     // ルーキー
        byte                guest       // バックアップキャラ
    )
    {
        QuestFriendObject	s		= new QuestFriendObject();
        s.param						= p;
        s.m_user_id					= user_id;

        s.gj_flag					= gj;
        s.wakaba_flag				= wakaba;

        // Overrides the gj argument and switches the base panel to sequence 2.
        if ( guest == 1 )
        {
            s.fs_user_base.anim.ChangeSeq( 2 );
            s.gj_flag = 1;
        }

        s.fs_name.text				= name;

        // Width is measured for size 10 within a 180 limit, and the result is used as both font
        // dimensions.
        float nameStrLen = IRes2DManager.getStringSafeSize_Width( name, 10f, 180.0f );
        s.fs_name.font.x			= nameStrLen;
        s.fs_name.font.y			= nameStrLen;

        s.fs_user_base_select_flag	= false;

        // An ID of 0 falls back to thumbnail 3, and its suicide lookups are skipped.
        s.fs_unit.path				= GameParameter.createUnitThumbnailPath( p.m_unit.getID(), false );

        if ( p.m_unit.getID() == 0 ) {
            // debug 0番は存在しないので代わりに3番を表示しておく。 
            s.fs_unit.path			= GameParameter.createUnitThumbnailPath( 3, false );
        }
        else {
            // 自爆攻撃チェック
            QuestSuicideAttack attack = QuestDetailsObject.searchSuicideAttack( p.m_unit.getID() );
            // Suicide attack lookups are done only for the unit; point lookups are done for the
            // unit, the character and the sub character.
            if( attack != null )
            {
                s.setSuicideAttack( attack.type );
            }

            // ポイント自爆チェック
            QuestSuicidePoint point = QuestDetailsObject.searchSuicidePoint( p.m_unit.getID() );
            if( point != null )
            {
                s.setSuicidePoint( ( int )IconDefine.Position.Ms, point.type );
            }
        }

 
        // Character ID 0 falls back to thumbnail 3 and also hides the level readout via c_draw.
        s.fs_chara.path				= GameParameter.createCharaThumbnailPath( p.m_chara.getID(), false, false );

        if ( p.m_chara.getID() == 0 ) {
            s.fs_chara.path			= GameParameter.createCharaThumbnailPath( 3, false, false );
            s.c_draw = false;
        }
        else
        {
            // ポイント自爆チェック
            QuestSuicidePoint point = QuestDetailsObject.searchSuicidePoint( p.m_chara.getID() );
            if( point != null )
            {
                s.setSuicidePoint( ( int )IconDefine.Position.Chara, point.type );
            }
        }

        // A missing sub character or ID 0 uses thumbnail 4; draw then skips the sub thumbnail
        // entirely.
        if ( p.m_chara_sub1 != null ) {
            /* キャラクター */
            s.fs_subchara.path = GameParameter.createCharaThumbnailPath( p.m_chara_sub1.getID(), false, false );
            /* 4人協力の時サブが０は上書き */
            if ( p.m_chara_sub1.getID() == 0 ) {
                s.fs_subchara.path = GameParameter.createCharaThumbnailPath( 4, false, false );
            }
            else {
                // ポイント自爆チェック
                QuestSuicidePoint point = QuestDetailsObject.searchSuicidePoint( p.m_chara_sub1.getID() );
                if( point != null )
                {
                    s.setSuicidePoint( ( int )IconDefine.Position.Sub, point.type );
                }
            }
        }
        else {
            s.fs_subchara.path = GameParameter.createCharaThumbnailPath( 4, false, false );
        }
        // Option part ID 0 falls back to thumbnail 3.
        s.fs_op.path = GameParameter.createOptionPartThumbnailPath( p.m_part.getID(), false );

        if ( p.m_part.getID() == 0 ) {
            s.fs_op.path			= GameParameter.createOptionPartThumbnailPath( 3, false );
        }

        // Must come before init, which parents each readout's ThumbnailLevel.
        s.unitlv	= ThumbnailLevelObject.createObject( p.m_unit.getLevel() );
        s.charalv	= ThumbnailLevelObject.createObject( p.m_chara.getLevel() );

        // set please the correction icon by user's clearpoint setting.
        if ( BattleMath.isRightness( p, loc ) != 0 ) {
            // マッチングの優先エリアと機体の地域が違う。
            s.fs_unit_correction = null;
        }

        // Runs after the correction icon may have been nulled, so init's null check leaves it
        // without a parent.
        s.init();
        s.iconSetup();

        return s;
    }

    /// <summary>
    /// Pattern 1 shows the correction icon and pattern 2 the suicide icons. The rotation alternates
    /// even when a pattern has nothing to draw, leaving that period blank.
    /// </summary>
    public void iconSetup() {
        this.m_drawList.Clear();
        this.m_icon_mode = 0;
        this.m_icon_alpha = 0;
        this.m_drawList.Add( new IconFunction( this.drawPattern1 ) );
        this.m_drawList.Add( new IconFunction( this.drawPattern2 ) );
    }

    /// <summary>
    /// Types above 0 pick a sequence from SUICIDE_ATTACK_SEQUENCES and pin the icon at 0,0 on the
    /// unit thumbnail; 0 or less removes it.
    /// </summary>
    public void setSuicideAttack( int type ) {
        if ( type > 0 ) {
            this.iconSuicide = new IRes_AnimeObject( 0f, 0f, "menu/data/anim/lv_num2.bytes", ForceData.SUICIDE_ATTACK_SEQUENCES[type] );
            this.iconSuicide.root = this.fs_unit;
        }
        else {
            this.iconSuicide = null;
        }
    }

    // ポイント自爆のアイコン設定。
    public void setSuicidePoint( int placement, int point_type ) {
        // 有効なタイプかどうか
        if( point_type < 1 ||
            point_type > 3 )
        {
            // Out-of-range types clear only the icon for the given placement and leave the others
            // as they were.
            if( placement == ( int )IconDefine.Position.Ms ) {
                this.iconPointMs = null;
            }
            if( placement == ( int )IconDefine.Position.Chara ) {
                this.iconPointChara = null;
            }
            if( placement == ( int )IconDefine.Position.Sub ) {
                this.iconPointSub = null;
            }
            return;
        }

        // Valid types 1 to 3 index POINT_SUICIDE_ATTACK_SEQUENCES. The unit and character icons
        // sit at 23,2 on their 60-wide thumbnails, and the sub icon sits at 8,1 on the 40-wide
        // one.
        if( placement == ( int )IconDefine.Position.Ms ) {
            this.iconPointMs = new IRes_AnimeObject( 23f, 2f, "menu/data/anim/lv_num2.bytes", ForceData.POINT_SUICIDE_ATTACK_SEQUENCES[point_type] );
            this.iconPointMs.root = this.fs_unit;
        }
        else if( placement == ( int )IconDefine.Position.Chara ) {
            this.iconPointChara = new IRes_AnimeObject( 23f, 2f, "menu/data/anim/lv_num2.bytes", ForceData.POINT_SUICIDE_ATTACK_SEQUENCES[point_type] );
            this.iconPointChara.root = this.fs_chara;
        }
        else if( placement == ( int )IconDefine.Position.Sub ) {
            this.iconPointSub = new IRes_AnimeObject( 8f, 1f, "menu/data/anim/lv_num2.bytes", ForceData.POINT_SUICIDE_ATTACK_SEQUENCES[point_type] );
            this.iconPointSub.root = this.fs_subchara;
        }
    }


    /// <summary>
    /// Shown during even rotation steps; draws nothing if the correction icon was removed.
    /// </summary>
    public void drawPattern1() {
        if ( this.fs_unit_correction != null ) {
            this.fs_unit_correction.draw();
        }
    }

    /// <summary>
    /// All four icons may be drawn together, in this order, with later ones on top.
    /// </summary>
    public void drawPattern2() {
        if ( this.iconPointChara != null ) {
            this.iconPointChara.draw();
        }
        if ( this.iconPointMs != null ) {
            this.iconPointMs.draw();
        }
        if ( this.iconSuicide != null ) {
            this.iconSuicide.draw();
        }
        if ( this.iconPointSub != null ) {
            this.iconPointSub.draw();
        }
    }
}
