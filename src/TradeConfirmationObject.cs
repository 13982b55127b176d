/// <summary>
/// Builds and draws one entry in a trade confirmation list: a present's thumbnail, name, a second
/// line, level and rarity stars. createObject stores the present data and an optional saved-item
/// id, and sets up a fixed-size touch button. The first call to update loads the base animation and
/// fills the display fields from an object chosen by m_presentData.m_type: 1, 2 and 3 build unit,
/// ship and character objects, 4 builds an OpObject, and any other value is looked up as an item.
/// draw lays everything out relative to m_pos and returns without drawing until update has run
/// once. An m_item_id of "0" means details come from the present's code id and level instead of a
/// stored item.
/// </summary>
class TradeConfirmationObject
{
    public SpriteAnimeObject m_base = null;

    public ThumbnailObject m_thumbnailObj = new ThumbnailObject();

    public SpriteAnimeObject m_rare_anim = null;

    public IResTouchButton m_button = new IResTouchButton();

    public PresentsList.PresentData m_presentData = new PresentsList.PresentData();

    public string m_cardName = string.Empty;
    public string m_weaponName = string.Empty;
    public string m_explanatoryText = string.Empty;
    /// <summary>
    /// "0" is the sentinel for no stored item; every branch of update compares against it to choose
    /// between the saved object and a NoSave object built from the present data.
    /// </summary>
    public string m_item_id = "0";

    public short m_level = 0;
    /// <summary>
    /// In draw, this is the number of rarity star sprites drawn in a row for types 1 to 3.
    /// </summary>
    public byte m_rarity = 0;
    public int m_cost = 0;

    /// <summary>
    /// Top-left origin for every offset used in draw; the caller sets it before drawing.
    /// </summary>
    public UnityEngine.Vector2 m_pos = new UnityEngine.Vector2(0.0f, 0.0f);
    public static TradeConfirmationObject createObject(PresentsList.PresentData presentData, string item_id = "0")
    {
        TradeConfirmationObject obj = new TradeConfirmationObject();

        obj.m_presentData = presentData;
        obj.m_item_id = item_id;
        obj.m_button = new IResTouchButton();
        obj.m_button.Width = 95.0f;
        obj.m_button.Height = 40.0f;
        // Worked example: Width 95 and Height 40 give a centre of (47.5 + 20, 20 + 105) = (67.5,
        // 125), so the button's corner sits at (20, 105); draw recomputes this relative to m_pos
        // every frame.
        obj.m_button.Pos = new UnityEngine.Vector3(obj.m_button.Width / 2.0f + 20.0f, obj.m_button.Height / 2.0f + 105.0f, -1);
        obj.m_button.EnableText = false;
        obj.m_button.EnableTexture = false;
        obj.m_button.m_touchSe = 1;

        return obj;
    }
    public void update()
    {
        // Guard so the animation load and object lookups happen only once; m_base stays non-null
        // afterwards, which also lets draw proceed.
        if (this.m_base == null)
        {

            this.m_base = new SpriteAnimeObject();
            this.m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");

            if (this.m_presentData.m_type == 1)
            {
                MSObject msObj = null;
                // A non-"0" id loads the stored unit; otherwise a temporary one is built from the
                // present's code id and level.
                if (m_item_id != "0")
                {
                    msObj = MSObject.createObject(m_item_id);
                }
                else
                {
                    msObj = MSObject.createObjectNoSave(this.m_presentData.m_cord_id, this.m_presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                }
                // The thumbnail id follows the same choice: the stored object's id when one
                // exists, else the present's code id.
                this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath((m_item_id != "0") ? msObj.getID() : this.m_presentData.m_cord_id, false), false, 0);
                this.m_cardName = msObj.getName();
                this.m_weaponName = msObj.getWeaponName();
                this.m_level = msObj.getLevel();
                this.m_rarity = msObj.getRarity();
                this.m_cost = msObj.getCost();
                this.m_explanatoryText = this.m_presentData.m_text;
                // Sequence 10 is also used for type 2; type 3 uses 11, and type 4 and items use
                // 12.
                this.m_base.ChangeSeq(10);
            }
            else if (this.m_presentData.m_type == 3)
            {
                CharaObject cObj = null;
                if (m_item_id != "0")
                {
                    cObj = CharaObject.createObject(m_item_id);
                }
                else
                {
                    cObj = CharaObject.createObjectNoSave(this.m_presentData.m_cord_id, this.m_presentData.m_lv, 0);
                }
                this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath((m_item_id != "0") ? cObj.getID() : this.m_presentData.m_cord_id, false, false), false, 0);
                this.m_cardName = cObj.getName();
                // For characters, the second name line shows the skill name looked up from the
                // table by the character's ability, not a weapon name.
                this.m_weaponName = CharaSkillData.charaSkill[cObj.getAbility(), 0];
                this.m_level = cObj.getLevel();
                this.m_rarity = cObj.getRarity();
                this.m_cost = cObj.getCost();
                this.m_explanatoryText = this.m_presentData.m_text;
                this.m_base.ChangeSeq(11);
            }
            else if (this.m_presentData.m_type == 2)
            {
                WSObject wsObj = null;
                if (m_item_id != "0")
                {
                    wsObj = WSObject.createObject(m_item_id);
                }
                else
                {
                    wsObj = WSObject.createObjectNoSave(this.m_presentData.m_cord_id, this.m_presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                }
                // Ship thumbnails are created with arguments (true, 1) instead of (false, 0); draw
                // reads getisShip to choose a different thumbnail offset.
                this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath((m_item_id != "0") ? wsObj.getID() : this.m_presentData.m_cord_id, false), true, 1);
                this.m_cardName = wsObj.getName();
                this.m_weaponName = wsObj.getWeaponName();
                this.m_level = wsObj.getLevel();
                this.m_rarity = wsObj.getRarity();
                this.m_cost = wsObj.getCost();
                this.m_explanatoryText = this.m_presentData.m_text;
                this.m_base.ChangeSeq(10);
            }
            else if (this.m_presentData.m_type == 4)
            {
                OpObject cObj = null;
                if (m_item_id != "0")
                {
                    cObj = OpObject.createObject(m_item_id);
                }
                else
                {
                    // The code id is cast to int for this constructor, unlike the other types.
                    cObj = OpObject.createObjectNoSave((int)this.m_presentData.m_cord_id, 0);
                }
                this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath((m_item_id != "0") ? cObj.getID() : this.m_presentData.m_cord_id, false), false, 0);
                this.m_cardName = cObj.getName();
                this.m_weaponName = string.Empty;

                // Level and rarity are zeroed, and m_cost is left at its current value; draw does
                // not show any of them for type 4.
                this.m_level = 0;
                this.m_rarity = 0;

                // The text comes from the object's own description, not from the present's m_text.
                this.m_explanatoryText = cObj.getDescription();
                this.m_base.ChangeSeq(12);
            }
            else
            {
                // Every type other than 1 to 4 lands here; draw only renders type 5 among these,
                // so other values are filled in but never shown.
                if (m_item_id != "0")
                {
                    // int.Parse throws on a non-numeric id; the saved-item record maps the stored
                    // id to the item id used for the thumbnail and database lookup.
                    int itemId = GlobalDatas.m_userdata.searchItemIDItemSaveData(int.Parse(m_item_id)).id;
                    this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(itemId), false, 0);

                    DataBaseItem.ItemInfo iObj = new DataBaseItem.ItemInfo();
                    iObj = DataBaseItem.searchIDInfo(itemId);

                    this.m_cardName = iObj.Name;
                    this.m_weaponName = string.Empty;
                    this.m_level = 0;
                    this.m_rarity = 0;
                    this.m_explanatoryText = iObj.Description;
                }
                else
                {
                    this.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(this.m_presentData.m_cord_id), false, 0);

                    DataBaseItem.ItemInfo iObj = new DataBaseItem.ItemInfo();
                    iObj = DataBaseItem.searchIDInfo(this.m_presentData.m_cord_id);

                    this.m_cardName = iObj.Name;
                    this.m_weaponName = string.Empty;
                    this.m_level = 0;
                    this.m_rarity = 0;
                    this.m_explanatoryText = iObj.Description;
                }
                this.m_base.ChangeSeq(12);
            }
        }

        // This sits outside the first-call guard, so every update call loads a new star animation
        // on sequence 20.
        this.m_rare_anim = new SpriteAnimeObject();
        this.m_rare_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
        this.m_rare_anim.ChangeSeq(20);
        this.m_rare_anim.m_scale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);


    }
    public void draw()
    {
        // Nothing is drawn until update has created m_base.
        if (this.m_base == null)
        {
            return;
        }

        this.m_base.m_pos = new UnityEngine.Vector3(this.m_pos.x, this.m_pos.y, 0.0f);
        // The base sprite is advanced and drawn before the thumbnail and text so they render over
        // it.
        this.m_base.Update();
        this.m_base.Draw();

        // Layout for units, characters and ships: thumbnail, button, name, second name, level and
        // stars.
        if (this.m_presentData.m_type == 1 || this.m_presentData.m_type == 3 || this.m_presentData.m_type == 2)
        {
            // Ship thumbnails sit at (14, 8) from the origin, the others at (24, 5).
            if (this.m_thumbnailObj.getisShip())
            {
                this.m_thumbnailObj.m_pos = new UnityEngine.Vector2(this.m_pos.x + 14.0f, this.m_pos.y + 8.0f);
            }
            else
            {
                this.m_thumbnailObj.m_pos = new UnityEngine.Vector2(this.m_pos.x + 24.0f, this.m_pos.y + 5.0f);
            }
            this.m_thumbnailObj.draw();

            // Same offsets as createObject, now relative to m_pos with z set to 0.
            this.m_button.Pos = new UnityEngine.Vector3(this.m_button.Width / 2.0f + this.m_pos.x + 20.0f, this.m_button.Height / 2.0f + this.m_pos.y + 105.0f, 0.0f);
            this.m_button.draw();


            // The fitted width is capped at 380 for the name; each string is drawn twice, first
            // black at +2,+2 as a shadow, then white on top.
            float safeSizeWidth = IRes2DManager.getStringSafeSize_Width(this.m_cardName, 12.0f, 380.0f);
            IRes2DManager.drawText(this.m_cardName, this.m_pos.x + 162.0f, this.m_pos.y + 16.0f, 0, new UnityEngine.Color(0, 0, 0), safeSizeWidth, 12.0f, UnityEngine.TextAnchor.UpperLeft);
            IRes2DManager.drawText(this.m_cardName, this.m_pos.x + 160.0f, this.m_pos.y + 14.0f, 0, new UnityEngine.Color(1, 1, 1), safeSizeWidth, 12.0f, UnityEngine.TextAnchor.UpperLeft);

            safeSizeWidth = IRes2DManager.getStringSafeSize_Width(this.m_weaponName, 12.0f, 310.0f);
            IRes2DManager.drawText(this.m_weaponName, this.m_pos.x + 232.0f, this.m_pos.y + 67.0f, 0, new UnityEngine.Color(0, 0, 0), safeSizeWidth, 12.0f, UnityEngine.TextAnchor.UpperLeft);
            IRes2DManager.drawText(this.m_weaponName, this.m_pos.x + 230.0f, this.m_pos.y + 65.0f, 0, new UnityEngine.Color(1, 1, 1), safeSizeWidth, 12.0f, UnityEngine.TextAnchor.UpperLeft);


            // Level is centred in a 12-unit box, again with a black shadow drawn first.
            IRes2DManager.drawText(this.m_level.ToString(), this.m_pos.x + 247.0f, this.m_pos.y + 117.0f, 0, new UnityEngine.Color(0, 0, 0), 12.0f, 12.0f, UnityEngine.TextAnchor.UpperCenter);
            IRes2DManager.drawText(this.m_level.ToString(), this.m_pos.x + 245.0f, this.m_pos.y + 115.0f, 0, new UnityEngine.Color(1, 1, 1), 12.0f, 12.0f, UnityEngine.TextAnchor.UpperCenter);

            this.m_rare_anim.m_scale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
            // Worked example: rarity 3 with m_pos.x 0 draws the one star sprite at x 370, 397 and
            // 424, all at y + 125; rarity 0 draws none.
            for (int i = 0; i < this.m_rarity; i++)
            {
                this.m_rare_anim.m_pos = new UnityEngine.Vector3(this.m_pos.x + 370.0f + i * 27, this.m_pos.y + 125, 0.0f);
                this.m_rare_anim.Update();
                this.m_rare_anim.Draw();
            }
        }

        // Layout for option parts and items: thumbnail at (34, 25), name, then the explanatory
        // text in the second-line slot, with no button, level or stars.
        if (this.m_presentData.m_type == 4 || this.m_presentData.m_type == 5)
        {
            this.m_thumbnailObj.m_pos = new UnityEngine.Vector2(this.m_pos.x + 34.0f, this.m_pos.y + 25.0f );
            this.m_thumbnailObj.draw();

            float safeSizeWidth = IRes2DManager.getStringSafeSize_Width(this.m_cardName, 12.0f, 380.0f);
            IRes2DManager.drawText(this.m_cardName, this.m_pos.x + 162.0f, this.m_pos.y + 16.0f, 0, new UnityEngine.Color(0, 0, 0), safeSizeWidth, 12.0f, UnityEngine.TextAnchor.UpperLeft);
            IRes2DManager.drawText(this.m_cardName, this.m_pos.x + 160.0f, this.m_pos.y + 14.0f, 0, new UnityEngine.Color(1, 1, 1), safeSizeWidth, 12.0f, UnityEngine.TextAnchor.UpperLeft);

            safeSizeWidth = IRes2DManager.getStringSafeSize_Width(this.m_explanatoryText, 12.0f, 310.0f);
            IRes2DManager.drawText(this.m_explanatoryText, this.m_pos.x + 232.0f, this.m_pos.y + 67.0f, 0, new UnityEngine.Color(0, 0, 0), safeSizeWidth, 12.0f, UnityEngine.TextAnchor.UpperLeft);
            IRes2DManager.drawText(this.m_explanatoryText, this.m_pos.x + 230.0f, this.m_pos.y + 65.0f, 0, new UnityEngine.Color(1, 1, 1), safeSizeWidth, 12.0f, UnityEngine.TextAnchor.UpperLeft);
        }
    }
}
