/*
 * Builds the achievement screen: it queues a chain of network requests, shows achievements split
 * into an open list and a cleared list on two tabs, and pops a step-by-step result window when the
 * check request reports newly cleared achievements. startConnect hands the menu scene a fixed,
 * ordered array of thread objects. They share one ClearedData instance and the m_levelUp flag: the
 * check response fills ClearedData and sets the flag, which decides whether the base-state and
 * user-info requests are sent. After loading, main adds a PerformanceWindowObj that reads m_pList.
 * Once its intro slide ends, that object adds a PopupWindow fed from ClearedData, and the scene is
 * popped when every object it owns reports end.
 */
using ZenleVo;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PerformanceWindow2 : MenuScene.MenuSubScene
{
    /// <summary>
    /// Orange, used for achievement names, headings and the level-up line. TextColorB is used for
    /// body text and values.
    /// </summary>
    private static readonly Color TextColorA = new Color(1f, 0.5f, 0.05f, 1f);
    private static readonly Color TextColorB = Color.white;
    /// <summary>
    /// Indexed by the rank value from the list response when no progress text is given. Index 0
    /// gives an empty string and index 8 gives "?".
    /// </summary>
    private static readonly string[] RankName = new string[] { string.Empty, "D", "C", "B", "A", "S", "SS", "SSS", "?" };
    protected bool m_objInitialized;
    /// <summary>
    /// Index 0 holds the open (main tab) items and index 1 the cleared items, matching the TAB
    /// values. Both lists are rebuilt by the list request's success handler and read by
    /// PerformanceWindowObj.getItems.
    /// </summary>
    protected List<PerformanceItem>[] m_pList = new List<PerformanceItem>[2];
    /// <summary>
    /// True only when the check response produced cleared items; it gates the second base-state
    /// request.
    /// </summary>
    protected bool m_levelUp;
    protected ClearedData m_clearedData;

    public PerformanceWindow2()
    {
        this.m_clearedData = new ClearedData();
    }

    /// <summary>
    /// Runs its whole body while startConnect builds its array, so the snapshot of the user's base
    /// values is taken before any request runs. It returns null rather than a thread object, so
    /// that array slot is null.
    /// </summary>
    private NetworkThreadObject createBaseInfoThread(bool dummy = true)
    {
        CodeAssist.unused<bool>(dummy);
        PrilaLio.GameConnectProt.get_base_state_R _info = new PrilaLio.GameConnectProt.get_base_state_R();
        _info.base_level = GlobalDatas.m_userdata.m_colonyLevel;
        _info.character_storage = GlobalDatas.m_userdata.m_char_storage;
        _info.unit_storage = GlobalDatas.m_userdata.m_unit_storage;
        _info.ship_storage = GlobalDatas.m_userdata.m_ship_storage;
        _info.option_part_storage = GlobalDatas.m_userdata.m_op_storage;
        _info.friend_max = GlobalDatas.m_userdata.m_friend_max;
        // The response type stores the EN cap as a short, so the user value is narrowed here.
        _info.en_max = (short) GlobalDatas.m_userdata.m_maxEN;
        // This "before" snapshot is what m_aftrInfo is compared with to detect a base level-up.
        this.m_clearedData.m_befrInfo = _info;
        return null;
    }

    /// <summary>
    /// Fetches the base state after rewards are applied. Its setup returns null instead of a
    /// request when the check found nothing cleared. PopupWindow is only created when m_items is
    /// non-null, which is the same condition that sets m_levelUp, so m_aftrInfo is requested in
    /// every case where the popup reads it.
    /// </summary>
    private NetworkThreadObject createBaseInfoThread2(bool dummy = true)
    {
        MenuScene manager = MenuScene.m_instance;
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate {
            if (!this.m_levelUp)
            {
                return null;
            }
            return new PrilaLio.GameConnectProt.get_base_state_Q { user_id = LocalSaveData.getUserID() };
        }), manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (PrilaLio.GameConnect.GssProtocolBase r) {
            // A null response is replaced with generated dummy data, so the cast below always gets
            // a base-state object.
            if (r == null)
            {
                r = DummyGenerator.getBaseState();
            }
            this.m_clearedData.m_aftrInfo = (PrilaLio.GameConnectProt.get_base_state_R) r;
            // Example: before level 3, after level 4. An extra save-data load thread is added to
            // the manager's connect queue, but only on a real increase.
            if (this.m_clearedData.m_aftrInfo.base_level > this.m_clearedData.m_befrInfo.base_level)
            {
                manager.addConnectObject(new NetworkThreadObject[] { NetworkThread.createLoadSaveDataThread(manager, NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE) });
            }
        })), manager.createErrorCall(delegate {
        }), dummy, 200, 0, false, string.Empty);
    }

    /// <summary>
    /// Sends the stored ticket id, fills ClearedData from the result, then deletes the ticket id.
    /// The response is read into a 0x800-byte buffer.
    /// </summary>
    private NetworkThreadObject createPerformanceCheckThread(bool dummy = true)
    {
        MenuScene manager = MenuScene.m_instance;
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate {
            return new PrilaLio.GameConnectProt.check_performance_Q { user_id = LocalSaveData.getUserID(), ticket_id = LocalSaveData.getTicketID() };
        }), manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (PrilaLio.GameConnect.GssProtocolBase r) {
            if (r == null)
            {
                r = DummyGenerator.getPerformance();
            }
            this.m_clearedData.setup((PrilaLio.GameConnectProt.check_performance_R) r);
            // ClearedData.setup only creates m_items when the response count is non-zero, so this
            // flag means "at least one achievement was just cleared".
            this.m_levelUp = this.m_clearedData.m_items != null;
            LocalSaveData.deleteTicketID();
        })), manager.createErrorCall(delegate {
        }), dummy, 200, 0, false, string.Empty) { m_bytesize = 0x800 };
    }

    /// <summary>
    /// Fetches the full achievement list. ClearedData.setup assigns m_list on every check response
    /// it handles, so the setup returns null instead of a request only if that handler has not run.
    /// </summary>
    private NetworkThreadObject createPerformanceListThread(bool dummy = true)
    {
        MenuScene manager = MenuScene.m_instance;
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate {
            if (this.m_clearedData.m_list == null)
            {
                return null;
            }
            return new PrilaLio.GameConnectProt.get_performance_list_Q { user_id = LocalSaveData.getUserID() };
        }), manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (PrilaLio.GameConnect.GssProtocolBase r) {
            if (r == null)
            {
                r = DummyGenerator.getPerformanceList();
            }
            PrilaLio.GameConnectProt.get_performance_list_R _r = (PrilaLio.GameConnectProt.get_performance_list_R) r;
            this.m_pList[0] = new List<PerformanceItem>();
            this.m_pList[1] = new List<PerformanceItem>();
            // Each entry is placed into the open or cleared list using the per-entry flag. Ids are
            // 1-based positions in the response.
            for (int i = 0; i < _r.num; i++)
            {
                PerformanceItem item = new PerformanceItem();
                item.m_name = _r.name[i];
                item.m_id = i + 1;
                // The server's progress text wins. When it is null, the rank number is turned into
                // a letter through RankName.
                item.m_progress = _r.info[i] ?? RankName[_r.rank[i]];
                item.m_rewardCap = _r.capital[i];
                item.m_rewardExp = _r.exp[i];
                item.m_rewardItemNum = _r.appli_item_num[i];
                int num2 = _r.appli_item_id[i];
                item.m_rewardItemId = num2;
                if (item.m_rewardItemNum > 0)
                {
                    // Every item reward gets the same fixed label, whatever its id.
                    item.m_rewardItemName = "クエストキー";
                }
                // The first seven entries always appear, in the cleared list when the flag is 1
                // and otherwise in the open list.
                if (i < 7)
                {
                    if (_r.flag[i] == 1)
                    {
                        this.m_pList[1].Add(item);
                    }
                    else
                    {
                        this.m_pList[0].Add(item);
                    }
                }
                else if (_r.flag[i] == 1)
                {
                    this.m_pList[1].Add(item);
                }
                else if (_r.flag[i - 1] == 1)
                {
                    this.m_pList[0].Add(item);
                }
            }
        })), manager.createErrorCall(delegate {
        }), dummy, 200, 0, false, string.Empty);
    }

    public override NetworkThreadObject[] startConnect()
    {
        MenuScene instance = MenuScene.m_instance;
        bool isDummy = NetworkSetting.IS_DUMMY_CONNECT_PERFORMANCE;
        // The manager receives the threads in this order: ticket fetch, base snapshot (a null
        // slot), performance check, list, post-reward base state, user info, then a dummy thread.
        // The check has to come before the later setups, since they read m_clearedData and
        // m_levelUp.
        return new NetworkThreadObject[] { LocalSaveData.createGetTicketThread(instance, isDummy, null, false, string.Empty), this.createBaseInfoThread(isDummy), this.createPerformanceCheckThread(isDummy), this.createPerformanceListThread(isDummy), this.createBaseInfoThread2(isDummy), this.createLoadUserInfoThread(instance, isDummy), NetworkThread.createDummeyThread(instance, null) };
    }

    /// <summary>
    /// Reloads the user data after the check, with the same m_list gate as the list request. A null
    /// response is ignored here rather than replaced with dummy data.
    /// </summary>
    public NetworkThreadObject createLoadUserInfoThread(MenuScene manager, bool dummy)
    {
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate {
            if (this.m_clearedData.m_list == null)
            {
                return null;
            }
            return new PrilaLio.GameConnectProt.load_user_info_Q { user_id = LocalSaveData.getUserID() };
        }), manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (PrilaLio.GameConnect.GssProtocolBase r) {
            if (r != null)
            {
                GlobalDatas.m_userdata.loadUserData((PrilaLio.GameConnectProt.load_user_info_R) r);
            }
        })), manager.createErrorCall(delegate {
        }), dummy, 200, 0, false, string.Empty);
    }

    public override void init()
    {
        this.restart();
    }

    public override void main(IResInput input)
    {
        MenuScene scene = MenuScene.m_instance;
        // The list object is created once, on the first main call after loading, so it sees
        // m_pList already filled.
        if (!this.m_objInitialized)
        {
            this.m_objInitialized = true;
            PerformanceWindowObj obj2 = PerformanceWindowObj.createObject(this);
            MenuScene.m_instance.addGGeneObject(obj2);
        }
        // The object is popped one level once every object registered under this instance's hash
        // code has ended. That includes the list object and any popup it adds.
        if (scene.m_ggeneObjManager.isAllEnd(this.GetHashCode()))
        {
            scene.popScene(1);
        }
    }

    public override void draw()
    {
        string path = GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png";
        // The full 720×480 background is drawn first, so the base class draws on top of it.
        IRes2DManager.drawSprite(path, 0f, 0f, 720f, 480f, 0f, 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f);
        base.draw();
    }

    /// <summary>
    /// Called from init as well, so on_menu is set both on first entry and on restart.
    /// </summary>
    public override void restart()
    {
        MenuScene instance = MenuScene.m_instance;
        instance.on_menu = true;
    }

    /// <summary>
    /// Per-visit result shared by the check handler, the base-state handlers and PopupWindow.
    /// m_items is null when nothing was cleared. m_befrInfo and m_aftrInfo hold the base values
    /// before and after. m_list holds the rewards to show, and m_rewardSrc the raw reward records
    /// waiting to be converted.
    /// </summary>
    public class ClearedData
    {
        public List<PerformanceWindow2.PerformanceItem> m_items;
        public PrilaLio.GameConnectProt.get_base_state_R m_befrInfo;
        public PrilaLio.GameConnectProt.get_base_state_R m_aftrInfo;
        public List<PresentsList.PresentsObject> m_list;
        public PrilaLio.GameConnectProt.present_data[] m_rewardSrc;

        /// <summary>
        /// Always gives a fresh, empty m_list. Items and raw rewards are only stored when the count
        /// is non-zero, so for a zero count m_items keeps its previous value.
        /// </summary>
        public void setup(PrilaLio.GameConnectProt.check_performance_R r)
        {
            this.m_list = new List<PresentsList.PresentsObject>();
            if (r.num != 0)
            {
                this.m_items = new List<PerformanceWindow2.PerformanceItem>();
                for (int i = 0; i < r.num; i++)
                {
                    PerformanceWindow2.PerformanceItem item = new PerformanceWindow2.PerformanceItem();
                    item.m_name = r.name[i];
                    item.m_id = 0;
                    item.m_rewardExp = r.exp[i];
                    item.m_rewardCap = r.capital[i];
                    // Cleared items start with no item reward; PopupWindow.updateRewards copies
                    // one in later by matching the name.
                    item.m_rewardItemId = -1;
                    item.m_rewardItemNum = 0;
                    this.m_items.Add(item);
                }
                this.m_rewardSrc = r.list_array;
            }
        }

        /// <summary>
        /// Converts each stored raw reward into a presents object and appends it to m_list. It does
        /// nothing when no raw rewards were stored. PopupWindow calls it only when the base level
        /// changed, so m_list must already exist.
        /// </summary>
        public void setupRewords()
        {
            if (this.m_rewardSrc != null)
            {
                foreach (PrilaLio.GameConnectProt.present_data data2 in this.m_rewardSrc)
                {
                    PresentsList.PresentData data = PresentsList.PresentData.createObject(data2);
                    PresentsList.PresentsObject item = PresentsList.PresentsObject.createObject(data);
                    this.m_list.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// One row of either list, or one newly cleared achievement. m_progress is only shown on the
    /// open tab. An item reward is displayed only when m_rewardItemNum is positive.
    /// </summary>
    public class PerformanceItem
    {
        public string m_name;
        public int m_id;
        public string m_progress;
        public int m_rewardExp;
        public int m_rewardCap;
        public string m_rewardItemName;
        public int m_rewardItemId;
        public int m_rewardItemNum;
    }

    /// <summary>
    /// Modal result window driven by m_phase. In phase 0 it slides in. Phase 1 shows the cleared
    /// rewards until OK. Phase 2 either slides out (then phase 3 closes) or jumps to 4 on a
    /// level-up. Phase 4 plays the level-up animation until it ends and a touch follows. Phase 5
    /// shows stat changes until OK, and phase 6 the level-up rewards until OK. Phase 7 slides out
    /// and phase 8 closes.
    /// </summary>
    public class PopupWindow : GGeneObjectInterface
    {
        /// <summary>
        /// Frame count for both the slide in and the slide out, and the divisor for the overlay
        /// fade.
        /// </summary>
        private const int ANIM_LENGTH = 10;
        private SpriteAnimeObject m_frame;
        private SpriteAnimeObject m_btnAnim;
        private SpriteAnimeObject m_compAnim;
        private SpriteAnimeObject m_line;
        private SpriteAnimeObject m_baseLevelUp;
        /// <summary>
        /// The animation step currently running. While it is non-null, _main calls it each frame
        /// and gives the phase logic empty input. When it returns true it is cleared and the phase
        /// advances by one.
        /// </summary>
        private Animator m_ioAnim;
        private IResTouchButton m_button;
        private IResWindowFrame m_wndClear;
        private IResWindowFrame m_wndLevelUp;
        private ClearedData m_data;
        private bool m_closed;
        private FadeState m_fade;
        private int m_phase;
        private int m_animTimer;
        private IRes.Math.Vector2 m_animOffset;

        /// <summary>
        /// Private; createObject also copies item rewards into the cleared items. The 400 offset
        /// only lasts until the first animEnter frame sets it to 630.
        /// </summary>
        private PopupWindow(PerformanceWindow2.ClearedData data)
        {
            this.m_fade = FadeState.IN;
            this.m_animOffset = new IRes.Math.Vector2(0f, 0f);
            this.m_data = data;
            this.m_phase = 0;
            this.m_animTimer = 0;
            this.m_animOffset.copy(400f, 0f);
            base.m_is_gmenu_on = false;
        }

        /// <summary>
        /// Finishes when the OK-press sprite sequence ends. That is how each OK tap advances
        /// m_phase by one.
        /// </summary>
        private bool animButton()
        {
            this.m_btnAnim.Update();
            return this.m_btnAnim.isEnd();
        }

        /// <summary>
        /// Slides the window in from the right. At timer 5 the offset is (1 - 5/10) × 700 = 350. At
        /// 10 it snaps to 0, resets the timer and reports done.
        /// </summary>
        private bool animEnter()
        {
            this.m_animTimer++;
            if (this.m_animTimer == ANIM_LENGTH)
            {
                this.m_animOffset.copy(0f, 0f);
                this.m_animTimer = 0;
                return true;
            }
            this.m_animOffset.x = (1f - (((float) this.m_animTimer) / ANIM_LENGTH)) * 700f;
            return false;
        }

        /// <summary>
        /// Mirror of animEnter: the offset grows from 70 toward 700, and reaching 10 leaves the
        /// window fully off-screen at 700.
        /// </summary>
        private bool animExit()
        {
            this.m_animTimer++;
            if (this.m_animTimer == ANIM_LENGTH)
            {
                this.m_animOffset.copy(700f, 0f);
                this.m_animTimer = 0;
                return true;
            }
            this.m_animOffset.x = (((float) this.m_animTimer) / ANIM_LENGTH) * 700f;
            return false;
        }

        public override void _draw()
        {
            // Dark overlay over the whole screen at up to 75% alpha. With fade IN at timer 5 the
            // alpha is 0.375; with OUT it falls back toward 0.
            UnityEngine.Color color = new UnityEngine.Color(0f, 0f, 0f, 0.75f);
            if (this.m_fade == FadeState.IN)
            {
                color.a *= ((float) this.m_animTimer) / ANIM_LENGTH;
            }
            else if (this.m_fade == FadeState.OUT)
            {
                color.a *= 1f - (((float) this.m_animTimer) / ANIM_LENGTH);
            }
            IRes2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 0f, IRes.Math.Matrix44.identity(), color, 0f, 0f, 0f, 0f);
            this.m_frame.Draw();
            // Phases up to 4 show the cleared-rewards window. Phase 5 draws the stat comparison
            // directly, and phases 6 and later draw the level-up reward window.
            if (this.m_phase <= 4)
            {
                this.m_wndClear.draw();
            }
            else if (this.m_phase <= 5)
            {
                this.drawLevelUp();
            }
            else
            {
                this.m_wndLevelUp.draw();
            }
            this.m_button.draw();
            if (this.m_btnAnim != null)
            {
                this.m_btnAnim.Draw();
            }
            // The level-up sprite only exists when the base level changed, which is the only way
            // to reach phase 4.
            if (this.m_phase == 4)
            {
                this.m_baseLevelUp.Draw();
            }
        }

        /// <summary>
        /// Draw callback of the cleared window. Each item takes 82 px for its name, icon, separator
        /// and heading, plus 22 px per shown reward line and a trailing 22 px. The HeightMax
        /// formula in _init is built from the same sizes.
        /// </summary>
        private void drawClear(IRes.Math.Vector3 scroll)
        {
            int num = 0;
            foreach (PerformanceWindow2.PerformanceItem item in this.m_data.m_items)
            {
                float stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(item.m_name, 8f, 400f);
                IRes2DManager.drawText(item.m_name, 10f, (float) (num + 30), 0f, PerformanceWindow2.TextColorA, stringSafeSize_Width, 8f, TextAnchor.UpperLeft);
                // The completion icon is drawn at whatever time its player currently holds.
                float m_time = this.m_compAnim.m_player.m_time;
                IRes.Math.Vector3 vector = new IRes.Math.Vector3(10f, (float) (num + 4), 0f);
                this.m_compAnim.drawSetSequenceAndTime(4, m_time, IRes.Math.Matrix44.createTranslate(vector));
                IRes.Math.Vector3 vector2 = new IRes.Math.Vector3(10f, (float) (num + 0x30), 0f);
                this.m_line.drawSetSequenceAndTime(13, 0f, IRes.Math.Matrix44.createTranslate(vector2));
                IRes2DManager.drawText("報酬", 24f, (float) (num + 60), 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperLeft);
                num += 0x52;
                if (item.m_rewardExp > 0)
                {
                    IRes2DManager.drawText("・拠点EXP ＋ " + item.m_rewardExp, 24f, (float) num, 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperLeft);
                    num += 0x16;
                }
                if (item.m_rewardCap > 0)
                {
                    IRes2DManager.drawText("・CAPITAL ＋ " + item.m_rewardCap, 24f, (float) num, 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperLeft);
                    num += 0x16;
                }
                if (item.m_rewardItemNum > 0)
                {
                    string s = $"・{item.m_rewardItemName} × {item.m_rewardItemNum}";
                    IRes2DManager.drawText(s, 24f, (float) num, 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperLeft);
                    num += 0x16;
                }
                num += 0x16;
            }
        }

        /// <summary>
        /// Prints the level change, then six rows of before ⇒ after values 22 px apart. All of it
        /// is shifted by the slide offset.
        /// </summary>
        private void drawLevelUp()
        {
            string s = string.Format("拠点レベルが{0}⇒{1}にアップしました！", this.m_data.m_befrInfo.base_level, this.m_data.m_aftrInfo.base_level);
            IRes2DManager.drawText(s, this.m_animOffset.x + 360f, this.m_animOffset.y + 90f, 0f, PerformanceWindow2.TextColorA, 8f, 8f, TextAnchor.UpperCenter);
            string[] textArray1 = new string[] { "クエストEN", "フレンド枠", "戦艦倉庫", "MS倉庫", "キャラクター倉庫", "オプション倉庫" };
            // Pairs of before and after values, in the same order as the six labels above. Row i
            // reads entries 2i and 2i+1.
            int[] numArray = new int[] { this.m_data.m_befrInfo.en_max, this.m_data.m_aftrInfo.en_max, this.m_data.m_befrInfo.friend_max, this.m_data.m_aftrInfo.friend_max, this.m_data.m_befrInfo.ship_storage, this.m_data.m_aftrInfo.ship_storage, this.m_data.m_befrInfo.unit_storage, this.m_data.m_aftrInfo.unit_storage, this.m_data.m_befrInfo.character_storage, this.m_data.m_aftrInfo.character_storage, this.m_data.m_befrInfo.option_part_storage, this.m_data.m_aftrInfo.option_part_storage };
            for (int i = 0; i < textArray1.Length; i++)
            {
                float x = this.m_animOffset.x;
                float num3 = (this.m_animOffset.y + 120f) + (i * 0x16);
                IRes2DManager.drawText(textArray1[i], x + 345f, num3, 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperRight);
                int num4 = numArray[i * 2];
                int num5 = numArray[(i * 2) + 1];
                IRes2DManager.drawText(string.Empty + num4, x + 400f, num3, 0f, PerformanceWindow2.TextColorB, 10f, 8f, TextAnchor.UpperRight);
                IRes2DManager.drawText("⇒", x + 424f, num3, 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperRight);
                // A value that changed is drawn in yellow, and an unchanged one in the normal body
                // colour.
                Color color = (num4 == num5) ? PerformanceWindow2.TextColorB : UnityEngine.Color.yellow;
                IRes2DManager.drawText(string.Empty + num5, x + 458f, num3, 0f, color, 10f, 8f, TextAnchor.UpperRight);
            }
        }

        /// <summary>
        /// Draw callback of the level-up window, with one 82 px row per reward. Types 0, 4, 5 and 6
        /// get an icon, a label and a name. Any other type keeps the empty path and strings.
        /// </summary>
        private void drawLevelUpReward(IRes.Math.Vector3 scroll)
        {
            for (int i = 0; i < this.m_data.m_list.Count; i++)
            {
                PresentsList.PresentsObject obj2 = this.m_data.m_list[i];
                string texKeyPath = string.Empty;
                string str2 = string.Empty;
                string str3 = string.Empty;
                switch (obj2.getType())
                {
                    case 0:
                        // Operator rewards use m_value both to build a three-digit texture file
                        // name (value 7 gives ope_ct_007.png) and to look up the operator's name.
                        texKeyPath = GameResourcesRoot.TEXTURE_PATH + string.Format("menu/operator/ope_ct_{0:D3}.png", obj2.m_value);
                        str2 = "[オペレータ]";
                        str3 = DataBaseOperator.m_operatorInfo[obj2.m_value].Name;
                        break;

                    case 4:
                        texKeyPath = obj2.m_texpath;
                        str2 = "[オプションパーツ]";
                        str3 = obj2.m_cardName;
                        break;

                    case 5:
                        texKeyPath = obj2.m_texpath;
                        str2 = "[アイテム]";
                        str3 = obj2.m_cardName;
                        break;

                    case 6:
                        texKeyPath = obj2.m_texpath;
                        str2 = string.Empty;
                        str3 = $"CAPITAL ＋ {obj2.m_value}";
                        break;
                }
                int index = i * 0x52;
                IRes2DManager.drawSprite(texKeyPath, -32f, -32f, 32f, 32f, 0f, IRes.Math.Matrix44.createTranslate(70f, (float) (index + 40), 0f), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f);
                IRes2DManager.drawText(str2, 105f, (float) (index + 20), 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(str3, 115f, (float) (index + 0x2d), 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperLeft);
                // A separator line is drawn under every row except the last.
                if (i != (this.m_data.m_list.Count - 1))
                {
                    IRes.Math.Vector3 vector = new IRes.Math.Vector3(10f, (float) (index + 80), 0f);
                    this.m_line.drawSetSequenceAndTime(13, 0f, IRes.Math.Matrix44.createTranslate(vector));
                }
            }
        }

        public override int getDrawState() => 
            0;

        /// <summary>
        /// The text follows the phase thresholds that _draw uses: phases 0–3, phase 4, phase 5, and
        /// 6 onward.
        /// </summary>
        public override string getGuidanceText()
        {
            if (this.m_phase <= 3)
            {
                return "実績報酬を獲得しました。[OK]をタッチしてください。";
            }
            if (this.m_phase <= 4)
            {
                return "拠点Lvがアップしました。画面をタッチしてください。";
            }
            if (this.m_phase <= 5)
            {
                return "拠点Lvがアップしました。[OK]をタッチしてください。";
            }
            return "拠点Lvアップの報酬を獲得しました。[OK]をタッチしてください。";
        }

        /// <summary>
        /// Loads every sprite from one animation file, each switched to its own sequence. The OK
        /// button uses sequence 14 for both its touched and untouched states, at 316,380 with size
        /// 88×40.
        /// </summary>
        public override void _init()
        {
            this.m_frame = new SpriteAnimeObject();
            this.m_frame.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            this.m_frame.ChangeSeq(11);
            this.m_button = new IResTouchButton();
            SpriteAnimeObject o = new SpriteAnimeObject();
            o.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            o.ChangeSeq(14);
            this.m_button = new IResTouchButton();
            this.m_button.setSpriteAnime(o, 0f, 0f, false, false);
            short num = (short) o.GetSeqIndex();
            this.m_button.noTouchIndex = num;
            this.m_button.onTouchIndex = num;
            this.m_button.Width = 88f;
            this.m_button.Height = 40f;
            this.m_button.Pos.Set(316f, 380f, 0f);
            this.m_button.m_touchSe = 4;
            this.m_compAnim = new SpriteAnimeObject();
            this.m_compAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            this.m_compAnim.ChangeSeq(4);
            this.m_line = new SpriteAnimeObject();
            this.m_line.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            this.m_wndClear = new IResWindowFrame();
            this.m_wndClear.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(PerformanceWindow2.PopupWindow.noact), new IResCallBackObject.DrawCallBack(this.drawClear)));
            this.m_wndClear.Width = this.m_wndClear.WidthMax = 430f;
            // Scroll height is 104 px per item plus 22 px for each item with an item reward, with
            // capital and with EXP. Example: two items, both with EXP and one with capital, give
            // 208 + 0 + 22 + 44 = 274. That is below the 300 px view, so no scroll bar.
            this.m_wndClear.HeightMax = (((this.m_data.m_items.Count * 0x68)
                + (PsUtility.Count<PerformanceWindow2.PerformanceItem>(this.m_data.m_items, new Predicate<PerformanceWindow2.PerformanceItem>(v => v.m_rewardItemNum > 0), 0, 0x7fffffff) * 0x16))
                + (PsUtility.Count<PerformanceWindow2.PerformanceItem>(this.m_data.m_items, new Predicate<PerformanceWindow2.PerformanceItem>(v => v.m_rewardCap > 0), 0, 0x7fffffff) * 0x16))
                + (PsUtility.Count<PerformanceWindow2.PerformanceItem>(this.m_data.m_items, new Predicate<PerformanceWindow2.PerformanceItem>(v => v.m_rewardExp > 0), 0, 0x7fffffff) * 0x16);
            this.m_wndClear.Height = 300f;
            this.m_wndClear.drawScrollBerHeight = this.m_wndClear.HeightMax > this.m_wndClear.Height;
            this.m_wndClear.drawScrollBerWidth = false;
            this.m_wndClear.m_frameColor.a = 0f;
            this.m_wndClear.m_pos.set(144f, 70f, 0f);
            // The level-up sprite, reward list and window are built only when the two base levels
            // differ. Otherwise they stay null, which is safe because phase 2 then goes straight
            // to the exit slide.
            if (this.m_data.m_befrInfo.base_level != this.m_data.m_aftrInfo.base_level)
            {
                this.m_baseLevelUp = new SpriteAnimeObject();
                this.m_baseLevelUp.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyoten_lvup.bytes");
                this.m_baseLevelUp.ChangeSeq(0);
                this.initRewardList();
                this.m_wndLevelUp = new IResWindowFrame();
                this.m_wndLevelUp.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(PerformanceWindow2.PopupWindow.noact), new IResCallBackObject.DrawCallBack(this.drawLevelUpReward)));
                this.m_wndLevelUp.Width = this.m_wndLevelUp.WidthMax = 430f;
                this.m_wndLevelUp.HeightMax = this.m_data.m_list.Count * 0x52;
                this.m_wndLevelUp.Height = 300f;
                this.m_wndLevelUp.drawScrollBerHeight = this.m_wndLevelUp.HeightMax > this.m_wndLevelUp.Height;
                this.m_wndLevelUp.drawScrollBerWidth = false;
                this.m_wndLevelUp.m_frameColor.a = 0f;
                this.m_wndLevelUp.m_pos.set(144f, 70f, 0f);
            }
            // Starts the enter slide, so the first phase change, 0 to 1, happens when it finishes.
            this.m_ioAnim = new Animator(this.animEnter);
        }

        /// <summary>
        /// Builds m_list from the server rewards, then adds one operator reward per operator whose
        /// unlock level lies in the new range. Example: from level 3 to 5, operators with Lv 4 or 5
        /// are added.
        /// </summary>
        private void initRewardList()
        {
            this.m_data.setupRewords();
            for (int i = this.m_data.m_befrInfo.base_level + 1; i < (this.m_data.m_aftrInfo.base_level + 1); i++)
            {
                for (int j = 0; j < DataBaseOperator.InfoNum(); j++)
                {
                    if (DataBaseOperator.m_operatorInfo[j].Lv == i)
                    {
                        PrilaLio.GameConnectProt.present_data data2 = new PrilaLio.GameConnectProt.present_data();
                        data2.type = 0;
                        data2.value = j;
                        PresentsList.PresentData data = PresentsList.PresentData.createObject(data2);
                        PresentsList.PresentsObject item = PresentsList.PresentsObject.createObject(data);
                        // m_value is set again from the record here; drawLevelUpReward uses it for
                        // the operator's texture and name.
                        item.m_value = data2.value;
                        this.m_data.m_list.Add(item);
                    }
                }
            }
        }

        public override bool _isGMenuUpperPriority() => 
            false;

        public override void _main(IResInput input)
        {
            bool flag = false;
            if (this.m_ioAnim != null)
            {
                if (this.m_ioAnim())
                {
                    this.m_ioAnim = null;
                    this.m_phase++;
                    flag = true;
                }
                // While any animation is running, touches are swallowed, so buttons and scrolling
                // cannot react mid-slide.
                input = new IResInput();
            }
            switch (this.m_phase)
            {
                case 0:
                    break;

                // Reached after the first OK. With no level change the exit slide starts. This
                // branch runs again each frame of the slide, but the timer is a field, so
                // re-creating the delegate does not restart it.
                case 2:
                    if (this.m_data.m_aftrInfo.base_level == this.m_data.m_befrInfo.base_level)
                    {
                        this.m_ioAnim = new Animator(this.animExit);
                        this.m_fade = FadeState.OUT;
                    }
                    else
                    {
                        // Skips phase 3, which would close the window, and goes straight to the
                        // level-up animation with its sound.
                        this.m_phase += 2;
                        IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(0x21), 0);
                    }
                    break;

                case 1:
                    if (flag)
                    {
                        // The overlay stops following the timer once the enter slide has finished.
                        this.m_fade = FadeState.NONE;
                    }
                    this.m_wndClear.main(input);
                    if (this.m_button.isTouchUp(input))
                    {
                        this.showTouchEffect();
                    }
                    break;

                case 3:
                    this.m_closed = true;
                    break;

                case 4:
                    this.m_baseLevelUp.Update();
                    // The level-up animation must finish before a touch counts, then the frame
                    // switches to its level-up sequence.
                    if (this.m_baseLevelUp.isEnd() && (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH))
                    {
                        this.m_phase++;
                        this.m_frame.ChangeSeq(12);
                    }
                    break;

                case 5:
                    if (this.m_button.isTouchUp(input))
                    {
                        this.showTouchEffect();
                    }
                    break;

                case 6:
                    this.m_wndLevelUp.main(input);
                    if (this.m_button.isTouchUp(input))
                    {
                        this.showTouchEffect();
                    }
                    break;

                case 7:
                    // The flag is only true on the frame the OK press animation finishes, so the
                    // exit slide is started once.
                    if (flag)
                    {
                        this.m_ioAnim = new Animator(this.animExit);
                        this.m_fade = FadeState.OUT;
                    }
                    break;

                case 8:
                    this.m_closed = true;
                    break;
            }
            // Every part is repositioned each frame from the slide offset, so all of them move
            // together during enter and exit.
            this.m_frame.m_pos.Set(this.m_animOffset.x, this.m_animOffset.y, 0f);
            this.m_wndClear.m_pos.set(this.m_animOffset.x + 144f, this.m_animOffset.y + 70f, 0f);
            this.m_button.Pos.Set(this.m_animOffset.x + 316f, this.m_animOffset.y + 380f, 0f);
            if (this.m_wndLevelUp != null)
            {
                this.m_wndLevelUp.m_pos.set(this.m_animOffset.x + 144f, this.m_animOffset.y + 70f, 0f);
            }
            this.m_frame.Update();
            this.m_button.m_object.Update();
        }

        private static int noact(IResInput input) => 
            0;

        public override bool isEnd() => 
            this.m_closed;

        /// <summary>
        /// Plays the press animation at the button's position and sets it as the running animator.
        /// When it ends, m_phase moves on.
        /// </summary>
        private void showTouchEffect()
        {
            this.m_btnAnim = new SpriteAnimeObject();
            this.m_btnAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            this.m_btnAnim.ChangeSeq(15);
            Vector3 pos = this.m_button.Pos;
            this.m_btnAnim.m_pos.Set(pos.x, pos.y, 0f);
            this.m_ioAnim = new Animator(this.animButton);
        }

        /// <summary>
        /// For each cleared item, the first list entry with the same name supplies the item reward.
        /// Cleared items with no name match keep no item reward.
        /// </summary>
        private void updateRewards(PerformanceWindow2.PerformanceItem[] items)
        {
            foreach (PerformanceWindow2.PerformanceItem item in this.m_data.m_items)
            {
                foreach (PerformanceWindow2.PerformanceItem item2 in items)
                {
                    if (item2.m_name.Equals(item.m_name))
                    {
                        item.m_rewardItemId = item2.m_rewardItemId;
                        item.m_rewardItemName = item2.m_rewardItemName;
                        item.m_rewardItemNum = item2.m_rewardItemNum;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The items array is the cleared-tab list taken from the list request, so reward items
        /// come from that list rather than from the check response.
        /// </summary>
        public static PerformanceWindow2.PopupWindow createObject(PerformanceWindow2.ClearedData data, PerformanceWindow2.PerformanceItem[] items)
        {
            PerformanceWindow2.PopupWindow window = new PerformanceWindow2.PopupWindow(data);
            window.updateRewards(items);
            return window;
        }

        private delegate bool Animator();

        private enum FadeState
        {
            NONE,
            IN,
            OUT
        }
    }

    /// <summary>
    /// The two-tab list view. It slides in over 15 frames and then opens the popup once. Each frame
    /// it handles tab touches and feeds input only to the active tab's scroll frame. It slides out
    /// when returnFunc is called.
    /// </summary>
    private class PerformanceWindowObj : GGeneObjectInterface
    {
        private PerformanceWindow2 m_owner;
        protected IResTouchButton[] m_tabs;
        protected PerformanceWindow2.TAB m_activeTab;
        protected IResWindowFrame[] m_lists;
        protected SpriteAnimeObject m_base;
        protected SpriteAnimeObject m_row;
        protected SpriteAnimeObject m_label;
        protected SpriteAnimeObject m_complete;
        /// <summary>
        /// Arrays copied from the owner's lists when the tabs are built, so later changes to
        /// m_pList do not show here.
        /// </summary>
        protected PerformanceWindow2.PerformanceItem[][] m_items;
        private bool m_initialized;
        private PerformanceWindow2.PerformanceWindowObj.State m_animState;
        private int m_animTimer;
        private IRes.Math.Vector2 m_animOffset;
        /// <summary>
        /// Extra vertical offset for the tabs only: 50 px hidden, 0 shown, animated together with
        /// the main offset.
        /// </summary>
        private IRes.Math.Vector2 m_tabOffset;

        private PerformanceWindowObj(PerformanceWindow2 owner)
        {
            this.m_animState = State.IN;
            this.m_animOffset = new IRes.Math.Vector2(0f, 0f);
            this.m_tabOffset = new IRes.Math.Vector2(0f, 0f);
            this.m_animTimer = 0;
            this.m_animOffset.copy(400f, 0f);
            this.m_tabOffset.copy(0f, 50f);
            this.m_owner = owner;
        }

        private void initTabs()
        {
            this.m_tabs = new IResTouchButton[2];
            this.m_lists = new IResWindowFrame[2];
            this.m_items = new PerformanceWindow2.PerformanceItem[2][];
            for (int i = 0; i < this.m_tabs.Length; i++)
            {
                IResTouchButton button = new IResTouchButton();
                this.m_tabs[i] = button;
                SpriteAnimeObject o = new SpriteAnimeObject();
                o.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
                // Tab i starts on sequence 8 + 2i, which changeTabActive moves one step down when
                // the tab is active.
                short seq = (short) (8 + (i * 2));
                o.ChangeSeq(seq);
                button.setSpriteAnime(o, 0f, 0f, false, false);
                button.onTouchIndex = button.noTouchIndex = seq;
                button.m_touchSe = 1;
                this.m_items[i] = this.getItems((PerformanceWindow2.TAB) i);
                IResWindowFrame frame = new IResWindowFrame();
                this.m_lists[i] = frame;
                frame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(PerformanceWindow2.PerformanceWindowObj.mainList), new IResCallBackObject.DrawCallBack(this.drawList)));
                frame.Width = frame.WidthMax = 650f;
                // Rows are 90 px apart, so the scroll height is 90 × item count, against a 275 px
                // view.
                frame.HeightMax = this.m_items[i].Length * 90;
                frame.Height = 275f;
                frame.drawScrollBerWidth = false;
                frame.drawScrollBerHeight = frame.HeightMax > frame.Height;
                frame.m_frameColor.a = 0f;
                frame.m_pos.set(30f, 110f, 0f);
            }
            // m_activeTab starts at its default, the open list, so that tab is switched to its
            // active sequence.
            changeTabActive(this.m_tabs[(int) this.m_activeTab], true);
        }

        /// <summary>
        /// Returns true on every IN or OUT frame, including the last, which tells _main to drop
        /// input. IN at timer 6 gives factor 0.6, so x is 420 and the tab y offset is 30.
        /// </summary>
        private bool animation()
        {
            switch (this.m_animState)
            {
                case State.NONE:
                    return false;

                case State.IN:
                    this.m_animTimer++;
                    if (this.m_animTimer >= 15)
                    {
                        this.m_animTimer = 0;
                        this.m_animOffset.copy(0f, 0f);
                        this.m_tabOffset.copy(0f, 0f);
                        this.m_animState = State.NONE;
                    }
                    else
                    {
                        float num = 1f - (((float) this.m_animTimer) / 15f);
                        this.m_animOffset.x = num * 700f;
                        this.m_tabOffset.y = num * 50f;
                    }
                    return true;

                case State.OUT:
                    this.m_animTimer++;
                    if (this.m_animTimer >= 15)
                    {
                        this.m_animTimer = 0;
                        this.m_animOffset.copy(700f, 0f);
                        this.m_tabOffset.copy(0f, 50f);
                        this.m_animState = State.NONE;
                    }
                    else
                    {
                        float num2 = ((float) this.m_animTimer) / 15f;
                        this.m_animOffset.x = num2 * 700f;
                        this.m_tabOffset.y = num2 * 50f;
                    }
                    return true;
            }
            return false;
        }

        private static void changeTabActive(IResTouchButton tab, bool activate)
        {
            SpriteAnimeObject m_object = tab.m_object;
            // Activating moves the sequence back by one and deactivating moves it forward by one.
            // Switching from a tab to itself does both and leaves it unchanged.
            short num = (short) (m_object.GetSeqIndex() + (activate ? -1 : 1));
            m_object.ChangeSeq(num);
            tab.onTouchIndex = tab.noTouchIndex = num;
        }

        public override void draw()
        {
            foreach (IResTouchButton button2 in this.m_tabs)
            {
                button2.draw();
            }
            this.m_base.Draw();
            this.m_label.Draw();
            this.m_lists[(int) this.m_activeTab].draw();
        }

        /// <summary>
        /// Shows a fixed message for an empty tab. Otherwise it draws at most four rows, starting
        /// from the row index computed below.
        /// </summary>
        private void drawList(IRes.Math.Vector3 scroll)
        {
            PerformanceWindow2.PerformanceItem[] itemArray = this.m_items[(int) this.m_activeTab];
            if (itemArray.Length == 0)
            {
                string s = string.Empty;
                switch (this.m_activeTab)
                {
                    case PerformanceWindow2.TAB.MAIN_LIST:
                        s = "現在、未達成の実績はありません。";
                        break;

                    case PerformanceWindow2.TAB.CLEARED_LIST:
                        s = "現在、達成済みの実績はありません。";
                        break;
                }
                IRes2DManager.drawText(s, 325f, 0f, 0f, PerformanceWindow2.TextColorA, 10f, 10f, TextAnchor.UpperCenter);
            }
            else
            {
                // Frame y minus scroll y, divided by 90, gives the first row drawn. Example: 110 −
                // (−160) = 270, so rows 3 to 6 are drawn.
                int num = (int) (this.m_lists[(int) this.m_activeTab].m_pos.y - scroll.y);
                int num2 = num / 90;
                for (int i = num2; (i < (num2 + 4)) && (i < itemArray.Length); i++)
                {
                    PerformanceWindow2.PerformanceItem item = itemArray[i];
                    int num4 = i * 90;
                    IRes.Math.Vector3 vector = new IRes.Math.Vector3(0f, (float) num4, 0f);
                    vector.set(10f, (float) num4, 0f);
                    this.m_row.drawSetSequenceAndTime(3, 0f, IRes.Math.Matrix44.createTranslate(vector));
                    float stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(item.m_name, 8f, 400f);
                    IRes2DManager.drawText(item.m_name, 40f, (float) (num4 + 0x10), 0f, PerformanceWindow2.TextColorA, stringSafeSize_Width, 8f, TextAnchor.UpperLeft);
                    if (this.m_activeTab == PerformanceWindow2.TAB.MAIN_LIST)
                    {
                        IRes2DManager.drawText(item.m_progress, 530f, (float) (num4 + 0x10), 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperCenter);
                    }
                    else
                    {
                        IRes.Math.Vector3 vector2 = new IRes.Math.Vector3(484f, (float) (num4 + 14), 0f);
                        // The completion mark is drawn at its total time, which shows its final
                        // frame.
                        float m_totalTime = this.m_complete.m_player.m_totalTime;
                        this.m_complete.drawSetSequenceAndTime(4, m_totalTime, IRes.Math.Matrix44.createTranslate(vector2));
                    }
                    IRes2DManager.drawText("報酬", 64f, (float) (num4 + 0x34), 0f, PerformanceWindow2.TextColorA, 8f, 8f, TextAnchor.UpperLeft);
                    // Reward texts start at x 118. Each EXP or capital entry shown moves the next
                    // one 164 px right, so an item reward lands at 118, 282 or 446.
                    int num6 = 0x76;
                    if (item.m_rewardExp != 0)
                    {
                        IRes2DManager.drawText("拠点EXP " + item.m_rewardExp, (float) num6, (float) (num4 + 0x34), 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperLeft);
                        num6 += 0xa4;
                    }
                    if (item.m_rewardCap != 0)
                    {
                        IRes2DManager.drawText("CAPITAL " + item.m_rewardCap, (float) num6, (float) (num4 + 0x34), 0f, PerformanceWindow2.TextColorB, 8f, 8f, TextAnchor.UpperLeft);
                        num6 += 0xa4;
                    }
                    if (item.m_rewardItemNum > 0)
                    {
                        string str2 = $"{item.m_rewardItemName} × {item.m_rewardItemNum}";
                        // The item reward text is fitted into 160 px.
                        stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(str2, 8f, 160f);
                        IRes2DManager.drawText(str2, (float) num6, (float) (num4 + 0x34), 0f, PerformanceWindow2.TextColorB, stringSafeSize_Width, 8f, TextAnchor.UpperLeft);
                    }
                }
            }
        }

        public override int getDrawState() => 
            0;

        public override string getGuidanceText() => 
            "未達成の実績と、達成した実績の確認ができます。";

        /// <summary>
        /// ToArray copies the owner's list, so each call gives an independent snapshot.
        /// </summary>
        private PerformanceWindow2.PerformanceItem[] getItems(PerformanceWindow2.TAB type) => 
            this.m_owner.m_pList[(int) type].ToArray();

        public override void _init()
        {
            this.m_base = new SpriteAnimeObject();
            this.m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            this.m_base.ChangeSeq(0);
            this.m_label = new SpriteAnimeObject();
            this.m_label.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            this.m_label.m_pos.Set(32f, 58f, 0f);
            this.m_label.ChangeSeq(5);
            this.m_row = new SpriteAnimeObject();
            this.m_row.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            this.m_complete = new SpriteAnimeObject();
            this.m_complete.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jisseki2.bytes");
            this.m_complete.ChangeSeq(4);
            this.initTabs();
        }

        public override void _main(IResInput input)
        {
            // Input is discarded while sliding, so tabs and lists ignore touches.
            if (this.animation())
            {
                input = new IResInput();
            }
            // Runs once, on the first frame after the slide-in ends. The popup is added only when
            // the check produced cleared items.
            if (!this.m_initialized && (this.m_animState == State.NONE))
            {
                if (this.m_owner.m_clearedData.m_items != null)
                {
                    PerformanceWindow2.PopupWindow obj = PerformanceWindow2.PopupWindow.createObject(this.m_owner.m_clearedData, this.getItems(PerformanceWindow2.TAB.CLEARED_LIST));
                    MenuScene.m_instance.addGGeneObject(obj);
                }
                this.m_initialized = true;
            }
            for (int i = 0; i < this.m_tabs.Length; i++)
            {
                IResTouchButton button = this.m_tabs[i];
                // Tabs sit 100 px apart starting at x 15, and move with both the slide offset and
                // the tab offset.
                float x = ((this.m_animOffset.x + this.m_tabOffset.x) + 15f) + (i * 100);
                float num3 = (this.m_animOffset.y + this.m_tabOffset.y) + 5f;
                button.Pos.Set(x, num3, 0f);
                if (button.isTouchUp(input))
                {
                    // The old tab is deactivated before the active index changes; otherwise the
                    // wrong button's sequence would be stepped.
                    changeTabActive(this.m_tabs[(int) this.m_activeTab], false);
                    this.m_activeTab = (PerformanceWindow2.TAB) i;
                    changeTabActive(button, true);
                }
            }
            this.m_base.m_pos.Set(this.m_animOffset.x, this.m_animOffset.y, 0f);
            this.m_base.Update();
            this.m_label.m_pos.Set(this.m_animOffset.x + 32f, this.m_animOffset.y + 58f, 0f);
            // The label sequence follows the tab: 5 for the open list, 6 for the cleared list.
            this.m_label.ChangeSeq((short) (this.m_activeTab + 5));
            this.m_label.Update();
            if (this.m_activeTab == PerformanceWindow2.TAB.CLEARED_LIST)
            {
                this.m_complete.Update();
            }
            IResWindowFrame frame = this.m_lists[(int) this.m_activeTab];
            frame.m_pos.set(this.m_animOffset.x + 30f, this.m_animOffset.y + 110f, 0f);
            frame.main(input);
        }

        private static int mainList(IResInput input) => 
            0;

        /// <summary>
        /// Starts the slide-out before the base handling.
        /// </summary>
        public override void returnFunc()
        {
            this.m_animState = State.OUT;
            base.returnFunc();
        }

        /// <summary>
        /// Only reports done once the current slide has finished.
        /// </summary>
        public override bool _isInOutAnimetionEnd() => 
            (this.m_animState == State.NONE);

        public static PerformanceWindow2.PerformanceWindowObj createObject(PerformanceWindow2 owner) => 
            new PerformanceWindow2.PerformanceWindowObj(owner);

        private enum State
        {
            NONE,
            IN,
            OUT
        }
    }

    /// <summary>
    /// Values double as indices into m_pList, m_tabs, m_lists and m_items. MAX equals the number of
    /// tabs.
    /// </summary>
    protected enum TAB
    {
        MAIN_LIST,
        CLEARED_LIST,
        MAX
    }
}
