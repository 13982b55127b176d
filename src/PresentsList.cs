/*
 * Turns server present records into rows for the present list and decides which rows bulk receive
 * or bulk sell may pick. PresentData.createObject copies a protocol record and, for capital
 * presents in one card-ID range, replaces the amount with a value from a fixed table.
 * PresentsObject.createObject may retype that record by card ID. It then fills names, level,
 * rarity, texts, thumbnail, sale cost and animation sequences for each type. A caller then sets
 * m_pos, calls mult_sale each frame to enter or leave bulk mode, calls draw to render the row,
 * calls setButtoneffect after a press and polls isTouchUpEnd until the effect ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Static container for the present-list types, the exclusion set and the exclusion check that
/// mult_sale uses.
/// </summary>
public static class PresentsList
{
    //一括受け取り・売却の対象外にするID
    public static readonly HashSet<long> not_select_list = new HashSet<long> { 40031501, 40031502, 40031503, 40031504, 10000134, 10000135, 10000136, 80001132, 80001133, 80001134, 80001135 };

    //一括受け取り・売却の対象外であるか
    public static bool search_not_selectid( long id)
    {
        // The order of the checks decides the result. For an ID that haloCheck accepts, the answer
        // is the inverse of the m_sale_haro setting, so turning that setting on makes the ID
        // selectable. This holds even if the same ID is also in not_select_list, because this
        // return comes first.
        if (GameParameter.haloCheck(id))
        {
            return LocalSaveData.m_sale_haro == false;
        }
        // Same pattern for IDs that limitBreakOpCheck accepts, driven by m_sale_limit_op instead.
        if (GameParameter.limitBreakOpCheck(id))
        {
            return LocalSaveData.m_sale_limit_op == false;
        }
        // Only IDs matched by neither check reach the fixed set; any ID not listed there is
        // selectable.
        return not_select_list.Contains(id);
    }

    /// <summary>
    /// Members are numbered implicitly from DUMMY = 0 upward, and the code compares them as bytes
    /// against the server's type byte. Inserting a member in the middle would shift every later
    /// value. For example, CAPITAL is 6 and MONEY is 7 only because of their position.
    /// </summary>
    public enum PresentsType : int
    {
        /// <summary>
        /// A default-constructed PresentData has type 0, and getType returns 0 when no data is
        /// attached, so both read as this member.
        /// </summary>
        DUMMY = 0,						// 空振り
        UNIT,							// ユニット
        SHIP,							// 艦船
        CHARA,							// キャラ
        OP,								// オプション
        ITEM,							// アイテム
        CAPITAL,						// GM_CAPITAL
        MONEY,							// GM_MONEY（GP）
        G_COLOSSEUM,					//Gコロシアムのチケット
        GASHA_FREE,						//フリーガシャのチケット
        GASHA_NORMAL,					//ノーマルガシャの種火
        GASHA_GOLD,						//ゴールドガシャの聖晶石
        DESIGN,							//設計図
        QUEST,							//クエストキー
        REBUILD,						//リビルドガシャのチケット
        FLEA_MARKET_FREE,				//フリマのタダ券
        FLEA_MARKET_PAY,				//フリマの有料券
        GASHA_PLATINUM,					//プレミアムガシャの
        PREMIUM_POINT,					//プレミアムポイント
        /// <summary>
        /// This member (19) and every member after it, up to RECOVER_ITEM (28), has no case in
        /// PresentsObject.createObject. Such presents go through its default branch, which leaves
        /// the name, time and texts empty.
        /// </summary>
        EP_ENEMY,                       // エキストラEPのエネミー攻撃
        EP_QUEST,                       // エキストラEPのクエスト出撃
        UNIT_LEVELUP,					// ユニット強化経験値
        CHARA_LEVELUP,					// キャラチップ経験値
        UNIT_CORE,						// ユニットコア
        CHARA_CORE,						// キャラチップコア
        DEVELOP_ITEM,					// バトル用開発素材
        CALL_ITEM,						// バトル用コールサイン
        CRUNCH_ITEM,					// バトル用クランチ
        RECOVER_ITEM,					// バトル用HP回復			
    };

    /// <summary>
    /// Each rarity has its own bit, so values can be OR-ed into a mask. RESET is 255, which is
    /// 1+2+4+...+128, every one of the eight bits set. The m_rarity field of PresentsObject is used
    /// as a plain icon count in draw, not as one of these flags.
    /// </summary>
    public enum RARE_TYPE : int
    {
        /// <summary>
        /// 255 is the sum of all eight flags below, so a mask of RESET contains every rarity.
        /// </summary>
        RESET = 255,
        NORMAL = 1,						// COMMON
        NORMAL_P = 1 << 1,              // COMMON_PLAYER
        RARE = 1 << 2,					// RARE
        RARE_P = 1 << 3,				// RARE_PLAYER
        SRARE = 1 << 4,					// SUPER_RARE
        URARE = 1 << 5,					// UNIQUE_RARE
        LEGEND = 1 << 6,				// LEGEND
        SLEGEND = 1 << 7				// SUPER_LEGEND
    };

    /// <summary>
    /// Plain holder for one present as the server sent it. Card rows keep a reference to the same
    /// instance, so any change made by PresentsObject.createObject shows through every holder of
    /// it.
    /// </summary>
    public class PresentData
    {
        /// <summary>
        /// Kinds of a base level-up reward as getType returns them; the operator reward is made
        /// locally with type 0.
        /// </summary>
        public static class ITEM_KIND
        {
            /// <summary>
            /// Through the implicit numbering these come to 0, 4, 5 and 6, so renumbering
            /// PresentsType also changes the kinds that callers compare against getType.
            /// </summary>
            public const byte KIND_OPERATOR = (byte)PresentsType.DUMMY;
            public const byte KIND_OPTION = (byte)PresentsType.OP;
            public const byte KIND_ITEM = (byte)PresentsType.ITEM;
            public const byte KIND_GOLD = (byte)PresentsType.CAPITAL;
        }

        /// <summary>
        /// Present identifier kept as a string. The constructor sets "0", and createObject copies
        /// d.id unchanged.
        /// </summary>
        public string m_id;
        /// <summary>
        /// Holds a PresentsType value as a byte. PresentsObject.createObject may overwrite it in
        /// place for flea-market and platinum card IDs.
        /// </summary>
        public byte m_type;
        /// <summary>
        /// Card or item ID. It selects names and thumbnails and, for several ticket types, also
        /// encodes the count in its last four digits.
        /// </summary>
        public long m_cord_id;
        public short m_lv;
        public int m_exp;
        /// <summary>
        /// Amount. For capital presents in the table range it is replaced in createObject. For
        /// colosseum, design, quest and flea-market types it is overwritten with the card ID modulo
        /// 10000.
        /// </summary>
        public int m_value;
        /// <summary>
        /// Display text shown after the expiry label in draw; nothing here parses it as a date.
        /// </summary>
        public string m_time;
        /// <summary>
        /// Comma-separated text. The first field becomes the header line and the second the
        /// description in PresentsObject.createObject.
        /// </summary>
        public string m_text;
        /// <summary>
        /// Copied from the protocol record; nothing in this file reads it.
        /// </summary>
        public byte m_level_cap;
        /// <summary>
        /// Neither createObject sets this, so it keeps the DateTime default unless assigned after
        /// construction.
        /// </summary>
        public DateTime m_time_extra;							//プレゼントの期限
        /// <summary>
        /// draw reads this to switch the expiry text to the red two-part form; createObject leaves
        /// it false.
        /// </summary>
        public bool m_time_limit;                               //1時間切ったものに対しての判定

        //---------------------------------
        // コンストラクタ(ダミー)
        //---------------------------------
        public PresentData()
        {
            // Every field gets a neutral value. m_time and m_text use empty strings rather than
            // null, so for a blank record the text split in PresentsObject.createObject takes the
            // placeholder branch instead of being skipped: "".Split(',') has length 1.
            m_id = "0";
            m_type = 0;
            m_cord_id = 0;
            m_lv = 0;
            m_exp = 0;
            m_value = 0;
            m_time = string.Empty;
            m_text = string.Empty;
            m_level_cap = 0;
            // new DateTime() is DateTime.MinValue, the same as an unassigned DateTime field.
            m_time_extra = new DateTime();
            m_time_limit = false;
        }

        /// <summary>
        /// Copies the protocol record field by field. Only the capital amount may differ from the
        /// source, and m_time_extra and m_time_limit stay at their constructor defaults.
        /// </summary>
        public static PresentsList.PresentData createObject(PrilaLio.GameConnectProt.present_data d)
        {
            PresentsList.PresentData presentData = new PresentsList.PresentData();

            presentData.m_id = d.id;
            presentData.m_type = d.type;
            presentData.m_cord_id = d.card_id;
            presentData.m_lv = d.lv;
            presentData.m_exp = d.exp;
            presentData.m_value = d.value;

            // For capital presents the amount comes from the card ID when the ID is in the table
            // range. Every other type keeps d.value, copied above.
            if (presentData.m_type == (byte)PresentsList.PresentsType.CAPITAL)
            {
                // Ｇプレゼントが送られてくる際のルールが変わったので、ＩＤから値を決める
                long CARD_ID = d.card_id;
                // The range is inclusive and holds 28 IDs, giving offsets 0 to 27. Offsets 0 to 9
                // give 1000 times (offset + 1). Offsets 10 to 27 give 15000 plus 5000 times
                // (offset - 10). For example, card 90000103 has offset 2 and gives 3000, card
                // 90000111 has offset 10 and gives 15000, and card 90000128 has offset 27 and
                // gives 100000.
                if (CARD_ID >= 90000101 && CARD_ID <= 90000128)
                {
                    // The subtraction is done on long, so the switch runs on the offset and never
                    // on the raw card ID.
                    switch (CARD_ID - 90000101)
                    {
                        case 0:
                            presentData.m_value = 1000; break;
                        case 1:
                            presentData.m_value = 2000; break;
                        case 2:
                            presentData.m_value = 3000; break;
                        case 3:
                            presentData.m_value = 4000; break;
                        case 4:
                            presentData.m_value = 5000; break;
                        case 5:
                            presentData.m_value = 6000; break;
                        case 6:
                            presentData.m_value = 7000; break;
                        case 7:
                            presentData.m_value = 8000; break;
                        case 8:
                            presentData.m_value = 9000; break;
                        case 9:
                            presentData.m_value = 10000; break;
                        case 10:
                            presentData.m_value = 15000; break;
                        case 11:
                            presentData.m_value = 20000; break;
                        case 12:
                            presentData.m_value = 25000; break;
                        case 13:
                            presentData.m_value = 30000; break;
                        case 14:
                            presentData.m_value = 35000; break;
                        case 15:
                            presentData.m_value = 40000; break;
                        case 16:
                            presentData.m_value = 45000; break;
                        case 17:
                            presentData.m_value = 50000; break;
                        case 18:
                            presentData.m_value = 55000; break;
                        case 19:
                            presentData.m_value = 60000; break;
                        case 20:
                            presentData.m_value = 65000; break;
                        case 21:
                            presentData.m_value = 70000; break;
                        case 22:
                            presentData.m_value = 75000; break;
                        case 23:
                            presentData.m_value = 80000; break;
                        case 24:
                            presentData.m_value = 85000; break;
                        case 25:
                            presentData.m_value = 90000; break;
                        case 26:
                            presentData.m_value = 95000; break;
                        case 27:
                            presentData.m_value = 100000; break;
                        // The range check above gives every offset from 0 to 27 its own case, so
                        // this branch matters only if the range and the cases are changed
                        // separately.
                        default:
                            presentData.m_value = d.value; break;
                    }
                }
                else { // 暫定仕様
                    // A capital ID outside the table range keeps the amount the server sent.
                    presentData.m_value = d.value;
                }
            }
            // These copies do not depend on the amount logic above, so their position after it has
            // no effect.
            presentData.m_time = d.time;
            presentData.m_text = d.text;
            presentData.m_level_cap = d.level_cap;

            return presentData;
        }
    }

    /// <summary>
    /// One row of the present list. It holds the source PresentData reference plus the display
    /// strings, sprites and buttons derived from it. Every element draw renders is offset from
    /// m_pos.
    /// </summary>
    public class PresentsObject
    {
        /// <summary>
        /// Row background. Unit, ship and chara rows switch it to sequence 14; every other type
        /// switches it to sequence 36.
        /// </summary>
        public SpriteAnimeObject m_base_anim;
        public PresentsList.PresentData m_presentData;
        /// <summary>
        /// Thumbnail path, the same string given to ThumbnailObject.createObject. The default
        /// branch leaves it empty even though it still creates a thumbnail.
        /// </summary>
        public string m_texpath = string.Empty;
        public string m_cardName = string.Empty;
        public string m_weaponName = string.Empty;
        /// <summary>
        /// Copied from the present's m_time and drawn after the expiry label. The default branch
        /// clears it.
        /// </summary>
        public string m_time = string.Empty;
        public short m_level;
        /// <summary>
        /// Number of rarity icons draw repeats for unit, ship and chara rows. Other types set 0,
        /// and the default branch sets 1.
        /// </summary>
        public byte m_rarity;
        /// <summary>
        /// Amount drawn for capital and money rows and the count built into ticket names. Types
        /// that do not set it stay at 0.
        /// </summary>
        public int m_value;
        /// <summary>
        /// Description drawn near the bottom of the row; m_explanatoryText2 is the header drawn in
        /// yellow at the top.
        /// </summary>
        public string m_explanatoryText = string.Empty;
        public string m_explanatoryText2 = string.Empty;
        public ThumbnailObject m_thumbnailObj;
        /// <summary>
        /// Invisible touch area of 95 by 50. draw places it at a fixed offset from m_pos and draws
        /// it every frame.
        /// </summary>
        public IResTouchButton m_receivebutton;
        /// <summary>
        /// A single sprite that draw moves and draws once for each rarity point.
        /// </summary>
        public SpriteAnimeObject m_rare_anim;
        /// <summary>
        /// Created by setButtoneffect, advanced and drawn in draw, and set back to null by
        /// isTouchUpEnd once it ends.
        /// </summary>
        public SpriteAnimeObject m_touch_button_anim;

        /// <summary>
        /// Top-left corner of the row. The caller sets it before draw and mult_sale, since both
        /// compute every position from it.
        /// </summary>
        public Vector2 m_pos;

        /// <summary>
        /// Not set by createObject; it stays at the DateTime default unless a caller assigns it.
        /// </summary>
        public DateTime m_time_extra;			//プレゼントの期限

        /// <summary>
        /// Invisible 590 by 165 area covering the row. draw only places it and never draws it.
        /// </summary>
        public IResTouchButton m_multselectbutton;
        /// <summary>
        /// Exists only for unit or ship rows whose weapon type and weapon category are both at
        /// least 10. Its presence also switches the weapon-line layout in draw.
        /// </summary>
        public SpriteAnimeObject m_multweapon;
        /// <summary>
        /// Overlay that mult_sale creates on entering bulk mode for rows that cannot be picked, and
        /// clears on leaving.
        /// </summary>
        public SpriteAnimeObject m_not_select;

        /// <summary>
        /// Disposal value for unit, ship, chara, option and item rows, and zero for every other
        /// type. mult_sale treats zero as not pickable for bulk selling.
        /// </summary>
        public int m_sale_cost;
        /// <summary>
        /// Created only for option and item rows whose sale cost is above zero; null in all other
        /// rows.
        /// </summary>
        public IResTouchButton m_sellbutton;

        /// <summary>
        /// 0 outside bulk mode and 1 inside it. mult_sale acts only when the requested mode differs
        /// from this flag.
        /// </summary>
        public int m_mult_sale_flag;

        /// <summary>
        /// Every row first gets a base animation, a rarity sprite and two invisible buttons. The
        /// card ID may then override the type, and a switch on the type fills the rest. The given
        /// PresentData is stored by reference, not copied, so the retyping and the ticket counts
        /// written below also change the caller's object.
        /// </summary>
        public static PresentsObject createObject(PresentsList.PresentData presentData )
        {
            PresentsList.PresentsObject presentsObject = new PresentsList.PresentsObject();

            presentsObject.m_base_anim = new SpriteAnimeObject();
            // Each row creates its own SpriteAnimeObject and loads the same animation file. Every
            // other sprite in this class also loads that file and differs only by sequence.
            presentsObject.m_base_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");

            presentsObject.m_rare_anim = new SpriteAnimeObject();
            presentsObject.m_rare_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
            // Sequence 9 is the rarity icon, scaled to three quarters in x and y. draw repeats it
            // m_rarity times.
            presentsObject.m_rare_anim.ChangeSeq(9);
            presentsObject.m_rare_anim.m_scale = new Vector3(0.75f, 0.75f, 1f);

            // Texture and text are off, so the button shows nothing itself. It only positions a
            // touch region over the base animation. All buttons here use the same m_touchSe value,
            // 4.
            presentsObject.m_receivebutton = new IResTouchButton();
            presentsObject.m_receivebutton.EnableTexture = false;
            presentsObject.m_receivebutton.EnableText = false;
            presentsObject.m_receivebutton.Width = 95.0f;
            presentsObject.m_receivebutton.Height = 50.0f;
            presentsObject.m_receivebutton.m_touchSe = 4;

            // Same invisible setup, sized to cover the whole row.
            presentsObject.m_multselectbutton = new IResTouchButton();
            presentsObject.m_multselectbutton.EnableTexture = false;
            presentsObject.m_multselectbutton.EnableText = false;
            presentsObject.m_multselectbutton.Width = 590.0f;
            presentsObject.m_multselectbutton.Height = 165.0f;
            presentsObject.m_multselectbutton.m_touchSe = 4;

            //無料フリマチケットを扱うのを追加
            if (presentData.m_cord_id >= 50040001 && presentData.m_cord_id <= 50040010) {
                // The card ID overrides whatever type the server sent. IDs 50040001 to 50040010
                // become free flea-market tickets, and the switch then derives the count from the
                // last four digits, so 50040003 gives 3.
                presentData.m_type = (byte)PresentsList.PresentsType.FLEA_MARKET_FREE;
            }
            //有料フリマチケットを扱うのを追加
            if (presentData.m_cord_id >= 50050001 && presentData.m_cord_id <= 50050010) {
                // IDs 50050001 to 50050010 become paid flea-market tickets in the same way, so
                // 50050010 gives 10.
                presentData.m_type = (byte)PresentsList.PresentsType.FLEA_MARKET_PAY;
            }
            //プラチナガシャを扱うのを追加
            if (presentData.m_cord_id == 60000005)
            {
                // This single ID becomes a platinum ticket. The three ID checks do not overlap, so
                // at most one override applies.
                presentData.m_type = (byte)PresentsList.PresentsType.GASHA_PLATINUM;
            }

            // Switches on the possibly overridden type. Type 0 and every type from 19 upward have
            // no case and take the default branch.
            switch (presentData.m_type)
            {
                case (byte)PresentsList.PresentsType.UNIT:
                    {
                        // Each case stores the data reference first. getID and getType read
                        // through m_presentData, and several later cases call getID right after
                        // this assignment.
                        presentsObject.m_presentData = presentData;

                        // MSオブジェクトを生成
                        MSObject msObj = MSObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);

                        // Name, weapon name, level and rarity come from the unit object built from
                        // the card ID and present level, not from the present record.
                        presentsObject.m_cardName = msObj.getName();
                        presentsObject.m_weaponName = msObj.getWeaponName();
                        presentsObject.m_level = msObj.getLevel();
                        presentsObject.m_rarity = msObj.getRarity();
                        presentsObject.m_time = presentData.m_time;

                        // A null text leaves both description fields at their empty initial
                        // values. Text with at least one comma fills the header from the first
                        // field and the description from the second, so "A,B" gives header A and
                        // description B, and "A,B,C" ignores C. Text without a comma, including an
                        // empty string, gets the fixed placeholder pair. Every typed case below
                        // repeats this split.
                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        // Unit thumbnails are created with false and 0. The ship case passes true
                        // and 1, and draw branches on getisShip for the thumbnail offset.
                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createUnitThumbnailPath(msObj.getID(), false),
                            false,
                            0
                            );

                        // Recomputes the same path for m_texpath. Every typed case except premium
                        // points calls the path function twice like this.
                        presentsObject.m_texpath = GameParameter.createUnitThumbnailPath(msObj.getID(), false);

                        // Every typed case calls addSell on its thumbnail; the default branch does
                        // not.
                        presentsObject.m_thumbnailObj.addSell();

                        // mult_sale tests this value against zero when the row enters bulk mode.
                        presentsObject.m_sale_cost = msObj.getDisposalCapital();

                        // When weapon type and weapon category are both at least 10, the weapon
                        // name is cut to the part before its first comma, so "X,Y" becomes "X". A
                        // name without a comma stays whole. An extra sprite on sequence 33 is also
                        // created, and its presence moves the weapon text in draw.
                        if(msObj.getWeaponType() >= 10 && msObj.getWeaponCategory() >= 10)
                        {
                            if (presentsObject.m_weaponName.Split(',').Length >= 2)
                            {
                                presentsObject.m_weaponName = presentsObject.m_weaponName.Split(',')[0];
                            }
                            presentsObject.m_multweapon = new SpriteAnimeObject();
                            presentsObject.m_multweapon.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
                            presentsObject.m_multweapon.ChangeSeq(33);
                        }


                        // Sequence 14 is shared by unit, ship and chara rows; every other type
                        // uses 36.
                        presentsObject.m_base_anim.ChangeSeq(14);
                    }
                    break;
                case (byte)PresentsList.PresentsType.SHIP:
                    {
                        // Mirrors the unit case with a ship object and ship thumbnail paths,
                        // including the same weapon trimming and extra sprite.
                        presentsObject.m_presentData = presentData;

                        // WSオブジェクトを生成
                        WSObject wsObj = WSObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);

                        presentsObject.m_cardName = wsObj.getName();
                        presentsObject.m_weaponName = wsObj.getWeaponName();
                        presentsObject.m_level = wsObj.getLevel();
                        presentsObject.m_rarity = wsObj.getRarity();
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        // The true and 1 arguments differ from every other case; draw uses
                        // getisShip to shift ship thumbnails left.
                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createShipThumbnailPath(wsObj.getID(), false),
                            true,
                            1
                             );

                        presentsObject.m_texpath = GameParameter.createShipThumbnailPath(wsObj.getID(), false);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = wsObj.getDisposalCapital();

                        // The same threshold of at least 10 on both values as the unit case.
                        if(wsObj.getWeaponType() >= 10 && wsObj.getWeaponCategory() >= 10)
                        {
                            if (presentsObject.m_weaponName.Split(',').Length >= 2)
                            {
                                presentsObject.m_weaponName = presentsObject.m_weaponName.Split(',')[0];
                            }
                            presentsObject.m_multweapon = new SpriteAnimeObject();
                            presentsObject.m_multweapon.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
                            presentsObject.m_multweapon.ChangeSeq(33);
                        }


                        presentsObject.m_base_anim.ChangeSeq(14);
                    }
                    break;
                case (byte)PresentsList.PresentsType.CHARA:
                    {
                        // Chara rows take name, level and rarity from a chara object. The weapon
                        // name stays empty and no weapon sprite is made, and draw shows the weapon
                        // line only for unit and ship rows.
                        presentsObject.m_presentData = presentData;

                        //CharacObjectの作成
                        CharaObject charaObj = CharaObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0);

                        presentsObject.m_cardName = charaObj.getName();
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = charaObj.getLevel();
                        presentsObject.m_rarity = charaObj.getRarity();
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createCharaThumbnailPath(charaObj.getID(), false, false),
                            false,
                            0
                            );

                        presentsObject.m_texpath = GameParameter.createCharaThumbnailPath(charaObj.getID(), false, false);
                        presentsObject.m_thumbnailObj.addSell();

                        // As in the unit and ship cases, the cost comes from getDisposalCapital
                        // and feeds the bulk-sell check.
                        presentsObject.m_sale_cost = charaObj.getDisposalCapital();

                        presentsObject.m_base_anim.ChangeSeq(14);
                    }
                    break;
                case (byte)PresentsList.PresentsType.OP:
                    {
                        // Option rows build their object from the card ID cast to int. Level and
                        // rarity are zero, since draw shows those fields only for unit, chara and
                        // ship rows.
                        presentsObject.m_presentData = presentData;

                        //OpObjectの作成
                        OpObject opObj = OpObject.createObjectNoSave((int)presentData.m_cord_id, 0);

                        presentsObject.m_cardName = opObj.getName();
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createOptionPartThumbnailPath(opObj.getID(), false),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createOptionPartThumbnailPath(opObj.getID(), false);

                        presentsObject.m_thumbnailObj.addSell();

                        // The option's disposal value decides both the bulk-sell check and whether
                        // a sell button exists.
                        presentsObject.m_sale_cost = opObj.getDisposal();

                        // Option and item rows use background sequence 36, like the other non-card
                        // types, but they can still carry a sell button.
                        presentsObject.m_base_anim.ChangeSeq(36);

                        // A sell button is made only when the cost is positive. Sequence 37 is
                        // used for both the untouched and touched index, so the button looks the
                        // same when pressed.
                        if (presentsObject.m_sale_cost > 0)
                        {
                            SpriteAnimeObject touch_button_anim = new SpriteAnimeObject();
                            touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
                            //売却ボタン
                            touch_button_anim.ChangeSeq(37);

                            presentsObject.m_sellbutton = new IResTouchButton(); ;
                            // The sprite is given to the button before the indexes and size are
                            // set. Its size matches the receive button, 95 by 50.
                            presentsObject.m_sellbutton.setSpriteAnime(touch_button_anim, 0, 0, false, false);
                            presentsObject.m_sellbutton.noTouchIndex = 37;
                            presentsObject.m_sellbutton.onTouchIndex = 37;
                            presentsObject.m_sellbutton.Width = 95.0f;
                            presentsObject.m_sellbutton.Height = 50.0f;
                            presentsObject.m_sellbutton.m_touchSe = 4;
                        }
                    }
                    break;
                case (byte)PresentsList.PresentsType.ITEM:
                    {
                        // Item rows take name, ID and disposal price from the item lookup by card
                        // ID.
                        presentsObject.m_presentData = presentData;

                        //DataBaseItem.ItemInfoの作成
                        DataBaseItem.ItemInfo itemObj = new DataBaseItem.ItemInfo();
                        // This lookup result is what the fields below read.
                        itemObj = DataBaseItem.searchIDInfo((int)presentData.m_cord_id);

                        presentsObject.m_cardName = itemObj.Name;
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createItemThumbnailPath(itemObj.ID),
                            false,
                            0
                             );

                        // The item thumbnail path is built from the looked-up info's ID rather
                        // than from the card ID directly.
                        presentsObject.m_texpath = GameParameter.createItemThumbnailPath(itemObj.ID);

                        presentsObject.m_thumbnailObj.addSell();

                        // A price of zero leaves m_sellbutton null, and mult_sale then marks the
                        // row with the zero-cost overlay.
                        presentsObject.m_sale_cost = itemObj.disaposal_price;

                        presentsObject.m_base_anim.ChangeSeq(36);

                        // Same sell-button setup as the option case, with sequence 37 for both
                        // touch states.
                        if (presentsObject.m_sale_cost > 0)
                        {
                            SpriteAnimeObject touch_button_anim = new SpriteAnimeObject();
                            touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
                            //売却ボタン
                            touch_button_anim.ChangeSeq(37);

                            presentsObject.m_sellbutton = new IResTouchButton(); ;
                            presentsObject.m_sellbutton.setSpriteAnime(touch_button_anim, 0, 0, false, false);
                            presentsObject.m_sellbutton.noTouchIndex = 37;
                            presentsObject.m_sellbutton.onTouchIndex = 37;
                            presentsObject.m_sellbutton.Width = 95.0f;
                            presentsObject.m_sellbutton.Height = 50.0f;
                            presentsObject.m_sellbutton.m_touchSe = 4;
                        }
                    }
                    break;
                case (byte)PresentsList.PresentsType.CAPITAL:
                    {
                        // Capital rows show a fixed name.
                        presentsObject.m_presentData = presentData;

                        presentsObject.m_cardName = "キャピタル";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        // presentData.m_value already holds the table amount from
                        // PresentData.createObject, so card 90000103 draws as "4000 CAPITAL".
                        presentsObject.m_value = presentData.m_value;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        // Non-card types use a special thumbnail index each: 0 for the normal
                        // ticket, 1 quest, 2 colosseum, 3 free, 4 gold, 5 design, 6 rebuild, 7
                        // capital, 8 money, 9 and 10 flea market, 11 platinum.
                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(7),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(7);

                        presentsObject.m_thumbnailObj.addSell();

                        // Every case from here to the default sets cost 0, so in bulk mode these
                        // rows get the zero-cost overlay unless the exclusion check marks them
                        // first.
                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.MONEY:
                    {
                        // Money rows work like capital rows. Their amount is drawn with a " GP"
                        // suffix instead of " CAPITAL".
                        presentsObject.m_presentData = presentData;

                        presentsObject.m_cardName = "GP";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        // Money amounts are not adjusted by card ID, so this is the server value
                        // unchanged.
                        presentsObject.m_value = presentData.m_value;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(8),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(8);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.G_COLOSSEUM:
                    {
                        // The ticket count comes from the card ID, not from the server amount.
                        presentsObject.m_presentData = presentData;

                        // The count is the card ID modulo 10000, so an ID ending in 0005 gives 5,
                        // which is appended to the name. Writing it back into the present data
                        // makes getValue agree with the displayed count.
                        presentsObject.m_value = presentsObject.getID() % 10000;
                        presentsObject.m_presentData.m_value = presentsObject.m_value;

                        presentsObject.m_cardName = "Gコロシアムチケット"+ presentsObject.m_value + "枚";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(2),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(2);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.GASHA_FREE:
                    {
                        presentsObject.m_presentData = presentData;
                        // Free, normal, gold, rebuild and platinum tickets keep the server amount,
                        // unlike colosseum, design, quest and flea-market tickets, which derive it
                        // from the card ID.
                        presentsObject.m_value = presentData.m_value;
                        presentsObject.m_presentData.m_value = presentData.m_value;

                        presentsObject.m_cardName = "フリーガシャ券";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(3),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(3);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.GASHA_NORMAL:
                    {
                        // Same as the free ticket case, with special thumbnail index 0.
                        presentsObject.m_presentData = presentData;
                        presentsObject.m_value = presentData.m_value;
                        presentsObject.m_presentData.m_value = presentData.m_value;

                        presentsObject.m_cardName = "ノーマルガシャ券";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(0),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(0);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.GASHA_GOLD:
                    {
                        // Same as the free ticket case, with special thumbnail index 4.
                        presentsObject.m_presentData = presentData;
                        presentsObject.m_value = presentData.m_value;
                        presentsObject.m_presentData.m_value = presentData.m_value;

                        presentsObject.m_cardName = "ゴールドガシャ券";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(4),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(4);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.DESIGN:
                    {
                        presentsObject.m_presentData = presentData;

                        // Same ID-modulo count as colosseum tickets; an ID ending in 0012 appends
                        // 12 to the name.
                        presentsObject.m_value = presentsObject.getID() % 10000;
                        presentsObject.m_presentData.m_value = presentsObject.m_value;

                        presentsObject.m_cardName = "設計図" + presentsObject.m_value + "枚";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(5),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(5);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.QUEST:
                    {
                        presentsObject.m_presentData = presentData;

                        // Same ID-modulo count; the result is appended to the quest key name.
                        presentsObject.m_value = presentsObject.getID() % 10000;
                        presentsObject.m_presentData.m_value = presentsObject.m_value;

                        presentsObject.m_cardName = "クエストキー" + presentsObject.m_value + "個";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(1),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(1);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.REBUILD:
                    {
                        presentsObject.m_presentData = presentData;
                        // Same as the free ticket case, with special thumbnail index 6.
                        presentsObject.m_value = presentData.m_value;
                        presentsObject.m_presentData.m_value = presentData.m_value;

                        presentsObject.m_cardName = "リビルドガシャ券";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(6),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(6);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.FLEA_MARKET_FREE:
                    {
                        presentsObject.m_presentData = presentData;

                        // For IDs retyped above, 50040001 to 50040010, the modulo gives counts
                        // from 1 to 10.
                        presentsObject.m_value = presentsObject.getID() % 10000;
                        presentsObject.m_presentData.m_value = presentsObject.m_value;

                        presentsObject.m_cardName = "無料フリマチケット" + presentsObject.m_value + "枚";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(9),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(9);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.FLEA_MARKET_PAY:
                    {
                        presentsObject.m_presentData = presentData;

                        // Retyped IDs 50050001 to 50050010 likewise give counts from 1 to 10.
                        presentsObject.m_value = presentsObject.getID() % 10000;
                        presentsObject.m_presentData.m_value = presentsObject.m_value;
                        
                        presentsObject.m_cardName = "フリマチケット" + presentsObject.m_value + "枚";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(10),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(10);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.GASHA_PLATINUM:
                    {
                        presentsObject.m_presentData = presentData;
                        // Reached for card 60000005 through the retyping above, or when the server
                        // sends this type directly. The count is the server amount.
                        presentsObject.m_value = presentData.m_value;
                        presentsObject.m_presentData.m_value = presentData.m_value;

                        presentsObject.m_cardName = "プラチナガシャ券";
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createSpecialThumbnailPath(11),
                            false,
                            0
                             );

                        presentsObject.m_texpath = GameParameter.createSpecialThumbnailPath(11);

                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                case (byte)PresentsList.PresentsType.PREMIUM_POINT:
                    {
                        presentsObject.m_presentData = presentData;
                        presentsObject.m_value = presentData.m_value;
                        presentsObject.m_presentData.m_value = presentData.m_value;

                        // The display name comes from the item-name lookup by card ID instead of a
                        // fixed string.
                        presentsObject.m_cardName = GameParameter.getItemName(presentsObject.getID());
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 0;
                        presentsObject.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            if (presentData.m_text.Split(',').Length >= 2)
                            {
                                presentsObject.m_explanatoryText2 = presentData.m_text.Split(',')[0];
                                presentsObject.m_explanatoryText = presentData.m_text.Split(',')[1];
                            }
                            else
                            {
                                presentsObject.m_explanatoryText2 = "運営より(ダミー)";
                                presentsObject.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        // The path is computed once and reused for the thumbnail, so m_texpath and
                        // the thumbnail cannot differ here.
                        presentsObject.m_texpath = GameParameter.createPremiumPointItemThumbnailPath(presentsObject.getID());

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            presentsObject.m_texpath,
                            false,
                            0
                             );


                        presentsObject.m_thumbnailObj.addSell();

                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
                default:
                    {
                        // Unknown types still build a unit object from the card ID, only to get a
                        // thumbnail path. Every text is cleared, rarity is 1, m_texpath stays
                        // empty and addSell is not called. draw therefore shows only the expiry
                        // label, with no time, and one rarity icon only if the type is unit, chara
                        // or ship, which it cannot be here.
                        presentsObject.m_presentData = presentData;

                        // MSオブジェクトを生成
                        MSObject msObj = MSObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);

                        presentsObject.m_cardName = string.Empty;
                        presentsObject.m_weaponName = string.Empty;
                        presentsObject.m_level = 0;
                        presentsObject.m_rarity = 1;
                        presentsObject.m_time = string.Empty;
                        presentsObject.m_explanatoryText = string.Empty;
                        presentsObject.m_explanatoryText2 = string.Empty;

                        presentsObject.m_thumbnailObj = ThumbnailObject.createObject(
                            GameParameter.createUnitThumbnailPath(msObj.getID(), false),
                            false,
                            0
                            );
                        presentsObject.m_texpath = string.Empty;
                        presentsObject.m_sale_cost = 0;

                        presentsObject.m_base_anim.ChangeSeq(36);
                    }
                    break;
            }
            // The caller receives the row with m_pos still at zero, so it sets m_pos before draw
            // or mult_sale.
            return presentsObject;
        }

        /// <summary>
        /// Returns 0 when no data is attached. Otherwise the long card ID is cast to int; ticket
        /// counts and name lookups use this int value.
        /// </summary>
        public int getID()
        {
            if (m_presentData == null)
            {
                return 0;
            }
            return (int)m_presentData.m_cord_id;
        }

        /// <summary>
        /// Returns 0 when no data is attached, otherwise the present level.
        /// </summary>
        public short getLevel()
        {
            if (m_presentData == null)
            {
                return 0;
            }

            return m_presentData.m_lv;
        }

        /// <summary>
        /// Returns 0 when no data is attached, which matches DUMMY and KIND_OPERATOR. Otherwise it
        /// returns the type after any retyping in createObject.
        /// </summary>
        public byte getType()
        {
            if (m_presentData == null)
            {
                return 0;
            }
            return m_presentData.m_type;
        }

        /// <summary>
        /// Returns 0 when no data is attached, otherwise the experience copied from the server.
        /// </summary>
        public int getExp()
        {
            if (m_presentData == null)
            {
                return 0;
            }
            return m_presentData.m_exp;
        }

        /// <summary>
        /// Reads the present data rather than m_value. For ticket types both were set to the same
        /// number in createObject.
        /// </summary>
        public int getValue()
        {
            if (m_presentData == null)
            {
                return 0;
            }
            return m_presentData.m_value;
        }

        /// <summary>
        /// Returns null, not an empty string, when no data is attached, unlike the m_time field,
        /// which starts empty.
        /// </summary>
        public string getTime()
        {
            if (m_presentData == null)
            {
                return null;
            }
            return m_presentData.m_time;
        }

        // 複数選択受取モードのフラグ
        public void mult_sale(int mult)
        {
            // Acts only on a change of mode: mult 1 while the flag is 0 enters bulk mode once, and
            // mult 0 while the flag is 1 leaves it. Other calls only move any overlay. Rarity 5 or
            // more, or an excluded ID, gets sequence 35 even if sellable. Otherwise a zero cost
            // gets sequence 34. Otherwise there is no overlay and the row stays pickable. For
            // example, a rarity 3 item with cost 0 gets sequence 34.
            if ( mult == 1 && m_mult_sale_flag == 0 )
            {
                // Rarity is tested before the exclusion check, and both are tested before cost.
                // This check reads m_presentData.m_cord_id directly.
                if (m_rarity >= 5 || PresentsList.search_not_selectid(m_presentData.m_cord_id) )
                {
                    // ピックアップ数が多い理由
                    m_not_select = new SpriteAnimeObject();
                    m_not_select.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
                    m_not_select.ChangeSeq(35);
                }
                else if(m_sale_cost == 0)
                {
                    // 売却Gが０の理由
                    m_not_select = new SpriteAnimeObject();
                    m_not_select.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
                    m_not_select.ChangeSeq(34);
                }
              
                // The flag is set even when no overlay was created, so a later mult 0 still leaves
                // bulk mode.
                m_mult_sale_flag = 1;
            }
            else if( mult == 0 && m_mult_sale_flag == 1 )
            {
                // Leaving bulk mode drops the overlay, so entering again rebuilds it from the
                // current rarity, exclusion state and cost.
                m_not_select = null;
                m_mult_sale_flag = 0;
            }

            //アニメの更新処理
            if (m_not_select != null)
            {
                // The overlay sits 20 to the right of and 130 below the row origin. It is
                // repositioned and advanced here on every call, while draw only draws it.
                m_not_select.m_pos = new Vector3(m_pos.x + 20.0f, m_pos.y + 130.0f, 0);
                m_not_select.Update();
            }
        }

        //---------------------------------
        // 紹介文とイラストの描画処理
        //---------------------------------
        public void draw()
        {
            // Drawing order: background, header text, expiry, thumbnail, name, type details,
            // description, buttons, then textBufferDraw and clearDepth, then the bulk overlay and
            // the touch effect last.
            m_base_anim.m_pos = new Vector3(m_pos.x, m_pos.y, 0);
            m_base_anim.Update();
            m_base_anim.Draw();

            // Ship thumbnails sit 8 to the right of the row and others 30, both 35 down. With
            // m_pos at (0,0), a ship thumbnail lands at (8,35) and any other at (30,35).
            if (m_thumbnailObj.getisShip())
            {
                //艦船なら
                m_thumbnailObj.m_pos = new Vector2(m_pos.x + (20 - 12), m_pos.y + 5 + 30);
            }
            else
            {
                m_thumbnailObj.m_pos = new Vector2(m_pos.x + (20 + 10) , m_pos.y + 5 + 30);
            }

            // Header at (+10,+6) in yellow, 11 by 11; an empty header draws nothing visible.
            IRes2DManager.drawText(m_explanatoryText2, m_pos.x + 10, m_pos.y + 6, 0, new Color(1, 1, 0), 11.0f, 11.0f, TextAnchor.UpperLeft);

            // When the time-limit flag is set, the label and the time are drawn as two parts, the
            // time in red. Otherwise a single white string is drawn. Both are right-aligned at x +
            // 585.
            if (m_presentData.m_time_limit)
            {
                IResFontSystem.IResStringData[] text_data = {   
                                                                GameParameter.T("期限：", 1.1f, Color.white),
                                                                GameParameter.T(m_time, 1.1f, Color.red)
                                                            };
                IRes2DManager.drawText(
                    m_pos.x + 585.0f, m_pos.y + 6,
                    0,
                    TextAnchor.UpperRight,
                    text_data);
            }
            else
            {
                IRes2DManager.drawText("期限：" + m_time, m_pos.x + 585, m_pos.y + 6, 0, new Color(1, 1, 1), 11.0f, 11.0f, TextAnchor.UpperRight);
            }

            m_thumbnailObj.draw();
            m_thumbnailObj.drawIcon();

            // Every variable-length string here gets its drawn width from getStringSafeSize_Width
            // with a font size and a limit; the name uses size 12 and limit 418.
            float width = IRes2DManager.getStringSafeSize_Width(m_cardName, 12, 418.0f);
            IRes2DManager.drawText(m_cardName, m_pos.x + 160.0f, m_pos.y + 15 + 27, 0, new Color(0, 0, 0), width, 12.0f, TextAnchor.UpperLeft);

            //キャラとユニットと艦船は共通
            if (getType() == (byte)PresentsList.PresentsType.UNIT
                || getType() == (byte)PresentsList.PresentsType.CHARA
                || getType() == (byte)PresentsList.PresentsType.SHIP)
            {
                // Level and rarity are shown only for unit, chara and ship rows. The level number
                // is right-aligned at x + 220.
                IRes2DManager.drawText("Lv：", m_pos.x + 150.0f, m_pos.y + 55 + 20, 0, new Color(0, 0, 0), 10.0f, 10.0f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(m_level.ToString(), m_pos.x + 220, m_pos.y + 54 + 20, 0, new Color(0, 0, 0), 10.0f, 10.0f, TextAnchor.UpperRight);
                width = IRes2DManager.getStringSafeSize_Width("レアリティ：", 10, 110.0f);
                IRes2DManager.drawText("レアリティ：", m_pos.x + 222.0f, m_pos.y + 56 + 20, 0, new Color(0, 0, 0), width, 10.0f, TextAnchor.UpperLeft);

                // One icon per rarity point, 22 pixels apart from x + 341. Rarity 3 draws at x +
                // 341, 363 and 385.
                for (int i = 0; i < m_rarity; i++)
                {
                    m_rare_anim.m_pos = new Vector3(m_pos.x + 341 + i * 22, m_pos.y + 61 + 20, 0);
                    m_rare_anim.Update();
                    m_rare_anim.Draw();
                }

                // The weapon line appears only for unit and ship rows.
                if (getType() == (byte)PresentsList.PresentsType.UNIT
                    || getType() == (byte)PresentsList.PresentsType.SHIP )
                {
                    //複数受け取り画面なら、追加する
                    if (m_multweapon != null)
                    {
                        // With the weapon sprite, the label moves from x + 150 to 170 and the name
                        // from 210 to 230. Its width limit drops from 275 to 255, so the name's
                        // right edge stays at x + 485 in both layouts.
                        m_multweapon.m_pos = new Vector3(m_pos.x + 150.0f + 10.0f, m_pos.y + 83.0f + 20 + 10.0f, 0);
                        m_multweapon.Update();
                        m_multweapon.Draw();
                        IRes2DManager.drawText("武装：", m_pos.x + 170.0f, m_pos.y + 85.0f + 20.0f, 0, new Color(0, 0, 0), 10.0f, 10.0f, TextAnchor.UpperLeft);
                        width = IRes2DManager.getStringSafeSize_Width(m_weaponName, 10, 255.0f);
                        IRes2DManager.drawText(m_weaponName, m_pos.x + 230.0f, m_pos.y + 85.0f + 20.0f, 0, new Color(0, 0, 0), width, 10.0f, TextAnchor.UpperLeft);
                    }
                    else
                    {
                        IRes2DManager.drawText("武装：", m_pos.x + 150.0f, m_pos.y + 85.0f + 20.0f, 0, new Color(0, 0, 0), 10.0f, 10.0f, TextAnchor.UpperLeft);
                        width = IRes2DManager.getStringSafeSize_Width(m_weaponName, 10, 275.0f);
                        IRes2DManager.drawText(m_weaponName, m_pos.x + 210.0f, m_pos.y + 85.0f + 20.0f, 0, new Color(0, 0, 0), width, 10.0f, TextAnchor.UpperLeft);
                    }
                }
            }

            if (getType() == (byte)PresentsList.PresentsType.CAPITAL)
            {
                // Capital rows show the amount from createObject with a " CAPITAL" suffix.
                IRes2DManager.drawText(m_value + " CAPITAL", m_pos.x + 170.0f, m_pos.y + 75, 0, new Color(0, 0, 0), 12.0f, 12.0f, TextAnchor.UpperLeft);
            }

            if (getType() == (byte)PresentsList.PresentsType.MONEY)
            {
                IRes2DManager.drawText(m_value + " GP", m_pos.x + 170.0f, m_pos.y + 75, 0, new Color(0, 0, 0), 12.0f, 12.0f, TextAnchor.UpperLeft);  // Ｇ文字を大文字へ
            }

            // Description at y + 140, size 11, width limit 570.
            width = IRes2DManager.getStringSafeSize_Width(m_explanatoryText, 11.0f, 570.0f);
            IRes2DManager.drawText(m_explanatoryText, m_pos.x + 10.0f, m_pos.y + 140, 0, new Color(0, 0, 0), width, 11.0f, TextAnchor.UpperLeft);

            //受取ボタンの設定
            m_receivebutton.Pos = new Vector3(m_receivebutton.Width / 2 + (488) + m_pos.x, m_receivebutton.Height / 2 + 73 + m_pos.y, 0);
            // Pos is the button's center, computed as half its size plus the offset. The button's
            // top-left is at (488,73) from the row, so a 95 by 50 button at m_pos (0,0) is
            // centered at (535.5,98).
            m_receivebutton.draw();

            //マルチボタンの設定
            if (m_multselectbutton != null)
            {
                // Positioned the same way with its top-left at the row origin, so it covers 590 by
                // 165; it is not drawn.
                m_multselectbutton.Pos = new Vector3(m_multselectbutton.Width / 2 + m_pos.x, m_multselectbutton.Height / 2 + m_pos.y, 0);
            }

            //売却ボタンの設定メインのみ
            if (m_sellbutton != null)
            {
                // The sell button uses (369,75) from the row directly as its center, without the
                // half-size adjustment used above.
                m_sellbutton.Pos = new Vector3(369 + m_pos.x, 75 + m_pos.y, 0);
                m_sellbutton.draw();
            }

            // Called after all row text and buttons and before clearDepth, so the overlay and
            // effect below are issued after this point.
            IRes2DManager.textBufferDraw();
            // The rectangle and depth arguments are fixed, not derived from m_pos.
            IRes2DManager.clearDepth(0,0,720,200,0);

            //複数売却なら
            if (m_not_select != null && m_mult_sale_flag == 1)
            {
                // The overlay is drawn only while in bulk mode; mult_sale advances it, and draw
                // only renders it.
                m_not_select.Draw();
            }

            if (m_touch_button_anim != null)
            {
                // The touch effect is advanced only here, so it progresses only while draw is
                // called. isTouchUpEnd then reports when it finishes.
                m_touch_button_anim.Update();
                m_touch_button_anim.Draw();
            }

        }

        //---------------------------------
        // ボタン上のエフェクト用データ
        //---------------------------------
        public void setButtoneffect( byte type)
        {
            //エフェクトのアニメの作成
            m_touch_button_anim = new SpriteAnimeObject();
            // Each call replaces any running effect with a fresh one on sequence 18, playing at
            // the speed from GameParameter.button_effect_speed.
            m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori.bytes");
            m_touch_button_anim.ChangeSeq(18);
            m_touch_button_anim.m_speed = GameParameter.button_effect_speed;

            // Type 0 anchors the effect at the receive button's top-left plus (1,2), using the Pos
            // that draw last set. With that button centered at (535.5,98), this gives (489,75).
            // Any other type anchors it at the sell button's center and needs m_sellbutton, which
            // only option and item rows with a positive cost have.
            if (type == 0)
            {
                m_touch_button_anim.m_pos.Set(m_receivebutton.Pos.x - m_receivebutton.Width / 2 + 1, m_receivebutton.Pos.y - m_receivebutton.Height / 2 + 2, 0);
            }
            else
            {
                m_touch_button_anim.m_pos.Set(m_sellbutton.Pos.x, m_sellbutton.Pos.y, 0);
            }
        }

        //---------------------------------
        // タッチアップが終了しているか
        //---------------------------------
        public byte isTouchUpEnd()
        {
            // Returns 0 when no effect is active and 1 while it runs. It returns 2 once when the
            // effect ends and also drops the effect, so the next call returns 0.
            if (m_touch_button_anim != null)
            {
                if (m_touch_button_anim.isEnd())
                {
                    m_touch_button_anim = null;
                    return 2;
                }
                return 1;
            }
            return 0;
        }
    }
}
