/*
 * Shows and drives an auto-sortie formation screen for a raid boss. It reads the saved force at
 * the slot derived from the sortie data and shows the ship, its main pilot, sub pilots and option
 * part as thumbnails, the deployed units in a grid, and an optional friend leader unit. _init
 * creates the thumbnail sprites and nodes, links their parents through SetRoot and then calls
 * setup, which fills everything from the force data. Each frame _main handles touches: a flick
 * swaps the last sub seat between option part and sub pilot, and a long touch opens a detail
 * scene. Releasing the auto-sortie button plays an effect, after which an AutoSortieCheck scene is
 * pushed and its result is later passed to the callback from endFunc.
 */
using System;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using ALVEDEX.Common.Define;

public class AutoSortieOrganization : GGeneObjectInterface
{
    /// <summary>
    /// Set when the auto-sortie button is released, reported through _isNormalAnime, and cleared
    /// once the button effect has finished.
    /// </summary>
    private bool m_isAutoSortieButtonTouch;
    private IRes_TransAnimeObject m_screenAnimation;
    /// <summary>
    /// True while the option part thumbnail takes the place of the sub pilot in the last sub seat.
    /// </summary>
    private bool m_isOptionMode;
    private ThumbnailLevelObject m_shipUnitLevel;
    private ThumbnailLevelObject m_shipCharaLevel;
    private ThumbnailLevelObject m_shipSubChara1Level;
    private ThumbnailLevelObject m_shipSubChara2Level;
    private ThumbnailLevelObject m_shipSubChara3Level;
    /// <summary>
    /// Slot 0 holds the unit's attack icon and slots 1 to 5 hold the point icons of the five
    /// thumbnails in m_ships order; null slots are skipped when drawn.
    /// </summary>
    private IRes_AnimeObject[] m_icons = new IRes_AnimeObject[6];
    private bool m_isRightness;
    private MachineParameter m_ship;
    /// <summary>
    /// Index into GlobalDatas.m_userdata.m_force, computed once from the sortie data in the
    /// constructor.
    /// </summary>
    private int m_forceOffset;
    /// <summary>
    /// Number of sub pilot seats reported by the ship; the index arithmetic in _main assumes 1 to 3
    /// whenever it is nonzero.
    /// </summary>
    private int m_subSeets;
    private byte m_location;
    private CALLBACK m_callback;
    /// <summary>
    /// Value passed to m_callback in endFunc; it stays false unless the check scene reports true.
    /// </summary>
    private bool m_isAutoSortieOrder;
    private ForceUnitObject m_friendUnit;
    private raid_boss_sortie_data m_autoSortieData;
    private string m_raidBossId;
    /// <summary>
    /// Filled by the task that startConnect returns; it is read only when m_friendUnit exists,
    /// which needs the same nonzero friend_id.
    /// </summary>
    private friend_info m_friendInfo;
    /// <summary>
    /// Index shared by m_mainList and m_drawList, advanced by _draw.
    /// </summary>
    private int m_iconMode;
    /// <summary>
    /// Number of _draw calls since the last pattern switch.
    /// </summary>
    private int m_iconAnimationCount;

    /// <summary>
    /// Root of the whole screen, starting 720 to the right; the screen animation moves it to 0 on
    /// entry.
    /// </summary>
    private readonly IRes_Object m_screenNode = new IRes_Object(720f, 0f);
    private readonly IRes_AnimeObject m_forceBackground = new IRes_AnimeObject(0f, 0f, "menu/data/anim/hensei2.bytes", (short)76);
    private readonly IRes_AnimeObject m_beginnerMark = new IRes_AnimeObject(123, -30, "menu/data/anim/hensei2.bytes", (short)78);
    private readonly IRes_Object[] m_unitNodes = new IRes_Object[6];
    private readonly IRes_Object m_friendUnitNode = new IRes_Object(38, 279);
    private readonly IRes_AnimeObject m_autoSortieButton = new IRes_AnimeObject(290f, 388f, "menu/data/anim/hensei2.bytes", (short)46);
    private readonly IRes_AnimeObject m_autoSortie = new IRes_AnimeObject(322f, 400f, "menu/data/anim/hensei2.bytes", (short)73);
    private readonly IRes_TextObject m_friendName = new IRes_TextObject(
        new IRes.Math.Vector3(0f, -24f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, string.Empty,
        UnityEngine.Color.white, new UnityEngine.Vector2(10f, 10f), UnityEngine.TextAnchor.MiddleLeft);
    /// <summary>
    /// Thumbnails in a fixed order: unit, main pilot, then sub pilots one to three; _init creates
    /// their sprites and touch areas.
    /// </summary>
    private readonly SpriteTouch[] m_ships = {
        new SpriteTouch(), new SpriteTouch(), new SpriteTouch(), new SpriteTouch(), new SpriteTouch(),
    };

    private readonly IRes_Sprite m_option = new IRes_Sprite(0f, 0f, "tex/tip/unit/mst_0.png", 60f, 60f);
    /// <summary>
    /// A 60 by 60 touch square that matches the size of the option sprite.
    /// </summary>
    private readonly IRes_UnityTouchState m_optionTouch = new IRes_UnityTouchState(
        new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(30f, 30f), -1,
        new UnityEngine.Vector2[4] {
            new UnityEngine.Vector2(0f, 0f),
            new UnityEngine.Vector2(60f, 0f),
            new UnityEngine.Vector2(60f, 60f),
            new UnityEngine.Vector2(0f, 60f),
        });
    private ForceUnitObject.SubOpIcon m_icon = new ForceUnitObject.SubOpIcon();
    private readonly IRes_AnimeObject m_downMark = new IRes_AnimeObject(0f, 0f, "menu/data/anim/lv_num2.bytes", (short)20);

    private readonly IRes_AnimeObject m_autoSortieButtonEffect =
        new IRes_AnimeObject(0f, 0f, 0f, 1f, 1f, 1f, 0f, "menu/data/anim/hensei2.bytes", (short)47, GameParameter.button_effect_speed, true);
    private readonly IRes_UnityTouchState m_autoSortieButtonTouch =
        new IRes_UnityTouchState(0f, 0f, 85f, 23f,
            new[]{//autoSortieButtonの長方形内の6角形を扇状に指定する頂点一覧
                new UnityEngine.Vector2( 10f,  0f),new UnityEngine.Vector2(160f,  0f),new UnityEngine.Vector2(170f, 23f),
                new UnityEngine.Vector2(160f, 45f),new UnityEngine.Vector2( 10f, 45f),new UnityEngine.Vector2(  0f, 23f)});
    private readonly List<ForceUnitObject> m_unitList = new List<ForceUnitObject>();
    /// <summary>
    /// One flag per sub seat that lets _main open that seat's detail on a long touch.
    /// </summary>
    private bool[] m_hasSubCharacter = new bool[3];
    /// <summary>
    /// Pattern functions cycled every 60 draws; both lists are filled in pairs so that one index
    /// selects a matching main and draw pattern.
    /// </summary>
    private readonly List<IconFunction> m_mainList = new List<IconFunction>();
    private readonly List<IconFunction> m_drawList = new List<IconFunction>();

    public AutoSortieOrganization(raid_boss_sortie_data autoSortieData, string raidBossId, byte location, CALLBACK callback)
    {
        m_forceOffset = AutoSortieManager.ConvertToServerForClientForceIndex(autoSortieData);
        m_location = location;
        m_callback = callback;
        m_raidBossId = raidBossId;
        m_autoSortieData = autoSortieData;
    }

    /// <summary>
    /// Returns null, so no connection is made, when no friend is set; otherwise returns one task
    /// that loads the friend's info into a new m_friendInfo.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        if (m_autoSortieData.friend_id == 0) return null;
        m_friendInfo = new friend_info();
        return new[] { AutoSortieManager.GetInstance().CreateLoadFriendInfo(m_autoSortieData.friend_id, m_friendInfo) };
    }

    /// <summary>
    /// Builds the friend leader unit from the leader fields of the sortie data rather than from the
    /// user's force. It does nothing when friend_id is zero, which leaves m_friendUnit null and
    /// skips all friend drawing. SetFriend receives true when friend_flag is 0.
    /// </summary>
    private void FriendSetup(bool reset)
    {
        if (m_autoSortieData.friend_id == 0) return;
        m_friendUnit = new ForceUnitObject();
        m_friendUnit.init();
        var chara = MachineParameter.createObjectNormal(m_autoSortieData.friend_leader_unit_id, m_autoSortieData.friend_leader_unit_level, false, m_autoSortieData.friend_leader_character_id,
            m_autoSortieData.friend_leader_character_level, m_autoSortieData.friend_leader_sub_character_id, 0, 0, m_autoSortieData.friend_leader_op_id, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0, 0);
        m_friendUnit.setup(chara, false, m_forceOffset, 0, reset, m_location);
        m_friendUnit.m_suicie_flag = true;
        m_friendUnit.setRoot(m_friendUnitNode);
        m_friendUnit.SetFriend(m_autoSortieData.friend_flag == 0);
        m_friendUnit.SetAutoSortieMode(true);
    }

    /// <summary>
    /// Rebuilds the displayed data from the force at m_forceOffset. It can run again because it
    /// reuses and trims m_unitList and clears the pattern lists before refilling them.
    /// </summary>
    public virtual void setup(bool reset = false)
    {
        m_ship = MachineParameter.createObject(6, m_forceOffset);

        m_subSeets = m_ship.getSubSheetNum();
        // One flag per seat that exists; for example, 2 seats give {true, true, false}.
        m_hasSubCharacter = new[] {
            m_subSeets >= 1, m_subSeets >= 2, m_subSeets >= 3
        };
        int deployment = m_ship.getDeployment();
        ForceInfo[] forceInfo = GlobalDatas.m_userdata.m_force[m_forceOffset];
        // Entries from the deployment count up to 5, and their partner entries 7 higher, are
        // cleared. For example, a deployment of 4 clears entries 4 and 5 and the pilot numbers in
        // entries 11 and 12.
        for (int u = deployment; u < 6; ++u)
        {
            //UnitがなければUnit以外の編成データを0にしておく
            forceInfo[u].UnitNumber = "0";
            forceInfo[u].CharNumber = "0";
            forceInfo[u].OpNumber = "0";
            forceInfo[u + 7].CharNumber = "0";
        }
        // Sub pilot entries 13 to 15 beyond the seat count are cleared; with one seat, entries 14
        // and 15 are cleared.
        for (int u = m_ship.getSubSheetNum(); u < 3; ++u)
        {
            forceInfo[13 + u].CharNumber = "0";
        }
        // The ship is built again from the same force slot after the clearing loops, and that
        // second object supplies every later value.
        m_ship = MachineParameter.createObject(6, m_forceOffset);
        short[] downCostSubChara = m_ship.getDownCostSubChara();//サブキャラ毎のダウンコスト値
        for (int d = 0; d < deployment; ++d)
        {
            // The unit list grows only when needed, so objects from an earlier setup are reused.
            if (m_unitList.Count <= d)
            {
                m_unitList.Add(new ForceUnitObject());
                m_unitList[d].init();
            }
            ForceUnitObject fo = m_unitList[d];
            // The first argument is true only for positions below the leader count, and only when
            // the leader unit has a sub sheet.
            fo.setup(m_ship.m_unit.getLeaderNum() > d && m_ship.m_unit.getLeaderSubSheet() > 0, m_forceOffset, d, reset, m_location);
            fo.updateCost(downCostSubChara);
            fo.m_suicie_flag = true;
            fo.setRoot(m_unitNodes[d]);

            // A failed wake check flags the unit and restarts its wake error animation when that
            // object exists.
            if (m_unitList[d].isCheckWake(d))
            {
                m_unitList[d].wake_error_flag = true;
                if (m_unitList[d].wakeError != null) m_unitList[d].wakeError.anim.m_player.RestartSeq();
            }
            else
            {
                m_unitList[d].wake_error_flag = false;
            }
        }
        // Surplus units at the end are dropped; for example, 6 entries with a deployment of 4
        // removes the last two.
        int remove = m_unitList.Count - deployment;
        for (int u = 0; u < remove; ++u)
        {
            if (m_unitList.Count > 0) m_unitList.RemoveAt(m_unitList.Count - 1);
        }

        m_ships[0].sprite.path = GameParameter.createShipThumbnailPath(m_ship.m_unit.getID(), true);
        m_ships[1].sprite.path = GameParameter.createCharaThumbnailPath(m_ship.m_chara.getID(), true, false);
        // A fallback pilot thumbnail is shown when the unit needs wake, no pilot is set and the
        // ship's wake is below what the unit needs.
        if ((m_ship.m_unit.getNeedWake() > 0)
            && (m_ship.m_chara.getID() == 0)
            && (m_ship.getWake() < m_ship.m_unit.getNeedWake()))
        {
            m_ships[1].sprite.path = GameParameter.createCharaThumbnailPath(1L, true, false);
        }

        // An empty sub seat shows a placeholder thumbnail instead of a pilot.
        Action<IRes_Sprite, CharaObject> setCharaPath = (_sprite, _chara) =>
        {
            _sprite.path = _chara != null
                               ? GameParameter.createCharaThumbnailPath(_chara.getID(), true, true)
                               : GameParameter.createCharaThumbnailPath(4L, false,
                                                                        false);
        };
        setCharaPath(m_ships[2].sprite, m_ship.m_chara_sub1);
        setCharaPath(m_ships[3].sprite, m_ship.m_chara_sub2);
        setCharaPath(m_ships[4].sprite, m_ship.m_chara_sub3);

        m_option.path = GameParameter.createOptionPartThumbnailPath(m_ship.m_part.getID(), true);
        IRes_Sprite[] subs = { m_ships[2].sprite, m_ships[3].sprite, m_ships[4].sprite };
        // The option sprite hangs on the last sub seat thumbnail. With no seats it hangs on the
        // first sub thumbnail and option mode is forced on, since there is no sub pilot to switch
        // to.
        if (m_subSeets == 0)
        {
            m_option.root = subs[0];
            m_isOptionMode = true;
        }
        else
        {
            m_option.root = subs[m_subSeets - 1];
            m_icon.sub_icon.root = subs[m_subSeets - 1];
            // The current mode is kept, so a repeated setup does not change which one is shown.
            if (m_isOptionMode) m_icon.setSubMode();
            else m_icon.setOpMode();
        }
        m_optionTouch.root = m_option;
        if (0 < m_unitList.Count)
        {
            // The first unit is always marked leader, and the second only when the leader count is
            // at least 2.
            m_unitList[0].setLeader(true);
            if (1 < m_unitList.Count) m_unitList[1].setLeader(2 <= m_ship.m_unit.getLeaderNum());
        }

        m_forceBackground.anim.ChangeSeq((short)(m_ship.m_unit.getLeaderNum() > 1 ? 77 : 76));
        // Creates a level badge at y 42 under the given thumbnail; callers pass x 60 for the wide
        // unit thumbnail and 30 for the others.
        Func<int, int, IRes_Sprite, ThumbnailLevelObject> createThumbnailLevel = (_id, _positionX, _parent) =>
        {
            var level = ThumbnailLevelObject.createObject(_id);
            level.ThumbnailLevel.pos.x = _positionX;
            level.ThumbnailLevel.pos.y = 42f;
            level.ThumbnailLevel.root = _parent;
            return level;
        };
        if (m_ship.isUnit()) m_shipUnitLevel = createThumbnailLevel((int)m_ship.m_unit.getLevel(), 60, m_ships[0].sprite);
        if (m_ship.isChara()) m_shipCharaLevel = createThumbnailLevel((int)m_ship.m_chara.getLevel(), 30, m_ships[1].sprite);
        // Sub pilot badges are created only for nonzero ids, so a badge can stay null and is then
        // skipped in _main and _draw.
        if (0 < m_ship.m_chara_sub1.getID()) m_shipSubChara1Level = createThumbnailLevel((int)m_ship.m_chara_sub1.getLevel(), 30, m_ships[2].sprite);
        if (0 < m_ship.m_chara_sub2.getID()) m_shipSubChara2Level = createThumbnailLevel((int)m_ship.m_chara_sub2.getLevel(), 30, m_ships[3].sprite);
        if (0 < m_ship.m_chara_sub3.getID()) m_shipSubChara3Level = createThumbnailLevel((int)m_ship.m_chara_sub3.getLevel(), 30, m_ships[4].sprite);

        m_isRightness = 0 == BattleMath.isRightness(m_ship.getRightness(), m_location);
        m_downMark.root = m_ships[0].sprite;

        QuestSuicideAttack questSuicideAttack = QuestDetailsObject.searchSuicideAttack(m_ship.m_unit.getID());
        // The attack icon is created only for a positive type, which selects the sequence from the
        // table.
        if (questSuicideAttack != null && 0 < questSuicideAttack.type)
        {
            m_icons[0] = new IRes_AnimeObject(0, 0, "menu/data/anim/lv_num2.bytes", ForceData.SUICIDE_ATTACK_SEQUENCES[questSuicideAttack.type]);
            m_icons[0].root = m_ships[0].sprite;
        }

        long[] ids = { m_ship.m_unit.getID(), m_ship.m_chara.getID(), m_ship.m_chara_sub1.getID(), m_ship.m_chara_sub2.getID(), m_ship.m_chara_sub3.getID() };
        Func<short, IRes_Object, IRes_AnimeObject> createPointIcon = (_index, _parent) =>
        {
            return new IRes_AnimeObject(23f, 2f, "menu/data/anim/lv_num2.bytes", _index) { root = _parent };
        };

        // ids[index] maps to m_icons[index + 1] on m_ships[index]; for example, the second sub
        // pilot (index 3) puts its icon in slot 4, on m_ships[3].
        for (int index = 0; index < ids.Length; index++)
        {
            long id = ids[index];
            QuestSuicidePoint questSuicidePoint = QuestDetailsObject.searchSuicidePoint(id);
            if (questSuicidePoint != null && 0 < questSuicidePoint.type)
            {
                m_icons[index+1] = createPointIcon(ForceData.POINT_SUICIDE_ATTACK_SEQUENCES[questSuicidePoint.type], m_ships[index].sprite);
            }
        }

        // Both lists are cleared before refilling so that a repeated setup does not grow them, and
        // the cycle restarts at pattern 0.
        m_mainList.Clear();
        m_drawList.Clear();
        m_mainList.Add(mainPattern1);
        m_drawList.Add(drawPattern1);
        m_mainList.Add(mainPattern2);
        m_drawList.Add(drawPattern2);
        m_iconMode = 0;
        m_iconAnimationCount = 0;

        FriendSetup(reset);

        // Own units and the friend unit are all switched to auto-sortie mode.
        foreach (var unit in m_unitList)
        {
            unit.SetAutoSortieMode(true);
        }
    }

    public override void returnFunc()
    {
        base.returnFunc();
    }

    /// <summary>
    /// The background, buttons and thumbnails hang on the screen node, so they move with the slide
    /// animation. The friend node hangs on the background, the friend name and beginner mark hang
    /// on the friend node, and each touch area hangs on its sprite.
    /// </summary>
    void SetRoot()
    {
        m_forceBackground.root = m_screenNode;
        m_friendUnitNode.root = m_forceBackground;
        m_friendName.root = m_friendUnitNode;
        m_autoSortieButton.root = m_screenNode;
        m_autoSortie.root = m_screenNode;
        m_beginnerMark.root = m_friendUnitNode;
        m_autoSortieButtonEffect.root = m_autoSortieButton;
        m_autoSortieButtonTouch.root = m_autoSortieButton;
        Array.ForEach(m_unitNodes, (IRes_Object _unit) => _unit.root = m_forceBackground);
        Array.ForEach(m_ships, (SpriteTouch _ship) => _ship.SetRoot(m_screenNode));
    }

    public override void _init()
    {
        // Over keyframes 0 to 30, the screen node moves from x 720 to 0.
        m_screenAnimation = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, m_screenNode, 0,
            new[] { 0f, 30f },
                new[] { new UnityEngine.Vector3(720f, 0, 0), new UnityEngine.Vector3(0, 0, 0), });
        float[] positionX = { 261f, 477f };
        float[] positionY = { 98f, 190f, 280f };
        for (int i = 0; i < m_unitNodes.Length; i++)
        {
            // i & 1 selects the column and i >> 1 the row; for example, i = 3 gives (477, 190) and
            // i = 5 gives (477, 280).
            m_unitNodes[i] = new IRes_Object(positionX[i & 1], positionY[i >> 1]);
        }

        float[] xs = { 40f, 160f, 40f, 100f, 160f, };
        float[] ys = { 104f, 104f, 167f, 167f, 167f, };
        float[] sizes = { 120f, 60f, };
        for (int shipIndex = 0; shipIndex < m_ships.Length; shipIndex++)
        {
            // Index 0, the unit thumbnail, is 120 wide and the others are 60; each touch rectangle
            // covers the whole sprite.
            float halfSize = sizes[Math.Min(1, shipIndex)];
            m_ships[shipIndex].sprite = new IRes_Sprite(xs[shipIndex], ys[shipIndex], "tex/tip/ship/wst_0.png", halfSize, 60f);
            m_ships[shipIndex].touch = new IRes_UnityTouchState(0f, 0f, halfSize * 0.5f, 30f,
                new UnityEngine.Vector2[4] {
                    new UnityEngine.Vector2( 0f, 0f),new UnityEngine.Vector2(halfSize,  0f),new UnityEngine.Vector2(halfSize,  60f),new UnityEngine.Vector2( 0f,  60f)});
        }

        // SetRoot runs after the loop because it reads the m_ships sprites and touch areas, and
        // setup runs after that because it writes their paths.
        SetRoot();
        setup();
        m_icon.init();
    }

    /// <summary>
    /// Pushes a detail scene for a ship or pilot that slides in from the right and plays sound
    /// effect 1; callers in _main return right after calling it.
    /// </summary>
    void AddScene(MachineParameter machine, DetaileObject3.DATATYPE type)
    {
        DetaileTest3 mds = new DetaileTest3(machine, DetaileObject3.START.SLIDE_RIGHT, type, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null);
        MenuScene.m_instance.addGGeneObject(mds);
        IResSceneManager.m_soundManager.playSe(
            GameParameter.createSePath(1));
    }

    public override bool _isNormalAnime() { return this.m_isAutoSortieButtonTouch; }

    /// <summary>
    /// Guards the m_subSeets - 1 and m_subSeets + 1 indexing done in _main.
    /// </summary>
    bool HasSubSeet()
    {
        return 1 <= m_subSeets && m_subSeets <= 3;
    }
    
    /// <summary>
    /// Updates animations and units, then handles at most one touch action per frame, in this
    /// priority: auto-sortie button, option and sub seat, then unit or main pilot long touch.
    /// </summary>
    public override void _main(IResInput input)
    {
        m_forceBackground.main(null);
        m_autoSortieButton.main(null);
        m_autoSortie.main(null);
        if (m_shipUnitLevel != null) m_shipUnitLevel.main(null);
        if (m_shipCharaLevel != null) m_shipCharaLevel.main(null);
        if (m_shipSubChara1Level != null) m_shipSubChara1Level.main(null);
        if (m_shipSubChara2Level != null) m_shipSubChara2Level.main(null);
        if (m_shipSubChara3Level != null) m_shipSubChara3Level.main(null);
        for (int index = 0; index < m_unitList.Count; index++)
        {
            m_unitList[index].main(input, _dummy => { }, _dummy => { }, _dummy => { }, () => { }, _dummy => { });
        }

        if (m_friendUnit != null)
        {
            m_friendUnit.main(input, _dummy => { }, _dummy => { }, _dummy => { }, () => { }, _dummy => { });
        }

        // A release on the button starts the effect path and skips all other touch handling for
        // this frame.
        if (m_autoSortieButtonTouch.isTouchUp(input))
        {
            m_isAutoSortieButtonTouch = true;

            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));

            return;
        }
        m_icon.main(null);
        // Option and sub seat handling runs only when the ship has a unit.
        if (m_ship.isUnit())
        {
            if (m_isOptionMode)
            {
                // While in option mode, the last sub seat's flag is forced off on every frame, so
                // its long touch is ignored.
                if( HasSubSeet() )
                {
                    m_hasSubCharacter[m_subSeets - 1] = false;
                }

                // A flick on the option switches to sub pilot mode and turns the seat's flag back
                // on; this needs at least one seat.
                if (m_optionTouch.isFlick(input) && 0 < m_subSeets)
                {
                    m_isOptionMode = false;
                    if (HasSubSeet()) m_hasSubCharacter[m_subSeets - 1] = true;
                    m_icon.setOpMode();
                }
                else if (m_ship.isOp() && m_optionTouch.isLongTouch(input, 20))
                {
                    MenuScene.m_instance.addGGeneObject(
                        new DetaileTest4
                            (
                                new UnityEngine.Vector3(0, 0, 0),
                                DetaileObject4.START.SLIDE_RIGHT,
                                DetaileObject4.DATATYPE.INDEX_OP,
                                GlobalDatas.m_userdata.m_force[m_forceOffset][6].OpNumber,
                                DetaileObject4.LEFT_BUTTON.END,
                                DetaileObject4.CENTER_BUTTON.END,
                                DetaileObject4.RIGHT_BUTTON.END, null, null, null)
                        );
                    IResSceneManager.m_soundManager.playSe(
                        GameParameter.createSePath(1));
                    return;//DetaileTest4を呼ぶと_mainの残り処理は消える
                }
            }
            else if (HasSubSeet() && m_ships[m_subSeets + 1].touch.isFlick(input))
            {
                m_isOptionMode = true;
                m_hasSubCharacter[m_subSeets - 1] = false;
                m_icon.setSubMode();

                IResSceneManager.m_soundManager.playSe(
                    GameParameter.createSePath(1));
            }

            CharaObject[] subs = { m_ship.m_chara_sub1, m_ship.m_chara_sub2, m_ship.m_chara_sub3 };
            for (int c = 0; c < m_hasSubCharacter.Length; ++c)
            {
                if (false == m_hasSubCharacter[c]) continue;
                // A long touch on an enabled seat that has a pilot opens a detail scene built from
                // force entry 13 + c.
                if (m_ships[c + 2].touch.isLongTouch(input, 20) && 0 < subs[c].getID())
                {
                    AddScene(MachineParameter.createObject(13 + c, m_forceOffset),
                        DetaileObject3.DATATYPE.MASHINE_CHARA);
                    return;//AddScene()を呼ぶと_mainの残り処理は消える
                }
            }
        }

        // A long touch on the unit wins over one on the main pilot, so at most one detail scene
        // opens.
        if (m_ships[0].touch.isLongTouch(input, 20) && m_ship.isUnit())
        {
            AddScene(m_ship, DetaileObject3.DATATYPE.MASHINE_SHIP);
        }
        else if (m_ships[1].touch.isLongTouch(input, 20) && m_ship.isChara())
        {
            AddScene(m_ship, DetaileObject3.DATATYPE.MASHINE_CHARA);
        }
    }

    public override void _draw()
    {
        m_forceBackground.draw();
        m_autoSortieButton.draw();
        m_autoSortie.draw();
        m_ships[0].sprite.draw();
        m_ships[1].sprite.draw();
        if (m_ship.isUnit())
        {
            // Sub thumbnails are drawn from the third down to the first, each only if the seat
            // count reaches it.
            for (int drawIndex = 3; 0 < drawIndex; --drawIndex)
            {
                if (m_subSeets >= drawIndex) m_ships[drawIndex + 1].sprite.draw();
            }

            if (m_mainList.Count > 0)
            {
                // The counter rises once per draw. At 60 it resets and the mode advances with
                // wraparound, so two patterns alternate 0, 1, 0 every 60 draws.
                m_iconAnimationCount++;
                if (m_iconAnimationCount >= 60)
                {
                    m_iconAnimationCount = 0;
                    m_iconMode++;
                    m_iconMode %= m_mainList.Count;
                }
                m_mainList[m_iconMode]();
            }

            if (m_drawList.Count > 0)
            {
                m_drawList[m_iconMode]();
            }

            // The option sprite is drawn over the last sub seat only in option mode; the sub and
            // option icon is drawn whenever any seat exists.
            if (m_isOptionMode)
            {
                m_option.draw();
            }
            if (0 < m_subSeets)
            {
                m_icon.draw();
            }
        }
        if (m_shipUnitLevel != null) m_shipUnitLevel.draw();
        if (m_shipCharaLevel != null) m_shipCharaLevel.draw();
        if (m_shipSubChara1Level != null)
        {
            // A sub badge is hidden when its seat is the one covered by the option; with 2 seats
            // in option mode, only the second sub badge is hidden.
            if (m_subSeets != 1 || !m_isOptionMode)
                m_shipSubChara1Level.draw();
        }
        if (m_shipSubChara2Level != null)
        {
            if (m_subSeets != 2 || !m_isOptionMode)
                m_shipSubChara2Level.draw();
        }
        if (m_shipSubChara3Level != null)
        {
            if (m_subSeets != 3 || !m_isOptionMode)
                m_shipSubChara3Level.draw();
        }

        if (m_isAutoSortieButtonTouch) m_autoSortieButtonEffect.draw();

        for (int index = 0; index < m_unitList.Count; index++)
        {
            m_unitList[index].draw();
        }

        if (null != m_friendUnit)
        {
            m_friendUnit.draw();
            // The name is refreshed on every draw, and the value from getStringSafeSize_Width with
            // 10 and 120 is used for both font axes, so the text keeps its proportions.
            m_friendName.text = m_friendInfo.name;
            float scale = IRes2DManager.getStringSafeSize_Width(m_friendName.text, 10f, 120f);
            m_friendName.font.x = scale;
            m_friendName.font.y = scale;
            m_friendName.draw();
            if (m_friendInfo.wakaba_mark == 1)
            {
                m_beginnerMark.draw();
            }
        }
    }

    public void mainPattern1()
    {

    }

    public void drawPattern1()
    {
        // The down mark on the unit thumbnail is drawn only when m_isRightness is set.
        if (m_isRightness) m_downMark.draw();
    }

    public void mainPattern2()
    {

    }

    /// <summary>
    /// Draws whichever attack and point icons setup created.
    /// </summary>
    public void drawPattern2()
    {
        foreach (var icon in m_icons)
        {
            if (icon != null) icon.draw();
        }
    }
                                   
    /// <summary>
    /// Pairs a thumbnail sprite with its touch area; SetRoot needs both to be assigned, which _init
    /// does before calling it.
    /// </summary>
    private class SpriteTouch
    {
        public IRes_Sprite sprite;
        public IRes_UnityTouchState touch;
        
        public SpriteTouch()
        {
        }

        public void SetRoot(IRes_Object parent)
        {
            sprite.root = parent;
            touch.root = sprite;
        }
    }

    private delegate void IconFunction();

    /// <summary>
    /// Runs only after a button release. When the effect ends, it resets the effect and clears the
    /// flag so that only one check scene is pushed, then pushes AutoSortieCheck. A true result is
    /// stored and starts the return animation.
    /// </summary>
    public override void _updateNomralAnime()
    {
        if (false == m_isAutoSortieButtonTouch) return;

        m_autoSortieButtonEffect.main(null);
        if (m_autoSortieButtonEffect.isEnd())
        {
            m_autoSortieButtonEffect.reset();
            m_isAutoSortieButtonTouch = false;

            var check = new AutoSortieCheck(m_autoSortieData, m_raidBossId, MenuScene.m_instance);
            check.setEndCallback(isAutoSortieOrder =>
                                     {
                                         m_isAutoSortieOrder = isAutoSortieOrder;
                                         if (isAutoSortieOrder) _returnAnimeStartFunc();
                                     });
            MenuScene.m_instance.addGGeneObject(check);
        }
    }

    public override bool _isInOutAnimetionEnd()
    {
        return m_screenAnimation.isEnd();
    }

    public override void _inOutAnimetion()
    {
        m_screenAnimation.update();
    }

    /// <summary>
    /// Adding and returning slide the screen in, while restoring and starting slide it out.
    /// </summary>
    public override void _addSceneAnimeStartFunc()
    {
        base._addSceneAnimeStartFunc();
        m_screenAnimation.SetMode(TRANS_TYPE.OUT_TO_MOVE);
    }

    public override void _restoreAnimeStartFunc()
    {
        base._restoreAnimeStartFunc();
        m_screenAnimation.SetMode(TRANS_TYPE.MOVE_TO_OUT);
    }

    public override void _returnAnimeStartFunc()
    {
        base._returnAnimeStartFunc();
        m_screenAnimation.SetMode(TRANS_TYPE.OUT_TO_MOVE);
    }

    public override void _startAnimeStartFunc()
    {
        base._startAnimeStartFunc();
        m_screenAnimation.SetMode(TRANS_TYPE.MOVE_TO_OUT);
    }

    public override int getDrawState()
    {
        return GameParameter.DRAW_TOP_SELLIST;
    }

    /// <summary>
    /// Passes the stored check result to the callback, if one was given.
    /// </summary>
    public override void endFunc()
    {
        if (m_callback != null) m_callback(m_isAutoSortieOrder);
    }

    public override string getGuidanceText()
    {
        return "自動出撃は前回撃破した編成になります。";
    }

    public delegate void CALLBACK(bool isAutoSortieStarted);
}
