/*
 * Shows a popup where the player picks which operator appears on the base top screen, then sends
 * the choice to the server and stores it locally. _init builds the popup and a scrollable list
 * frame, and setframe fills two parallel lists: operator entries and their touch buttons, one
 * column per entry. _main watches the decide button, plays a button effect, then onclick asks for
 * confirmation before OperatorSetting queues the network threads. The list callbacks track the
 * selected column in m_index, which draw, onclick and the success handler all read. When the
 * player owns a card matching any operator, column 0 becomes a special slot that leads to a
 * character list instead of being selectable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OperatorListPopup : GGeneObjectInterface
{
    /// <summary>
    /// One selectable column in the list; every construction in this class passes 0 for the card
    /// id.
    /// </summary>
    private struct OperatorListData
    {
        public short m_id;

        public string m_name;

        public int m_cardId;

        public OperatorListData(short id, string name, int cardId = 0)
        {
            this.m_id = id;
            this.m_name = name;
            this.m_cardId = cardId;
        }
    }

    /// <summary>
    /// Holds the sprites, buttons and texts built in setObj; sprites[5] is the selection cursor and
    /// buttons[0] is the decide button.
    /// </summary>
    private GGenePopObject popup;

    private SpriteAnimeObject tempsb = new SpriteAnimeObject();

    private GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();

    private GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();

    private List<GGenePopObject.PopupButton> ButtonObj;

    private List<GGenePopObject.PopupSprite> SpriteObj;

    private List<GGenePopObject.PopTextInf> TextObj;

    /// <summary>
    /// Effect played over the decide button; onclick runs only after it reaches its end.
    /// </summary>
    private SpriteAnimeObject buttoneffect;

    /// <summary>
    /// Set together with waitanime on a decide tap; cleared once the effect ends so onclick fires
    /// exactly once per tap.
    /// </summary>
    private bool button_kettei_flage;

    private bool waitanime;

    private List<OperatorListPopup.OperatorListData> m_operatorList = new List<OperatorListPopup.OperatorListData>();

    /// <summary>
    /// Kept in step with m_operatorList: button i belongs to entry i, so a column index works in
    /// both lists.
    /// </summary>
    private List<IResTouchButton> m_dataListButton = new List<IResTouchButton>();

    private IResTouchButton m_listbutton = new IResTouchButton();

    private int m_configureIndex = -1;

    /// <summary>
    /// True when setframe added the special first column, which makes index 0 open a character list
    /// rather than be chosen.
    /// </summary>
    private bool m_secret;

    /// <summary>
    /// Non-null while the column-0 transition animation plays; _main ignores other input until it
    /// ends.
    /// </summary>
    private SpriteAnimeObject m_listanim;

    /// <summary>
    /// Selected column; it starts at 0, so the first column is preselected when the popup opens.
    /// </summary>
    private int m_index;

    private static MenuScene.addCallback ckk;

    /// <summary>
    /// When non-empty, replaces the default guidance text during the confirmation dialogs.
    /// </summary>
    private string extratext = string.Empty;

    public OperatorListPopup()
    {
    }

    public override void _init()
    {
        // The popup must exist before setObj, which writes its list frame, sprites, buttons and
        // texts.
        this.popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f, null, null, null, null, null);
        this.setObj();
    }

    public override void _main(IResInput input)
    {
        // The column-0 animation takes priority: no decide handling and no popup input run until
        // it has finished, and then the overlapping character list object is added to the menu
        // scene.
        if (this.m_listanim != null)
        {
            if (this.m_listanim.isEnd())
            {
                this.m_listanim = null;
                ForceListObject_overlap group = new ForceListObject_overlap(MenuScene.m_instance, 0, 1, 0, 0, 0, 6, -1, -1, 0, null, false, false);
                MenuScene.m_instance.addGGeneObject(group);
            }
            return;
        }
        // The second half of a decide tap: once the effect started below has ended, the flags
        // reset and the confirmation flow starts.
        if (this.button_kettei_flage && this.buttoneffect.isEnd())
        {
            this.button_kettei_flage = false;
            this.waitanime = false;
            this.buttoneffect = null;
            this.onclick();
            return;
        }
        // waitanime blocks a second tap from restarting the effect while it is still playing.
        if (this.popup.buttons[0].button.isTouchUp(input) && !this.waitanime)
        {
            this.button_kettei_flage = true;
            this.waitanime = true;
            this.buttoneffect = new SpriteAnimeObject();
            this.buttoneffect.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
            this.buttoneffect.ChangeSeq(4);
            this.buttoneffect.m_speed = GameParameter.button_effect_speed;
            this.buttoneffect.m_pos = this.popup.buttons[0].button.Pos;
            this.buttoneffect.m_scale = new Vector3(1f, 1f, 1f);
            this.buttoneffect.Update();
        }
        this.popup.main(input);
    }

    public override void draw()
    {
        // Text is refreshed every frame from m_index, so changing the selection in the list
        // updates the name without further calls.
        this.popup.draw();
        if (this.m_operatorList.Count != 0)
        {
            if (this.m_operatorList[this.m_index].m_name == null)
            {
                return;
            }
            float num = 0f;
            // The measured width of the selected name sets the horizontal scale of both text
            // layers, so long and short names are sized by the same rule.
            num = IRes2DManager.getStringSafeSize_Width(this.m_operatorList[this.m_index].m_name, 10f, 260f);
            // Both layers get the same string; the black one at x 384 and the white one at x 386
            // give a 2-pixel offset shadow.
            this.popup.texts[0].text = ((this.m_index == -1) ? "???" : this.m_operatorList[this.m_index].m_name);
            this.popup.texts[1].text = ((this.m_index == -1) ? "???" : this.m_operatorList[this.m_index].m_name);
            this.popup.texts[0].sx = num;
            this.popup.texts[1].sx = num;
        }
        else
        {
            // With an empty list, the name of operator info 1 is shown instead.
            DataBaseOperator.OperatorInfo info = DataBaseOperator.getInfo(1);
            float num2 = IRes2DManager.getStringSafeSize_Width(info.Name, 10f, 260f);
            this.popup.texts[0].text = info.Name;
            this.popup.texts[1].text = info.Name;
            this.popup.texts[0].sx = num2;
            this.popup.texts[1].sx = num2;
        }
        if (this.buttoneffect != null)
        {
            // The effect is advanced here in draw, which is why _main can poll isEnd on it.
            this.buttoneffect.Update();
            this.buttoneffect.Draw();
        }
    }

    public override void _startAnimeStartFunc()
    {
        this.popup.startPopUP();
        base._startAnimeStartFunc();
    }

    public override void _returnAnimeStartFunc()
    {
        // The end callback makes the base return-end handling run only after the popup's slide-out
        // finishes.
        this.popup.setEndMode(new GGenePopObject.CALLBACK(delegate
        {
            this._returnAnimeEndFunc();
        }));
        base._returnAnimeStartFunc();
    }

    public override void _addSceneAnimeStartFunc()
    {
        // Adding a scene on top clears the callback, so the return-end handling does not run in
        // that case.
        this.popup.setEndMode(null);
        base._addSceneAnimeStartFunc();
    }

    public override bool _isInOutAnimetionEnd()
    {
        return this.popup.isInOutEnd();
    }

    public override string getGuidanceText()
    {
        if (!string.IsNullOrEmpty(this.extratext))
        {
            return this.extratext;
        }
        return "拠点トップに表示されるオペレーターの変更が行えます。変更したいオペレーターを選び[決定]を選択してください。";
    }

    public override void endFunc()
    {
        base.endFunc();
    }

    public override int getDrawState()
    {
        return 0;
    }

    private void setObj()
    {
        // The sprites are added in a fixed order and later read by index; index 3 shows the
        // current operator and index 5 is the list cursor.
        this.ButtonObj = new List<GGenePopObject.PopupButton>();
        this.SpriteObj = new List<GGenePopObject.PopupSprite>();
        this.TextObj = new List<GGenePopObject.PopTextInf>();
        this.popup.m_listFrame = new IResWindowFrame();
        // The list frame draws and updates through list_drawMain and list_callMain, so the column
        // buttons live inside the scrollable frame.
        this.popup.m_listFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.list_callMain), new IResCallBackObject.DrawCallBack(this.list_drawMain)));
        this.popup.m_listFrame.m_pos = new IRes.Math.Vector3(210f, 60f, 0f);
        this.popup.m_listFrame.WidthMax = 480f;
        this.popup.m_listFrame.HeightMax = 330f;
        this.popup.m_listFrame.Width = 480f;
        this.popup.m_listFrame.Height = 330f;
        this.popup.m_listFrame.drawScrollBerWidth = false;
        this.popup.m_listFrame.drawScrollBerHeight = false;
        this.popup.m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
        this.tempsb = new SpriteAnimeObject();
        this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
        this.tempsb.ChangeSeq(0);
        this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
        this.tempsb.m_pos = new Vector3(0f, 0f, 0f);
        this.tempsb.Update();
        this.temppopupsprite = new GGenePopObject.PopupSprite();
        this.temppopupsprite.sprites = this.tempsb;
        this.temppopupsprite.isInForm = false;
        this.SpriteObj.Add(this.temppopupsprite);
        this.tempsb = new SpriteAnimeObject();
        this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
        this.tempsb.ChangeSeq(2);
        this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
        this.tempsb.m_pos = new Vector3(40f, 20f, 0f);
        this.tempsb.Update();
        this.temppopupsprite = new GGenePopObject.PopupSprite();
        this.temppopupsprite.sprites = this.tempsb;
        this.temppopupsprite.isInForm = false;
        this.SpriteObj.Add(this.temppopupsprite);
        this.tempsb = new SpriteAnimeObject();
        this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
        this.tempsb.ChangeSeq(1);
        this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
        this.tempsb.m_pos = new Vector3(240f, 20f, 0f);
        this.tempsb.Update();
        this.temppopupsprite = new GGenePopObject.PopupSprite();
        this.temppopupsprite.sprites = this.tempsb;
        this.temppopupsprite.isInForm = false;
        this.SpriteObj.Add(this.temppopupsprite);
        this.tempsb = new SpriteAnimeObject();
        this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
        // Operator sequences start at 9, so operator 3 uses sequence 12; setframe uses the same
        // mapping for its columns.
        this.tempsb.ChangeSeq((short)(9 + LocalSaveData.getOperator()));
        this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
        this.tempsb.m_pos = new Vector3(60f, 70f, 0f);
        this.tempsb.Update();
        this.temppopupsprite = new GGenePopObject.PopupSprite();
        this.temppopupsprite.sprites = this.tempsb;
        this.temppopupsprite.isInForm = false;
        this.SpriteObj.Add(this.temppopupsprite);
        this.tempsb = new SpriteAnimeObject();
        this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
        this.tempsb.ChangeSeq(8);
        this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
        this.tempsb.m_pos = new Vector3(60f, 70f, 0f);
        this.tempsb.Update();
        this.temppopupsprite = new GGenePopObject.PopupSprite();
        this.temppopupsprite.sprites = this.tempsb;
        this.temppopupsprite.isInForm = false;
        this.SpriteObj.Add(this.temppopupsprite);
        this.tempsb = new SpriteAnimeObject();
        this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
        this.tempsb.ChangeSeq(5);
        this.tempsb.m_scale = new Vector3(1f, 1f, 1f);
        this.tempsb.m_pos = new Vector3(5f, 10f, 0f);
        this.tempsb.Update();
        this.temppopupsprite = new GGenePopObject.PopupSprite();
        this.temppopupsprite.sprites = this.tempsb;
        // The cursor is the only sprite flagged as in the form; list_drawMain moves and draws it.
        this.temppopupsprite.isInForm = true;
        this.SpriteObj.Add(this.temppopupsprite);
        this.tempsb = new SpriteAnimeObject();
        this.tempsb.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
        this.tempsb.ChangeSeq(3);
        this.tempbutton = new GGenePopObject.PopupButton();
        // This button becomes buttons[0], the one _main tests for decide taps.
        this.tempbutton.button.setSpriteAnime(this.tempsb, 0f, 0f, false, false);
        this.tempbutton.button.Width = 90f;
        this.tempbutton.button.Height = 40f;
        this.tempbutton.button.Pos = new Vector3(550f, 388f, 0f);
        this.tempbutton.button.noTouchIndex = 3;
        this.tempbutton.button.onTouchIndex = 3;
        this.tempbutton.button.m_touchSe = 4;
        this.tempbutton.isInForm = false;
        this.ButtonObj.Add(this.tempbutton);
        // setframe must run after all six sprites are in SpriteObj because it sets the sequence of
        // SpriteObj[5].
        this.setframe();
        this.TextObj.Add(new GGenePopObject.PopTextInf(string.Empty, new Vector3(384f, 40f, 0f), new Color(0f, 0f, 0f), 10f, 10f, TextAnchor.MiddleCenter, false));
        this.TextObj.Add(new GGenePopObject.PopTextInf(string.Empty, new Vector3(386f, 40f, 0f), new Color(1f, 1f, 1f), 10f, 10f, TextAnchor.MiddleCenter, false));
        // Hit area over the lower part of the first column; list_callMain tests it only while
        // column 0 is the special slot and selected.
        this.m_listbutton.EnableTexture = true;
        this.m_listbutton.Height = 75f;
        this.m_listbutton.Width = 120f;
        this.m_listbutton.Pos = new Vector3(65f, 280f, 0f);
        this.m_listbutton.m_touchSe = 4;
        this.popup.sprites = this.SpriteObj;
        this.popup.buttons = this.ButtonObj;
        this.popup.texts = this.TextObj;
        this.popup.init();
    }

    /// <summary>
    /// Handles input inside the list frame: it starts the column-0 animation or updates m_index
    /// from a tapped column, then syncs the cursor look.
    /// </summary>
    public int list_callMain(IResInput input)
    {
        // A second tap on the special column, when it is already selected, starts the transition
        // animation; _main then opens the character list once it ends.
        if (this.m_secret && this.m_index == 0 && this.m_listbutton.isTouchUp(input))
        {
            this.m_listanim = new SpriteAnimeObject();
            this.m_listanim.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
            this.m_listanim.ChangeSeq(7);
            this.m_listanim.m_pos.Set(5f, 245f, 0f);
            return 0;
        }
        // With no tap this frame, m_index keeps its old value; otherwise the first tapped column
        // wins.
        int num = this.m_index;
        for (int i = 0; i < this.m_dataListButton.Count; i++)
        {
            if (this.m_dataListButton[i].isTouchUp(input))
            {
                num = i;
                break;
            }
        }
        this.m_index = num;
        for (int j = 0; j < this.m_dataListButton.Count; j++)
        {
            if (this.m_dataListButton[j].isTouchUp(input))
            {
                this.m_index = j;
                break;
            }
        }
        // The cursor uses sequence 6 on the special column and sequence 5 elsewhere; the checks
        // avoid restarting a sequence that is already playing.
        if (this.m_secret && this.m_index == 0)
        {
            if (this.popup.sprites[5].sprites.GetSeqIndex() != 6)
            {
                this.popup.sprites[5].sprites.ChangeSeq(6);
            }
        }
        else if (this.popup.sprites[5].sprites.GetSeqIndex() != 5)
        {
            this.popup.sprites[5].sprites.ChangeSeq(5);
        }
        return 0;
    }

    /// <summary>
    /// Draws every column button, then places the cursor over the selected column and the column-0
    /// animation on top.
    /// </summary>
    public void list_drawMain(IRes.Math.Vector3 scroll)
    {
        for (int i = 0; i < this.m_dataListButton.Count; i++)
        {
            this.m_dataListButton[i].draw();
        }
        // Columns are 130 pixels apart starting at x 5, so index 2 puts the cursor at x 265; the
        // position is only reset when it differs.
        if (this.popup.sprites[5].sprites.m_pos.x != (float)(5 + 130 * this.m_index))
        {
            this.popup.sprites[5].sprites.m_pos.Set((float)(5 + 130 * this.m_index), 10f, 0f);
        }
        this.popup.sprites[5].sprites.Update();
        // With no columns the cursor is advanced but not drawn.
        if (this.m_dataListButton.Count != 0)
        {
            this.popup.sprites[5].sprites.Draw();
        }
        if (this.m_listanim != null)
        {
            this.m_listanim.Update();
            this.m_listanim.Draw();
        }
    }

    /// <summary>
    /// Rebuilds both parallel lists: an optional special column first, then one column per unlocked
    /// operator other than the current one.
    /// </summary>
    private void setframe()
    {
        this.m_operatorList.Clear();
        this.m_dataListButton.Clear();
        // The special column exists only when some owned character card matches an operator.
        if (this.getLoacalCharactorData())
        {
            short num = 0;
            // With no saved character for the stored operator item id, the column is a placeholder
            // with id 999 and sequence 9.
            if (GlobalDatas.m_userdata.searchItemIDCharaSaveData(LocalSaveData.operator_itemid) == null)
            {
                OperatorListPopup.OperatorListData item = new OperatorListPopup.OperatorListData(999, "キャラクターリストへ", 0);
                this.m_operatorList.Add(item);
                // Sequence 9 is the same value the 9 + operator mapping gives for operator 0.
                num = 9;
            }
            else
            {
                // Otherwise the column shows the current operator, with sequence 9 + operator id.
                DataBaseOperator.OperatorInfo info = DataBaseOperator.getInfo((int)LocalSaveData.getOperator());
                OperatorListPopup.OperatorListData item2 = new OperatorListPopup.OperatorListData(info.ID, info.Name, 0);
                this.m_operatorList.Add(item2);
                num = (short)(9 + LocalSaveData.getOperator());
            }
            SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
            spriteAnimeObject.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
            spriteAnimeObject.ChangeSeq(num);
            IResTouchButton iResTouchButton = new IResTouchButton();
            iResTouchButton.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
            iResTouchButton.onTouchIndex = (iResTouchButton.noTouchIndex = num);
            iResTouchButton.Width = 120f;
            iResTouchButton.Height = 310f;
            iResTouchButton.Pos = new Vector3(5f, 10f, 0f);
            iResTouchButton.m_touchSe = 1;
            this.m_dataListButton.Add(iResTouchButton);
            this.m_secret = true;
        }
        // Operator ids 1 through InfoNum - 1 are checked; each must be within the colony level,
        // have card id 0 among its card ids, and not be the current operator. Sequence 10 + i
        // equals 9 + id, so id 4 (i = 3) uses sequence 13.
        for (int i = 0; i < DataBaseOperator.InfoNum() - 1; i++)
        {
            if (GlobalDatas.m_userdata.m_colonyLevel >= DataBaseOperator.getInfo(i + 1).Lv && DataBaseOperator.getInfo(i + 1).SearchCardID(0) && i + 1 != LocalSaveData.getOperator())
            {
                DataBaseOperator.OperatorInfo info2 = DataBaseOperator.getInfo(i + 1);
                OperatorListPopup.OperatorListData item3 = new OperatorListPopup.OperatorListData(info2.ID, info2.Name, 0);
                this.m_operatorList.Add(item3);
                SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
                spriteAnimeObject2.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "charasel2"));
                short num2 = (short)(10 + i);
                spriteAnimeObject2.ChangeSeq(num2);
                IResTouchButton iResTouchButton2 = new IResTouchButton();
                iResTouchButton2.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
                iResTouchButton2.onTouchIndex = (iResTouchButton2.noTouchIndex = num2);
                iResTouchButton2.Width = 120f;
                iResTouchButton2.Height = 310f;
                // Each column is placed after those already added, so skipped operators leave no
                // gap: a third column sits at x 265.
                iResTouchButton2.Pos = new Vector3((float)(5 + 130 * this.m_dataListButton.Count), 10f, 0f);
                iResTouchButton2.m_touchSe = 1;
                this.m_dataListButton.Add(iResTouchButton2);
            }
        }
        // Scroll width covers exactly the columns added, 5 + 130 per column; three columns give
        // 395.
        this.popup.m_listFrame.WidthMax = (float)(5 + this.m_dataListButton.Count * 130);
        // Finds the first entry whose id equals the stored operator; m_configureIndex stays -1 if
        // none matches.
        for (int j = 0; j < this.m_operatorList.Count; j++)
        {
            if (this.m_operatorList[j].m_id == LocalSaveData.getOperator())
            {
                this.m_configureIndex = j;
                break;
            }
        }
        // m_index is normally still 0 here, so the cursor starts in the special-column look
        // whenever that column was added.
        if (this.m_secret && this.m_index == 0)
        {
            this.SpriteObj[5].sprites.ChangeSeq(6);
        }
        else
        {
            this.SpriteObj[5].sprites.ChangeSeq(5);
        }
    }

    /// <summary>
    /// Returns true as soon as any owned character id matches a card id of any operator info, and
    /// false when either list is empty.
    /// </summary>
    public bool getLoacalCharactorData()
    {
        for (int i = 0; i < DataBaseOperator.m_operatorInfo.Count; i++)
        {
            for (int j = 0; j < GlobalDatas.m_userdata.m_chars.Count; j++)
            {
                if (DataBaseOperator.m_operatorInfo[i].SearchCardID(GlobalDatas.m_userdata.m_chars[j].id))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void onclick()
    {
        // Nothing happens for no selection, an empty list, the placeholder entry, or the special
        // column while it is active.
        if (this.m_index == -1)
        {
            return;
        }
        if (this.m_operatorList.Count == 0)
        {
            return;
        }
        if (this.m_operatorList[this.m_index].m_id == 999 && this.m_secret)
        {
            return;
        }
        if (this.m_index == 0 && this.m_secret)
        {
            return;
        }
        // Guidance changes while the yes/no dialog is up; choosing no clears it, choosing yes
        // starts the server update.
        this.extratext = "オペレーターを変更する場合は[決定]を、変更しない場合は[キャンセル]を選択してください。";
        IResFontSystem.IResStringData[] array = new IResFontSystem.IResStringData[1];
        array[0] = IResFontSystem.IResStringData.createObject("このオペレーターに設定しますがよろしいですか？", 1f, Color.white);
        CautionObjectYesNo.createAddObject(delegate
        {
            this.OperatorSetting();
        }, delegate
        {
            this.extratext = string.Empty;
        }, array);
    }

    public void OperatorSetting()
    {
        // The ticket thread is listed before the operator thread because the operator request
        // reads its ticket id from LocalSaveData.
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST, null, false, string.Empty),
            this.createLoadOperatorDataThread(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST)
        });
    }

    private NetworkThreadObject createLoadOperatorDataThread(bool dummy = true)
    {
        // The operator id is read when the thread is created, but the success handler reads
        // m_index again when the reply arrives.
        int id = this.m_operatorList[this.m_index].m_id;
        string operator_item_id = "0";
        return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.set_operator_id_Q
        {
            user_id = (int)GlobalDatas.m_userdata.m_userID,
            ticket_id = LocalSaveData.getTicketID(),
            operator_id = id,
            operator_item_id = operator_item_id
        }, MenuScene.m_instance.createSuccessCall(delegate (PrilaLio.GameConnect.GssProtocolBase r)
        {
            // A null reply leaves all saved data and the popup unchanged.
            if (r == null)
            {
                return;
            }
            PrilaLio.GameConnectProt.set_operator_id_R set_operator_id_R = (PrilaLio.GameConnectProt.set_operator_id_R)r;
            // After success the used ticket is dropped and the new operator is written to the save
            // file and the in-memory user data, with the item id reset to 0 in both.
            LocalSaveData.deleteTicketID();
            LocalSaveData.setOperator((byte)this.m_operatorList[this.m_index].m_id);
            LocalSaveData.operator_itemid = "0";
            LocalSaveData.save_file();
            GlobalDatas.m_userdata.m_operator_id = this.m_operatorList[this.m_index].m_id;
            GlobalDatas.m_userdata.m_operator_item_id = "0";
            this.extratext = "画面をタッチしてください。";
            IResFontSystem.IResStringData[] array = new IResFontSystem.IResStringData[1];
            array[0] = IResFontSystem.IResStringData.createObject("オペレーターを変更しました。", 1f, Color.white);
            // Closing the result dialog clears the guidance override and starts the popup's return
            // animation.
            CautionObjectOk.createAddObject(delegate
            {
                this.extratext = string.Empty;
                this._returnAnimeStartFunc();
            }, array);
        }), MenuScene.m_instance.createErrorCall(delegate
        {
        }), dummy, 200, 0, false, string.Empty);
    }
}
