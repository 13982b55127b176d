/*
 * Runs a staged reveal animation for a batch of drawn items, all built from sequences of one
 * sprite animation file. The constructor turns the id arrays into a queue of CARD_DATA records,
 * picks a batch mode from the item count, builds the ticket, swipe, ring and circle sprites, and
 * loads the first item. Each frame, main advances a two-level state machine: m_mode 1 is the
 * ticket phase (intro, a drag-driven ticket slide past a centre point, swipe sprites, then
 * accelerating ring sprites and a white flash), and m_mode 10 shows the queued items one by one,
 * each with optional rarity, chance and level overlays. draw reads the same m_mode, m_ticket_mode
 * and flags to choose what is visible, so it shows the state that main last set. Taps skip ahead
 * one step at a time, and the next button fades to black and sets m_isEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Builds on GashaAnimetion and uses its m_anim, m_isEnd, m_isTouch, m_loop, m_touch and m_textAnim
/// fields; main and draw override the base per-frame hooks.
/// </summary>
public class NewGashaAnimetion : GashaAnimetion
{
    /// <summary>
    /// Frame count on m_rarity_anim's total time after which main moves on from the rarity overlay
    /// to the chance or level overlay; the constructor sets it to 50.
    /// </summary>
    private int m_cabuse;
    /// <summary>
    /// One prebuilt ring sprite per drawn item, made in the constructor; during ticket sub-mode 4,
    /// main copies them into m_haro_anim one at a time, and removes an entry here at the same index
    /// as it removes one from m_haro_anim.
    /// </summary>
    public List<SpriteAnimeObject> m_haro_anim_dummy = new List<SpriteAnimeObject>();
    /// <summary>
    /// Ring sprites that are currently playing; m_haro_speed holds one acceleration value per entry
    /// at the same index.
    /// </summary>
    public List<SpriteAnimeObject> m_haro_anim = new List<SpriteAnimeObject>();
    public SpriteAnimeObject m_circle_anim = new SpriteAnimeObject();
    public List<float> m_haro_speed = new List<float>();
    /// <summary>
    /// Digit sprites for the current item's m_lb_level, least significant digit first; rebuilt by
    /// load_Animetion for each item.
    /// </summary>
    public List<SpriteAnimeObject> m_lb_level_anim = new List<SpriteAnimeObject>();
    /// <summary>
    /// Ticket swipe sprites: one per item after the first in batch mode 1, a single sprite in batch
    /// mode 2, and none for a single item or for ticket type 2.
    /// </summary>
    public List<SpriteAnimeObject> m_ticket_swipe_anim = new List<SpriteAnimeObject>();
    /// <summary>
    /// Transform that m_ticket_move animates; in ticket sub-mode 2 its position is copied into
    /// m_ticket_anim each frame.
    /// </summary>
    public IRes_Object m_ticket_base = new IRes_Object(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1f, 1f, 1f), 0.0f);
    public SpriteAnimeObject m_back_anim;
    public SpriteAnimeObject m_white_anim;
    public SpriteAnimeObject m_back2_anim;
    public SpriteAnimeObject m_ticket_anim;
    public SpriteAnimeObject m_start_anim;
    public SpriteAnimeObject m_start_back_anim;
    public SpriteAnimeObject m_rarity_anim;
    public SpriteAnimeObject m_lb_anim;
    public SpriteAnimeObject m_plus_anim;
    public SpriteAnimeObject m_max_anim;
    public SpriteAnimeObject m_lb_chance_anim;
    /// <summary>
    /// Moves m_ticket_base along keyframes at times 0 and 10; main changes its speed from the
    /// player's drag.
    /// </summary>
    public IRes_TransAnimeObject m_ticket_move;
    /// <summary>
    /// Id of the item whose texture is currently loaded; load_Animetion frees that texture before
    /// it loads the next one, and 0 means nothing has been loaded yet.
    /// </summary>
    public int m_backup_id;
    public byte m_rarity;
    protected bool m_nt;
    protected bool m_seed;
    /// <summary>
    /// Top-level phase: 1 for the ticket sequence and 10 for showing items; any other value makes
    /// main and draw skip both phase switches.
    /// </summary>
    protected int m_mode;
    protected short m_ticket_type;
    /// <summary>
    /// Sub-state within the current m_mode; it is reset to 0 whenever m_mode changes or a new item
    /// is loaded.
    /// </summary>
    protected int m_ticket_mode;
    /// <summary>
    /// Highest rarity among all drawn items; setCoreRight uses it to choose the background
    /// sequence.
    /// </summary>
    protected int m_max_rarity;
    /// <summary>
    /// Items still waiting to be shown; the head is removed each time load_Animetion takes it, so
    /// an empty list means the current item is the last.
    /// </summary>
    public List<NewGashaAnimetion.CARD_DATA> m_card = new List<NewGashaAnimetion.CARD_DATA>();
    /// <summary>
    /// Previous and current touch positions; their difference gives the drag vector that moves the
    /// ticket in sub-mode 2.
    /// </summary>
    protected Vector2 m_prev_pos = new Vector2(0.0f, 0.0f);
    protected Vector2 m_now_pos = new Vector2(0.0f, 0.0f);
    protected Vector2 m_centr_length = new Vector2(0.0f, 0.0f);
    private IResTouchButton m_nextButton;
    private SpriteAnimeObject m_nextButton_effect = new SpriteAnimeObject();
    /// <summary>
    /// Set when the next button is released; main then plays m_nextButton_effect and switches to
    /// skipMode once that effect ends.
    /// </summary>
    private bool m_nextButton_flag;
    /// <summary>
    /// Set when the chance overlay finishes; a tap after that starts the level and max overlays.
    /// </summary>
    private bool m_chance_flag;
    /// <summary>
    /// Batch mode taken from the item count: 0 for a single item, 1 for two to nine items, 2 for
    /// ten or more.
    /// </summary>
    private int m_gasha_mode;
    /// <summary>
    /// Handle of the most recently started sound effect, kept so a later step can stop it before
    /// playing another.
    /// </summary>
    private int m_se_num;
    private NewGashaAnimetion.DRAW_MODE m_draw_mode;
    private bool skipMode;
    /// <summary>
    /// Seconds left in the fade to black after the next button is used; draw derives the overlay
    /// alpha from it.
    /// </summary>
    private float skipTime = 0.5f;
    /// <summary>
    /// m_change_time and m_now_time are frame counters: a delay before the rings in ticket sub-mode
    /// 4, and a hold before the level overlay fades out.
    /// </summary>
    private float m_change_time;
    private float m_now_time;
    /// <summary>
    /// Opacity of the level and max overlays; it drops by 0.05 per frame once the hold ends.
    /// </summary>
    private float m_alpha;
    /// <summary>
    /// These three flags track whether the rarity overlay, the chance overlay, and the level/max
    /// overlays are active for the current item; draw shows each overlay only while its flag is
    /// set.
    /// </summary>
    private bool m_rarity_flag;
    private bool m_lb_chance_flag;
    private bool m_add_status_flag;
    /// <summary>
    /// Text objects drawn only when m_debug is 1.
    /// </summary>
    public List<IRes_TextObject> m_txt = new List<IRes_TextObject>();
    public int m_debug;
    /// <summary>
    /// Progress of the ticket past the centre point: 0 before it comes within 80 units, 1 while
    /// inside, 2 after it leaves again.
    /// </summary>
    private int m_core_passing;
    private float m_ticket_brake;
    /// <summary>
    /// Number of times the circle sprite still has to loop before it is dropped: 4 for a batch, 1
    /// for a single item.
    /// </summary>
    private int m_circle_cnt;
    /// <summary>
    /// Set by setCoreRight; ticket sub-mode 3 waits for this flag and for the background to end
    /// before it moves on.
    /// </summary>
    private bool m_core_right;

    /// <summary>
    /// Takes parallel arrays describing the drawn items, plus a ticket type and two flags that
    /// affect rarity effects.
    /// </summary>
    public NewGashaAnimetion(int[] id, int[] lb_level, int[] max_flag, int ticket_type, bool nt, bool seed)
      : base(-1, false)
    {
        // Set before the empty-input return, so this value is in place even when nothing else is
        // built.
        this.m_cabuse = 50;
        // With no ids, every animation field stays null and m_mode stays 0, so main and draw match
        // no phase case.
        if (id.Length == 0)
            return;
        // If any array length differs, both level and max arrays are replaced by zero-filled
        // arrays of id's length, so every item gets level 0 and no max flag.
        if (id.Length != lb_level.Length || id.Length != max_flag.Length || lb_level.Length != max_flag.Length)
        {
            lb_level = new int[id.Length];
            max_flag = new int[id.Length];
        }
        for (int index = 0; index < id.Length; ++index)
        {
            NewGashaAnimetion.CARD_DATA cardData = new NewGashaAnimetion.CARD_DATA();
            cardData.m_id = id[index];
            cardData.m_lb_level = lb_level[index];
            // Reduces the flag to 0 or 1: input 0 or 1 gives 0, and input 2 or more gives 1.
            cardData.m_max_flag = max_flag[index] <= 1 ? 0 : 1;
            this.m_card.Add(cardData);
        }
        if (nt)
            this.m_nt = true;
        if (seed)
            this.m_seed = true;
        // Ticket type indexes four-entry arrays and sequence offsets below, so an out-of-range
        // value falls back to 0.
        if (ticket_type < 0 || ticket_type > 3)
            ticket_type = 0;
        this.m_back_anim = new SpriteAnimeObject();
        this.m_back_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
        this.m_back_anim.ChangeSeq((short)0);
        this.m_back_anim.m_speed = 1f;
        this.m_white_anim = new SpriteAnimeObject();
        this.m_white_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
        this.m_white_anim.ChangeSeq((short)51);
        this.m_white_anim.m_speed = 1f;
        this.m_back2_anim = new SpriteAnimeObject();
        this.m_back2_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
        this.m_back2_anim.ChangeSeq((short)50);
        this.m_back2_anim.m_speed = 1f;
        this.m_ticket_anim = new SpriteAnimeObject();
        this.m_ticket_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
        // Each ticket type owns a pair of sequences: this intro uses 5 + 2×type and the read
        // sequence at sub-mode 2 uses 6 + 2×type; for example, type 1 uses 7 and 8.
        this.m_ticket_anim.ChangeSeq((short)(5 + ticket_type * 2));
        this.m_ticket_anim.m_speed = 1f;
        this.m_ticket_type = (short)ticket_type;
        this.m_max_rarity = 0;
        int num1 = this.m_card.Count;
        // Example: 1 item gives mode 0, 5 items give mode 1, 10 or more give mode 2; the early
        // return above means the count is never 0 here.
        this.m_gasha_mode = num1 == 1 ? 0 : (num1 <= 1 || num1 >= 10 ? 2 : 1);
        for (int index = 0; index < this.m_card.Count; ++index)
        {
            byte rarityForId = this.getRarityForID(this.m_card[index].m_id);
            if (this.m_max_rarity < rarityForId)
                this.m_max_rarity = rarityForId;
            SpriteAnimeObject spriteAnimeObject1 = new SpriteAnimeObject();
            spriteAnimeObject1.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
            spriteAnimeObject1.m_speed = 0.2f;
            spriteAnimeObject1.m_pos = new Vector3(360f, 240f, 0.0f);
            // Rotates each ring by index × 36 degrees, converted to radians with 3.14, so ten
            // rings span a full turn; index 5 gives 3.14 radians.
            spriteAnimeObject1.m_dir = new Vector3(0.0f, 0.0f, index * 36 * 3.14f / 180f);
            // Rarity 5 or above, with a random roll above 25, selects sequence 22 and m_haro_color
            // 1; load_Animetion later adds m_haro_color to 23, so the same choice carries into
            // that item's start animation.
            if (rarityForId >= 5 && GameParameter.getRandum(100) > 25)
            {
                spriteAnimeObject1.ChangeSeq((short)22);
                this.m_card[index].m_haro_color = 1;
            }
            else
            {
                spriteAnimeObject1.ChangeSeq((short)21);
                this.m_card[index].m_haro_color = 0;
            }
            this.m_haro_anim_dummy.Add(spriteAnimeObject1);
            // Indexed by ticket type; the entry for type 2 is never read, because the condition
            // below excludes that type.
            short[] numArray = new short[4]{(short)59, (short)60, (short)0, (short)61};
            // In batch mode 1, every item after the first adds a swipe sprite; only the first of
            // these plays at once, and the others stay frozen until ticket sub-mode 3 starts them
            // in turn. Example: 4 items with ticket type 0 give three sprites on sequence 59.
            if (index > 0 && this.m_ticket_type != 2 && this.m_gasha_mode == 1)
            {
                SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
                spriteAnimeObject2.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
                spriteAnimeObject2.ChangeSeq(numArray[this.m_ticket_type]);
                spriteAnimeObject2.m_speed = index == 1 ? 1f : 0.0f;
                spriteAnimeObject2.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
                this.m_ticket_swipe_anim.Add(spriteAnimeObject2);
            }
        }
        // Batch mode 2 uses one frozen swipe sprite on sequence 13 + type; sub-mode 2 starts it
        // when the ticket leaves the centre.
        if (this.m_gasha_mode == 2 && this.m_ticket_type != 2)
        {
            SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
            spriteAnimeObject.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
            spriteAnimeObject.m_speed = 0.0f;
            spriteAnimeObject.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
            spriteAnimeObject.ChangeSeq((short)(13 + this.m_ticket_type));
            this.m_ticket_swipe_anim.Add(spriteAnimeObject);
        }
        this.m_circle_anim = new SpriteAnimeObject();
        this.m_circle_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
        this.m_circle_anim.ChangeSeq((short)55);
        this.m_circle_anim.m_speed = 1f;
        this.m_circle_anim.m_pos = new Vector3(360f, 240f, 0.0f);
        // Each completed loop of the circle sprite counts one of these down in ticket sub-mode 4.
        this.m_circle_cnt = this.m_card.Count > 1 ? 4 : 1;
        this.m_nextButton = new IResTouchButton();
        SpriteAnimeObject spriteAnimeObject3 = new SpriteAnimeObject();
        spriteAnimeObject3.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
        spriteAnimeObject3.ChangeSeq((short)31);
        // The button uses sequence 31 for both touched and untouched states, and its hit area is
        // 130 by 45 at x 580.
        this.m_nextButton.setSpriteAnime(spriteAnimeObject3, 0.0f, 0.0f, false, false);
        this.m_nextButton.Pos.Set(580f, 0.0f, 0.0f);
        this.m_nextButton.noTouchIndex = 31;
        this.m_nextButton.onTouchIndex = 31;
        this.m_nextButton.Width = 130f;
        this.m_nextButton.Height = 45f;
        this.m_nextButton.m_touchSe = 4;
        // Played over the button after it is released; main waits for this effect to end before it
        // starts the fade-out.
        this.m_nextButton_effect = new SpriteAnimeObject();
        this.m_nextButton_effect.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
        this.m_nextButton_effect.ChangeSeq((short)32);
        this.m_nextButton_effect.m_speed = 1f;
        this.m_nextButton_effect.m_pos = new Vector3(580f, 0.0f, 0.0f);
        // Starts in the ticket phase at its first sub-state.
        this.m_mode = 1;
        this.m_ticket_mode = 0;
        // The first item is loaded and dequeued at once, so m_card holds only the items after the
        // one being shown.
        this.load_Animetion(this.m_card[0]);
        this.m_card.RemoveAt(0);
    }

    /// <summary>
    /// Chooses an object factory from the id range and asks that object for its rarity: above
    /// 40000000 uses CharaObject, above 30000000 uses MSObject, above 20000000 uses WSObject, and
    /// anything else returns 0. Example: 35000000 goes to MSObject. A new object is built on each
    /// call.
    /// </summary>
    public byte getRarityForID(int id)
    {
        if (id > 40000000)
            return CharaObject.createObjectNoSave(id, (byte)1, (ushort)0).getRarity();
        if (id > 30000000)
            return MSObject.createObjectNoSave(id, (byte)1, (ushort)0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0).getRarity();
        return id > 20000000 ? WSObject.createObjectNoSave(id, (byte)1, (ushort)0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0).getRarity() : (byte)0;
    }

    /// <summary>
    /// Picks the background sequence from the batch's highest rarity, with the highest tier checked
    /// first. A failed random roll falls through to the next tier, which rolls again; for example,
    /// max rarity 6 with both rolls failing ends at sequence 2. It then marks the ring stage as
    /// ready to start and plays sound 9 (CORE_RIGHT).
    /// </summary>
    public void setCoreRight()
    {
        if (this.m_max_rarity >= (byte)7 && (this.m_nt || this.m_seed))
            this.m_back_anim.ChangeSeq((short)53);
        else if (this.m_max_rarity >= (byte)6 && GameParameter.getRandum(100) > 50)
            this.m_back_anim.ChangeSeq((short)52);
        else if (this.m_max_rarity >= (byte)5 && GameParameter.getRandum(100) > 50)
            this.m_back_anim.ChangeSeq((short)3);
        else
            this.m_back_anim.ChangeSeq((short)2);
        this.m_back_anim.m_speed = 1f;
        this.m_core_right = true;
        IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)9), 0);
    }

    /// <summary>
    /// Prepares every sprite and overlay for one item and loads its texture; the constructor calls
    /// it for the first item, and main calls it for each later one.
    /// </summary>
    public void load_Animetion(NewGashaAnimetion.CARD_DATA card)
    {
        this.m_rarity = this.getRarityForID(card.m_id);
        this.m_start_anim = new SpriteAnimeObject();
        this.m_start_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
        this.m_start_anim.m_speed = 1f;
        // Sequence 23 or 24, chosen by the ring colour picked for this item in the constructor.
        this.m_start_anim.ChangeSeq((short)(23 + card.m_haro_color));
        this.m_start_back_anim = new SpriteAnimeObject();
        this.m_start_back_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
        this.m_start_back_anim.m_speed = 1f;
        this.m_anim = new SpriteAnimeObject();
        this.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
        this.m_anim.m_speed = 1f;
        // Rarity 5 and above gets its own backdrop and reveal sequences (26 and 28); lower
        // rarities use 25 and 54.
        if (this.m_rarity >= (byte)5)
        {
            this.m_start_back_anim.ChangeSeq((short)26);
            this.m_anim.ChangeSeq((short)28);
        }
        else
        {
            this.m_start_back_anim.ChangeSeq((short)25);
            this.m_anim.ChangeSeq((short)54);
        }
        // Resets the base-class touch and text state so input from the previous item does not
        // carry over.
        this.m_isTouch = false;
        this.m_loop = true;
        this.m_touch = false;
        this.m_textAnim = -1f;
        this.m_draw_mode = NewGashaAnimetion.DRAW_MODE.BASE;
        // Releases the previous item's texture before the id is replaced; on the first call
        // m_backup_id is 0, so this is skipped.
        if (this.m_backup_id > 0)
        {
            IRes2DManager.delegateTextureMaterial(this.getCordPath(this.m_backup_id));
            IResTextureManager.deleteTexture(this.getCordPath(this.m_backup_id));
        }
        this.m_backup_id = card.m_id;
        this.m_rarity_anim = (SpriteAnimeObject)null;
        if (this.m_rarity >= (byte)5)
        {
            this.m_rarity_anim = new SpriteAnimeObject();
            this.m_rarity_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
            this.m_rarity_anim.m_speed = 1f;
            // Maps rarity to an overlay sequence: 5 to 7 give 33 to 35, and 8 and above give 62
            // onward. Example: rarity 6 gives 34 and rarity 9 gives 63.
            int num = this.m_rarity >= (byte)8 ? 62 + (this.m_rarity - 8) : 33 + (this.m_rarity - 5);
            this.m_rarity_anim.ChangeSeq((short)num);
        }
        this.m_lb_anim = (SpriteAnimeObject)null;
        this.m_plus_anim = (SpriteAnimeObject)null;
        this.m_lb_level_anim.Clear();
        if (card.m_lb_level > 0)
        {
            this.m_lb_anim = new SpriteAnimeObject();
            this.m_lb_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
            this.m_lb_anim.m_speed = 1f;
            this.m_lb_anim.ChangeSeq((short)37);
            this.m_lb_anim.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
            this.m_plus_anim = new SpriteAnimeObject();
            this.m_plus_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
            this.m_plus_anim.m_speed = 1f;
            this.m_plus_anim.ChangeSeq((short)39);
            this.m_plus_anim.m_pos = new Vector3(500f, 330f, 0.0f);
            int num1 = card.m_lb_level;
            // Splits m_lb_level into decimal digits, least significant first, each on sequence 40
            // + digit; the do-while always makes at least one. Example: 123 gives sequences 43,
            // 42, 41.
            do
            {
                SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
                spriteAnimeObject.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
                spriteAnimeObject.m_speed = 1f;
                spriteAnimeObject.ChangeSeq((short)(40 + num1 % 10));
                num1 /= 10;
                this.m_lb_level_anim.Add(spriteAnimeObject);
            }
            while (num1 > 0);
            // The last entry (the most significant digit) sits at x 577 and each less significant
            // digit sits 70 further right. For 123, the digits 1, 2 and 3 land at 577, 647 and
            // 717.
            for (int index = this.m_lb_level_anim.Count - 1; index >= 0; --index)
                this.m_lb_level_anim[index].m_pos = new Vector3((float)(577 + 70 * (this.m_lb_level_anim.Count - (index + 1))), 330f, 0.0f);
            // A single-digit level moves the plus sign to 520 and centres the lone digit at 615.
            if (card.m_lb_level < 10)
            {
                this.m_plus_anim.m_pos = new Vector3(520f, 330f, 0.0f);
                this.m_lb_level_anim[0].m_pos = new Vector3(615f, 330f, 0.0f);
            }
        }
        this.m_max_anim = (SpriteAnimeObject)null;
        if (card.m_max_flag != 0)
        {
            this.m_max_anim = new SpriteAnimeObject();
            this.m_max_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
            this.m_max_anim.m_speed = 1f;
            this.m_max_anim.ChangeSeq((short)38);
        }
        this.m_lb_chance_anim = (SpriteAnimeObject)null;
        byte limitBreakMax = GameParameter.getLimitBreakMax(this.m_rarity, (byte)0);
        // The chance overlay needs rarity 5 or above, the max flag (m_max_anim is built only when
        // it is set), a level at least getLimitBreakMax for this rarity, and a random roll above
        // 90.
        if (this.m_rarity >= 5 && this.m_max_anim != null && (card.m_lb_level >= limitBreakMax && GameParameter.getRandum(100) > 90))
        {
            this.m_lb_chance_anim = new SpriteAnimeObject();
            this.m_lb_chance_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha2.bytes");
            this.m_lb_chance_anim.m_speed = 1f;
            this.m_lb_chance_anim.ChangeSeq((short)36);
        }
        // Loads the item texture first, then points slot 5 of m_anim's file table and texture
        // table at it, so the reveal sequence draws this item's image.
        IResTextureManager.load(this.getCordPath(card.m_id));
        this.m_anim.m_player.m_anim.m_header.m_filePtr[5].m_unityName = this.getCordPath(card.m_id);
        this.m_anim.m_player.m_tex[5] = IResTextureManager.getTextureInfo(this.getCordPath(card.m_id));
        // Clears the overlay flags so a new item starts with no overlay showing.
        this.m_rarity_flag = false;
        this.m_lb_chance_flag = false;
        this.m_add_status_flag = false;
    }

    /// <summary>
    /// Advances one frame: first the current phase's state machine, then tap and button handling,
    /// then the skip fade-out.
    /// </summary>
    public override void main(IResInput input)
    {
        if (this.m_isEnd)
            return;
        switch (this.m_mode)
        {
            // Ticket phase: the ticket and both background layers are updated every frame,
            // whatever the sub-state.
            case 1:
                if (this.m_ticket_anim != null)
                    this.m_ticket_anim.Update();
                if (this.m_back_anim != null)
                    this.m_back_anim.Update();
                if (this.m_back2_anim != null)
                    this.m_back2_anim.Update();
                switch (this.m_ticket_mode)
                {
                    // Plays sound 8 (SHOW_TICKET) once, then moves on.
                    case 0:
                        IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)8), 0);
                        this.m_ticket_mode = 1;
                        break;
                    case 1:
                        // Waits for both the intro ticket and the background to finish. It then
                        // starts the slide: m_ticket_move runs from the origin at time 0 to (770,
                        // -530) at time 10, with speed 0 so the ticket stays still until dragged.
                        if (this.m_ticket_anim.isEnd() && this.m_back_anim.isEnd())
                        {
                            this.m_back_anim.ChangeSeq((short)1);
                            this.m_back_anim.m_speed = 1f;
                            this.m_ticket_anim.ChangeSeq((short)(13 + this.m_ticket_type));
                            this.m_ticket_anim.m_speed = 1f;
                            this.m_ticket_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, this.m_ticket_base, 0, new float[2]
                            {
                0.0f,
                10f
                            }, new Vector3[2]
                            {
                new Vector3(0.0f, 0.0f, 0.0f),
                new Vector3(770f, -530f, 0.0f)
                            });
                            this.m_ticket_move.speed = 0.0f;
                            this.m_ticket_mode = 2;
                            break;
                        }
                        break;
                    case 2:
                        this.m_ticket_move.update();
                        this.m_ticket_anim.m_pos = new Vector3(this.m_ticket_base.getPos().x, this.m_ticket_base.getPos().y, this.m_ticket_base.getPos().z);
                        // Before time 2 the ticket moves only through the player's drag; from time
                        // 2 on it travels by itself.
                        if ((double)this.m_ticket_move.now_time < 2.0)
                        {
                            // A touch-down only records the start point, so the first move event
                            // gives a real drag delta.
                            if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
                            {
                                this.m_now_pos.x = input.m_touchPos.x;
                                this.m_now_pos.y = input.m_touchPos.y;
                            }
                            if (input.m_state == IResInput.InputTouchState.INPUT_STATE_MOVE)
                            {
                                this.m_prev_pos.Set(this.m_now_pos.x, this.m_now_pos.y);
                                this.m_now_pos.Set(input.m_touchPos.x, input.m_touchPos.y);
                                Vector2 vector2 = new Vector2(this.m_now_pos.x - this.m_prev_pos.x, this.m_now_pos.y - this.m_prev_pos.y);
                                // Speed is the remaining time times the drag length over the
                                // 720×480 screen diagonal (about 865.3), capped at 1. Example: at
                                // time 0, a 100-unit drag gives 10 × 100 / 865.3 ≈ 1.16, capped to
                                // 1.
                                float num1 = (float)Math.Sqrt(Math.Pow((double)(this.m_now_pos.x - this.m_prev_pos.x), 2.0) + Math.Pow((double)(this.m_now_pos.y - this.m_prev_pos.y), 2.0));
                                float num2 = (float)Math.Sqrt(Math.Pow(720.0, 2.0) + Math.Pow(480.0, 2.0));
                                float num3 = (10f - this.m_ticket_move.now_time) * (num1 / num2);
                                if ((double)num3 > 1.0)
                                    num3 = 1f;
                                // Only diagonal drags count: decreasing x with increasing y gives
                                // a negative speed, increasing x with decreasing y gives a
                                // positive speed, and any other direction stops the ticket.
                                if ((double)vector2.x < 0.0 && (double)vector2.y > 0.0)
                                    this.m_ticket_move.speed = -num3;
                                else if ((double)vector2.x > 0.0 && (double)vector2.y < 0.0)
                                    this.m_ticket_move.speed = num3;
                                else
                                    this.m_ticket_move.speed = 0.0f;
                                // If this step would carry the ticket past time 2, it is pinned at
                                // exactly 2 and updated, so the next frame takes the self-moving
                                // branch.
                                if ((double)this.m_ticket_move.now_time + (double)this.m_ticket_move.speed > 2.0)
                                {
                                    this.m_ticket_move.speed = 0.0f;
                                    this.m_ticket_move.now_time = 2f;
                                    this.m_ticket_move.update();
                                }
                            }
                            else
                                this.m_ticket_move.speed = -0.2f;
                        }
                        else
                        {
                            // Distance from the point (|x|, |y|) to (360, 240). Example: position
                            // (300, -200) gives offsets 60 and 40, about 72.1, which is inside the
                            // 80-unit core radius.
                            float num1 = 360f - Math.Abs(this.m_ticket_base.getPos().x);
                            float num2 = 240f - Math.Abs(this.m_ticket_base.getPos().y);
                            float num3 = (float)Math.Sqrt((double)(num1 * num1 + num2 * num2));
                            if ((double)num3 < 142.0)
                            {
                                // On first entering the 80-unit radius, the ticket slows to 0.03,
                                // plays sound 16 (READ_TICKET) and switches to its read sequence.
                                if (this.m_core_passing == 0 && (double)num3 < 80.0)
                                {
                                    this.m_ticket_move.speed = 0.03f;
                                    this.m_core_passing = 1;
                                    this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)16), 0);
                                    this.m_ticket_anim.ChangeSeq((short)(6 + this.m_ticket_type * 2));
                                }
                                // Leaving the 80-unit radius after entering it speeds the ticket
                                // back up.
                                if (this.m_core_passing == 1 && (double)num3 > 80.0)
                                {
                                    this.m_ticket_move.speed = 0.4f;
                                    this.m_core_passing = 2;
                                }
                            }
                            else
                            {
                                // Outside the 142-unit radius the ticket runs at 0.4; once it has
                                // passed the core, it plays its exit sequence and the ticket stage
                                // moves to sub-mode 3.
                                this.m_ticket_move.speed = 0.4f;
                                if (this.m_core_passing == 2)
                                {
                                    this.m_ticket_anim.ChangeSeq((short)(17 + this.m_ticket_type));
                                    this.m_ticket_anim.m_speed = 1f;
                                    this.m_ticket_mode = 3;
                                    // With no swipe sprites (a single item, or ticket type 2), the
                                    // ring stage is started directly here.
                                    if (this.m_ticket_swipe_anim.Count == 0)
                                        this.setCoreRight();
                                    short[] numArray = new short[4] { (short)56, (short)57, (short)0, (short)58 };
                                    // Batch mode 2 starts its frozen sprite now. In mode 1 the
                                    // first sprite is already playing, so only the swipe sound
                                    // (22) is played.
                                    if (this.m_gasha_mode == 2 && this.m_ticket_swipe_anim.Count > 0)
                                    {
                                        this.m_ticket_swipe_anim[0].ChangeSeq((short)(56 + this.m_ticket_type));
                                        this.m_ticket_swipe_anim[0].ChangeSeq(numArray[this.m_ticket_type]);
                                        this.m_ticket_swipe_anim[0].m_speed = 1f;
                                    }
                                    else if (this.m_gasha_mode == 1 && this.m_ticket_swipe_anim.Count > 0)
                                        this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)22), 0);
                                }
                            }
                        }
                        break;
                    case 3:
                        // The ticket sprite is released once its exit sequence ends.
                        if (this.m_ticket_anim != null && this.m_ticket_anim.isEnd())
                            this.m_ticket_anim = (SpriteAnimeObject)null;
                        if (this.m_gasha_mode == 1)
                        {
                            // Chains the mode 1 swipe sprites: each sprite after the first starts
                            // once its predecessor's total time passes 10, with a sound at exactly
                            // 10. Until then it is skipped, not updated, and finished sprites are
                            // removed.
                            for (int index = 0; index < this.m_ticket_swipe_anim.Count; ++index)
                            {
                                if (index > 0)
                                {
                                    if ((double)this.m_ticket_swipe_anim[index - 1].m_player.m_totalTime == 10.0)
                                        this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)22), 0);
                                    if ((double)this.m_ticket_swipe_anim[index - 1].m_player.m_totalTime > 10.0)
                                        this.m_ticket_swipe_anim[index].m_speed = 1f;
                                    else
                                        continue;
                                }
                                this.m_ticket_swipe_anim[index].Update();
                                // When only one swipe sprite is left and it reaches total time 20,
                                // the ring stage starts.
                                if (this.m_ticket_swipe_anim.Count == 1 && (double)this.m_ticket_swipe_anim[index].m_player.m_totalTime == 20.0)
                                    this.setCoreRight();
                                if (this.m_ticket_swipe_anim[index].isEnd())
                                    this.m_ticket_swipe_anim.RemoveAt(index);
                            }
                        }
                        else if (this.m_gasha_mode == 2 && this.m_ticket_swipe_anim.Count > 0)
                        {
                            // The single mode 2 sprite starts the ring stage at total time 30, and
                            // plays the swipe sound every 5 frames up to 20, so at 0, 5, 10, 15
                            // and 20.
                            this.m_ticket_swipe_anim[0].Update();
                            if ((double)this.m_ticket_swipe_anim[0].m_player.m_totalTime == 30.0)
                                this.setCoreRight();
                            if (this.m_ticket_swipe_anim[0].isEnd())
                                this.m_ticket_swipe_anim.Clear();
                            else if ((double)this.m_ticket_swipe_anim[0].m_player.m_totalTime <= 20.0 && (double)this.m_ticket_swipe_anim[0].m_player.m_totalTime % 5.0 == 0.0)
                                this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)22), 0);
                        }
                        // Moves to the ring stage only after setCoreRight has run and the
                        // background sequence it chose has ended; the rings wait 40 frames.
                        if (this.m_core_right && this.m_back_anim.isEnd())
                        {
                            this.m_ticket_anim = (SpriteAnimeObject)null;
                            this.m_back_anim.ChangeSeq((short)4);
                            this.m_back_anim.m_speed = 1f;
                            this.m_ticket_mode = 4;
                            this.m_change_time = 40f;
                            this.m_now_time = 0.0f;
                            this.m_ticket_swipe_anim.Clear();
                            break;
                        }
                        break;
                    case 4:
                        // At frame 40, sound 44 (CORE_START) plays once and the rings begin.
                        ++this.m_now_time;
                        if ((double)this.m_now_time == (double)this.m_change_time)
                            this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)44), 0);
                        if ((double)this.m_now_time >= (double)this.m_change_time)
                        {
                            // From frame 40, a ring is added every 4 frames (40, 44, 48, …) until
                            // every prebuilt ring is active, each starting with acceleration
                            // 0.001.
                            if ((double)this.m_now_time % 4.0 == 0.0 && this.m_haro_anim_dummy.Count > this.m_haro_anim.Count)
                            {
                                this.m_haro_anim.Add(this.m_haro_anim_dummy[this.m_haro_anim.Count]);
                                this.m_haro_speed.Add(0.001f);
                            }
                            for (int index = 0; index < this.m_haro_anim.Count; ++index)
                            {
                                // Each frame, a ring's acceleration grows by 0.002 and its square
                                // is added to the playback speed, so the rings spin up faster and
                                // faster; after one frame, 0.003 squared adds 0.000009.
                                this.m_haro_speed[index] += 0.002f;
                                this.m_haro_anim[index].m_speed += this.m_haro_speed[index] * this.m_haro_speed[index];
                                this.m_haro_anim[index].Update();
                                // Once a single ring remains and it reaches total time 55, the
                                // white flash stage begins.
                                if (this.m_haro_anim.Count == 1 && (double)this.m_haro_anim[index].m_player.m_totalTime >= 55.0)
                                    this.m_ticket_mode = 5;
                                // A finished ring is removed from all three parallel lists at the
                                // same index, which keeps them aligned.
                                if (this.m_haro_anim[index].isEnd())
                                {
                                    this.m_haro_anim.RemoveAt(index);
                                    this.m_haro_anim_dummy.RemoveAt(index);
                                    this.m_haro_speed.RemoveAt(index);
                                }
                            }
                            if (this.m_circle_anim != null)
                            {
                                this.m_circle_anim.Update();
                                // m_isLoopOne marks a completed loop; it is cleared after each
                                // count so that loop is not counted again, and the circle is
                                // dropped after m_circle_cnt loops.
                                if (this.m_circle_anim.m_player.m_isLoopOne)
                                {
                                    this.m_circle_anim.m_player.m_isLoopOne = false;
                                    --this.m_circle_cnt;
                                    if (this.m_circle_cnt <= 0)
                                    {
                                        this.m_circle_anim = (SpriteAnimeObject)null;
                                        break;
                                    }
                                    break;
                                }
                                break;
                            }
                            break;
                        }
                        break;
                    case 5:
                        this.m_white_anim.Update();
                        // When the white flash ends, the rings and background are dropped and the
                        // item phase starts at its first sub-state.
                        if (this.m_white_anim.isEnd())
                        {
                            this.m_haro_anim.Clear();
                            this.m_white_anim.m_player.RestartSeq();
                            this.m_back_anim = (SpriteAnimeObject)null;
                            this.m_mode = 10;
                            this.m_ticket_mode = 0;
                            break;
                        }
                        break;
                }
                break;
            // Item phase: the start and backdrop sprites update every frame; the state below steps
            // through the start animation, the reveal, and then the overlays.
            case 10:
                if (this.m_start_anim != null)
                    this.m_start_anim.Update();
                this.m_start_back_anim.Update();
                switch (this.m_ticket_mode)
                {
                    case 0:
                        // When the start animation ends, the previous sound stops and the reveal
                        // sound plays: 47 (CARD_EMERGE) below rarity 5, or 60 (CARD_EMERGE_SR) at
                        // 5 and above.
                        if (this.m_start_anim.isEnd())
                        {
                            IResSceneManager.m_soundManager.stopSe(this.m_se_num);
                            this.m_se_num = this.m_rarity < (byte)5 ? IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)47), 0) : IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)60), 0);
                            this.m_start_anim = (SpriteAnimeObject)null;
                            this.m_ticket_mode = 1;
                            break;
                        }
                        break;
                    case 1:
                        // After the reveal ends, a rarity overlay plays first if one exists.
                        // Otherwise the level or max overlay starts, held for 120 frames before
                        // fading, with sound 61 (ADD_STATUS).
                        if (this.m_anim.isEnd())
                        {
                            this.m_ticket_mode = 2;
                            if (this.m_rarity_anim != null)
                            {
                                this.m_rarity_flag = true;
                                IResSceneManager.m_soundManager.stopSe(this.m_se_num);
                                this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)39), 0);
                                break;
                            }
                            if (this.m_lb_anim != null || this.m_max_anim != null)
                            {
                                this.m_now_time = 0.0f;
                                this.m_change_time = 120f;
                                this.m_alpha = 1f;
                                this.m_chance_flag = false;
                                this.m_add_status_flag = true;
                                this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)61), 0);
                                break;
                            }
                            break;
                        }
                        break;
                    case 2:
                        if (this.m_rarity_flag)
                        {
                            this.m_rarity_anim.Update();
                            // Once the rarity overlay reaches m_cabuse frames, the next overlay
                            // starts: the chance overlay if present, otherwise level or max. The
                            // two flags make sure this happens only once.
                            if ((double)this.m_rarity_anim.m_player.m_totalTime >= (double)this.m_cabuse && !this.m_lb_chance_flag && !this.m_add_status_flag)
                            {
                                if (this.m_lb_chance_anim != null)
                                {
                                    this.m_lb_chance_flag = true;
                                    IResSceneManager.m_soundManager.stopSe(this.m_se_num);
                                    this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)25), 0);
                                }
                                else if (this.m_lb_anim != null || this.m_max_anim != null)
                                {
                                    this.m_now_time = 0.0f;
                                    this.m_change_time = 120f;
                                    this.m_alpha = 1f;
                                    this.m_chance_flag = false;
                                    this.m_add_status_flag = true;
                                    IResSceneManager.m_soundManager.stopSe(this.m_se_num);
                                    this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)61), 0);
                                }
                            }
                            if (this.m_rarity_anim.isEnd())
                            {
                                this.m_rarity_anim = (SpriteAnimeObject)null;
                                this.m_rarity_flag = false;
                            }
                        }
                        // The chance overlay only raises m_chance_flag when it ends; the level
                        // overlay then waits for a tap.
                        if (this.m_lb_chance_flag)
                        {
                            this.m_lb_chance_anim.Update();
                            if (this.m_lb_chance_anim.isEnd())
                                this.m_chance_flag = true;
                        }
                        if (this.m_add_status_flag)
                        {
                            ++this.m_now_time;
                            // After the 120-frame hold, alpha falls by 0.05 per frame; after 21
                            // fading frames it is about -0.05. Each overlay is dropped once its
                            // animation has ended and alpha is below 0.
                            if ((double)this.m_now_time > (double)this.m_change_time)
                            {
                                this.m_alpha -= 0.05f;
                                if (this.m_max_anim != null)
                                    this.m_max_anim.color = new SpriteAnimetion.Color(1f, 1f, 1f, this.m_alpha);
                                if (this.m_lb_anim != null)
                                {
                                    this.m_lb_anim.color = new SpriteAnimetion.Color(1f, 1f, 1f, this.m_alpha);
                                    this.m_plus_anim.color = new SpriteAnimetion.Color(1f, 1f, 1f, this.m_alpha);
                                    for (int index = 0; index < this.m_lb_level_anim.Count; ++index)
                                        this.m_lb_level_anim[index].color = new SpriteAnimetion.Color(1f, 1f, 1f, this.m_alpha);
                                }
                            }
                            if (this.m_max_anim != null)
                            {
                                this.m_max_anim.Update();
                                if (this.m_max_anim.isEnd() && (double)this.m_alpha < 0.0)
                                    this.m_max_anim = (SpriteAnimeObject)null;
                            }
                            if (this.m_lb_anim != null)
                            {
                                this.m_lb_anim.Update();
                                this.m_plus_anim.Update();
                                for (int index = 0; index < this.m_lb_level_anim.Count; ++index)
                                    this.m_lb_level_anim[index].Update();
                                // Dropping the level overlay also drops the max, plus and digit
                                // sprites, since they all fade together.
                                if (this.m_lb_anim.isEnd() && (double)this.m_alpha < 0.0)
                                {
                                    this.m_lb_anim = (SpriteAnimeObject)null;
                                    this.m_max_anim = (SpriteAnimeObject)null;
                                    this.m_plus_anim = (SpriteAnimeObject)null;
                                    this.m_lb_level_anim.Clear();
                                }
                            }
                            // With no overlay left, sub-mode 5 is set; this switch has no case for
                            // it, so the item stays on screen until a tap.
                            if (this.m_max_anim == null && this.m_lb_anim == null)
                            {
                                this.m_ticket_mode = 5;
                                this.m_add_status_flag = false;
                                break;
                            }
                            break;
                        }
                        break;
                }
                // The reveal sprite runs from sub-mode 1 on, matching when draw starts showing it.
                if (this.m_ticket_mode >= 1)
                    this.m_anim.Update();
                break;
        }
        if (!this.skipMode)
        {
            // Taps and the next button are handled only once the ticket has reached the ring
            // stage, or during the item phase.
            if (this.m_mode == 1 && this.m_ticket_mode >= 4 || this.m_mode == 10)
            {
                if (!this.m_nextButton_flag)
                {
                    // Releasing the next button returns right away, so the same release is not
                    // also treated as a screen tap.
                    if (this.m_nextButton.isTouchUp(input))
                    {
                        this.m_nextButton_flag = true;
                        return;
                    }
                    if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
                    {
                        // A tap during the ring stage or white flash jumps straight to the item
                        // phase and stops the current sound.
                        if (this.m_mode == 1)
                        {
                            IResSceneManager.m_soundManager.stopSe(this.m_se_num);
                            this.m_haro_anim.Clear();
                            this.m_back_anim = (SpriteAnimeObject)null;
                            this.m_mode = 10;
                            this.m_ticket_mode = 0;
                            return;
                        }
                        if (this.m_mode == 10)
                        {
                            // A tap during the start animation cuts it short and plays the same
                            // reveal sound as sub-mode 0 would.
                            if (this.m_ticket_mode == 0)
                            {
                                this.m_se_num = this.m_rarity >= (byte)5 ? IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)60), 0) : IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)47), 0);
                                this.m_start_anim = (SpriteAnimeObject)null;
                                this.m_ticket_mode = 1;
                                return;
                            }
                            if (this.m_ticket_mode >= 2)
                            {
                                // A tap during the rarity overlay ends it and jumps to the chance
                                // or level overlay; that overlay's sound plays only if it was not
                                // already active.
                                if (this.m_rarity_anim != null)
                                {
                                    if (this.m_lb_chance_anim != null)
                                    {
                                        if (!this.m_lb_chance_flag)
                                            this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)25), 0);
                                        this.m_lb_chance_flag = true;
                                    }
                                    else if (this.m_lb_anim != null || this.m_max_anim != null)
                                    {
                                        if (!this.m_add_status_flag)
                                            this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)61), 0);
                                        this.m_now_time = 0.0f;
                                        this.m_change_time = 120f;
                                        this.m_alpha = 1f;
                                        this.m_chance_flag = false;
                                        this.m_add_status_flag = true;
                                    }
                                    this.m_rarity_anim = (SpriteAnimeObject)null;
                                    this.m_rarity_flag = false;
                                    return;
                                }
                                // A tap while the level or max overlay is showing, with no chance
                                // overlay, clears them at once and goes to the waiting state.
                                if (this.m_lb_chance_anim == null && (this.m_lb_anim != null || this.m_max_anim != null))
                                {
                                    this.m_lb_anim = (SpriteAnimeObject)null;
                                    this.m_max_anim = (SpriteAnimeObject)null;
                                    this.m_plus_anim = (SpriteAnimeObject)null;
                                    this.m_lb_level_anim.Clear();
                                    this.m_add_status_flag = false;
                                    this.m_ticket_mode = 5;
                                    return;
                                }
                                // When no overlay is left, a tap either ends the whole sequence
                                // (queue empty) or loads the next item and restarts the item phase
                                // at sub-mode 0; the ticket phase does not run again.
                                if (this.m_lb_chance_anim == null && this.m_lb_anim == null && (this.m_max_anim == null && this.m_rarity_anim == null))
                                {
                                    if (this.m_card.Count == 0)
                                    {
                                        IResSceneManager.m_soundManager.stopSe(this.m_se_num);
                                        this.m_isEnd = true;
                                        return;
                                    }
                                    this.load_Animetion(this.m_card[0]);
                                    this.m_card.RemoveAt(0);
                                    this.m_ticket_mode = 0;
                                    return;
                                }
                                // A tap after the chance overlay has finished starts the level
                                // overlay with its 120-frame hold.
                                if (this.m_lb_chance_anim != null && this.m_chance_flag)
                                {
                                    this.m_now_time = 0.0f;
                                    this.m_change_time = 120f;
                                    this.m_alpha = 1f;
                                    this.m_chance_flag = false;
                                    this.m_lb_chance_anim = (SpriteAnimeObject)null;
                                    this.m_lb_chance_flag = false;
                                    this.m_add_status_flag = true;
                                    this.m_se_num = IResSceneManager.m_soundManager.playSe(GameParameter.createSePath((short)61), 0);
                                    return;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Plays the button effect to its end, then starts the fade-out and clears the
                    // flag.
                    this.m_nextButton_effect.Update();
                    if (this.m_nextButton_effect.isEnd())
                    {
                        this.skipMode = true;
                        this.m_nextButton_flag = false;
                    }
                }
            }
        }
        else
        {
            // Counts skipTime down by the frame time, clamped with bounds 1 and 0. Starting at
            // 0.5, it ends the sequence about half a second after the button effect finishes.
            this.skipTime = IRes.Math.Common.CLAMP(1f, 0.0f, this.skipTime - Time.deltaTime);
            if ((double)this.skipTime > 0.0)
                return;
            IResSceneManager.m_soundManager.stopSe(this.m_se_num);
            this.m_isEnd = true;
        }
    }

    /// <summary>
    /// Draws the current phase in back-to-front order, then the next button, the skip fade and
    /// debug text.
    /// </summary>
    public override void draw()
    {
        if (this.m_isEnd)
            return;
        switch (this.m_mode)
        {
            case 1:
                if (this.m_back2_anim != null)
                    this.m_back2_anim.Draw();
                if (this.m_back_anim != null)
                    this.m_back_anim.Draw();
                // Swipe sprites are drawn from the last index to the first, so index 0 ends up on
                // top; they are drawn only from sub-mode 2 on.
                if (this.m_ticket_mode >= 2)
                {
                    for (int index = this.m_ticket_swipe_anim.Count - 1; index >= 0; --index)
                        this.m_ticket_swipe_anim[index].Draw();
                }
                if (this.m_ticket_anim != null)
                    this.m_ticket_anim.Draw();
                // Rings and circle appear only after the 40-frame delay, matching when main starts
                // updating them.
                if (this.m_ticket_mode == 4 && (double)this.m_now_time >= (double)this.m_change_time)
                {
                    if (this.m_circle_anim != null)
                        this.m_circle_anim.Draw();
                    for (int index = this.m_haro_anim.Count - 1; index >= 0; --index)
                        this.m_haro_anim[index].Draw();
                }
                if (this.m_ticket_mode == 5 && this.m_white_anim != null)
                {
                    this.m_white_anim.Draw();
                    break;
                }
                break;
            case 10:
                // Depth testing is turned off while the item layers are drawn, so they stack in
                // draw order; the previous setting is restored afterwards.
                bool depthEnable = IRes2DManager.getDepthEnable();
                IRes2DManager.setDepthEnable(false);
                this.m_start_back_anim.Draw();
                if (this.m_start_anim != null)
                    this.m_start_anim.Draw();
                if (this.m_ticket_mode >= 1)
                    this.m_anim.Draw();
                if (this.m_rarity_flag && this.m_rarity_anim != null)
                    this.m_rarity_anim.Draw();
                if (this.m_lb_chance_flag && this.m_lb_chance_anim != null)
                    this.m_lb_chance_anim.Draw();
                // Level, plus, digit and max sprites are shown only while the level overlay is
                // active, including while they fade.
                if (this.m_add_status_flag)
                {
                    if (this.m_lb_anim != null)
                        this.m_lb_anim.Draw();
                    if (this.m_plus_anim != null)
                        this.m_plus_anim.Draw();
                    for (int index = 0; index < this.m_lb_level_anim.Count; ++index)
                        this.m_lb_level_anim[index].Draw();
                    if (this.m_max_anim != null)
                        this.m_max_anim.Draw();
                }
                IRes2DManager.setDepthEnable(depthEnable);
                break;
        }
        // Same condition main uses for accepting taps, so the button is visible exactly when it
        // can be pressed.
        if (this.m_mode == 1 && this.m_ticket_mode >= 4 || this.m_mode == 10)
        {
            this.m_nextButton.draw();
            if (this.m_nextButton_flag)
                this.m_nextButton_effect.Draw();
        }
        if (this.skipMode)
        {
            // Clears depth over the 720×480 screen and draws black with alpha 1 − 2×skipTime: 0 at
            // 0.5, 0.5 at 0.25, and 1 at 0.
            IRes2DManager.clearDepth(0.0f, 0.0f, 720f, 480f, 100f);
            IRes2DManager.drawSprite(string.Empty, 0.0f, 0.0f, 720f, 480f, 0.0f, IRes.Math.Matrix44.identity(), new Color(0.0f, 0.0f, 0.0f, 1f - this.skipTime * 2f), 0.0f, 0.0f, 0.0f, 0.0f);
        }
        if (this.m_debug != 1)
            return;
        for (int index = 0; index < this.m_txt.Count; ++index)
            this.m_txt[index].draw();
    }

    /// <summary>
    /// load_Animetion sets m_draw_mode to BASE for each item.
    /// </summary>
    public enum DRAW_MODE
    {
        NO_USE,
        BASE,
        RARITY,
        LIMIT_BREAK_CHANCE,
        LIMIT_BREAK,
        END,
    }

    /// <summary>
    /// One queued item: its id, m_lb_level, a 0/1 max flag, and the 0/1 ring colour chosen in the
    /// constructor.
    /// </summary>
    public class CARD_DATA
    {
        public int m_id;
        public int m_lb_level;
        public int m_max_flag;
        public int m_haro_color;
    }

    /// <summary>
    /// Names the sound numbers passed to createSePath; main uses the same numbers as literals.
    /// </summary>
    private enum SOUND_NUMBER
    {
        CORE_RIGHT = 9,
        CORE_START = 44,
        CARD_EMERGE = 47,
        CARD_EMERGE_SR = 60,
        ADD_STATUS = 61,
        LB_CHANCE = 25,
        SHOW_RARITY = 39,
        SHOW_TICKET = 8,
        READ_TICKET = 16,
        SRIDE_TICKET = 22,
    }
}
