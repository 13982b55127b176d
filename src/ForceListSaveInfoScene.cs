/*
 * Shows six saved formation slots in a scrollable window that slides in from the right. From it
 * the player can open a detail view for a saved ship, character or unit thumbnail, pick a slot, or
 * long-press a slot to delete it after a yes/no prompt. The constructor checks each slot against
 * the ships the user owns, builds every sprite and hit area from MachineParameter.createObject2
 * data, and registers frame_main and frame_draw as the window's per-frame callbacks. _init must
 * run afterwards to parent everything under ListSave so it all moves with the slide. Picking a
 * slot sets its flag; _updateNomralAnime then plays the blink, stores the slot in index and starts
 * the return animation, and endFunc hands index to the setup callback.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using System;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

//編成paramのスロット管理                       
public class ForceListSaveInfoScene : GGeneObjectInterface
{
    /// <summary>
    /// Called by endFunc with the chosen slot number, or with -1 when no slot was picked before the
    /// scene ended.
    /// </summary>
    public delegate void setup(int id);
    protected setup callback;
   
    //スロットの数
    int list_num=6;

  //アニメーターここから==============================================================================================
    //背景アニメーター
    private IRes_TransAnimeObject ls_anime;
  
    //各スロットのアニメーター
    private bool[] ls_button_flg = new bool[6];
    /// <summary>
    /// These per-slot arrays all run parallel, indexed 0 to 5 by slot; element a of each belongs to
    /// the same slot row.
    /// </summary>
    private IRes_AnimeObject[] ls_button = new IRes_AnimeObject[6];
    private IRes_AnimeObject[] ls_button_text = new IRes_AnimeObject[6];
    private IRes_AnimeObject[] ls_button_effect = new IRes_AnimeObject[6];
    private IRes_UnityTouchState[] ls_button_touch = new IRes_UnityTouchState[6];

    //閉じるボタン
    private CloseButtonObject close;
    //文字列用
    private string[] text=new string[6]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
    //削除文章格納用
    private string[] deleteText=new string[6]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};


    //アニメーターここまで==============================================================================================

    //母艦や所有アイテムに応じて
     MachineParameter machine_temp = null;

     protected string endtext = string.Empty;
    //何番目のスロットか情報
     protected int index = -1;

    //ロングプレスされた時に削除処理系をするか
     bool deleteFlg=false;

    //各スロットの情報アニメーター　
     private IRes_Object ListSave = new IRes_Object(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0);
     /// <summary>
     /// Root of every slot row and of the title; _init parents it under ListSave, so the slide
     /// animation on ListSave moves all of it at once.
     /// </summary>
     private IRes_AnimeObject anim = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0,
                                                     GameParameter.pathAnim + "hensei2" + GameParameter.pathAnimEx,
                                                     new Color(1, 1, 1, 1), 74, 1, true);

     /// <summary>
     /// Per-slot anchor positioned at y = a * 190 + 10; every thumbnail and button of that slot is
     /// a child of it, so their positions are local to the row.
     /// </summary>
     private IRes_Object[] ship_info = new IRes_Object[6];
     private IRes_AnimeObject[] tile = new IRes_AnimeObject[6];
      /// <summary>
      /// The title is parented to anim in _init but drawn separately and last in _draw, so it stays
      /// in front of the scrolled frame.
      /// </summary>
      private IRes_AnimeObject ls_title = new IRes_AnimeObject(new Vector3(120, 45, 0), new Vector3(1, 1, 1), 0,
                                                     GameParameter.pathAnim + "hensei2" + GameParameter.pathAnimEx,
                                                     new Color(1, 1, 1, 1), 62, 1, true);
      /// <summary>
      /// Scrollable window whose content is drawn by frame_draw and updated by frame_main, both
      /// registered in the constructor.
      /// </summary>
      IResWindowFrame frame = new IResWindowFrame();

    //各スロットの情報スプライト
      private IRes_Sprite[] ship_texture = new IRes_Sprite[6];
      private IRes_Sprite[] ship_char_texture = new IRes_Sprite[6];
      private IRes_Sprite[] ship_sub1_texture = new IRes_Sprite[6];
      private IRes_Sprite[] ship_sub2_texture = new IRes_Sprite[6];
      private IRes_Sprite[] ship_sub3_texture = new IRes_Sprite[6];
      /// <summary>
      /// Jagged arrays: the outer index is the slot and the inner index the member position 0 to 5;
      /// the inner arrays are only allocated in the constructor's first loop, so the second loop
      /// depends on that order.
      /// </summary>
      private IRes_Sprite[][] unit_texture = new IRes_Sprite[6][];
      private IRes_Sprite[][] char_texture = new IRes_Sprite[6][];
      private IRes_AnimeObject[] text_base = new IRes_AnimeObject[6];

      //スプライトにタップ判定を付けた奴
      private IRes_UnityTouchState[] ship_texture_touch = new IRes_UnityTouchState[6];
      private IRes_UnityTouchState[] ship_char_texture_touch = new IRes_UnityTouchState[6];
      private IRes_UnityTouchState[] ship_sub1_texture_touch = new IRes_UnityTouchState[6];
      private IRes_UnityTouchState[] ship_sub2_texture_touch = new IRes_UnityTouchState[6];
      private IRes_UnityTouchState[] ship_sub3_texture_touch = new IRes_UnityTouchState[6];
      private IRes_UnityTouchState[][] unit_texture_touch = new IRes_UnityTouchState[6][];
      private IRes_UnityTouchState[][] char_texture_touch = new IRes_UnityTouchState[6][]; 

     /// <summary>
     /// Builds everything in two passes: the first loop validates each slot and creates the
     /// per-slot buttons, ship and character sprites, and the second fills the 6x6 member unit and
     /// character sprites. machine_temp is reused as scratch throughout both passes.
     /// </summary>
     public ForceListSaveInfoScene(setup s)
     {
         callback = s;

        // strageCheck runs first for each slot because it can wipe the slot's stored data and save
        // time before any sprite path or save-date text is built from them.
        for (int a = 0; a < list_num; a++)
        {          
             //母艦が入ってるかチェック
             strageCheck(a);

             // Starts cleared; it is only set by a tap on the slot button in frame_main and
             // cleared again in _updateNomralAnime.
             ls_button_flg[a] = false;
             //各スロットの背景ボタン
             ls_button[a] = new IRes_AnimeObject
             (
                new Vector3(305, 110, 0), new Vector3(1, 1, 1), 0,
                GameParameter.pathAnim + "hensei2" + GameParameter.pathAnimEx,
                new Color(1, 1, 1, 1), 46, 1, true
             );
              // Each slot label uses the next animation index, so slot 0 uses 67 and slot 5 uses
              // 72. The slot button's touch state built below is a six-point outline 140 wide and
              // 40 high, centred at (70, 20).
              ls_button_text[a] = new IRes_AnimeObject
              (
                 new Vector3(30, 10, 0), new Vector3(1, 1, 1), 0,
                 GameParameter.pathAnim + "hensei2" + GameParameter.pathAnimEx,
                 new Color(1, 1, 1, 1), 67 + a, 1, true
              );
             //各スロットの点滅エフェクト
             ls_button_effect[a] = new IRes_AnimeObject
             (
                 new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0,
                 GameParameter.pathAnim + "hensei2" + GameParameter.pathAnimEx,
                 new Color(1, 1, 1, 1), 47, GameParameter.button_effect_speed, true
             );
             
             //各スロットのタッチ判定
             ls_button_touch[a] = new IRes_UnityTouchState
             (
                new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(70, 20), -1,
                new Vector2(10, 0), new Vector2(130, 0), new Vector2(140, 20), new Vector2(130, 40), new Vector2(10, 40), new Vector2(0, 20)
             );


             //保存時間の計算
             text[a] = LocalSaveData.GetDateTime(LocalSaveData.local_save_time[a]).ToString("yyyy/MM/dd HH:mm:ss");


             //戦艦未保存時の灰色枠
             text_base[a] = new IRes_AnimeObject
             (
                new Vector3(0, 30, 0), new Vector3(1,0.3f,1), 0,
                GameParameter.pathAnim + "hensei2" + GameParameter.pathAnimEx,
                new Color(0.5f, 0.5f, 0.5f, 0.5f), 75, 1, true
             );

             // Background tile stacked by slot, so slot 0 sits at y 0 and slot 5 at y 950. The
             // dimmed text_base above is a child of this tile and is only drawn over slots that
             // have a deletion message.
             tile[a] = new IRes_AnimeObject
             (
                new Vector3(0, a * 190, 0), new Vector3(1, 1, 1), 0,
                GameParameter.pathAnim + "hensei2" + GameParameter.pathAnimEx,
                new Color(1, 1, 1, 1),75, 1, true
             );

             // Inner arrays sized list_num, which must stay equal to the six member positions the
             // second loop and frame_main iterate over.
             unit_texture[a] = new IRes_Sprite[list_num];
             char_texture[a] = new IRes_Sprite[list_num]; 
             unit_texture_touch[a] = new IRes_UnityTouchState[list_num];
             char_texture_touch[a] = new IRes_UnityTouchState[list_num];


             //各スロットの母艦情報
             ship_info[a] = new IRes_Object
             (new Vector3(10, (a * 190) + 10, 0),  new Vector3(1, 1, 1), 0);



             // Overwritten below with the ID of the slot's ship record; 0 is only the starting
             // value.
             long item_id = 0;





             //文字ではなくテクスチャに変更
             ship_texture[a] = new IRes_Sprite
             (
                 new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0,
                 "tex/tip/ship/wst_0.png",
                 100, 50,
                 new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0,0), new Vector2(1,1)
             );
             // Ship thumbnail at (0,0) is 100 wide; the main character goes right of it at x 100
             // and the three sub characters fill the row below at x 0, 50 and 100.
             ship_char_texture[a] = new IRes_Sprite
             (
                 new Vector3(100, 0, 0), new Vector3(1, 1, 1), 0,
                 "tex/tip/unit/mst_0.png",
                 50, 50,
                 new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1)
             );
             ship_sub1_texture[a] = new IRes_Sprite
             (
                 new Vector3(0, 50, 0), new Vector3(1, 1, 1), 0,
                 "tex/tip/unit/mst_0.png",
                 50, 50,
                 new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1)
             );
             ship_sub2_texture[a] = new IRes_Sprite
             (
                 new Vector3(50, 50, 0), new Vector3(1, 1, 1), 0,
                 "tex/tip/unit/mst_0.png",
                 50, 50,
                 new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1)
             );
             ship_sub3_texture[a] = new IRes_Sprite
            (
                new Vector3(100, 50, 0), new Vector3(1, 1, 1), 0,
                "tex/tip/unit/mst_0.png",
                50, 50,
                new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1)
            );

             // First argument 6 selects the record that the ship and crew thumbnails of slot a are
             // built from; frame_main passes the same arguments when those thumbnails are tapped.
             machine_temp = MachineParameter.createObject2(6, a);

             // Read after strageCheck has run, so a slot whose ship was not found yields the ID
             // written back as "0" rather than the stale one.
             item_id = machine_temp.m_unit.getID();

              // Replaces the default ship image path with one derived from the stored ship ID.
              ship_texture[a].path = GameParameter.createShipThumbnailPath(item_id, true);
              // Hit area 120 by 60 centred at (60, 30) at scale 0.7; _init parents it to the ship
              // sprite so it follows the sprite's position.
              ship_texture_touch[a] = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(0.7f, 0.7f, 0.7f), 0, new Vector2(60, 30), -1,
              new Vector2(0, 0), new Vector2(120, 0), new Vector2(120, 60), new Vector2(0, 60));

              ship_char_texture_touch[a] = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(0.7f,0.7f, 0.7f), 0, new Vector2(30, 30), -1,
              new Vector2(0, 0), new Vector2(60, 0), new Vector2(60, 60), new Vector2(0, 60));
              ship_sub1_texture_touch[a] = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(0.7f, 0.7f, 0.7f), 0, new Vector2(30, 30), -1,
              new Vector2(0, 0), new Vector2(60, 0), new Vector2(60, 60), new Vector2(0, 60));
              ship_sub2_texture_touch[a] = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(0.7f, 0.7f, 0.7f), 0, new Vector2(30, 30), -1,
              new Vector2(0, 0), new Vector2(60, 0), new Vector2(60, 60), new Vector2(0, 60));
              ship_sub3_texture_touch[a] = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(0.7f, 0.7f, 0.7f), 0, new Vector2(30, 30), -1,
              new Vector2(0, 0), new Vector2(60, 0), new Vector2(60, 60), new Vector2(0, 60));

              // Each character seat may be empty; a null character falls back to a path built from
              // fixed arguments instead of calling getID on null.
              if (machine_temp.m_chara != null)
              {
                  ship_char_texture[a].path = GameParameter.createCharaThumbnailPath(machine_temp.m_chara.getID(), true);
              }
              else
              {
                  ship_char_texture[a].path = GameParameter.createCharaThumbnailPath(0, true);
              }
              if (machine_temp.m_chara_sub1 != null)
              {
                  ship_sub1_texture[a].path = GameParameter.createCharaThumbnailPath(machine_temp.m_chara_sub1.getID(), true, true);
              }
              else
              {
                  // Empty sub seats use this fixed-argument path; ForceListClear later sets the
                  // same seats with the same first argument but a different flag.
                  ship_sub1_texture[a].path = GameParameter.createCharaThumbnailPath(4, false,false);
              }
              if (machine_temp.m_chara_sub2 != null)
              {
                  ship_sub2_texture[a].path =GameParameter.createCharaThumbnailPath(machine_temp.m_chara_sub2.getID(), true, true);
              }
              else
              {
                  ship_sub2_texture[a].path = GameParameter.createCharaThumbnailPath(4, false, false);
              }
              if (machine_temp.m_chara_sub3 != null)
              {
                  ship_sub3_texture[a].path =GameParameter.createCharaThumbnailPath(machine_temp.m_chara_sub3.getID(), true, true);
              }
              else
              {
                  ship_sub3_texture[a].path = GameParameter.createCharaThumbnailPath(4, false, false);
             }
        }

        //スロット６個分で回すから
        //一応格納用変数で使用したのでここで保持する
        for (int i = 0; i < list_num; i++)
        {
            // Second pass over all 6x6 member positions of every slot, filling the inner arrays
            // allocated in the first loop.
            for (int j = 0; j < 6; j++)
             {

                // st_n and en_n are declared but not read in this loop; item_id is refreshed from
                // each member record.
                long item_id = 0;
                int st_n = 0;
                int en_n = 0;
               //MENUで保存できる母艦は1台になったので i番目のjは何かを見て判断
                machine_temp = MachineParameter.createObject2(j, i);
                 
                 // Member ID drives which branch builds the sprites below; IDs strictly between
                 // 30000000 and 40000000 take the first branch.
                 item_id = machine_temp.m_unit.getID();

                 // Each member has two 60x60 hit areas at scale 0.7, later parented to the unit
                 // and character sprites so a tap on either opens its own detail view.
                 unit_texture_touch[i][j] = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(0.7f, 0.7f, 0.7f), 0, new Vector2(30, 30), -1,
                 new Vector2(0, 0), new Vector2(60, 0), new Vector2(60, 60), new Vector2(0, 60));
                 char_texture_touch[i][j] = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(0.7f, 0.7f, 0.7f), 0, new Vector2(30, 30), -1,
                 new Vector2(0, 0), new Vector2(60, 0), new Vector2(60, 60), new Vector2(0, 60));

                 //ユニットアイテムIDの時
                 if (item_id > 30000000 && item_id < 40000000)
                 {
                     // Members are laid out right of the ship block: x = 155 + j * 50, so position
                     // 0 is at 155 and position 5 at 405.
                     unit_texture[i][j] = new IRes_Sprite
                     (
                        new Vector3((float)155 + j * 50, 0, 0), new Vector3(1, 1, 1), 0,
                        "tex/tip/unit/mst_0.png",
                        50, 50,
                        new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1)
                     );

                     unit_texture[i][j].path = GameParameter.createUnitThumbnailPath(item_id, true);

                     char_texture[i][j] = new IRes_Sprite
                     (
                        new Vector3((float)155 + j * 50, 50, 0), new Vector3(1, 1, 1), 0, 
                        "tex/tip/unit/mst_0.png",
                        50, 50,
                        new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1)
                     );

                     // Character sprite sits on the second row (y 50) directly under its unit;
                     // m_chara is read without a null check here.
                     char_texture[i][j].path = GameParameter.createCharaThumbnailPath(machine_temp.m_chara.getID(), true);
                     
                 }
                 else
                 {
                     // Same layout as the branch above: unit on row 0, character on row 50,
                     // columns stepping by 50.
                     unit_texture[i][j] = new IRes_Sprite
                     (
                        new Vector3((float)155 + j * 50, 0, 0), new Vector3(1, 1, 1), 0, 
                        "tex/tip/unit/mst_0.png",
                        50, 50,
                        new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1)
                     );

                     unit_texture[i][j].path = GameParameter.createUnitThumbnailPath(item_id, true);

                     char_texture[i][j] = new IRes_Sprite
                     (
                        new Vector3((float)155 + j * 50, 50, 0), new Vector3(1, 1, 1), 0,
                        "tex/tip/unit/mst_0.png",
                        50, 50,
                        new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1)
                     );

                     char_texture[i][j].path = GameParameter.createCharaThumbnailPath(machine_temp.m_chara.getID(), true);

                 }
            }
        }
        //枠
        frame.setWindowSize(475, 310, 475, 1150);
        // Wraps frame_main and frame_draw so the frame calls them for its content each frame.
        frame.addObject(new IResCallBackObject(frame_main, frame_draw));
        // The scroll bar is hidden only when the maximum height equals the visible height of 310;
        // with 1150 it is shown, enough for the six 190-high rows.
        frame.drawScrollBerHeight = (frame.HeightMax == 310) ? false : true;
        frame.drawScrollBerWidth = false;
        frame.drawBackSprite = false;
     }

    //呼び込み元の画面情報をAddするかどうか？
     public override void endFunc()
     {
         // index is still -1 here unless _updateNomralAnime recorded a slot, which is how the
         // caller tells a closed scene from a chosen slot.
         if (callback != null)
         {
             //呼び出し先に情報渡して終了
             callback(index);
         }
     }

    //各スロットの初期情報
    //アニメーション系の初期化入れ込み
     public override void _init()
     {
         // Builds the parent chain ListSave -> anim -> ship_info[i] -> button and thumbnails ->
         // touch states. It must run after the constructor, because it dereferences every sprite
         // the constructor created.
         anim.root = ListSave;
         ls_title.root = anim;

         for (int i = 0; i < list_num; i++)
         {
             // Each row's button and thumbnails hang under the row anchor, so their constructor
             // positions are offsets inside the row.
             ship_info[i].root = anim;
             ls_button[i].root = ship_info[i];
             ls_button_text[i].root = ls_button[i];
             ls_button_effect[i].root = ls_button[i];
             ls_button_touch[i].root = ls_button[i];

             ship_texture[i].root = ship_info[i];
             ship_char_texture[i].root = ship_info[i];
             ship_sub1_texture[i].root = ship_info[i];
             ship_sub2_texture[i].root = ship_info[i];
             ship_sub3_texture[i].root = ship_info[i];

             // Parenting each touch state to its sprite keeps the hit area on the drawn image when
             // the row scrolls or slides.
             ship_texture_touch[i].root = ship_texture[i];
             ship_char_texture_touch[i].root = ship_char_texture[i];
             ship_sub1_texture_touch[i].root = ship_sub1_texture[i];
             ship_sub2_texture_touch[i].root = ship_sub2_texture[i];
             ship_sub3_texture_touch[i].root = ship_sub3_texture[i];

 
             // Tiles hang from anim rather than a row anchor because they are already positioned
             // at a * 190 themselves.
             tile[i].root = anim;
             text_base[i].root = tile[i];

             
            
             // Runs over the full 6x6 grid; any null inner element would fail here, which the
             // constructor's second loop prevents.
             for (int j = 0; j < list_num; j++)
             {                 
                 unit_texture[i][j].root = ship_info[i];                 
                 char_texture[i][j].root = ship_info[i];                 

                 unit_texture_touch[i][j].root = unit_texture[i][j];
                 char_texture_touch[i][j].root = char_texture[i][j];
             }           
         }
         //ListSaveの座標部分を720,0に移動させて画面外に置く
         ls_anime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, ListSave,
             0, new float[] { 0, 20 }, new UnityEngine.Vector3[]{
             new UnityEngine.Vector3(720, 0, 0),
             new UnityEngine.Vector3(0, 0, 0),
         });
         //閉じるボタン(ListSaveの座標に合わせて大きさいじらんと)
         close = CloseButtonObject.createObject(
             delegate
             {
                 returnFunc();
             });
         // Parented to ListSave so the close button slides in with the list; its position and
         // half-scale are local to ListSave.
         close.CloseButton.root = ListSave;
         close.CloseButton.pos.set(576, 31, 0);
         close.CloseButton.scale.set(0.75f, 0.75f, 0);

     }
     public override bool _isNormalAnime()
     {
         // True while any slot's blink flag is set, which lets _updateNomralAnime run until the
         // chosen slot's effect ends.
         return ls_button_flg[0] || ls_button_flg[1] || ls_button_flg[2] || ls_button_flg[3] || ls_button_flg[4] || ls_button_flg[5] == true;
     }
     //タッチ制限
     public override void _main(IResInput input)
     {
         // Advances the root animation before the close button and frame read input in the same
         // frame.
         anim.main(input);

         close.main(input);
         // While the close button is playing its effect, an empty input is substituted, so the
         // frame below sees no taps or long presses.
         if (close.isEffect())
         {
             //×ボタン消えていくエフェクト入ってても綺麗に消えなかったから、ロングプレスは押してるだけでは消えない仕様に
             input = new IResInput();
         }
         // Frame follows ListSave with a fixed offset; while ListSave slides from x 720 to 0, the
         // frame moves from x 840 to 120.
         frame.m_pos.set(120 + ListSave.pos.x, 85 + ListSave.pos.y, 0);



      
         // The frame calls frame_main with this input, so it receives either the real input or the
         // emptied one from above.
         frame.main(input);
        
     }

     //in_outアニメ完了判定
     public override bool _isInOutAnimetionEnd()
     {         
         // Scene transition is complete once the slide animation reports it has ended.
         return (ls_anime.isEnd() == true);
     }
     public override void _inOutAnimetion()
     {
         ls_anime.update();
     }
     public override void _addSceneAnimeStartFunc()
     {
 	 // Each start hook clears end so the slide runs again. Add and return select Normal mode,
 	 // while restore and start select In mode.
 	 base._addSceneAnimeStartFunc();
         ls_anime.end = false;
         ls_anime.mode = (int)IRes_TransAnimeObject.TransAnimeBehavior.Normal;
     }
     public override void _restoreAnimeStartFunc()
     {
 	 base._restoreAnimeStartFunc();
         ls_anime.end = false;
         // Restore uses In mode, matching the fresh start below.
         ls_anime.mode = (int)IRes_TransAnimeObject.TransAnimeBehavior.In;
     }
     public override void _returnAnimeStartFunc()
     {
 	 base._returnAnimeStartFunc();
         ls_anime.end = false;
         ls_anime.mode = (int)IRes_TransAnimeObject.TransAnimeBehavior.Normal;
     }
     public override void _startAnimeStartFunc()
     {
 	 base._startAnimeStartFunc();
         ls_anime.end = false;
         ls_anime.mode = (int)IRes_TransAnimeObject.TransAnimeBehavior.In;
     }

     public override int getDrawState()
     {
         // All layers stay drawn rather than a reduced subset.
         return (int)DisplayState.drawAll;
     }

     public override void _draw()
     {
         // Draw order matters: the frame draws the slot rows through frame_draw, and the title is
         // drawn after it so it is not hidden by the rows.
         anim.draw();

         close.draw();
         frame.draw();
         //タイトルあまたの名前を一番前に持ってきて隠れないように
         ls_title.draw();
     }



    //IResFrame関連
     public int frame_main(IResInput input)
     {
         // Slot buttons and labels are advanced with no input; taps on them are read through their
         // separate touch states further down.
         for (int a = 0; a < list_num; a++)
         {
             ls_button[a].main(null);
             ls_button_text[a].main(null);
         }
         //母艦
         for (int a = 0; a < list_num; a++)
         {
             // Ship thumbnail tap: the record is rebuilt fresh from createObject2 rather than read
             // from machine_temp, since machine_temp only holds whatever the constructor loaded
             // last.
             if (ship_texture_touch[a].isTouchUp(input))
             {
                 MachineParameter parame_temp = null;
                 parame_temp = MachineParameter.createObject2(6, a);
                 
                 // A detail view and sound are only opened when the record holds a unit; an empty
                 // slot's tap does nothing.
                 if (parame_temp.isUnit())
                 {
                     MenuScene.m_instance.addGGeneObject(
                   new DetaileTest3(parame_temp, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_SHIP, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END)
                   );
                     IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
                 }

             }
         }

         //mainチャラ
         for (int a = 0; a < list_num; a++)
         {
             if (ship_char_texture_touch[a].isTouchUp(input))
             {
                 MachineParameter parame_temp = null;
                 parame_temp = MachineParameter.createObject2(6, a);

                 // Main character tap opens details only for a non-zero character ID.
                 if (parame_temp.m_chara.getID()!=0)
                 {
                     MenuScene.m_instance.addGGeneObject(
                    new DetaileTest3(parame_temp, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END)
                    );
                     IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
                 }

             }
         }
         //sub1
         for (int a = 0; a < list_num; a++)
         {
             if (ship_sub1_texture_touch[a].isTouchUp(input))
             {
                 MachineParameter parame_temp = null;
                 parame_temp = MachineParameter.createObject2(6, a);

                 // The ID check uses the record from argument 6, but the detail view is given a
                 // different record built with first argument 13; sub2 and sub3 use 14 and 15 the
                 // same way.
                 if (parame_temp.m_chara_sub1.getID() != 0)
                 {
                     MenuScene.m_instance.addGGeneObject(
                    new DetaileTest3(
                    MachineParameter.createObject2(13, a), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END)
                    );
                     IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
                 }

             }
         }
         //sub2
         for (int a = 0; a < list_num; a++)
         {
             if (ship_sub2_texture_touch[a].isTouchUp(input))
             {
                 MachineParameter parame_temp = null;
                 parame_temp = MachineParameter.createObject2(6, a);

                 if (parame_temp.m_chara_sub2.getID() != 0)
                 {
                     MenuScene.m_instance.addGGeneObject(
                    new DetaileTest3(MachineParameter.createObject2(14, a), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END)
                    );
                     IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
                 }

             }
         }
         //sub3
         for (int a = 0; a < list_num; a++)
         {
             if (ship_sub3_texture_touch[a].isTouchUp(input))
             {
                 MachineParameter parame_temp = null;
                 parame_temp = MachineParameter.createObject2(6, a);

                 if (parame_temp.m_chara_sub3.getID() != 0)
                 {
                     MenuScene.m_instance.addGGeneObject(
                    new DetaileTest3(MachineParameter.createObject2(15, a), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END)
                    );
                     IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
                 }

             }
         }



         //ユニット
         for (int a = 0; a < list_num; a++)
         {
             for (int b = 0; b < list_num; b++)
             {
                 // Member grid: a is the slot and b the member position, passed to createObject2
                 // as (b, a) in the same order the constructor used.
                 if (unit_texture_touch[a][b].isTouchUp(input))
                 {
                     MachineParameter parame_temp = null;
                     parame_temp = MachineParameter.createObject2(b,a);

                     if (parame_temp.m_unit.getID() != 0)
                     {
                         MenuScene.m_instance.addGGeneObject(
                                new DetaileTest3(parame_temp, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_UNIT, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END)
                                );
                         IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
                     }
                 }
             }
         }
         //char
         for (int a = 0; a < list_num; a++)
         {
             for (int b = 0; b < list_num; b++)
             {
                 if (char_texture_touch[a][b].isTouchUp(input))
                 {
                     MachineParameter parame_temp = null;
                     parame_temp = MachineParameter.createObject2(b, a);

                     // Character tap opens details only when isChara reports one is present.
                     if (parame_temp.isChara())
                     {
                         MenuScene.m_instance.addGGeneObject(
                                new DetaileTest3(parame_temp, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END)
                                );
                         IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
                         // Emptying input after opening a character detail means the slot-button
                         // taps and long presses below see no touch this frame.
                         input = new IResInput();
                     }
                 }
             }
         }

         //スロットAを押したら
         //どのスロットを選んだか判断してるあたり
         if (ls_button_touch[0].isTouchUp(input))
         {
             // Selecting a slot only sets its flag and plays a sound; _updateNomralAnime turns the
             // flag into the chosen index once the blink finishes.
             ls_button_flg[0] = true;
             IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
         }
         if (ls_button_touch[1].isTouchUp(input))
         {
             ls_button_flg[1] = true;
             IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
         }

         if (ls_button_touch[2].isTouchUp(input))
         {
             ls_button_flg[2] = true;
             IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
         }

         if (ls_button_touch[3].isTouchUp(input))
         {
             ls_button_flg[3] = true;
             IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
         }

         if (ls_button_touch[4].isTouchUp(input))
         {
             ls_button_flg[4] = true;
             IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
         }

         if (ls_button_touch[5].isTouchUp(input))
         {
             ls_button_flg[5] = true;
             IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
         }

       


         // Long press with threshold 30f asks for deletion only when forceCheck finds a stored
         // ship and no other delete prompt is open; forceCheck may also zero the ship ID as a side
         // effect.
         if (ls_button_touch[0].isLongTouch(input, 30f)
             && forceCheck(0) && deleteFlg == false)
         {
             // Set before the prompt opens, so holding the press over later frames does not stack
             // more dialogs.
             deleteFlg = true;
             CautionObjectYesNo.createAddObject(
                 delegate
                 {
                     // Yes path: the flag is released, the slot is cleared in memory and on its
                     // sprites, and then the whole list is written to the save file.
                     deleteFlg = false;
                     //他のシーンでからのデータを使った時にだめなんでここで削除
                     ForceListClear(0);
                     LocalSaveData.list_save_file();
                 },
                 delegate
                 {
                     // No path only releases the flag, leaving the slot data untouched.
                     deleteFlg = false;

                 },
                 IResFontSystem.IResStringData.createObject("スロットAを削除します。\nよろしいですか？", 1.0f, Color.white)
                 );
         }
         if (ls_button_touch[1].isLongTouch(input, 30f)
 && forceCheck(1) && deleteFlg == false)
         {
             deleteFlg = true;
             CautionObjectYesNo.createAddObject(
                 delegate
                 {
                     deleteFlg = false;
                     //他のシーンでからのデータを使った時にだめなんでここで削除
                     ForceListClear(1);

                     LocalSaveData.list_save_file();
                 },
                 delegate
                 {
                     deleteFlg = false;

                 },
                 IResFontSystem.IResStringData.createObject("スロットBを削除します。\nよろしいですか？", 1.0f, Color.white)
                 );
         }

         if (ls_button_touch[2].isLongTouch(input, 30f)
 && forceCheck(2) && deleteFlg == false)
         {
             deleteFlg = true;
             CautionObjectYesNo.createAddObject(
                 delegate
                 {
                     deleteFlg = false;
                     //他のシーンでからのデータを使った時にだめなんでここで削除
                     ForceListClear(2);

                     LocalSaveData.list_save_file();
                 },
                 delegate
                 {
                     deleteFlg = false;

                 },
                 IResFontSystem.IResStringData.createObject("スロットCを削除します。\nよろしいですか？", 1.0f, Color.white)
                 );
         }
         if (ls_button_touch[3].isLongTouch(input, 30f)
 && forceCheck(3) && deleteFlg == false)
         {
             deleteFlg = true;
             CautionObjectYesNo.createAddObject(
                 delegate
                 {
                     deleteFlg = false;
                     //他のシーンでからのデータを使った時にだめなんでここで削除
                     ForceListClear(3);
                     LocalSaveData.list_save_file();
                 },
                 delegate
                 {
                     deleteFlg = false;

                 },
                 IResFontSystem.IResStringData.createObject("スロットDを削除します。\nよろしいですか？", 1.0f, Color.white)
                 );
         }
         if (ls_button_touch[4].isLongTouch(input, 30f)
 && forceCheck(4) && deleteFlg == false)
         {
             deleteFlg = true;
             CautionObjectYesNo.createAddObject(
                 delegate
                 {
                     deleteFlg = false;
                     //他のシーンでからのデータを使った時にだめなんでここで削除
                     ForceListClear(4);
                     LocalSaveData.list_save_file();
                 },
                 delegate
                 {
                     deleteFlg = false;

                 },
                 IResFontSystem.IResStringData.createObject("スロットEを削除します。\nよろしいですか？", 1.0f, Color.white)
                 );
         }
         if (ls_button_touch[5].isLongTouch(input, 30f)
 && forceCheck(5) && deleteFlg == false)
         {
             deleteFlg = true;
             CautionObjectYesNo.createAddObject(
                 delegate
                 {
                     deleteFlg = false;
                     //他のシーンでからのデータを使った時にだめなんでここで削除
                     ForceListClear(5);

                     LocalSaveData.list_save_file();
                 },
                 delegate
                 {
                     deleteFlg = false;

                 },
                 IResFontSystem.IResStringData.createObject("スロットFを削除します。\nよろしいですか？", 1.0f, Color.white)
                 );
         }

         return 0;
     }
     //スロットの削除
     void ForceListClear(int slotNo)
     {
         //母艦含め計６個の番号が格納されている配列に０を入れ込む
         GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber = "0";
         // Entry 6 holds the slot's ship; clearing its unit ID is what makes forceCheck report the
         // slot as empty afterwards.
         GlobalDatas.m_listdata.m_force[slotNo][6].OpNumber = "0";
         // Sprites are pointed at empty-item paths so the row shows blanks at once, without
         // rebuilding the objects.
         ship_texture[slotNo].path = GameParameter.createShipThumbnailPath(0, true);
         ship_char_texture[slotNo].path = GameParameter.createCharaThumbnailPath(0, true);
         ship_sub1_texture[slotNo].path = GameParameter.createCharaThumbnailPath(4, true);
         ship_sub2_texture[slotNo].path = GameParameter.createCharaThumbnailPath(4, true);
         ship_sub3_texture[slotNo].path = GameParameter.createCharaThumbnailPath(4, true);
         // A zero save time lets timeTextCheck, when the converted time equals
         // LocalSaveData.UnixEpoch, replace this slot's date with the dashed placeholder.
         LocalSaveData.local_save_time[slotNo]=0;

         //文章の更新
         timeTextCheck();
         // Draws the updated date text at the button's y position immediately, in addition to the
         // regular drawing in totalDraw.
         IRes2DManager.drawText("保存日時" + text[slotNo], 10, ls_button[slotNo].pos.y, 0, Color.white, 9, 9, TextAnchor.UpperLeft);

         //6×6分のaとbとcの状態を０になるまで回す
         for (int b = 0; b < 6; b++)
         {
             // Clears unit, character and op IDs for member positions 0 to 5 and points their
             // sprites at empty paths.
             GlobalDatas.m_listdata.m_force[slotNo][b].UnitNumber = "0";
             GlobalDatas.m_listdata.m_force[slotNo][b].CharNumber = "0";
             GlobalDatas.m_listdata.m_force[slotNo][b].OpNumber = "0";
             unit_texture[slotNo][b].path = GameParameter.createUnitThumbnailPath(0, true);
             char_texture[slotNo][b].path = GameParameter.createCharaThumbnailPath(0, true);

             //また押しちゃうとバグるから描画
             ship_texture[slotNo].draw();
             ship_char_texture[slotNo].draw();
             ship_sub1_texture[slotNo].draw();
             ship_sub2_texture[slotNo].draw();
             ship_sub3_texture[slotNo].draw();
             unit_texture[slotNo][b].draw();
             char_texture[slotNo][b].draw();



         }

         //チャラを削除
         for (int f = 0; f < GlobalDatas.m_listdata.m_force[slotNo].Length; f++)
         {
             // Clears the character ID over the whole record array, which also covers entry 6 that
             // the loop above skipped.
             GlobalDatas.m_listdata.m_force[slotNo][f].CharNumber = "0";

         }

     }
     /// <summary>
     /// Returns true when slot slotNo has a ship ID other than "0". If the stored ship ID is not
     /// found in the user's ship save data, the ID is first overwritten with "0", so calling this
     /// also repairs the record.
     /// </summary>
     bool forceCheck(int slotNo)
     {
         ShipData Ship_strage = GlobalDatas.m_userdata.searchItemIDShipSaveData(GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber);
         // Keeps the stored ID when the lookup succeeds; otherwise writes "0", and the check below
         // then returns false.
         GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber = (Ship_strage == null)
                                          ? "0"
                                          : GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber;


         return (GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber != "0")
             ? true
             : false;
     }
     //スロットに何も入ってなかったら
     void ButtonColor(float color)
     {
         // Applies the given colour to the button and label of each slot forceCheck reports as
         // empty; each call also runs forceCheck's repair on every slot.
         for (int i = 0; i < list_num; i++)
         {

             //とある報酬でで使ったらからのデータを使った時が起きたんで空のスロットでもタップ判定が作動するように
             if (forceCheck(i) == false)
             {
                 ls_button[i].setColor(color, color, color, color);
                 ls_button_text[i].setColor(color, color, color, color);

             }
         }
     }

     //保存時刻のエラー直し
     void timeTextCheck()
     {
         //ここに入った時は全部保存状態じゃなかったら
         for (int x = 0; x < list_num; x++)
         {
             // Only slots whose time converts to the epoch get the dashed text; all others keep
             // their formatted date from the constructor.
             if (LocalSaveData.GetDateTime(LocalSaveData.local_save_time[x]) == LocalSaveData.UnixEpoch)
             {
                 text[x] = "----/--/-- --:--:--";
             }
         }
     }



    //---IRes2Dフレーム関連
     public void frame_draw(IRes.Math.Vector3 scroll)
     {
         // Draws all six rows every frame; the scroll argument is not used, so rows are positioned
         // only through their parent chain.
         totalDraw(0, list_num);
     }
     /// <summary>
     /// Draws rows listStart up to but not including listEnd, back to front: texts, tile, ship
     /// block, button, member grid, then the blink and the grey overlay.
     /// </summary>
     void totalDraw(int listStart, int listEnd)
     {
         for (int a = listStart; a < listEnd; a++)
         {
             // Re-run each row so a date reset by a deletion shows dashes; it loops over all
             // slots, not only slot a.
             timeTextCheck();

             // Date text sits 125 below the row anchor, so slot 0 at y 10 draws at 135 and slot 5
             // at y 960 draws at 1085.
             IRes2DManager.drawText("保存日時 " + text[a], 10, ship_info[a].pos.y + 125, 0, Color.white, 9, 9, TextAnchor.UpperLeft);
             IRes2DManager.drawText(deleteText[a], 40, ship_info[a].pos.y + 30, 0, Color.white, 9, 9, TextAnchor.UpperLeft);
             tile[a].draw();

             ship_texture[a].draw();
             ship_char_texture[a].draw();
             ship_sub1_texture[a].draw();
             ship_sub2_texture[a].draw();
             ship_sub3_texture[a].draw();


             // The button is drawn after the thumbnails, so it appears over them where they
             // overlap.
             ls_button[a].draw();
             ls_button_text[a].draw();

             for (int i = 0; i < list_num; i++)
             {


                 unit_texture[a][i].draw();
                 char_texture[a][i].draw();
             }

             // The blink is drawn only for the slot tapped in frame_main, until _updateNomralAnime
             // clears its flag.
             if (ls_button_flg[a])
             {
                 ls_button_effect[a].draw();
             }
             // The grey overlay marks only slots that strageCheck wiped and gave a message;
             // deleteTextClear empties it for all others.
             if (deleteText[a] != string.Empty)
             {
                 text_base[a].draw();
             }

         }
     }


    //バトル開始押してから画面移動するまで
     public override void _updateNomralAnime()
     {
         // Runs while _isNormalAnime is true. The first slot whose blink effect ends is reset,
         // unflagged, stored as index and starts the return animation that leads to endFunc.
         for (int a = 0; a < list_num; a++)
         {
             if (ls_button_flg[a])
             {
                 ls_button_effect[a].main(null);
                 // The effect is reset before the flag is cleared so a later tap on the same slot
                 // replays it from the start.
                 if (ls_button_effect[a].isEnd())
                 {
                     ls_button_effect[a].reset();
                     ls_button_flg[a] = false;
                     // This is the only place index is set; endFunc passes it to the callback.
                     index = a;
                     _returnAnimeStartFunc();
                 }
             }
         }
     }

     public override string getGuidanceText()
     {
         // Guidance text explains that slots store formations, that units used elsewhere are taken
         // out of slots (the whole slot for a ship), and that a long press deletes a slot.
         return "編成したGroupをスロットに保存します。(スロットに保存されただけのものは編成扱いになりません。スロットに保存中のユニットを売却や強化に使用した場合スロットから外されます。戦艦の場合そのスロットは削除されます。)      ボタン長押しでスロットを削除します。";
     }
     /// <summary>
     /// Maps a slot number to its letter for the deletion message, via the SlotState values.
     /// </summary>
     string SlotType(int slotType)
     {
         switch (slotType)
         {
             case (int)SlotState.SlotA:
                 return "A";

             case (int)SlotState.SlotB:
                 return "B";

             case (int)SlotState.SlotC:
                 return "C";

             case (int)SlotState.SlotD:
                 return "D";

             case (int)SlotState.SlotE:
                 return "E";

             case (int)SlotState.SlotF:
                 return "F";

             // An unmatched number gives null, which string concatenation in strageCheck treats as
             // an empty string.
             default:
                 return null;
         }

     }
     //戦艦未所持の時に保存情報を強制削除する
     void strageCheck(int type)
     {
         // The original ship ID is kept, because the next lines may overwrite it with "0" and the
         // wipe decision needs to know whether a ship had been stored.
         string f = GlobalDatas.m_listdata.m_force[type][6].UnitNumber;

         ShipData Ship_strage = GlobalDatas.m_userdata.searchItemIDShipSaveData(GlobalDatas.m_listdata.m_force[type][6].UnitNumber);
         GlobalDatas.m_listdata.m_force[type][6].UnitNumber = (Ship_strage == null)
                                          ? "0"
                                          : GlobalDatas.m_listdata.m_force[type][6].UnitNumber;
        // Status check with first argument 2 on the (possibly zeroed) ship ID; when it returns
        // true, the slot is wiped even if the ship was found.
        bool deckCheck=GameParameter.isItemStatus(2, GlobalDatas.m_listdata.m_force[type][6].UnitNumber);

         //スロット保存されているのに戦艦を所有していない場合
         if ((Ship_strage == null && f != "0") || deckCheck == true)
         {
             // Wipe path: every record of the slot, ship included, gets "0" for unit, op and
             // character IDs.
             for (int i = 0; i < GlobalDatas.m_listdata.m_force[type].Length; i++)
             {
                 GlobalDatas.m_listdata.m_force[type][i].UnitNumber = "0";
                 GlobalDatas.m_listdata.m_force[type][i].OpNumber = "0";
                 GlobalDatas.m_listdata.m_force[type][i].CharNumber = "0";

             }
             // Zero save time makes the date show dashes once timeTextCheck runs.
             LocalSaveData.local_save_time[type] = 0;

             // Stores a message naming the slot letter, saying the ship is no longer owned and the
             // slot data was deleted; totalDraw shows it over a grey overlay.
             deleteText[type] ="強化・売却等により母艦を所有していません。\nスロット" + SlotType(type) +" のデータを削除しました。。";
         }
         else
         {
             deleteTextClear(type);
         }
         //強制削除した部分だけ保存させる
         timeTextCheck();
         // Saves after every slot check, so the constructor writes the save file once per slot
         // even when nothing was wiped.
         LocalSaveData.list_save_file();

     }
     //削除文章を空にする
     void deleteTextClear(int type)
     {
             // An empty message also stops totalDraw from drawing the grey overlay for this slot.
             deleteText[type] = string.Empty;


     }






}
