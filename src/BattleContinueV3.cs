/*
 * Runs the continue screen shown when a battle is lost, as a state machine in m_mode advanced by
 * main once per call and mirrored by draw. From the button screen (mode 2) the player can continue
 * by spending GP or a continue item, or quit; each choice first opens a yes/no dialog through
 * m_waitCall, which runs on the next main call and switches to mode 98. A confirmed continue sends
 * a ticket request and a continue request, and their success callback moves the mode on. The
 * battle is then resumed with extra time, and a BlowShipObject pushes nearby units away from the
 * player ship while it is made invincible. Mode 99 marks the end: main returns false and isEnd
 * returns true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using ZenleVo.Text;
using ZenleVo;
using PsLinq;
using IRes;
using static IResFontSystem;

public class BattleContinueV3 {
  private const string GCOLO_STAGE_ID = "0";
  private const int MULTI_BATTLE_FAILED_COUNTER_MAX = 30;
  /// <summary>
  /// GP the continue button needs; below this the GP button is dimmed in init and ignored in main.
  /// </summary>
  private int USE_GP = 50;
  /// <summary>
  /// Seconds of battle time passed to continueFuncV3 when a continue succeeds.
  /// </summary>
  int m_addTime = 30;
  /// <summary>
  /// Push power and radius of the blast, with the paralysis and invincibility durations below;
  /// createObject may override all four from continue.bytes.
  /// </summary>
  float m_shipBrower = 40.0f;
  float m_shipBrowerRange = 100.0f;
  short m_palsyTime = 300;
  short m_invincibleTime = 300;
  /// <summary>
  /// Four container icon animations, laid out in init and updated in textMain.
  /// </summary>
  private List<SpriteAnimeObject> m_containerAnim =
      PsUtility.MakeList<SpriteAnimeObject>(4);

  /// <summary>
  /// Short-lived battle object that plays an effect on a unit and acts on nearby units exactly
  /// once.
  /// </summary>
  public class BlowShipObject : BattleObject {
    private BattleUnit m_unit;
    private SpriteAnimeObject m_anim;
    private float m_range;
    private float m_power;
    private short m_palsyTime;
    /// <summary>
    /// Cleared after the first update, so the push and paralysis are applied in one frame only.
    /// </summary>
    private bool m_doAct = true;

    /// <summary>
    /// Returns null when there is no unit, so callers can skip adding the object and granting
    /// invincibility.
    /// </summary>
    public static BlowShipObject createObject(BattleUnit u, float power, float range, short palsyTime) {
      if (u == null) return null;

      BlowShipObject o = new BlowShipObject();

      o.m_anim = new SpriteAnimeObject();
      o.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/1107_a.bytes");
      o.m_anim.ChangeSeq(0);

      o.m_unit = u;
      o.m_range = range;
      o.m_power = power;
      o.m_palsyTime = palsyTime;

      return o;
    }

    public void draw() {
      m_anim.Draw();
    }

    public void update() {
      // Follows the owning unit every frame so the effect stays on it.
      m_anim.m_pos.Set(m_unit.m_pos.x, m_unit.m_pos.y, -1.0f);
      m_anim.Update();

      if (m_doAct) {
        // Every unit in the manager's array 1 that still has HP and lies within m_range is pushed
        // along the unit vector from the owner to it, then paralysed for m_palsyTime.
        foreach (BattleUnit u in m_unit.m_manager.getArrys(1)) {
          if (u.m_nowHP > 0 && BattleMath.getUnitToUnitRange(m_unit, u) <= m_range) {
            u.addMoveHitPower(m_power, IRes.Math.Vector2.normal(u.m_pos - m_unit.m_pos));
            u.m_palsy = true;
            u.m_palsyTime = m_palsyTime;
            u.createPalsyAnim();
          }
        }
        m_doAct = false;
      }
    }

    /// <summary>
    /// The object lives only until its animation has finished.
    /// </summary>
    public bool isEnd() {
      return m_anim.isEnd();
    }

    public BattleUnit getUnit() {
      return m_unit;
    }

    public void setLink(BattleObject obj) {
    }

    public bool isFirst() {
      return false;
    }

    public bool update_wait() {
      return false;
    }
  }

  int m_nowGp, m_itemNum;
  /// <summary>
  /// Counts in the order sc, gc, hc, hrc from createObject, drawn by draw_container next to the
  /// matching icons.
  /// </summary>
  int[] m_containerNum = new int[4];

  int m_conCount;

  private bool m_use_gp = true;

  BattleSceneV3Main m_manager;

  /// <summary>
  /// Ratio of the real draw window to the design size; layout values are written in design units
  /// and multiplied by these.
  /// </summary>
  float scale_x = IResSceneManager.DrawWindowWidth / BattleSceneV3.v3_width;
  float scale_y = IResSceneManager.DrawWindowHeight / BattleSceneV3.v3_height;

  IResTouchButton m_gpButton = new IResTouchButton();
  IResTouchButton m_itemButton = new IResTouchButton();
  IResTouchButton m_noButton = new IResTouchButton();

  SpriteAnimeObject m_continueAnim = new SpriteAnimeObject();
  SpriteAnimeObject m_continueAnim2 = new SpriteAnimeObject();
  SpriteAnimeObject m_waitAnim = new SpriteAnimeObject();

  private string m_add_text = string.Empty;
  private float m_textOffset;

  /// <summary>
  /// 0 and 1 are start-up steps, 2 shows the buttons, 6 and 7 start a GP or item continue, 8 waits
  /// for the server, 9 to 12 lead to the resume, 98 shows a yes/no dialog, 99 is finished.
  /// </summary>
  int m_mode;

  /// <summary>
  /// m_callback is the quit callback; m_waitCall is a deferred action that main runs once and then
  /// clears.
  /// </summary>
  ContinueCallback m_callback, m_waitCall;

  /// <summary>
  /// Builds an instance with no callback and no battle manager, for use only as a quit dialog.
  /// </summary>
  public static BattleContinueV3 createObjectForQuit() {
    return createObject(null, null, 0, 0, 0, 0, 0, 0, 0);
  }

  /// <summary>
  /// sc, gc, hc and hrc fill the four container counts; con is stored in m_conCount.
  /// </summary>
  public static BattleContinueV3 createObject(ContinueCallback call, BattleSceneV3Main manager,
                                            int gp, int item, int sc, int gc, int hc, int hrc, int con) {
    AndroidEscapeKey_V3.controlFlg = true;
    BattleContinueV3 battleContinue = new BattleContinueV3();
    battleContinue.m_containerNum[0] = sc;
    battleContinue.m_containerNum[1] = gc;
    battleContinue.m_containerNum[2] = hc;
    battleContinue.m_containerNum[3] = hrc;
    battleContinue.m_nowGp = gp;
    battleContinue.m_itemNum = item;
    battleContinue.m_manager = manager;
    battleContinue.m_callback = call;
    battleContinue.m_conCount = con;

    string path = GameResourcesRoot.DATA_BASE_PATH + "continue.bytes";
    // The second line of continue.bytes holds range, power, paralysis time and invincibility time,
    // separated by commas; the first line is skipped. With "120,50,200,180" the range becomes 120,
    // power 50, paralysis 200 and invincibility 180. A value that fails to parse keeps its
    // default.
    if (FileLoader.isFileInArchive(path)) {
      byte[] buffer = FileLoader.load(path);
      string s = System.Text.Encoding.UTF8.GetString(buffer);
      string[] a = s.Split('\n');
      if (a.Length >= 2) {
        string[] b = a[1].Split(',');
        if (b.Length >= 4) {
          battleContinue.m_shipBrowerRange = PsText.TryParseFloat(b[0], battleContinue.m_shipBrowerRange);
          battleContinue.m_shipBrower = PsText.TryParseFloat(b[1], battleContinue.m_shipBrower);
          battleContinue.m_palsyTime = PsText.TryParseShort(b[2], battleContinue.m_palsyTime);
          battleContinue.m_invincibleTime = PsText.TryParseShort(b[3], battleContinue.m_invincibleTime);
        }
      }
    }

    // スキップ用テキスト挿入
    battleContinue.m_add_text = string.Empty;

    // init needs m_nowGp and m_itemNum to be set first, because it uses them to decide which
    // buttons to dim.
    battleContinue.init();

    return battleContinue;
  }

  //-----------------------------------------------
  //! @brief 初期化.
  //-----------------------------------------------
  public void init(){

    // ボタン設定
    m_gpButton.Width = m_itemButton.Width = 165 * scale_x;
    m_gpButton.Height = m_itemButton.Height = 68 * scale_y;
    m_noButton.Width =185 * scale_x;
    m_noButton.Height = 60 * scale_y;
    m_gpButton.Pos.Set((BattleSceneV3.v3_width / 2 - 200) * scale_x, 290 * scale_y, 0.0f);
    m_itemButton.Pos.Set((BattleSceneV3.v3_width / 2 + 35) * scale_x, 290 * scale_y, 0.0f);
    // Centres the quit button: its width is converted back to design units and halved. 185 wide
    // gives a left edge at half the design width minus 92.5, then scaled.
    m_noButton.Pos.Set((BattleSceneV3.v3_width / 2 - m_noButton.Width / scale_x / 2) * scale_x, 390 * scale_y, 0.0f);//ボタンの大きさと位置

    // コンティニュー画面のアニメ.
    m_continueAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle_cont.bytes");
    m_continueAnim.ChangeSeq(0);
    m_continueAnim.m_pos.Set(0, -50, 0);
    m_continueAnim.Update();

    // コンテニューコンテナ画像アニメ
    m_continueAnim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
    m_continueAnim2.ChangeSeq(37);
    m_continueAnim2.m_pos.Set(130, 160, 0);
    m_continueAnim2.Update();
    //container rate
    m_containerAnim.ForEach((anim, idx) => {
      // Index 0 to 3 loads container01 to container04. They sit 80 units apart starting at x 240,
      // so index 2 is at 400.
      anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + PsUtility.Format("anim/container{0:00}_a.bytes", idx + 1));
      anim.ChangeSeq(0);
      anim.m_pos.Set(240 + 80 * idx, 220, 0);
      anim.m_scale.Set(0.7f, 0.7f, 0);
      anim.Update();
    });

    // ボタンアニメ
    {
      SpriteAnimeObject anim = new SpriteAnimeObject();
      anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
      anim.ChangeSeq(31);
      m_gpButton.m_object = new SpriteAnimeObject();
      m_gpButton.setSpriteAnime(anim, 0, 0, false, false);
      // Touched and untouched frames are the same sequence, so the button looks the same when
      // pressed.
      m_gpButton.onTouchIndex = m_gpButton.noTouchIndex = 31;

      anim = new SpriteAnimeObject();
      anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
      anim.ChangeSeq(36);
      m_itemButton.m_object = new SpriteAnimeObject();
      m_itemButton.setSpriteAnime(anim, 0, 0, false, false);
      m_itemButton.onTouchIndex = m_itemButton.noTouchIndex = 36;

      anim = new SpriteAnimeObject();
      anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
      anim.ChangeSeq(33);
      m_noButton.m_object = new SpriteAnimeObject();
      m_noButton.setSpriteAnime(anim, 0, 0, false, false);
      m_noButton.onTouchIndex = m_noButton.noTouchIndex = 33;

      // Buttons the player cannot afford are drawn at a quarter brightness; main also refuses
      // their touches.
      if (m_nowGp < USE_GP) {
        m_gpButton.m_object.color.R = m_gpButton.m_object.color.G = m_gpButton.m_object.color.B = 0.25f;
      }

      if (m_itemNum < 1) {
        m_itemButton.m_object.color.R = m_itemButton.m_object.color.G = m_itemButton.m_object.color.B = 0.25f;
      }
    }
  }

  /// <summary>
  /// Sets mode 98 at once, but the dialog is created only when main next runs m_waitCall. That
  /// happens before the switch, so case 98 finds the dialog. Yes ends the screen with mode 99 and
  /// then calls ok; no calls cancel.
  /// </summary>
  public void OpenQuitDialog(ContinueCallback ok, ContinueCallback cancel) {
    IResStringData[] txt = new IResStringData[] {
      IResStringData.createObject("バトルを終了します。\n本当によろしいですか？\n"),
      IResStringData.createObject("（回収したコンテナは持ち帰ることができません）", 1, Color.red)
    };

    m_waitCall = () => {
      yesnoDialog = CautionObjectYesNoV3.createAddObject(() => {
          m_mode = 99;
          if (ok != null) ok();
        }, () => {
          if (cancel != null) cancel();
          yesnoDialog = null;
        }, txt);
    };

    m_mode = 98;
  }

  public int get_mode() {
    return m_mode;
  }

  float NumberMatOfs = 0.1f;
  Material NumberMat;

  /// <summary>
  /// Returns false only in mode 99. A call that finishes the wait animation or runs m_waitCall
  /// returns true without entering the state machine that frame.
  /// </summary>
  public bool main(IResInput input) {
    // While the wait animation exists it is updated each call; once it ends it is dropped.
    if (m_waitAnim != null) {
      if (m_waitAnim.isEnd()) {
        m_waitAnim = null;
        return true;
      }

      m_waitAnim.Update();
    }

    if (m_waitCall != null) {
      m_waitCall();
      m_waitCall = null;
      return true;
    }

    switch (m_mode) {
    case 0:
      connect_type1();
      m_mode = 1;
      break;
    case 1:
      m_mode = 2;
      break;
    case 2:
      textMain();

      // Hit tests use design coordinates matching the positions in init, divided back by scale.
      // The quit button is checked first, and the GP and item buttons are tested only when it was
      // not touched.
      if (BattleButtonV3.CheckTouch(input, new Rect(BattleSceneV3.v3_width / 2 - m_noButton.Width / scale_x / 2,
                                                  390, 185, 60))) {
        OpenQuitDialog(m_callback, () => {
            m_mode = 2;
            yesnoDialog = null;
          });
      }
      else {
        // The GP check repeats the affordability rule from init. The dialog shows current money
        // and money minus 50. Yes leads to mode 6, no returns to mode 2.
        if (m_nowGp >= USE_GP && BattleButtonV3.CheckTouch(input, new Rect(BattleSceneV3.v3_width / 2 - 200,
                                                                     290, 165, 68))) {
          IResStringData[] txt = new IResStringData[] {
            IResStringData.createObject("５０ＧＰを消費してコンティニューしますか？\n" +
                                       "[コンティニュー：味方ユニット全復活、ＴＩＭＥ＋３０]\n" +
                                       "現在の所持ＧＰ："),
            IResStringData.createObject("" + GlobalDatas.m_userdata.m_money, 1, Color.yellow),
            IResStringData.createObject(" → "),
            IResStringData.createObject("" + (GlobalDatas.m_userdata.m_money - 50), 1, Color.red)
          };

          // Mode 98 is set inside the deferred action, so the screen stays in mode 2 until the
          // dialog actually exists.
          m_waitCall = () => {
            yesnoDialog = CautionObjectYesNoV3.createAddObject(() => {
                m_mode = 6;
                yesnoDialog = null;
              }, () => {
                m_mode = 2;
                yesnoDialog = null;
              }, txt);

            m_mode = 98;
          };
        }

        if (m_itemNum > 0 && BattleButtonV3.CheckTouch(input, new Rect(BattleSceneV3.v3_width / 2 + 35,
                                                                   290, 165, 68))) {
          IResStringData[] txt = new IResStringData[] {
            IResStringData.createObject("アイテムを消費してコンティニューしますか？\n" +
                                       "[コンティニュー：味方ユニット全復活、ＴＩＭＥ＋３０]\n" +
                                       "現在の所持アイテム数："),
            IResStringData.createObject("" + m_itemNum, 1, Color.yellow),
            IResStringData.createObject(" → "),
            IResStringData.createObject("" + (m_itemNum - 1), 1, Color.red)
          };

          m_waitCall = () => {
            yesnoDialog = CautionObjectYesNoV3.createAddObject(() => {
                m_mode = 7;
                yesnoDialog = null;
              }, () => {
                m_mode = 2;
                yesnoDialog = null;
              }, txt);

            m_mode = 98;
          };
        }
      }

      break;
    // Both continue kinds move to mode 8 to wait. m_use_gp tells the server whether GP (type 1) or
    // an item (type 2) is spent, and is read when the request lambda is invoked.
    case 6:
      m_mode = 8;
      connect_type_V3();
      m_use_gp = true;
      break;
    case 7:
      m_mode = 8;
      connect_type_V3();
      m_use_gp = false;
      break;
    case 8:
      textMain();
      break;
    // Mode 12 is reached from the V3 success path through 10 and 11. Mode 9 is set by the
    // createContinueThread success path.
    case 9:
    case 12:
      if (m_manager != null) {
        m_manager.continueFuncV3(m_addTime, GlobalDatas.m_userdata.m_multi_user_num);

        {
          // 自船にバリアを展開
          BattleUnit u = m_manager.getPlayerShip();

          // Same as ContinueBlowShipProc. The invincibility is applied only when a blast object
          // was created, which requires a player ship.
          BlowShipObject obj = BlowShipObject.createObject(
              u, m_shipBrower, m_shipBrowerRange, m_palsyTime);
          if (obj != null) {
            m_manager.getBattleobjectManagaer().add(obj);
            u.setInvincible(m_invincibleTime);
          }
        }
      }

      // Without a manager, nothing is resumed and the screen simply ends.
      m_mode = 99;
      break;
    // Modes 10 and 11 each last one main call before the resume in mode 12.
    case 10:
      m_mode++;
      break;
    case 11:
      m_mode++;
      break;
    // Lets the dialog handle input and, once it reports finished, runs its end function, which
    // calls the chosen yes or no action.
    case 98:
      if (yesnoDialog != null) yesnoDialog.main(input);
      if (yesnoDialog.isEnd()) yesnoDialog.endFunc();
      break;
    case 99:
      return false;
    case 100:
      break;
    }

    return true;
  }

  /// <summary>
  /// Updates the screen animations and scrolls m_add_text when it is wider than 720. The offset
  /// moves left 2 units per call and jumps back to 720 once the whole text has passed.
  /// </summary>
  private void textMain() {
    m_continueAnim.Update();
    m_continueAnim2.Update();
    m_containerAnim.ForEach((v) => { v.Update(); });

    float width = IRes2DManager.getStringWidth(m_add_text, 10);
    if (width > 720) {
      m_textOffset -= 2;
      if (m_textOffset < -width) {
        m_textOffset = 720;
      }
    }
  }

  /// <summary>
  /// Turns depth testing off so the overlay draws over the battle, then restores the previous
  /// setting at the end.
  /// </summary>
  public void draw(Vector3 cp) {
    bool flag = IRes2DManager.getDepthEnable();
    IRes2DManager.setDepthEnable(false);

    // 背景
    IRes2DManager.drawSprite(string.Empty, cp.x, cp.y, cp.x + IResSceneManager.DrawWindowWidth, cp.y + IResSceneManager.DrawWindowHeight
    , 10, 0, 0, 0, 0.5f, 0, 0, 0, 0);

    // 描画
    switch (m_mode) {
    case 0:
      break;
    case 1:
      break;
    case 2:
      // Centres the 720-wide continue animation in the design width; a width of 960 would give an
      // offset of 120.
      PsIRes.DrawWithOffset(cp.x + (BattleSceneV3.v3_width - 720) / 2, cp.y, 0, () => {
        m_continueAnim.Draw();
      });
      DrawButtonForV3(m_gpButton, cp);
      DrawButtonForV3(m_itemButton, cp);
      DrawButtonForV3(m_noButton, cp);

      // The item thumbnail sits 9 units inside the item button in design space and is greyed like
      // the button when no items are left.
      var color = m_itemNum < 1 ? new Color(0.25f, 0.25f, 0.25f, 1) : Color.white;
      IRes2DManager.drawSprite(GameParameter.createItemThumbnailPath(80001125), // アイテム
          cp.x, cp.y, cp.x + 52 , cp.y + 52
        , 0, IRes.Math.Matrix44.createTranslate(m_itemButton.Pos.x / scale_x + 9, m_itemButton.Pos.y / scale_y + 9, 0), color, 0, 0, 1, 1
      );
      break;
    case 3:
      PsIRes.DrawWithOffset(cp.x + (BattleSceneV3.v3_width - 720) / 2, cp.y, 0, () => {
        m_continueAnim.Draw();
      });

      break;
    case 4:
      PsIRes.DrawWithOffset(cp.x + (BattleSceneV3.v3_width - 720) / 2, cp.y, 0, () => {
        m_continueAnim.Draw();
      });

      break;
    case 5:
      PsIRes.DrawWithOffset(cp.x + (BattleSceneV3.v3_width - 720) / 2, cp.y, 0, () => {
        m_continueAnim.Draw();
      });

      break;
    case 98:
      if (yesnoDialog != null) {
        yesnoDialog.draw();
      }
      break;
    case 99:
      break;
    }

    if (m_waitAnim != null) {
      PsIRes.DrawWithOffset(cp.x, cp.y, 0, () => {
        m_waitAnim.Draw();
      });
    }

    IRes2DManager.setDepthEnable(flag);
  }

  /// <summary>
  /// Button positions are stored scaled, but drawing happens in design space. Shifting by -Pos +
  /// Pos/scale places the button at Pos/scale. With scale_x 2 and Pos.x 300, the offset is -150 and
  /// the button draws at 150.
  /// </summary>
  private void DrawButtonForV3(IResTouchButton button, Vector3 cp) {
    // x to x / scale_x y to y / scale_y のためにある定数を移動させる
    PsIRes.DrawWithOffset(cp.x + (-button.Pos.x + button.Pos.x / scale_x),
        cp.y + (-button.Pos.y + button.Pos.y / scale_y),
        0,
        () => {
          button.draw();
        });
  }

  /// <summary>
  /// Draws each container count twice, first in black one unit down and right, then in white,
  /// giving a drop shadow.
  /// </summary>
  private void draw_container() {
    m_continueAnim2.Draw();
    // 画像
    m_containerAnim.ForEach((v) => { v.Draw(); });
    // 描画
    m_containerNum.ForEach((num, i) => {
      // Shows a count of 3 as "x3".
      string n = "x" + num;
      IRes2DManager.drawText(n, 271 + 80 * i, 221, 0, Color.black, 10, 10, TextAnchor.MiddleCenter);
      IRes2DManager.drawText(n, 270 + 80 * i, 220, 0, Color.white, 10, 10, TextAnchor.MiddleCenter);
    });
  }
  /// <summary>
  /// True only after a quit was confirmed or a continue was resumed.
  /// </summary>
  public bool isEnd() {
    return m_mode == 99;
  }

  private void connect_type1() {
  }

  /// <summary>
  /// Older continue flow: a ticket request followed by createContinueThread, which uses the menu
  /// manager held by the battle manager.
  /// </summary>
  private void connect_type2() {
    m_use_gp = true;

    m_manager.m_manager.connectStart(new NetworkThreadObject[]{
      LocalSaveData.createGetTicketThread(m_manager.m_manager, false),
      createContinueThread(m_manager.m_manager, false)
    });
  }

  private void connect_type3() {
    m_use_gp = false;

    m_manager.m_manager.connectStart(new NetworkThreadObject[]{
      LocalSaveData.createGetTicketThread(m_manager.m_manager, false),
      createContinueThread(m_manager.m_manager, false)
    });
  }

  /// <summary>
  /// Clears pending requests and the old ticket ID, then queues a new ticket request ahead of the
  /// continue request. The continue body reads GetTicketID when it is built.
  /// </summary>
  private void connect_type_V3() {
    SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Clear();
    SingletonMonoBehaviour<NetworkManager_V3>.Instance.DeleteTicketID();

    SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
      SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

    // コンティニュー通信
    SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(
        v3_continue_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

    SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
  }

  /// <summary>
  /// On success, the GP from the reply becomes the stored money and the value for the GP check, and
  /// one continue item is used up when an item was spent. Mode 10 then starts the resume countdown.
  /// The error callback changes no state here.
  /// </summary>
  public NetworkThreadObject v3_continue_Q(bool dummy = true) {
    return new NetworkThreadObject(
      () => {
        return new PrilaLio.GameConnectProt.v3_continue_Q()
        {
          ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID(),
          user_id = LocalSaveData.getUserID(),
          type = (byte)( m_use_gp ? 1 : 2),
          scenario_id = ScenarioData_V3.selectedInfo.id,
        };
      },
      SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
          (GssProtocolBase r) => {
        v3_continue_R rr = (v3_continue_R)r;

        GlobalDatas.m_userdata.m_money = rr.gp;
        m_nowGp = rr.gp;

        if (!m_use_gp) {
          GlobalDatas.m_userdata.subContinueItemNum();
        }

        m_mode = 10;
      }),
      SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() => {
      }),
      false
    );
  }

  /// <summary>
  /// The stage ID is read once, when the thread is created, not when the request is sent.
  /// </summary>
  public NetworkThreadObject createContinueThread(MenuScene manager, bool dummy = true) {
    string stageId = m_manager.getStageID();

    return new NetworkThreadObject(
      () => {
        return new continue_Q(){
          stage_id = stageId,
          user_id = LocalSaveData.getUserID(),
          type = (byte) (m_use_gp ? 1 : 2),
          ticket_id = LocalSaveData.getTicketID(),
        };
      },
      manager.createSuccessCall((GssProtocolBase r) => {
        continue_R rr = (continue_R) r;

        // The ticket used by this request is deleted before the reply is applied.
        LocalSaveData.deleteTicketID();

        GlobalDatas.m_userdata.m_money = rr.gp;
        m_nowGp = rr.gp;

        if (!m_use_gp) {
          GlobalDatas.m_userdata.subContinueItemNum();
        }

        m_mode = 9;
      }),
      manager.createErrorCall(() => {
        // A failed request returns to the button screen so the player can choose again.
        m_mode = 2;
      }),
      dummy
    );
  }


  // キー固有の機能の実装
  public void FuncContinueEscapeKey() {
    // Back key: on the button screen it opens the quit dialog; while a dialog is open it runs the
    // dialog's end function.
    switch (m_mode) {
      case 2:
        OpenQuitDialog(m_callback, () => {
            m_mode = 2;
            yesnoDialog = null;
          });
        break;
      case 98:
        if (yesnoDialog != null) yesnoDialog.endFunc();
        break;
    }

    AndroidEscapeKey_V3.controlFlg = true;

  }


  /// <summary>
  /// Pushes units near the player ship away and makes the ship invincible for m_invincibleTime.
  /// Nothing happens if there is no player ship.
  /// </summary>
  public void ContinueBlowShipProc() {
    // 自船にバリアを展開
    BattleUnit u = m_manager.getPlayerShip();

    BlowShipObject obj = BlowShipObject.createObject(
        u, m_shipBrower, m_shipBrowerRange, m_palsyTime);
    if (obj != null) {
      m_manager.getBattleobjectManagaer().add(obj);
      u.setInvincible(m_invincibleTime);
    }
  }

  float m_multiBattleFailedCounter = 0;

  public delegate void ContinueCallback();

  CautionObjectYesNoV3 yesnoDialog;

}
