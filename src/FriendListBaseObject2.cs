/*
 * Builds and draws one row of a friend list: a 630 by 110 touch base, the friend's unit thumbnail,
 * name, id, last login, level and friend count, plus up to three action buttons chosen by the list
 * tag. createObject loads every row sprite except the thumbnail and the beginner mark from the
 * friend3 animation file and keeps only the buttons its tag needs, leaving the rest null. Each
 * frame the owner sets m_pos and calls the draw variant that matches the tag; draw_basic_inf
 * reruns upDate so every part follows m_pos. A button touch starts a button effect and sets
 * waitanime, which blocks further button touches until a draw call sees that effect end.
 */
using IRes;
using UnityEngine;


public class FriendListBaseObject2
{
    // 新規　フレンド
    public SpriteAnimeObject newflage;
    /// <summary>
    /// Beginner mark, created only when the friend's wakaba value is 1 and null otherwise; upDate
    /// and draw_basic_inf both check it for null.
    /// </summary>
    public SpriteAnimeObject wakaba_mark;

    // ボタンの基礎
    public IResTouchButton m_base = new IResTouchButton();
    // サムネイル;
    public ThumbnailObject m_thumbnailObj = new ThumbnailObject();
    //フレンド
    public ALVEDEX_FriendInfo m_friendData = new ALVEDEX_FriendInfo();
    // ボタン
    public IResTouchButton m_upbutton = new IResTouchButton();
    /// <summary>
    /// Lower button; only REPLY rows create it.
    /// </summary>
    public IResTouchButton m_dwonbutton = new IResTouchButton();
    /// <summary>
    /// Middle button; SRECHRESULT, APPLY and BLACKLIST rows create it.
    /// </summary>
    public IResTouchButton m_midbutton = new IResTouchButton();

    /// <summary>
    /// True from an accepted button touch until a draw call finds buttoneffect ended; while true
    /// the three button touch tests return false, but is_Base_TouchUp ignores it.
    /// </summary>
    public bool waitanime;

    /// <summary>
    /// Top-left screen position of the row; upDate offsets every part from it, e.g. the thumbnail
    /// sits at m_pos plus (20, 42).
    /// </summary>
    public Vector2 m_pos;
    /// <summary>
    /// Tag the row was built with; is_U_Button_TouchUP reads it to pick the effect sequence.
    /// </summary>
    public FirendListWindows.TAG m_tag;

    /// <summary>
    /// Touch effect currently playing, or null; replaced on each accepted button touch.
    /// </summary>
    public SpriteAnimeObject buttoneffect;

    //コンストラクタ
    public FriendListBaseObject2() {
        // サムネイル;
        m_thumbnailObj = new ThumbnailObject();
    }

    /// <summary>
    /// Button sprites come from friend3 sequences chosen by tag: FREINDLIST uses 48 for the upper
    /// button plus 49 for the new flag, SRECHRESULT 8, APPLY 11 and BLACKLIST 12 for the middle
    /// button, and REPLY 9 upper and 10 lower. Any other tag yields a row with no buttons.
    /// </summary>
    public static FriendListBaseObject2 createObject(ALVEDEX_FriendInfo friendata, FirendListWindows.TAG tag) {
        FriendListBaseObject2 obj = new FriendListBaseObject2();
        // The constructor made button objects; clearing them means only the buttons this tag
        // creates below exist, so upDate's null checks skip the rest. The touch tests and draw
        // variants have no such checks, so they must only be used for buttons the row's tag
        // creates.
        obj.m_midbutton = obj.m_upbutton = obj.m_dwonbutton = null;
        obj.m_tag = tag;

        obj.m_friendData = friendata;
        // サムネイル;
        if (obj.m_friendData.user_id != 0) {
            obj.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(obj.m_friendData.leader_id));
            obj.m_thumbnailObj.setImageSize(60, 60);
        }

        // 基礎
        SpriteAnimeObject sp = new SpriteAnimeObject();
        sp.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
        sp.ChangeSeq(3);
        obj.m_base = new IResTouchButton();
        obj.m_base.Width = 630;
        obj.m_base.Height = 110;

        // Touched and untouched frames are both sequence 3, so the base does not change look when
        // pressed.
        obj.m_base.noTouchIndex = obj.m_base.onTouchIndex = 3;
        obj.m_base.setSpriteAnime(sp);
        obj.m_base.Pos = new Vector3(0f, 0f, -1f);
        obj.m_base.m_touchSe = 1;

        SpriteAnimeObject fuda = null;
        SpriteAnimeObject fuda1 = null;
        SpriteAnimeObject fuda2 = null;
        // Only a wakaba value of exactly 1 creates the mark; it is placed at the origin here and
        // moved later by upDate.
        if (friendata.wakaba == 1) {
            obj.wakaba_mark = new SpriteAnimeObject();
            obj.wakaba_mark.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "beginner" }));
            obj.wakaba_mark.m_scale = Vector3.one;
            obj.wakaba_mark.ChangeSeq(1);
            obj.wakaba_mark.m_pos = new Vector3(0, 0, 0);
            obj.wakaba_mark.Update();
        }
        //ボタン
        short fudaID = 0;
        switch (tag) {
            case FirendListWindows.TAG.FREINDLIST:
                fudaID = 48;
                fuda1 = new SpriteAnimeObject();
                fuda1.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
                fuda1.ChangeSeq(fudaID);

                obj.newflage = new SpriteAnimeObject();
                obj.newflage.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
                obj.newflage.ChangeSeq(49);
                obj.newflage.m_scale = new Vector3(1, 1, 1);
                break;
            case FirendListWindows.TAG.SRECHRESULT:
                fudaID = 8;
                fuda = new SpriteAnimeObject();
                fuda.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
                fuda.ChangeSeq(fudaID);
                break;
            case FirendListWindows.TAG.REPLY:
                fudaID = 9;
                fuda1 = new SpriteAnimeObject();
                fuda1.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
                fuda1.ChangeSeq(fudaID);
                fuda2 = new SpriteAnimeObject();
                fuda2.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
                // The lower reply button uses the next sequence, 9 + 1 = 10.
                fuda2.ChangeSeq((short)(fudaID + 1));
                break;
            case FirendListWindows.TAG.APPLY:
                fudaID = 11;
                fuda = new SpriteAnimeObject();
                fuda.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
                fuda.ChangeSeq(fudaID);
                break;
            case FirendListWindows.TAG.BLACKLIST:
                fudaID = 12;
                fuda = new SpriteAnimeObject();
                fuda.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
                fuda.ChangeSeq(fudaID);
                break;
        }
        // Each non-null sprite becomes a 500 by 40 button whose touched and untouched frames are
        // the same sequence.
        if (fuda != null) {
            obj.m_midbutton = new IResTouchButton();
            obj.m_midbutton.setSpriteAnime(fuda);
            obj.m_midbutton.Width = 500;
            obj.m_midbutton.Height = 40;
            obj.m_midbutton.noTouchIndex = obj.m_midbutton.onTouchIndex = fudaID;
            obj.m_midbutton.m_touchSe = 1;
        }
        if (fuda1 != null) {
            obj.m_upbutton = new IResTouchButton();
            obj.m_upbutton.setSpriteAnime(fuda1);
            obj.m_upbutton.Width = 500;
            obj.m_upbutton.Height = 40;
            obj.m_upbutton.noTouchIndex = obj.m_upbutton.onTouchIndex = fudaID;
            obj.m_upbutton.m_touchSe = 1;
        }
        if (fuda2 != null) {
            obj.m_dwonbutton = new IResTouchButton();
            obj.m_dwonbutton.setSpriteAnime(fuda2);
            obj.m_dwonbutton.Width = 500;
            obj.m_dwonbutton.Height = 40;
            // For REPLY, the only tag that creates fuda2, this resolves to fudaID + 1 = 10,
            // matching the sprite's sequence.
            obj.m_dwonbutton.noTouchIndex = obj.m_dwonbutton.onTouchIndex = (short)((tag == FirendListWindows.TAG.FREINDLIST) ? 6 : fudaID + 1);
            obj.m_dwonbutton.m_touchSe = 1;
        }
        return obj;
    }

    /// <summary>
    /// Recomputes every part's position from m_pos: buttons at x + 500 with y + 13 (upper), + 54
    /// (middle) or + 62 (lower), and the beginner mark at (15, 15) from the corner. Example: m_pos
    /// (10, 200) puts the middle button at (510, 254).
    /// </summary>
    public void upDate() {
        this.m_base.Pos = new Vector3(this.m_pos.x, this.m_pos.y);

        this.m_thumbnailObj.m_pos = new Vector2(this.m_pos.x + 20, m_pos.y + 42);

        if (this.m_upbutton != null) {
            this.m_upbutton.Pos = new Vector3(this.m_pos.x + 500, m_pos.y + 13);
        }
        if (this.m_midbutton != null) {
            this.m_midbutton.Pos = new Vector3(this.m_pos.x + 500, m_pos.y + 54);
        }
        if (this.m_dwonbutton != null) {
            this.m_dwonbutton.Pos = new Vector3(this.m_pos.x + 500, m_pos.y + 62);
        }
        if (wakaba_mark != null) {
            wakaba_mark.m_pos = new Vector3(this.m_pos.x + 15, m_pos.y + 15);
        }
    }

    /// <summary>
    /// Tests a release on the whole row; unlike the button tests it does not check waitanime.
    /// </summary>
    public bool is_Base_TouchUp(IResInput input) {
        return this.m_base.isTouchUp(input);
    }

    /// <summary>
    /// Returns true once per accepted release on the upper button and starts an effect at that
    /// button's position, using sequence 36 when m_tag has the value 0 and 17 otherwise. Further
    /// button touches are refused until a draw call finds the effect ended.
    /// </summary>
    public bool is_U_Button_TouchUP(IResInput input) {
        if (waitanime) {
            return false;
        }
        if (this.m_upbutton.isTouchUp(input)) {
            waitanime = true;
            buttoneffect = new SpriteAnimeObject();
            buttoneffect.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
            buttoneffect.ChangeSeq((short)(m_tag == 0 ? 36 : 17));
            buttoneffect.m_speed = GameParameter.button_effect_speed;
            buttoneffect.m_scale = new Vector3(1, 1, 1);
            buttoneffect.m_pos = this.m_upbutton.Pos;
            buttoneffect.Update();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same as the upper button test, for the middle button, always with effect sequence 17.
    /// </summary>
    public bool is_M_Button_TouchUP(IResInput input) {
        if (waitanime) {
            return false;
        }
        if (this.m_midbutton.isTouchUp(input)) {
            waitanime = true;
            buttoneffect = new SpriteAnimeObject();
            buttoneffect.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
            buttoneffect.ChangeSeq(17);
            buttoneffect.m_speed = GameParameter.button_effect_speed;
            buttoneffect.m_scale = new Vector3(1, 1, 1);
            buttoneffect.m_pos = this.m_midbutton.Pos;
            buttoneffect.Update();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same as the upper button test, for the lower button, also with effect sequence 17.
    /// </summary>
    public bool is_D_Button_TouchUP(IResInput input) {
        if (waitanime) {
            return false;
        }
        if (this.m_dwonbutton.isTouchUp(input)) {
            waitanime = true;
            buttoneffect = new SpriteAnimeObject();
            buttoneffect.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", new object[] { GameResourcesRoot.MENU_PATH, "friend3" }));
            buttoneffect.ChangeSeq(17);
            buttoneffect.m_speed = GameParameter.button_effect_speed;
            buttoneffect.m_scale = new Vector3(1, 1, 1);
            buttoneffect.m_pos = this.m_dwonbutton.Pos;
            buttoneffect.Update();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Draw path for FREINDLIST rows: the shared row content, the upper button, then the new flag 5
    /// units above that button when has_board_update is 1.
    /// </summary>
    public void draw() {

        draw_basic_inf();
        this.m_upbutton.draw();

        if (m_friendData.has_board_update == 1 &&  newflage != null) {
            newflage.m_pos = m_upbutton.Pos + new Vector3(0, -5);
            newflage.Update();
            newflage.Draw();
        }

        // A finished effect is dropped and waitanime cleared; otherwise the effect is advanced and
        // drawn over the buttons.
        if (buttoneffect != null) {
            if (buttoneffect.isEnd()) {
                waitanime = false;
                buttoneffect = null;
            }//end
            else {
                buttoneffect.Update();
                buttoneffect.Draw();
            }
        }

    }

    /// <summary>
    /// Draw path for SRECHRESULT rows, which have only the middle button.
    /// </summary>
    public void draw_serchresult() {
        draw_basic_inf();
        this.m_midbutton.draw();
        if (buttoneffect != null) {
            if (buttoneffect.isEnd()) {
                waitanime = false;
                buttoneffect = null;
            }//end
            else {
                buttoneffect.Update();
                buttoneffect.Draw();
            }
        }
    }

    /// <summary>
    /// Draw path for REPLY rows, which have the upper and lower buttons.
    /// </summary>
    public void draw_REPLY() {
        draw_basic_inf();
        this.m_upbutton.draw();
        this.m_dwonbutton.draw();
        if (buttoneffect != null) {
            if (buttoneffect.isEnd()) {
                waitanime = false;
                buttoneffect = null;
            }//end
            else {
                buttoneffect.Update();
                buttoneffect.Draw();
            }
        }
    }

    /// <summary>
    /// Draw path for APPLY rows, which have only the middle button.
    /// </summary>
    public void draw_APPLY() {
        draw_basic_inf();
        this.m_midbutton.draw();
        if (buttoneffect != null) {
            if (buttoneffect.isEnd()) {
                waitanime = false;
                buttoneffect = null;
            }//end
            else {
                buttoneffect.Update();
                buttoneffect.Draw();
            }
        }
    }

    /// <summary>
    /// Draw path for BLACKLIST rows, which have only the middle button.
    /// </summary>
    public void draw_black() {
        draw_basic_inf();
        this.m_midbutton.draw();
        if (buttoneffect != null) {
            if (buttoneffect.isEnd()) {
                waitanime = false;
                buttoneffect = null;
            }//end
            else {
                buttoneffect.Update();
                buttoneffect.Draw();
            }
        }
    }

    /// <summary>
    /// Draws what every row shares, after upDate so positions follow m_pos. The name's drawn width
    /// comes from getStringSafeSize_Width with font 12 and limit 170; the last login text uses font
    /// 10 and limit 283.
    /// </summary>
    public void draw_basic_inf() {

        this.upDate();

        this.m_base.draw();
        this.m_thumbnailObj.draw();

        float size = IRes2DManager.getStringSafeSize_Width(m_friendData.name, 12, 170.0f);
        IRes2DManager.drawText(this.m_friendData.name, this.m_pos.x + 112, this.m_pos.y + 11, 0, Color.white, size, 12, TextAnchor.UpperLeft);
        IRes2DManager.drawText(this.m_friendData.user_id.ToString(), this.m_pos.x + 325, this.m_pos.y + 11, 0, Color.white, 12, 12, TextAnchor.UpperLeft);
        size = IRes2DManager.getStringSafeSize_Width(this.m_friendData.end_login_time, 10, 283);
        IRes2DManager.drawText(this.m_friendData.end_login_time, this.m_pos.x + 205, this.m_pos.y + 47, 0, Color.white, size, 10, TextAnchor.UpperLeft);
        // Two centered values on y + 75: i = 0 draws the level at x + 250, i = 1 draws
        // friend_num/friend_max at x + 450, e.g. "12/50".
        for (int i = 0; i < 2; i++) {
            IRes2DManager.drawText(((i == 0) ? this.m_friendData.level.ToString() : (this.m_friendData.friend_num + "/" + this.m_friendData.friend_max)), this.m_pos.x + 250 + i * 200, this.m_pos.y + 75, 0, Color.white, 12, 12, TextAnchor.UpperCenter);
        }
        if (buttoneffect != null) {
            if (buttoneffect.isEnd()) {
                waitanime = false;
                buttoneffect = null;
            }//end
            else {
                buttoneffect.Update();
                buttoneffect.Draw();
            }
        }
        // The beginner mark is drawn last, over the row's other content.
        if (this.wakaba_mark != null) {
            wakaba_mark.Update();
            wakaba_mark.Draw();
        }
    }
}
