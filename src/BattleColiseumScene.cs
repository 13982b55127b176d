/*
 * Sets up and runs a colosseum battle against a recorded opponent. The constructors store the
 * opponent's force and the chosen item IDs. loadFunc then builds the battle in a fixed order: UI
 * and managers, events, stage, player and enemy units, the start event, BGM and sub-skill passes.
 * createColiseumResultData turns the finished battle into the parameter that nextScene hands to
 * the result scene. m_info supplies the enemy units, the ground type and part of the result, and
 * m_items feeds registerItems and is reported back as the used items.
 */
using ZenleVo;
using ZenleVo.Text;
using PsLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Battle scene whose enemy side is built from an opponent's saved force; the base scene is
/// constructed with null as its second argument.
/// </summary>
public class BattleColiseumScene : BattleScene {
  /// <summary>
  /// Opponent force and terrain, read by loadFunc for enemy placement and ground, and stored
  /// unchanged in the result data.
  /// </summary>
  protected ColiseumOpponent.OpponentUserInfo m_info;
  /// <summary>
  /// Item IDs chosen for this battle; never null after construction, because a null argument
  /// becomes four zero entries.
  /// </summary>
  private int[] m_items;

  public BattleColiseumScene( MenuScene manager, ColiseumOpponent.OpponentUserInfo info, int[] items = null ) : base( manager, null ) {
    m_info = info;
    m_items = items == null ? new int[4] : items;
    registerItems( m_items );

    // The battle starts at the maximum game speed.
    m_gameSpeed = m_gameSpeedMax;
  }

  /// <summary>
  /// Converts the older ColiseumObject.UserInfo into OpponentUserInfo so the rest of the scene
  /// handles one format. The force arrays hold units and pilots at indices 0 to 5 and the ship and
  /// its pilot at index 6, so each needs at least seven entries.
  /// </summary>
  [Obsolete]
  public BattleColiseumScene( MenuScene manager, ColiseumObject.UserInfo info, int[] items = null ) : base( manager, null ) {
    var tmp = new ColiseumOpponent.OpponentUserInfo();

    tmp.m_id = info.m_id;
    tmp.m_name = info.m_name;
    tmp.m_attack = info.m_attack;
    tmp.m_class = info.m_class;
    tmp.m_num = info.m_num;
    tmp.m_leader_ms = info.m_leader;

    // Six regular slots; index n of the source arrays is the ship.
    var n = 3 * 2;
    var org_f = info.m_force;
    tmp.unit_appli_item_ids = new long[n];
    tmp.unit_levels = new byte[n];
    tmp.character_appli_item_ids = new long[n];
    tmp.character_levels = new byte[n];
    tmp.option_part_appli_item_ids = new int[n]; // 自動的に 0 のままなので、戦艦だけ覚えておけばいい。
    for ( var i = 0; i < n; ++i ) {
      tmp.unit_appli_item_ids[i] = org_f.m_unit[i];
      // Levels are narrowed to byte, so values above 255 wrap.
      tmp.unit_levels[i] = (byte)org_f.m_unit_level[i];
      tmp.character_appli_item_ids[i] = org_f.m_chara[i];
      tmp.character_levels[i] = (byte)org_f.m_chara_level[i];
    }
    // 戦艦は 1つ。
    tmp.ship_appli_item_id = org_f.m_unit[n];
    tmp.ship_level = org_f.m_unit_level[n];
    tmp.ship_character_appli_item_id = org_f.m_chara[n];
    tmp.ship_character_level = org_f.m_chara_level[n];

    m_info = tmp;
    m_items = items == null ? new int[4] : items;
    registerItems( m_items );
  }

  public override void loadFunc() {
    m_clearFlag = false;

    //フレンドレンダリング用の変数を初期化
    FriendSelect.m_useFriendID = 0;

    initCommonUI();
    updateTimeAnim();
    m_timeNumber1.Update(); m_timeNumber2.Update(); m_timeNumber3.Update();
    // Units and events are linked in both directions here, before any unit is added below.
    m_unitManager.initialize( m_objManager );
    m_eventManager.init();
    m_unitManager.m_eventManager = m_eventManager;
    m_eventManager.setUnitManager( m_unitManager );
    m_scriptManager = new ScriptManager( String.Empty, false );

    // The event object must be registered before the stage and units are set up, since the scene
    // keeps m_battleInformation for later use.
    m_battleInformation = BattleInformation2.createObject( "敵の全滅", "母艦の撃沈", "なし" );
    m_eventManager.setEventObject( (EventManager.EventObjectInterface)m_battleInformation );

    // Loads the battle tuning for the colosseum load type before any unit is created.
    BattleGameParam.loadData( BattleGameParam.LOAD_TYPE.Gcolo, ThreeWayInformation.Settings.Default );

    // State:確定
    m_ground = (byte)m_info.m_rightness;

    // Stage:確定
    // ステージ表---------------------------------------------------------------
    var routes = (List<String>)null;
    // Stage table: each row starts with a ground type name followed by candidate map names, and
    // one of them becomes the background.
    var map_files = GameResourcesRoot.DATA_BASE_PATH + "gcolo_map.bytes";

    if ( FileLoader.isFileInArchive( map_files ) ) {
      // The file is decoded as UTF-16; every '\n' is removed and the text is split on '\r', so
      // each CRLF-terminated line becomes one row.
      var csv = Encoding.Unicode.GetString( FileLoader.load( map_files ) );
      var data = new String[] { String.Empty, "space", "earth", "water" };
      // Ground values 1, 2 and 3 select space, earth and water; any value past the end of the
      // array uses entry 0.
      var type = data[ m_ground < data.Length ? m_ground : 0 ];
      var table = csv.Replace( "\n", String.Empty ).Split( '\r' );
      var index = Array.FindIndex( table, v => v.StartsWith( type, StringComparison.Ordinal ) );

      if ( index != -1 ) {
        // Spaces are dropped and the row is split on ':' and ','. A row "earth: 003, 012" yields
        // earth, 003, 012, and entries from index 1 on become the candidate maps.
        var stageinfo = table[ index ].Replace( " ", String.Empty ).Split( ':', ',' );

        routes = new List<String>();

        for ( var i = 1; i < stageinfo.Length; ++i ) {
          routes.Add( stageinfo[ i ] );
        }
      }
    }

    // Without the file or a matching row, the stage falls back to map 001.
    if ( routes == null ) {
      routes = new List<String>( new String[] { "001", } );
    }

    // Picks the index into routes that names the background image.
    var random = GameParameter.getRandum( routes.Count );

    bg_name = GameResourcesRoot.MAP_PATH + routes[ random ] + ".png";
    //-------------------------------------------------------------------------
    BattleMath.loadUnitRarityDataBase();
    BlowObject.loadDatabase( GameResourcesRoot.DATA_BASE_PATH + "raid_boss_blow.bytes" );

    // Player positions: entries 0 to 5 for the six unit slots, entry 6 for the ship.
    var ls_col_ply = new Vector2[] {
      new Vector2( 240f, 660f ), new Vector2( 390f, 660f ), new Vector2( 60f, 660f ),
      new Vector2( 570f, 660f ), new Vector2( 120f, 810f ), new Vector2( 480f, 810f ),
      new Vector2( 300f, 810f ),
    };

    // Unit
    var ship = MachineParameter.createObject( 6, m_forceOffset );

    // unit_num comes from the ship's deployment value, read before the units are placed.
    unit_num = ship.getDeployment();
    for ( var i = 0; i < 6; i++ ) {
      var p = MachineParameter.createObject( i, m_forceOffset );
      // Empty player slots have an ID of 0 or less and are skipped, leaving their positions
      // unused.
      if ( p.m_unit.getID() <= 0 ) {
        continue;
      }

      // Player units join side 0 with numbers 2 to 7; the ship added next takes number 1.
      m_unitManager.addUnit( p, 2 + i, 0, ls_col_ply[ i ].x, ls_col_ply[ i ].y, false, 0, 0, 0, -1, 0 );
    }
    m_unitManager.addUnit( MachineParameter.createObject( 6, m_forceOffset ), 1, 0, ls_col_ply[ 6 ].x, ls_col_ply[ 6 ].y, false, 0, 0, 0, -1, 0 );

    // Enemy positions along the top of the field, one per slot 0 to 5; ls_spa_spe holds the single
    // enemy ship position.
    var ls_col_spe = new Vector2[] {
      new Vector2( 360f, 180f ), new Vector2( 210f, 180f ), new Vector2( 540f, 180f ),
      new Vector2( 30f, 180f ), new Vector2( 450f, 30f ), new Vector2( 90f, 30f ),
    };
    var ls_spa_spe = new Vector2[] {
      new Vector2( 270f, 30f ),
    };

    for ( var i = 0; i < 3 * 2; ++i ) {
      var unit_id = m_info.unit_appli_item_ids[ i ];
      // An enemy slot is skipped when its ID is 0 or is not found in DataBaseUnit.
      if ( unit_id == 0 ) {
        continue;
      }
      if ( DataBaseUnit.searchIDInfo( unit_id ).ID == 0 ) {
        continue;
      }
      var level = m_info.unit_levels[ i ];
      var character_id = m_info.character_appli_item_ids[ i ];
      var character_level = m_info.character_levels[ i ];
      var option_id = m_info.option_part_appli_item_ids[ i ];
      m_unitManager.addUnit(
        MachineParameter.createObjectNormal(
          unit_id, (short)level, false,
          character_id, (short)character_level,
          0L, 0L, 0L,
          option_id,
          GameParameter.UNIT_TYPE.NORMAL_UNIT,
          0, 0
        ),
        i, 1,
        ls_col_spe[ i ].x, ls_col_spe[ i ].y,
        false,
        6, (byte)0, 0, -1, 0
      );
      // Each placed enemy records its slot number as a string; the ship records "6".
      m_unitManager.timeEnemyFlag_Push( i.ToString() );
    }
    // 戦艦は座標配置が EX になる。
    {
      var ws_id = m_info.ship_appli_item_id;
      if ( ws_id != 0 ) {
        var ws_lv = (short)m_info.ship_level;
        var ws_chara_id = m_info.ship_character_appli_item_id;
        var ws_chara_lv = (short)m_info.ship_character_level;
        var opt_f_id = m_info.ship_option_part_appli_item_id;

        // Slot 6 reads ls_spa_spe[6 - 6], the array's only entry.
        const int martix_i = 6;
        if ( DataBaseWarShip.searchIDInfo( ws_id ).ID != 0 ) {
          var machine = MachineParameter.createObjectNormal(
            ws_id, ws_lv, true, // 戦艦フラグ
            ws_chara_id, ws_chara_lv,
            0L, 0L,
            0L,
            opt_f_id,
            GameParameter.UNIT_TYPE.NORMAL_UNIT, // 種別
            0, 0
          );
          m_unitManager.addUnit(
            machine, // Machine
            martix_i, 1, // 番号（敵)
            ls_spa_spe[ martix_i - 6 ].x, ls_spa_spe[ martix_i - 6 ].y, // 座標
            false,
            6, (byte)0, 0, -1, 0
          );
        }
        // Pushed whenever ws_id is nonzero, independently of the DataBaseWarShip check above.
        m_unitManager.timeEnemyFlag_Push( 6.ToString() );
      }
    }

    // キャラクターセリフ
    var voice_start = getCharacterVoice( DataBaseVoice.Type.START );
    var start_event = (EventManager.EventObjectInterface)BattleStartEvent.createObject(
      EventTrigger.createObject( null, m_eventManager ),
      voice_start
    );
    m_eventManager.setEventObject( start_event );

    m_startTime = DateTime.Now;

    IResSceneManager.setCameraOffset( 0, 480f, -100f );

    dni = 0;
    // dni starts at 0; createColiseumResultData treats dni == 2 as a win.
    IResSceneManager.m_loadingEnable = false;

    // One manager update runs before animations are set and sub-skills are checked.
    m_unitManager.update();

    //アニメーション設定
    m_unitManager.updateUnitAnimetion();

    IResSceneManager.m_soundManager.playBGM( GameParameter.createBGMPath( 8 ) );
    m_unitManager.subSkillCheck();

    // If item 80000801 was brought, the gauge starts at 300.
    if ( Array.Exists( m_items, i => i == 80000801 ) ) {
      m_gauge = 300;
    }

    //---------------------------------------
    {
      // バフ・デバフ更新
      var us = m_unitManager.getArrys( 0 );
      // Each side's sub-skills are refreshed against that side's own machines only: every player
      // machine receives the full player list, and the pass below does the same for side 1.
      if ( 0 < us.Count ) {
        var mlist = new MachineParameter[ us.Count ];
        for ( var i = 0; i < us.Count; ++i ) {mlist[ i ] = us[ i ].m_machine;}
        Array.ForEach( mlist, v => v.updateSubSkill( mlist ) );
      }
    }
    {
      // バフ・デバフ更新
      var es = m_unitManager.getArrys( 1 );
      if ( 0 < es.Count ) {
        var elist = new MachineParameter[ es.Count ];
        for ( var i = 0; i < es.Count; ++i ) { elist[ i ] = es[ i ].m_machine; }
        Array.ForEach( elist, v => v.updateSubSkill( elist ) );
      }
    }
    {
      // スキルコンボ発動判定
      checkSkillCombiActive();
    }
  }

  /// <summary>
  /// Leaves for the result screen. The result data is built at this point, after the battle, so it
  /// reads the final unit states and part losses.
  /// </summary>
  public override void nextScene() {
    UnitMassManager.exit();
    m_unitManager.setAddLevel( 0, 0, 0 );

    m_manager.clearAddScene( new ColiseumResultScene( m_manager, createColiseumResultData(), false ) );
  }

  public override void loadLoseAnim() {
    m_loseAnim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/youlose.bytes" );
  }

  /// <summary>
  /// Reports the win animation as ready without loading one.
  /// </summary>
  public override bool createWinAnim() {
    return true;
  }

  /// <summary>
  /// Builds the result payload. Each player unit that is broken or at 0 HP loses lasting once and
  /// counts toward break_num. A unit whose option part is judged lost has that part listed, removed
  /// from the user's saved parts and detached.
  /// </summary>
  public NewColiseumResult.NextParam createColiseumResultData() {
    var nparam = new NewColiseumResult.NextParam();
    nparam.m_info = m_info;

    byte break_num = 0;
    foreach ( var unit in m_unitManager.getArrys( 0 ) ) {
      if ( unit != null ) {
        if ( unit.m_state == BattleUnit.BATTLE_UNIT_STATE.BREAK || unit.m_nowHP <= 0 ) {
          unit.m_machine.subLasting();
          ++break_num;
        }
        if ( unit.m_machine.m_part.IsOptionPartsLost( unit.m_useAbilityNums[ 3 ] ) ) {
          // 壊滅したパーツリスト
          nparam.lost_op.Add( unit.m_machine.m_part.getSeverItemID() );
          // 壊滅したパーツリストクラス
          nparam.m_lost.Add( new ResultObject2.ResultObjectLostOp( unit.m_machine.m_part.getID() ) );
          // ここで壊滅したオプション
          GlobalDatas.m_userdata.m_ops.Remove( unit.m_machine.m_part.getSaveData() );
          // Runs last, after the part's IDs and save data have been read above.
          unit.m_machine.unSetOptionPart();
        }
      }
    }
    nparam.skill_num = (byte)m_skillNum;
    // Battle time and time_count are each scaled by 100 and bounded with 0 and Int32.MaxValue
    // through CLAMP before the int cast.
    nparam.time = (int)IRes.Math.Common.CLAMP( (float)Int32.MaxValue, 0f, (float)( BattleChecker.getTime() * 100 + time_count * 100f ) );
    nparam.self_force_index = (byte)m_forceOffset;
    nparam.break_num = break_num;
    nparam.self_used_itemid = m_items;
    nparam.rightness = m_ground;
    // Win codes: dni 2 with two units broken gives 1, dni 2 with none broken gives 3, and any
    // other dni gives 0.
    nparam.m_win = (byte)( dni == 2 ? ( break_num != 0 ? 1 : 3 ) : 0 );

    return nparam;
  }

  /// <summary>
  /// This scene creates no continue object.
  /// </summary>
  public override BattleContinue createContinue(BattleContinue.ContinueCallback call) {
    return null;
  }
}
