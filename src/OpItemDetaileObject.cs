/*
 * Builds and draws one row of an option-part or item list: a 540x120 frame button, a thumbnail,
 * name and description text, and an optional 90x35 action button whose label and sprite sequence
 * come from the two parallel tables indexed by button type. One createObject overload fills the
 * row from an option-part id or list, the other from ItemData, and update later points an existing
 * row at another id and rebuilds or removes the action button according to a screen mode. Callers
 * set m_pos, call draw every frame, and poll the frame through isTouch/isTouchUp and the action
 * button through subisTouch/subisTouchUp or exec. exec or setButtoneffect starts a press
 * animation; draw advances it, and isTouchUpEnd notices its end and only then runs m_callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//利用させるオブジェクト
class OpItemDetaileObject
{
    /// <summary>
    /// Option part shown by the row; draw uses its presence to choose the option layout with the
    /// cost badge over the plain description.
    /// </summary>
    public OpObject m_opobj;
    /// <summary>
    /// Set only by the item factory; option rows leave it null.
    /// </summary>
    public ItemData m_itemData;
    public ThumbnailObject m_thumbnailObj;

    /// <summary>
    /// Frame covering the whole row; setActivityColor swaps its sprite sequence between 0 and 1 to
    /// mark the row active or inactive.
    /// </summary>
    public IResTouchButton m_framebutton;

    /// <summary>
    /// Action button. It is null when the row is built with buttonType 0, after update receives a
    /// non-positive id, or when an update mode strips it.
    /// </summary>
    IResTouchButton m_button;

    /// <summary>
    /// Press animation, non-null from exec or setButtoneffect until isTouchUpEnd sees it finish.
    /// </summary>
    SpriteAnimeObject m_touch_button_anim;
    int m_touch_button_save;

    public SpriteAnimeObject m_cost_anim;

    /// <summary>
    /// Top-left of the row; draw places every element at a fixed offset from it.
    /// </summary>
    public Vector3 m_pos;

    string m_path = String.Empty;
 
    string m_name = String.Empty;
    string m_description = String.Empty;

    /// <summary>
    /// -1 for the blank slot, 0 for a single option part, the list length for grouped parts, or the
    /// item quantity. exec ignores button releases while it is 0 or below.
    /// </summary>
    short m_num;
    short m_destruction;

    int m_type;
    /// <summary>
    /// Set by update for a non-positive id; draw then stops after the frame, thumbnail and button.
    /// </summary>
    bool m_blank = false;
    /// <summary>
    /// Sum of disposal values: one part's value, the whole list's total, or price times quantity
    /// for grouped items.
    /// </summary>
    public int m_capital;
    /// <summary>
    /// Filled only by update, from the option part's cost.
    /// </summary>
    int m_cost;

    /// <summary>
    /// Button label per button type 0 to 7; index 0 is empty because type 0 builds no button. A
    /// buttonType outside 0..7 throws IndexOutOfRangeException here and in ButtomTypeAnim.
    /// </summary>
    static string[] ButtomName = {String.Empty,"詳細","売却","装備","はずす","使用","NG","決定"};
    /// <summary>
    /// Sprite sequence per button type, kept index-aligned with ButtomName and used both for
    /// ChangeSeq and as the button's touch indices, e.g. type 5 shows sequence 3.
    /// </summary>
    static int[] ButtomTypeAnim = { 0, 2, 4, 7, 5, 3, 6, 8 };

    //コールバック
    public Callback m_callbacks = null;
    public delegate void Callback();

    /// <summary>
    /// Recorded by setActivityColor; isTouchUp reports 2 instead of 1 while it is true.
    /// </summary>
    bool m_activity = false;

    /// <summary>
    /// The option factory handles the OP_ values and the item factory the ITEM_ values; the value
    /// is stored in m_type as an int and drives the branches in draw and update.
    /// </summary>
    public
        enum DetaileType
    {
        OP_LIST,
        OP_DETAILE,
        ITEM_LIST,
        ITEM_DETAILE,
    };

    //OP
    public static OpItemDetaileObject createObject(DetaileType type, string item_id, List<OpObject> opobjlist, int buttonType, Callback call = null)
    {
        // Option-part row. item_id "0" gives a blank slot, a positive id loads that one part, and
        // any other number groups opobjlist. Returns null when the part cannot be created or the
        // list's first entry is null. A type outside OP_LIST/OP_DETAILE skips all data setup but
        // still gets the frame and button. long.Parse throws on a non-numeric id.
        OpItemDetaileObject opdobj = new OpItemDetaileObject();

        if (type == DetaileType.OP_LIST || type == DetaileType.OP_DETAILE)
        {
            opdobj.m_type = (int)type;
            // The comparison is on the string, so "00" is not caught here; it parses to 0 and
            // falls into the list branch.
            if (item_id == "0")
            {
                //０番目はブランクを表示する
                opdobj.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(0, false), false, 0);

                // -1 keeps exec from starting the press animation for the blank slot.
                opdobj.m_num = -1;
                opdobj.m_name = String.Empty;
                opdobj.m_description = String.Empty;
                opdobj.m_destruction = 0;
            }
            else if (long.Parse(item_id) > 0)
            {
                OpObject opobj = OpObject.createObject(item_id);
                if (opobj != null)
                {
                    // m_capital holds this one part's disposal value.
                    opdobj.m_capital = opobj.getDisposal();

                    // A non-null result means the part is found in a force. The thumbnail then
                    // shows the unit owning UnitNumber when a unit save record exists, otherwise
                    // the ship with that number, and is dimmed with the use icon.
                    ForceInfo forceinfo = GlobalDatas.m_userdata.forceSearchPart(opobj.getSeverItemID(), -1);
                    if (forceinfo != null)
                    {
                        int id = 0;

                        if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(forceinfo.UnitNumber) != null)
                        {
                            id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(forceinfo.UnitNumber).id;

                            opdobj.m_path = GameParameter.createUnitThumbnailPath(id, false); ;
                            opdobj.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(id, false), false, 0);
                        }
                        else
                        {
                            id = GlobalDatas.m_userdata.searchItemIDShipSaveData(forceinfo.UnitNumber).id;

                            opdobj.m_path = GameParameter.createShipThumbnailPath(id, false); ;
                            opdobj.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(id, false), true,2);
                        }

                        // The use icon and dimming mark a part already found in a force.
                        opdobj.m_thumbnailObj.addUseIcon();
                        opdobj.m_thumbnailObj.setDim(true);
                        // For a part found in a force, button types 2 and 7 lose their callback,
                        // so the button below is built greyed and inactive.
                        if (buttonType == 2) call = null;
                        if (buttonType == 7) call = null;
                    }
                    else
                    {
                        opdobj.m_path = GameParameter.createOptionPartThumbnailPath(opobj.getID(), false); ;
                        opdobj.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(opobj.getID(), false), false, 0);
                    }

                    opdobj.m_opobj = opobj;
                    opdobj.m_num = 0;
                    opdobj.m_name = opobj.getName();
                    opdobj.m_description = opobj.getDescription();
                    opdobj.m_destruction = opobj.getDestruction();

                    // FORCEINDEX 6 checks ship attachability, any other value checks unit
                    // attachability. A type 3 button for a part that cannot attach becomes type 6,
                    // the NG label, without a callback.
                    if (OPDeclaration.FORCEINDEX != 6)
                    {
                        if (!opobj.isAttachUnit() && buttonType == 3)
                        {
                            buttonType = 6;
                            call = null;
                        }
                    }
                    else
                    {
                        if (!opobj.isAttachShip() && buttonType == 3)
                        {
                            buttonType = 6;
                            call = null;
                        }
                    }

                    // Type 6 never keeps a callback, including when the caller passed 6 directly.
                    if (buttonType == 6)
                    {
                        call = null;
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Grouped branch: m_capital sums getDisposal over the whole list, e.g. three parts
                // worth 100 each give 300, and m_num becomes the list length.
                opdobj.m_capital = 0;
                for (int i = 0; i < opobjlist.Count; i++)
                {
                    opdobj.m_capital += (opobjlist[i].getDisposal());
                }

                // Only the first entry supplies the thumbnail, name and description; m_destruction
                // keeps its default 0 in this branch.
                if (opobjlist[0] != null)
                {
                    opdobj.m_path = GameParameter.createOptionPartThumbnailPath(opobjlist[0].getID(), false); ;
                    opdobj.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(opobjlist[0].getID(), false), false, 0);
                    opdobj.m_thumbnailObj.setDim(false);

                    if (GlobalDatas.m_userdata.forceCheck(opobjlist[0].getSeverItemID(), -1))
                    {

                    }

                    opdobj.m_opobj = opobjlist[0];
                    opdobj.m_num = (short)opobjlist.Count;
                    opdobj.m_name = opobjlist[0].getName();
                    opdobj.m_description = opobjlist[0].getDescription();
                }
                else
                {
                    return null;
                }
            }
        }

        // Stored after the branches above, so any nulling of call is what the row keeps.
        opdobj.m_callbacks = call;

        // The frame uses sequence 0 of the shared item animation file for both its touched and
        // untouched states.
        SpriteAnimeObject surfaceAnime = new SpriteAnimeObject();
        surfaceAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
        surfaceAnime.ChangeSeq(0);
        opdobj.m_framebutton = new IResTouchButton();
        opdobj.m_framebutton.setSpriteAnime(surfaceAnime, 0,0 ,false, false);
        opdobj.m_framebutton.Width = 540;
        opdobj.m_framebutton.Height = 120;
        opdobj.m_framebutton.Pos = new Vector3(0, 0, -1);
        opdobj.m_framebutton.noTouchIndex = opdobj.m_framebutton.onTouchIndex = 0;

        // With no action button, the cost badge animation is loaded instead. draw shows the cost
        // badge only for option rows that have m_opobj and m_cost_anim.
        if (buttonType == 0)
        {
            opdobj.m_button = null;
            opdobj.m_cost_anim = new SpriteAnimeObject();
            opdobj.m_cost_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
            opdobj.m_cost_anim.ChangeSeq(10);
        }
        else
        {
            // e.g. buttonType 3 loads sequence 7 with label index 3; both touch indices use the
            // same sequence, so pressing does not change the frame shown.
            SpriteAnimeObject OpDetailAnime = new SpriteAnimeObject();
            OpDetailAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
            OpDetailAnime.ChangeSeq((short)ButtomTypeAnim[buttonType]);
            opdobj.m_button = new IResTouchButton();
            opdobj.m_button.setSpriteAnime(OpDetailAnime, 0,0, false, false);
            opdobj.m_button.Text = ButtomName[buttonType];
            opdobj.m_button.Width = 90;
            opdobj.m_button.Height = 35;
            opdobj.m_button.Pos = new Vector3(0, 0, -1);
            opdobj.m_button.m_type = IResTouchButton.Type.Solid;
            opdobj.m_button.m_touchSe = (int)IResSoundManager.SE.OP_DETAILE;
            opdobj.m_button.noTouchIndex = opdobj.m_button.onTouchIndex = (short)ButtomTypeAnim[buttonType];

            // A button with no callback is made inactive and tinted dark grey (64,64,64) so it
            // reads as unavailable.
            if (call == null)
            {
                opdobj.m_button.m_active = false;
                opdobj.m_button.m_object.color.set(64, 64, 64, 255);
            }
        }

        return opdobj;

    }

    public static OpItemDetaileObject createObject(
        DetaileType type, int num, ItemData itemdata, int buttonType, Callback call = null)
    {
        // Item row. With num equal to 1 the capital is a single disposal price; otherwise it is
        // the price added once per unit of itemdata.m_num, e.g. price 50 and quantity 4 give 200.
        // Both branches take name and description from the item database by itemdata.id.
        OpItemDetaileObject opdobj = new OpItemDetaileObject();

        if (type == DetaileType.ITEM_LIST || type == DetaileType.ITEM_DETAILE)
        {
            opdobj.m_type = (int)type;
            if (num == 1)
            {
                opdobj.m_capital = DataBaseItem.searchIDInfo(itemdata.id).DisaposalPrice;
                opdobj.m_path = GameParameter.createItemThumbnailPath(itemdata.id);
                opdobj.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(itemdata.id), false, 0);
                opdobj.m_thumbnailObj.setDim(false);

                opdobj.m_itemData = itemdata;
                opdobj.m_num = (short)itemdata.m_num;
                opdobj.m_name = DataBaseItem.searchIDInfo(itemdata.id).Name;
                opdobj.m_description = DataBaseItem.searchIDInfo(itemdata.id).Description;
            }
            else
            {
                opdobj.m_capital = 0;
                for (int i = 0; i < itemdata.m_num; i++)
                {
                    opdobj.m_capital += DataBaseItem.searchIDInfo(itemdata.id).DisaposalPrice;
                }

                if (itemdata != null)
                {
                    opdobj.m_path = GameParameter.createItemThumbnailPath(itemdata.id);
                    opdobj.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(itemdata.id), false, 0);
                    opdobj.m_thumbnailObj.setDim(false);

                    opdobj.m_itemData = itemdata;
                    opdobj.m_num = (short)itemdata.m_num;
                    opdobj.m_name = DataBaseItem.searchIDInfo(itemdata.id).Name;
                    opdobj.m_description = DataBaseItem.searchIDInfo(itemdata.id).Description;
                }
                else
                {
                    return null;
                }
            }
        }

        SpriteAnimeObject surfaceAnime = new SpriteAnimeObject();
        surfaceAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
        surfaceAnime.ChangeSeq(0);
        opdobj.m_framebutton = new IResTouchButton();
        opdobj.m_framebutton.setSpriteAnime(surfaceAnime, 0, 0, false, false);
        opdobj.m_framebutton.Width = 540;
        opdobj.m_framebutton.Height = 120;
        opdobj.m_framebutton.Pos = new Vector3(0, 0, -1);
        opdobj.m_framebutton.noTouchIndex = opdobj.m_framebutton.onTouchIndex = 0;
        // Unlike the option factory, no cost badge is loaded, and the button stays active even
        // when call is null.
        if (buttonType == 0)
        {
            opdobj.m_button = null;
        }
        else
        {
            SpriteAnimeObject OpDetailAnime = new SpriteAnimeObject();
            OpDetailAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
            OpDetailAnime.ChangeSeq((short)ButtomTypeAnim[buttonType]);
            opdobj.m_button = new IResTouchButton();
            opdobj.m_button.setSpriteAnime(OpDetailAnime, 0, 0, false, false);
            opdobj.m_button.Text = ButtomName[buttonType];
            opdobj.m_button.Width = 90;
            opdobj.m_button.Height = 35;
            opdobj.m_button.Pos = new Vector3(0, 0, -1);
            opdobj.m_button.m_type = IResTouchButton.Type.Solid;
            opdobj.m_button.m_touchSe = (int)IResSoundManager.SE.OP_DETAILE;
            opdobj.m_button.noTouchIndex = opdobj.m_button.onTouchIndex = (short)ButtomTypeAnim[buttonType];
        }

        opdobj.m_callbacks = call;

        return opdobj;

    }


    /// <summary>
    /// Hit test of the whole row at the current touch position; false when there is no frame.
    /// </summary>
    public bool isTouch(IResInput input)
    {
        if (m_framebutton == null)
            return false;

        return (m_framebutton.isTouch(input.getTouchPos()));
    }

    /// <summary>
    /// Returns 0 when the frame was not released, 1 for a release on an inactive row and 2 for a
    /// release on an active row.
    /// </summary>
    public byte isTouchUp(IResInput input)
    {
        if (m_framebutton.isTouchUp(input))
        {
            if (m_activity)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        return 0;
    }

    /// <summary>
    /// Same hit test for the action button; false when the row has none.
    /// </summary>
    public bool subisTouch(IResInput input)
    {
        if (m_button == null)
            return false;

        return (m_button.isTouch(input.getTouchPos()));
    }

    public bool subisTouchUp(IResInput input)
    {

        if (m_button == null)
            return false;

        return (m_button.isTouchUp(input));
    }


    /// <summary>
    /// Runs the callback at once, without waiting for the press animation.
    /// </summary>
    public void execCallback()
    {
        if (m_callbacks != null)
        {
            m_callbacks();
        }
    }

    /// <summary>
    /// A release on the action button starts press animation sequence 9 at the button's position,
    /// which draw set on the previous frame. Rows with m_num at 0 or below get no animation, so
    /// their callback is never reached through isTouchUpEnd.
    /// </summary>
    public void exec(IResInput input)
    {
        if (m_button == null)
            return;

        if (m_button.isTouchUp(input))
        {
            if (m_num <= 0)
                return;

            m_touch_button_anim = new SpriteAnimeObject();
            m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
            m_touch_button_anim.ChangeSeq(9);
            m_touch_button_anim.m_pos.Set(m_button.Pos.x, m_button.Pos.y, 0);
        }
    }

    /// <summary>
    /// Starts the same animation without the touch or count checks, replacing any running one;
    /// m_button must be non-null.
    /// </summary>
    public void setButtoneffect()
    {
        m_touch_button_anim = new SpriteAnimeObject();
        m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
        m_touch_button_anim.ChangeSeq(9);
        m_touch_button_anim.m_pos.Set(m_button.Pos.x, m_button.Pos.y, 0);
    }

    //アニメーション終了等の確認
    public byte isTouchUpEnd()
    {
        // Returns 0 when no animation is running, 1 while it plays and 2 on the call that sees it
        // end. That call clears the animation and runs the callback, so it fires once and later
        // calls return 0. The animation advances only in draw, so draw must keep being called.
        if (m_touch_button_anim != null)
        {
            if (m_touch_button_anim.isEnd())
            {
                m_touch_button_anim = null;

                if (m_callbacks != null)
                {
                    m_callbacks();
                }
                return 2;
            }
            return 1;
        }

        return 0;
    }

    //Activity切り替え
    public void setActivityColor(bool activity)
    {
        // Sequence 1 is applied first and replaced by sequence 0 only when activity is true, so an
        // inactive row ends on 1 and an active row on 0; Update after each ChangeSeq applies the
        // change at once.
        m_framebutton.m_object.ChangeSeq(1);
        m_framebutton.m_object.Update();
        m_framebutton.onTouchIndex = m_framebutton.noTouchIndex = 1;

        if (activity)
        {
            m_framebutton.m_object.ChangeSeq(0);
            m_framebutton.m_object.Update();
            m_framebutton.onTouchIndex = m_framebutton.noTouchIndex = 0;
        }

        m_activity = activity;
    }

    //描画
    public void draw(bool thumbnailIcon = true)
    {
        // Layout relative to m_pos: thumbnail at +10,+10, name at +110,+10, action button at
        // +415,+55, description at +110,+55 and the item count at +430,+10.
        if (m_framebutton != null)
        {
            m_framebutton.Pos = new Vector3(m_pos.x, m_pos.y, m_pos.z);
            m_framebutton.draw();
        }

        //アイコン
        m_thumbnailObj.m_pos.Set(m_pos.x + 10, m_pos.y + 10);
        m_thumbnailObj.draw();
        if (thumbnailIcon == true)
            m_thumbnailObj.drawIcon();

        if (m_button != null)
        {
            // Setting the button position here is what exec and setButtoneffect read when placing
            // the press animation.
            m_button.Pos.Set(m_pos.x + 415, m_pos.y + 55, m_pos.z);
            m_button.draw();
        }

        // Blank rows skip every text and also the press animation, which is drawn at the end of
        // this method.
        if (m_blank) return;

        float length = 0;
        //アイテム名
        if (m_name != null)
        {
            // The name's draw width is taken from getStringSafeSize_Width with 300 as the limit at
            // size 12.
            length = IRes2DManager.getStringSafeSize_Width(m_name, 12, 300);
            IRes2DManager.drawText(m_name, m_pos.x + 110, m_pos.y + 10, 0, new UnityEngine.Color(0, 0, 0), length, 12, UnityEngine.TextAnchor.UpperLeft);
        }

        //アイテム数
        if (m_type == (int)DetaileType.ITEM_LIST)
        {
            // Only ITEM_LIST rows show the count, and only for a quantity of 0 or more.
            if (m_num >= 0)
            {
                IRes2DManager.drawText("× " + m_num, m_pos.x + 430, m_pos.y + 10, 0, new UnityEngine.Color(0, 0, 0), 12, 12, UnityEngine.TextAnchor.UpperLeft);
            }

        }

        if (m_type == (int)DetaileType.OP_DETAILE || m_type == (int)DetaileType.OP_LIST)
        {
            if (m_opobj != null)
            {
                if (m_description != null)
                {
                    length = IRes2DManager.getStringSafeSize_Width(m_description, 10, 295);
                    IRes2DManager.drawText(m_description, m_pos.x + 110, m_pos.y + 55, 0, new UnityEngine.Color(0, 0, 0), length, 10, UnityEngine.TextAnchor.UpperLeft);
                }

                // m_cost_anim is only created when buttonType is 0, so option rows built with a
                // button show no cost badge.
                if (m_cost_anim != null)
                {
                    // The cost text is drawn twice, black shifted by one pixel and then white,
                    // giving a drop shadow under the number on the badge. The value comes from
                    // m_opobj.getCost, not from m_cost.
                    m_cost_anim.drawSetSequenceAndTime(10, 0,
                        IRes.Math.Matrix44.createTranslate(m_pos.x + 110 + 325, m_pos.y + 47, 0));

                    IRes2DManager.drawText(m_opobj.getCost().ToString(), m_pos.x + 110 + 361 + 1, m_pos.y + 81 + 1, 0, new UnityEngine.Color(0, 0, 0), 12, 12, UnityEngine.TextAnchor.MiddleCenter);
                    IRes2DManager.drawText(m_opobj.getCost().ToString(), m_pos.x + 110 + 361, m_pos.y + 81, 0, new UnityEngine.Color(1, 1, 1), 12, 12, UnityEngine.TextAnchor.MiddleCenter);
                }

            }
            else if (m_description != null)
            {
                length = IRes2DManager.getStringSafeSize_Width(m_description, 10, 295);
                IRes2DManager.drawText(m_description, m_pos.x + 110, m_pos.y + 55, 0, new UnityEngine.Color(0, 0, 0), length, 10, UnityEngine.TextAnchor.UpperLeft);
            }

        }
        else
        {
            if (m_description != null)
            {
                length = IRes2DManager.getStringSafeSize_Width(m_description, 10, 295);
                IRes2DManager.drawText(m_description, m_pos.x + 110, m_pos.y + 55, 0, new UnityEngine.Color(0, 0, 0), length, 10, UnityEngine.TextAnchor.UpperLeft);
            }
        }

        // Each draw advances and renders the press animation; isTouchUpEnd relies on this to see
        // it end.
        if (m_touch_button_anim != null)
        {
            m_touch_button_anim.Update();
            m_touch_button_anim.Draw();
        }
    }

    /// <summary>
    /// Releases the thumbnail's texture by name; m_thumbnailObj itself is left in place.
    /// </summary>
    public void deleteTextrue()
    {
        if (m_thumbnailObj == null) return;

        IResTextureManager.deleteTexture(m_thumbnailObj.getTextureName());
    }

    //そのデータにアップデート
    public void update(string item_id, short num, byte item = 0)
    {
        // The old texture is released before anything else. A non-positive id then shows the item
        // thumbnail for id 0, drops the button and marks the row blank. int.Parse/long.Parse throw
        // on non-numeric ids.
        deleteTextrue();
        if (long.Parse(item_id) <= 0)
        {
            m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(0), false, 0);
            m_button = null;
            m_blank = true;
            return;
        }
        m_blank = false;
        // For option rows, when createObject returns null, name, description and the other fields
        // keep their previous values; only m_num changes below.
        if (m_type == (int)DetaileType.OP_DETAILE || m_type == (int)DetaileType.OP_LIST)
        {
            OpObject opobj = OpObject.createObject(item_id);
            if (opobj != null)
            {
                m_path = GameParameter.createOptionPartThumbnailPath(opobj.getID(), false); ;
                m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(opobj.getID(), false), false, 0);

                // The use icon is added only when forceCheck reports the part; the thumbnail is
                // not dimmed here.
                if (GlobalDatas.m_userdata.forceCheck(opobj.getSeverItemID(), -1))
                {
                    m_thumbnailObj.addUseIcon();
                }

                m_opobj = opobj;
                m_name = opobj.getName();
                m_description = opobj.getDescription();
                m_destruction = opobj.getDestruction();
                m_cost = opobj.getCost();
            }
        }
        else if (m_type == (int)DetaileType.ITEM_DETAILE || m_type == (int)DetaileType.ITEM_LIST)
        {
            m_path = GameParameter.createItemThumbnailPath(int.Parse(item_id));
            m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(int.Parse(item_id)), false, 0);
            m_name = DataBaseItem.searchIDInfo(int.Parse(item_id)).Name;
            m_description = DataBaseItem.searchIDInfo(int.Parse(item_id)).Description;
        }
        m_num = num;

        // Mode 0 ensures a type 5 button, tinted dark for zero quantity and normal grey otherwise,
        // then removes it when the id is in any of the four special item lists. Modes other than 0
        // to 3 leave the button as it is.
        if (item == 0)//アイテム使用画面
        {
            if (m_button == null)
            {
                SpriteAnimeObject OpDetailAnime = new SpriteAnimeObject();
                OpDetailAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
                OpDetailAnime.ChangeSeq((short)ButtomTypeAnim[5]);
                m_button = new IResTouchButton();
                m_button.setSpriteAnime(OpDetailAnime, 0, 0, false, false);
                m_button.Text = ButtomName[5];
                m_button.Width = 90;
                m_button.Height = 35;
                // The button is placed from m_pos at once, although draw repositions it every
                // frame anyway.
                m_button.Pos = new Vector3(m_pos.x + 415, m_pos.y + 55, m_pos.z);
                m_button.m_type = IResTouchButton.Type.Solid;
                m_button.noTouchIndex = m_button.onTouchIndex = (short)ButtomTypeAnim[5];
            }
            if (m_num == 0)
            {
                m_button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
            }
            else
            {
                m_button.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
            }
            for (int i = 0; i < ItemList.QuestItem_id.Length; i++)
            {
                if (int.Parse(item_id) == ItemList.QuestItem_id[i])
                {
                    m_button = null;
                }
            }

            for (int i = 0; i < ItemList.RaidBossItem_id.Length; i++)
            {
                if (int.Parse(item_id) == ItemList.RaidBossItem_id[i])
                {
                    m_button = null;
                }
            }

            for (int i = 0; i < ItemList.SuperLimitBreakItem_id.Length; i++)
            {
                if (int.Parse(item_id) == ItemList.SuperLimitBreakItem_id[i])
                {
                    m_button = null;
                }
            }

            for (int i = 0; i < ItemList.ContinueItem_id.Length; i++)
            {
                if (int.Parse(item_id) == ItemList.ContinueItem_id[i])
                {
                    m_button = null;
                }
            }
        }
        else if (item == 1)//アイテム取得
        {
            // Mode 1 builds or tints a type 7 button but keeps it only for ids in QuestItem_id;
            // any other id returns with no button.
            if (m_button == null)
            {
                SpriteAnimeObject OpDetailAnime = new SpriteAnimeObject();
                OpDetailAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
                OpDetailAnime.ChangeSeq((short)ButtomTypeAnim[7]);
                m_button = new IResTouchButton();
                m_button.setSpriteAnime(OpDetailAnime, 0, 0, false, false);
                m_button.Text = ButtomName[7];
                m_button.Width = 90;
                m_button.Height = 35;
                m_button.Pos = new Vector3(m_pos.x + 415, m_pos.y + 55, m_pos.z);
                m_button.m_type = IResTouchButton.Type.Solid;
                m_button.noTouchIndex = m_button.onTouchIndex = (short)ButtomTypeAnim[7];
            }

            if (m_num == 0)
            {
                m_button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
            }
            else
            {
                m_button.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
            }

            for (int i = 0; i < ItemList.QuestItem_id.Length; i++)
            {
                if (int.Parse(item_id) == ItemList.QuestItem_id[i])
                {
                    return;
                }
            }

            m_button = null;

        }
        else if (item == 2)//アイテム売却
        {
            if (m_type == (int)DetaileType.OP_DETAILE || m_type == (int)DetaileType.OP_LIST)
            {
                if (DataBaseOptionParts.searchIDInfo(GlobalDatas.m_userdata.searchItemIDOpSaveData(item_id).id).TradeFlag == 0)
                {
                }
            }
            else if (m_type == (int)DetaileType.ITEM_DETAILE || m_type == (int)DetaileType.ITEM_LIST)
            {
                if (DataBaseItem.searchIDInfo(int.Parse(item_id)).TradeFlag == 0)
                {
                }
            }

            // Mode 2 keeps a type 7 button for every id, darkened when the quantity is 0 or there
            // is no callback. Only the tint changes; the button's active flag is left as it was.
            if (m_button == null)
            {
                SpriteAnimeObject OpDetailAnime = new SpriteAnimeObject();
                OpDetailAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
                OpDetailAnime.ChangeSeq((short)ButtomTypeAnim[7]);
                m_button = new IResTouchButton();
                m_button.setSpriteAnime(OpDetailAnime, 0, 0, false, false);
                m_button.Text = ButtomName[7];
                m_button.Width = 90;
                m_button.Height = 35;
                m_button.Pos = new Vector3(m_pos.x + 415, m_pos.y + 55, m_pos.z);
                m_button.m_type = IResTouchButton.Type.Solid;
                m_button.noTouchIndex = m_button.onTouchIndex = (short)ButtomTypeAnim[7];
            }
            if (m_num == 0 || m_callbacks == null)
            {
                m_button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
            }
            else
            {
                m_button.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
            }
        }
        else if (item == 3)//ミッション取得
        {
            // Mode 3 keeps the type 7 button only for ids in RaidBossItem_id and removes it for
            // all others.
            if (m_button == null)
            {
                SpriteAnimeObject OpDetailAnime = new SpriteAnimeObject();
                OpDetailAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
                OpDetailAnime.ChangeSeq((short)ButtomTypeAnim[7]);
                m_button = new IResTouchButton();
                m_button.setSpriteAnime(OpDetailAnime, 0, 0, false, false);
                m_button.Text = ButtomName[7];
                m_button.Width = 90;
                m_button.Height = 35;
                m_button.Pos = new Vector3(m_pos.x + 415, m_pos.y + 55, m_pos.z);
                m_button.m_type = IResTouchButton.Type.Solid;
                m_button.noTouchIndex = m_button.onTouchIndex = (short)ButtomTypeAnim[7];
            }

            if (m_num == 0)
            {
                m_button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
            }
            else
            {
                m_button.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
            }


            for (int i = 0; i < ItemList.RaidBossItem_id.Length; i++)
            {
                if (int.Parse(item_id) == ItemList.RaidBossItem_id[i])
                {
                    return;
                }
            }
            m_button = null;
            
        }
    }
}
