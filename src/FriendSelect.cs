/*
 * Shows a scrollable two-column list of friend and guest helpers and lets the player pick one. A
 * copy of the chosen entry goes to a registered callback before the scene closes. The list lives
 * in the static m_friendList. In dummy mode it is filled with generated entries; otherwise the
 * friend and guest network handlers returned by startConnect fill it. init sizes the scroll frame
 * from the list count, so the list must exist by then. Each frame, main routes input to the frame,
 * whose listMain callback does hit testing, while listDraw culls entries to the visible range and
 * builds their graphics lazily.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

class FriendSelect : MenuScene.MenuSubScene
{
  private IResTouchButton m_search = new IResTouchButton();
  private IResTouchButton m_return = new IResTouchButton();
  private IResWindowFrame m_listFrame = new IResWindowFrame();
  /// <summary>
  /// Static, so it is shared with the network handlers and keeps its contents between visits to
  /// this scene.
  /// </summary>
  public static List<FriendData_Quest> m_friendList = null;
  private SpriteAnimeObject[] m_animObj = new SpriteAnimeObject[2] { new SpriteAnimeObject(), new SpriteAnimeObject() };
  private int m_select = 0;
  /// <summary>
  /// True while a request started by connectStart is pending; main and listDraw return early while
  /// it is set.
  /// </summary>
  private bool m_connect = false;
  private MenuScene m_manager = null;
  /// <summary>
  /// Friend id to pin at the top of the list when the friend response arrives; 0 turns pinning off.
  /// </summary>
  public static int m_useFriendID = 0;
  public Callback m_callId = null;

  public delegate void Callback(FriendData_Quest frienddata);

  public FriendSelect(MenuScene manager)
  {
    m_manager = manager;
  }

  public override bool isDrawEN() { return false; }
  public override bool isDrawGuide() { return false; }

  /// <summary>
  /// In dummy mode this builds 80 local entries and returns no threads; otherwise it returns the
  /// friend and guest request threads together.
  /// </summary>
  public override NetworkThreadObject[] startConnect()
  {
    if (NetworkSetting.IS_DUMMY_CONNECT_QUEST)
    {
      if (m_friendList != null) m_friendList.Clear();
      m_friendList = new List<FriendData_Quest>();
      for (int i = 0; i < 80; i++)
      {
        FriendData_Quest tmp = new FriendData_Quest();
        tmp.m_friend_id = 1 + i;
        tmp.m_friend_name = "１２３４５６７８９０１２３４５６７８９０１２３４５６７８９０" + i + 1;
        tmp.m_leader_id = 30000001 + (GameParameter.getRandum(20) + 1) * 100;
        tmp.m_leader_level = (short)(GameParameter.getRandum(20) + 1);
        tmp.m_chara_id = 40000001 + (GameParameter.getRandum(10) + 1) * 100;
        tmp.m_chara_level = (short)(GameParameter.getRandum(20) + 1);

        // Two-column grid: x is 10 or 320, and y steps by 180 from 55. For i = 3, x = 10 + 1*310 =
        // 320 and y = 55 + 1*180 = 235.
        tmp.m_pos = new Vector2(10 + (i % 2) * (320 - 10), 55 + (i / 2) * 180);

        tmp.m_obj[0] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(tmp.m_leader_id));
        tmp.m_op_id = 10000000 + GameParameter.getRandum(5);
        tmp.m_obj[0].addLvIcon(tmp.m_leader_level);
        if (tmp.m_op_id != 10000000) tmp.m_obj[0].addOpIcon();
        tmp.m_obj[0].m_pos = new Vector2(tmp.m_pos.x + 33, tmp.m_pos.y + 30);
        tmp.m_obj[0].setImageSize(100, 100);

        tmp.m_obj[1] = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(tmp.m_chara_id));
        tmp.m_obj[1].addLvIcon(tmp.m_chara_level);
        tmp.m_obj[1].m_pos = new Vector2(tmp.m_pos.x + 33 + 133, tmp.m_pos.y + 30);
        tmp.m_obj[1].setImageSize(100, 100);

        tmp.m_setting_flag = true;

        // m_button is still null here, so update builds the card and replaces both thumbnails
        // assigned above.
        tmp.update();
        m_friendList.Add(tmp);
      }

      return null;
    }
    
    return new NetworkThreadObject[2] {
      createFriendLeaderThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
      createGuestLeaderThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
    }; 
  }

  /// <summary>
  /// Loads the title animations and the two round buttons, then attaches listMain and listDraw to
  /// the scroll frame, which calls them for input and drawing.
  /// </summary>
  public override void init()
  {
    m_animObj[0] = new SpriteAnimeObject();
    m_animObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
    m_animObj[0].ChangeSeq(0);
    m_animObj[0].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
    m_animObj[0].m_pos = new Vector3(0, 0, 0);
    m_animObj[0].Update();
    m_animObj[1] = new SpriteAnimeObject();
    m_animObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
    m_animObj[1].ChangeSeq(16);
    m_animObj[1].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
    m_animObj[1].m_pos = new Vector3(0, 0, 0);
    m_animObj[1].Update();
    SpriteAnimeObject so = new SpriteAnimeObject();
    so.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
    so.ChangeSeq(22);
    m_search.setSpriteAnime(so);
    m_search.Pos.Set(630, 280, 0);
    m_search.noTouchIndex = 22;
    m_search.onTouchIndex = 23;
    m_search.Width = 80;
    m_search.Height = 80;
    m_search.m_touchSe = 1;

    SpriteAnimeObject so2 = new SpriteAnimeObject();
    so2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
    so2.ChangeSeq(4);
    m_return.setSpriteAnime(so2);
    m_return.Pos.Set(630, 380, 0);
    m_return.noTouchIndex = 4;
    m_return.onTouchIndex = 5;
    m_return.Width = 80;
    m_return.Height = 80;
    m_return.m_touchSe = 4;

    // Rows needed for two columns, rounded up. For example, 5 entries give m = 3 and HeightMax =
    // 55 + 540 = 595. A shorter list is raised to the 480 view height below, so content height
    // never falls below the view height.
    int m = Mathf.CeilToInt(m_friendList.Count / 2.0f);
    m_listFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.listMain), new IResCallBackObject.DrawCallBack(this.listDraw)));
    m_listFrame.m_pos = new IRes.Math.Vector3(0, 0, 0);
    m_listFrame.WidthMax = 720;
    m_listFrame.HeightMax = 55 + 180 * m;
    m_listFrame.Width = 720;
    m_listFrame.Height = 480;
    m_listFrame.drawScrollBerWidth = false;
    m_listFrame.drawScrollBerHeight = false;
    m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);
    if (m_listFrame.HeightMax < m_listFrame.Height) m_listFrame.HeightMax = m_listFrame.Height;
  }

  public override void main(IResInput input)
  {
    if (m_connect == true) return;

    // The return button or the back key leaves the scene; the list receives input only on frames
    // where neither fired.
    if (m_return.isTouchUp(input) || input.isBackKey())
    {
      m_manager.popScene();
    }
    else
    {
      m_listFrame.main(input);
    }

    // The title animations advance even on the frame the scene is popped.
    foreach (var v in m_animObj)
      if (v != null) v.Update();
  }


  public override void draw()
  {
    IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_quest.png", 0, 0, 720, 480, 10.0f, IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1f, 0f, 0);

    m_listFrame.draw();
    m_return.draw();
  }

  /// <summary>
  /// Always returns 0. The first entry reporting a touch-up wins, and selecting it fires the
  /// callback and pops the scene, so later entries are not checked that frame.
  /// </summary>
  public int listMain(IResInput input)
  {
    for (int i = 0; i < m_friendList.Count; i++)
    {
      if (m_friendList[i].isTouchUp(input))
      {
        m_select = i;
        selectCall();
        m_manager.popScene();
        return 0;
      }
    }


    return 0;
  }

  public void listDraw(IRes.Math.Vector3 scroll)
  {
    foreach (var v in m_animObj)
    {
      if (v != null)
        v.Draw();
    }

    // The count is drawn twice, black offset 2 pixels under white, which gives it a shadow.
    IRes2DManager.drawText("フレンド " + GlobalDatas.m_userdata.m_friend_num + "/" + GlobalDatas.m_userdata.m_friend_max, 522, 12, 0, Color.black, 12, 12, TextAnchor.UpperLeft);
    IRes2DManager.drawText("フレンド " + GlobalDatas.m_userdata.m_friend_num + "/" + GlobalDatas.m_userdata.m_friend_max, 520, 10, 0, Color.white, 12, 12, TextAnchor.UpperLeft);

    // Only the list is hidden while a request is pending; the titles and count above are still
    // drawn.
    if (m_connect == true) return;

    for (int i = 0; i < m_friendList.Count; i++)
    {
      // Only entries whose 180-pixel row overlaps the visible scroll range are updated and drawn,
      // so an entry's card and thumbnails are built the first time it scrolls into view.
      if (m_listFrame.drawScope(m_friendList[i].m_pos.y, m_friendList[i].m_pos.y + 180))
      {
        m_friendList[i].update();
        m_friendList[i].draw();
      }
    }
  }

  public void setCallBack(FriendSelect.Callback call)
  {
    m_callId = call;
  }

  /// <summary>
  /// Copies the selected entry's data fields into a new object, leaving position, login time and
  /// display objects behind. It then calls update so the copy has its own button and thumbnails
  /// before the callback receives it. Nothing happens when no callback is registered.
  /// </summary>
  public void selectCall()
  {
    if (m_callId != null)
    {
      FriendData_Quest dat = new FriendData_Quest();
      dat.m_friend_id = m_friendList[m_select].m_friend_id;
      dat.m_leader_id = m_friendList[m_select].m_leader_id;
      dat.m_leader_level = m_friendList[m_select].m_leader_level;
      dat.m_chara_id = m_friendList[m_select].m_chara_id;
      dat.m_chara_level = m_friendList[m_select].m_chara_level;
      dat.m_op_id = m_friendList[m_select].m_op_id;
      dat.m_friend_name = m_friendList[m_select].m_friend_name;
      dat.m_subseat_chara_id = m_friendList[m_select].m_subseat_chara_id;
      dat.m_gj_flag = m_friendList[m_select].m_gj_flag;
      dat.m_wakaba_flag = m_friendList[m_select].m_wakaba_flag;
      dat.m_guest = m_friendList[m_select].m_guest;

      dat.update();

      m_callId(dat);
    }
  }

  /// <summary>
  /// Dummy mode clears the existing list and refills it in place with 6 generated entries.
  /// Otherwise it sets m_connect and asks the manager to run only the friend request, whose success
  /// and error handlers clear m_connect again.
  /// </summary>
  private void connectStart()
  {
    if (NetworkSetting.IS_DUMMY_CONNECT_QUEST)
    {
      m_friendList.Clear();
      for (int i = 0; i < 6; i++)
      {
        FriendData_Quest tmp = new FriendData_Quest();
        tmp.m_friend_id = 1 + i;
        tmp.m_friend_name = "フレンド①②③④⑤⑥⑦⑧⑨⑩" + i + 1;
        tmp.m_leader_id = 30000001 + (GameParameter.getRandum(20) + 1) * 100;
        tmp.m_leader_level = (short)(GameParameter.getRandum(20) + 1);
        tmp.m_chara_id = 40000001 + (GameParameter.getRandum(10) + 1) * 100;
        tmp.m_chara_level = (short)(GameParameter.getRandum(20) + 1);

        tmp.m_pos = new Vector2(10 + (i % 2) * (320 - 10), 55 + (i / 2) * 180);

        tmp.m_obj[0] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(tmp.m_leader_id));
        tmp.m_op_id = 10000000 + GameParameter.getRandum(5);
        tmp.m_obj[0].addLvIcon(tmp.m_leader_level);
        if (tmp.m_op_id != 10000000) tmp.m_obj[0].addOpIcon();
        tmp.m_obj[0].m_pos = new Vector2(tmp.m_pos.x + 33, tmp.m_pos.y + 30);
        tmp.m_obj[0].setImageSize(100, 100);

        tmp.m_obj[1] = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(tmp.m_chara_id));
        tmp.m_obj[1].addLvIcon(tmp.m_chara_level);
        tmp.m_obj[1].m_pos = new Vector2(tmp.m_pos.x + 33 + 133, tmp.m_pos.y + 30);
        tmp.m_obj[1].setImageSize(100, 100);

        tmp.m_setting_flag = true;

        tmp.update();
        m_friendList.Add(tmp);
      }

      return;
    }

    m_connect = true;

    m_manager.connectStart(new NetworkThreadObject[1] {
            createFriendLeaderThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
        });
  }

  /// <summary>
  /// When m_friendList already holds a list, no request is built and null is returned.
  /// </summary>
  private NetworkThreadObject createFriendLeaderThread(bool dummy = true)
  { 
   if ( m_friendList != null )
   {  return null;  }

    return new NetworkThreadObject(
      //【SEND】
        () =>
        {
          get_friend_leader_Q SendProt = new get_friend_leader_Q();
          SendProt.user_id = LocalSaveData.getUserID();
          return SendProt;
        },
      //【RECV】
      m_manager.createSuccessCall(
        (GssProtocolBase r) =>
        {
          if (r == null) return;

          get_friend_leader_R tmp = (get_friend_leader_R)r;
          if (tmp.success != 1) return;

          if (m_friendList != null) m_friendList.Clear();
          m_friendList = new List<FriendData_Quest>();
          FriendData_Quest dat = null;

          // Slots with id 0 are skipped, and the entry matching m_useFriendID is held aside
          // instead of being added.
          for (int i = 0; i < tmp.friend_id.Length; i++)
          {
            if (tmp.friend_id[i] == 0) continue;
            FriendData_Quest tmpdat = new FriendData_Quest();
            tmpdat.m_friend_id = tmp.friend_id[i];
            tmpdat.m_leader_id = tmp.unit_id_array[i];
            tmpdat.m_leader_level = tmp.unit_level_array[i];
            tmpdat.m_op_id = tmp.unit_op_array[i];
            tmpdat.m_chara_id = tmp.character_id_array[i];
            tmpdat.m_chara_level = tmp.character_level_array[i];
            tmpdat.m_friend_name = tmp.friend_name[i];
            tmpdat.m_subseat_chara_id = tmp.sub_character_id_array[i];
            tmpdat.m_gj_flag = tmp.gj_info[i];
            tmpdat.m_wakaba_flag = tmp.wakaba_mark[i];
            
            if (m_useFriendID != 0 && m_useFriendID == tmpdat.m_friend_id)
            {
              dat = tmpdat;
            }
            else
            {
              m_friendList.Add(tmpdat);
            }
          }
          // Sorts by ascending friend id, then puts the held entry first. For example, ids 5, 2, 9
          // with m_useFriendID 9 end up as 9, 2, 5.
          m_friendList.Sort(
            delegate(FriendData_Quest a, FriendData_Quest b)
            {
              return a.m_friend_id - b.m_friend_id;
            }
          );

          if (m_useFriendID != 0 && dat != null)
          {
            m_friendList.Insert(0, dat);
          }

          // Positions are recomputed after reordering so that the grid follows list order.
          for (int i = 0; i < m_friendList.Count; i++)
            m_friendList[i].m_pos = new Vector2(10 + (i % 2) * (320 - 10), 55 + (i / 2) * 180);

          // Clears the flag set by connectStart so main and listDraw resume.
          m_connect = false;
        }),
      //【ERROR CALLBACK】
      m_manager.createErrorCall(
          () =>
          {
            // Only the pending flag is reset on error; the list keeps its previous contents.
            m_connect = false;
          }),
          dummy, 200, 0, false
        );
  }

  /// <summary>
  /// Static, so it can be built without a scene instance; the callbacks come from
  /// MenuScene.m_instance.
  /// </summary>
  public static NetworkThreadObject createGuestLeaderThread(bool dummy=true)
  {
    NetworkThreadObject tt = null;
    tt = new NetworkThreadObject(
      //【SEND】
        () =>
        {
          get_guest_leader_Q SendProt = new get_guest_leader_Q();
          SendProt.user_id = LocalSaveData.getUserID();
          return SendProt;
        },
      //【RECV】
      MenuScene.m_instance.createSuccessCall(
        (GssProtocolBase r) =>
        {
          if (r == null) return;

          get_guest_leader_R tmp = (get_guest_leader_R)r;
          if (tmp.success != 1) return;

          // Guests are appended unsorted after the friends; positions are set after the loop.
          if (m_friendList == null) m_friendList = new List<FriendData_Quest>();
          // Only earlier guest entries are dropped, so any friend entries already in the list stay
          // ahead of the new guests.
          m_friendList.RemoveAll(f => f.m_guest == 1);
          for (int i = 0; i < tmp.guest_id.Length; i++)
          {
            if (tmp.guest_id[i] == 0) continue;
            FriendData_Quest tmpdat = new FriendData_Quest();
            tmpdat.m_friend_id = tmp.guest_id[i];
            tmpdat.m_leader_id = tmp.unit_id_array[i];
            tmpdat.m_leader_level = tmp.unit_level_array[i];
            tmpdat.m_op_id = tmp.unit_op_array[i];
            tmpdat.m_chara_id = tmp.character_id_array[i];
            tmpdat.m_chara_level = tmp.character_level_array[i];
            tmpdat.m_friend_name = tmp.guest_name[i];
            tmpdat.m_subseat_chara_id = tmp.sub_character_id_array[i];
            // Guests carry no gj flag, and m_guest = 1 is the mark the removal above matches on a
            // later response.
            tmpdat.m_gj_flag = 0;
            tmpdat.m_wakaba_flag = tmp.wakaba_mark[i];
            tmpdat.m_login_time = tmp.login_time[i];
            tmpdat.m_guest = 1;

            m_friendList.Add(tmpdat);
          }
          for (int i = 0; i < m_friendList.Count; i++)
            m_friendList[i].m_pos = new Vector2(10 + (i % 2) * (320 - 10), 55 + (i / 2) * 180);
        }),
      //【ERROR CALLBACK】
      MenuScene.m_instance.createErrorCall(
          () =>
          {
            // Error code 3801 shows a dialog whose OK handler replaces the menu scenes with a new
            // MainWindow; other error codes get no handling here.
            if (tt.error_code == 3801)
            {
              CautionObjectOk.createAddObject(
                () =>
                {
                  MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[1] { new MainWindow(MenuScene.m_instance, false, true) });
                },
                new IResFontSystem.IResStringData[] { 
                    IResFontSystem.IResStringData.createObject("拠点TOPに戻ります。", 1.0f, Color.white),
                });
            }
          }),
          dummy,200
        );
    return tt;
  }
}
