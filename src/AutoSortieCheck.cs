/*
 * Shows a confirmation dialog for starting a raid boss auto sortie by spending quest EN recovery
 * items, then runs the server exchange and reports the outcome. _init counts the owned items,
 * fills the level, item and time texts from the sortie data, and builds three slide and fade
 * animations that the scene framework drives through _inOutAnimetion. Each frame _main advances
 * the sprites. Once the button is tapped with enough items, it plays a press effect, then starts a
 * ticket request followed by the sortie request. The network callbacks move m_connect from CONNECT
 * to SUCCESS or ERROR. On SUCCESS, _main deducts the items, saves, and starts the return
 * animation, and endFunc tells the registered callback whether SUCCESS_STATE was reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using IRes;
using IRes.Math;
using ZenleVo;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class AutoSortieCheck : GGeneObjectInterface
{
    /// <summary>
    /// Receives true only when the dialog closes after a completed sortie, that is when m_connect
    /// reached SUCCESS_STATE; see endFunc.
    /// </summary>
    public delegate void EndCallback(bool isOrder);

    /// <summary>
    /// Progress of the network exchange: NON until tapped, CONNECT while requests run, SUCCESS set
    /// by the end step, then SUCCESS_STATE once _main has applied the result; ERROR is set when the
    /// server answers with a success value other than 1.
    /// </summary>
    private enum ProtocolConnectKind : byte
    {
        NON,
        CONNECT,
        SUCCESS,
        ERROR,
        SUCCESS_STATE
    }

    /// <summary>
    /// Groups the sprites, count text and thumbnail that show the owned recovery items inside the
    /// energy window.
    /// </summary>
    private class EnergyRecovery
    {
        public IRes_AnimeObject m_sprite;

        public IRes_AnimeObject m_background;

        public IRes_AnimeObject m_light;

        public IRes_TextObject m_text;

        /// <summary>
        /// Owned item count, set once in _init; _main compares it with the required amount before
        /// accepting a tap.
        /// </summary>
        public int m_num;

        public ThumbnailObject m_thumbnail;

        /// <summary>
        /// The thumbnail is not re-rooted here; _draw moves it by hand to follow the window.
        /// </summary>
        public void SetRoot(IRes_AnimeObject parent)
        {
            m_background.root = parent;
            m_sprite.root = parent;
            m_text.root = parent;
            m_light.root = parent;
        }

        public void AnimationUpdate()
        {
            m_background.main(null);
            m_sprite.main(null);
            m_light.main(null);
        }

        public void SetTextNum(int num)
        {
            m_num = num;
            EnShortage2.SetEnNum(m_text, m_num);
        }

        private void SetThumbnailsColor(bool isActive)
        {
            // An active thumbnail gets 0.25 and an inactive one 0.5; the caller passes true when
            // items fall short.
            float brightness = ((!isActive) ? 0.5f : 0.25f);
            m_background.setColor(brightness, brightness, brightness, 1f);
            m_sprite.setColor(brightness, brightness, brightness, 1f);
            m_text.setColor(brightness, brightness, brightness, 1f);
        }

        public void SetThumbnails(bool isActive)
        {
            m_thumbnail.setDim(isActive);
            m_thumbnail.m_button.m_active = isActive;
            SetThumbnailsColor(isActive);
        }
    }

    /// <summary>
    /// Item id of the recovery item; used to count owned items, pick the thumbnail image and find
    /// the save entry to deduct from.
    /// </summary>
    private const int EN_RECOVERY_YOUR_OWN = 80000102;

    private const string DATA_FILE_NAME = "menu/data/anim/energy.bytes";

    private SpriteAnimeObject m_autoSortieSpriteAnimation;

    private IRes_TransAnimeObject m_energyWindownAnimation;

    private IRes_TransAnimeObject m_operatorAnimation;

    private IRes_TransAnimeObject m_windowAlphaAnimation;

    private MenuScene m_manager;

    private ProtocolConnectKind m_connect;

    private bool m_hasEnergyRecovery;

    private string m_raidBossId;

    private IRes_AnimeObject m_messageWindow = new IRes_AnimeObject(50f, 50f, DATA_FILE_NAME, 6);

    private IRes_AnimeObject m_energyWindow = new IRes_AnimeObject(240f, 150f, DATA_FILE_NAME, 37);

    private IRes_TextObject m_messageText = new IRes_TextObject(285f, 40f, "クエストEN回復を使用し、自動出撃を実行しますか？", Color.white, 10f, 10f, TextAnchor.MiddleCenter);

    private IRes_TextObject m_selectItemName = new IRes_TextObject(165f, 150f, "クエストEN回復(自分専用)", Color.white, 10f, 10f, TextAnchor.MiddleCenter);

    /// <summary>
    /// Placeholder texts; _init overwrites the level, EN and time lines from the sortie data.
    /// </summary>
    private IRes_TextObject m_levelText = new IRes_TextObject(145f, 200f, "現在のLV22→LV41", Color.white, 10f, 10f, TextAnchor.MiddleCenter);

    private IRes_TextObject m_energyText = new IRes_TextObject(145f, 225f, "必要EN回複数 3", Color.white, 10f, 10f, TextAnchor.MiddleCenter);

    private IRes_TextObject m_timeText = new IRes_TextObject(145f, 250f, "必要時間 3:20", Color.white, 10f, 10f, TextAnchor.MiddleCenter);

    private IRes_AnimeObject m_autoSortieButtonSprite = new IRes_AnimeObject(263f, 190f, DATA_FILE_NAME, 36);

    private IResTouchButton m_autoSortieButton = new IResTouchButton();

    /// <summary>
    /// Invisible objects whose positions are animated: m_operator's x offsets the operator sprite
    /// in _draw, and m_windowAlpha's x, going from 0 to 1, is read as the message window's alpha.
    /// </summary>
    private IRes_AnimeObject m_operator = new IRes_AnimeObject(0f, 0f, string.Empty, 0);

    private IRes_AnimeObject m_windowAlpha = new IRes_AnimeObject(0f, 0f, string.Empty, 0);

    private EnergyRecovery m_energy = new EnergyRecovery();

    private EndCallback m_endCallback;

    /// <summary>
    /// Sortie parameters from the caller: required item count, boss levels, skipped battles, end
    /// time and the ids sent with the request.
    /// </summary>
    private PrilaLio.GameConnectProt.raid_boss_sortie_data m_autoSortieData;

    public AutoSortieCheck(PrilaLio.GameConnectProt.raid_boss_sortie_data autoSortieData, string raidBossId, MenuScene manager)
    {
        m_manager = manager;
        m_autoSortieData = autoSortieData;
        m_raidBossId = raidBossId;
    }

    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[1] { NetworkThread.createTimeThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null) };
    }

    /// <summary>
    /// Roots the texts and the button sprite to their windows so they follow the energy window's
    /// slide.
    /// </summary>
    private void SetRoot()
    {
        m_messageText.root = m_messageWindow;
        m_selectItemName.root = m_energyWindow;
        m_levelText.root = m_energyWindow;
        m_energyText.root = m_energyWindow;
        m_timeText.root = m_energyWindow;
        m_autoSortieButtonSprite.root = m_energyWindow;
        m_energy.SetRoot(m_energyWindow);
    }

    public override void _init()
    {
        m_energy.m_sprite = new IRes_AnimeObject(132f, 85f, DATA_FILE_NAME, 7);
        m_energy.m_background = new IRes_AnimeObject(110f, 45f, DATA_FILE_NAME, 1);
        m_energy.m_light = new IRes_AnimeObject(110f, 45f, DATA_FILE_NAME, 2);
        m_energy.m_text = new IRes_TextObject(154f, 97f, "×999", Color.white, 8f, 8f, TextAnchor.MiddleCenter);
        List<ItemData> items = GlobalDatas.m_userdata.m_items;
        // Sums m_num over every entry with the recovery id, so split stacks are combined; no
        // matching entry gives 0.
        m_energy.SetTextNum(items.Where((ItemData _item) => _item.id == EN_RECOVERY_YOUR_OWN).Sum((ItemData _item) => _item.m_num));
        m_autoSortieButton.Width = 165f;
        m_autoSortieButton.Height = 67f;
        m_autoSortieButton.EnableText = false;
        m_autoSortieButton.EnableTexture = false;
        m_autoSortieButton.m_touchSe = 4;
        // Pos is the top-left corner (503, 340) plus half the size, giving (585.5, 373.5).
        m_autoSortieButton.Pos.Set(m_autoSortieButton.Width / 2f + 503f, m_autoSortieButton.Height / 2f + 340f, 0f);
        m_energy.m_thumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(EN_RECOVERY_YOUR_OWN), false, 0);
        m_energy.m_thumbnail.m_pos = new Vector2(368f, 207f);
        m_energy.m_thumbnail.setImageSize(55f, 55f);
        m_energy.m_thumbnail.m_button.m_touchSe = 1;
        // Each animation runs from keyframe 0 to 15: the energy window slides x 720→240, the
        // operator x -720→0, and the alpha carrier x 0→1.
        m_energyWindownAnimation = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, m_energyWindow, 0, new float[2] { 0f, 15f }, new Vector3[2] { new Vector3(720f, 150f, 0f), new Vector3(240f, 150f, 0f) });
        m_operatorAnimation = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, m_operator, 0, new float[2] { 0f, 15f }, new Vector3[2] { new Vector3(-720f, 0f, 0f), new Vector3(0f, 0f, 0f) });
        m_windowAlphaAnimation = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, m_windowAlpha, 0, new float[2] { 0f, 15f }, new Vector3[2] { new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f) });
        SetRoot();
        m_energyWindownAnimation.FirstUpdate();
        m_operatorAnimation.FirstUpdate();
        m_windowAlphaAnimation.FirstUpdate();
        // With exactly the required count, e.g. 3 owned and 3 needed, the flag is true.
        m_hasEnergyRecovery = m_energy.m_num >= m_autoSortieData.en_items_num;
        // Passes true when items fall short, which sets the item display and the sortie button to
        // 0.25 brightness; with enough items they stay at 0.5 and 1.
        SetThumbnails(!m_hasEnergyRecovery);
        // short.Parse throws if the level strings are not numeric.
        short bossLevel = short.Parse(m_autoSortieData.boss_level);
        short maxBossLevel = short.Parse(m_autoSortieData.max_boss_level);
        // The target level is capped by the maximum: level 22 with 19 skipped battles and max 50
        // shows LV22→LV41, while max 30 shows LV22→LV30.
        m_levelText.text = string.Format("現在のLV{0}→LV{1}", bossLevel, Math.Min(bossLevel + m_autoSortieData.skip_battle_num, (int)maxBossLevel));
        m_energyText.text = string.Format("必要EN回復数 {0}", m_autoSortieData.en_items_num);
        string end_time = m_autoSortieData.end_time;
        // end_time is read as HHMMSS from its first six characters, e.g. "032005" becomes
        // 03:20:05; a string shorter than six characters makes Substring throw.
        int hours = int.Parse(end_time.Substring(0, 2));
        int minutes = int.Parse(end_time.Substring(2, 2));
        int seconds = int.Parse(end_time.Substring(4, 2));
        m_timeText.text = string.Format("必要時間 {0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
    }

    private void SetThumbnails(bool isActiveNormal)
    {
        m_energy.SetThumbnails(isActiveNormal);
        float brightness = ((!isActiveNormal) ? 1f : 0.25f);
        m_autoSortieButtonSprite.setColor(brightness, brightness, brightness, 1f);
    }

    /// <summary>
    /// Starts the press effect at the button; while it exists, _main ignores input and only waits
    /// for it to finish.
    /// </summary>
    private void AutoSortieCallback()
    {
        m_autoSortieSpriteAnimation = new SpriteAnimeObject();
        m_autoSortieSpriteAnimation.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/energy.bytes");
        m_autoSortieSpriteAnimation.ChangeSeq(5);
        m_autoSortieSpriteAnimation.m_speed = GameParameter.button_effect_speed;
        m_autoSortieSpriteAnimation.m_pos.Set(508f, 345f, 0f);
    }

    private void AutoSortieButtonTapUpdate()
    {
        // The sortie starts only after the effect has finished, and the effect is then dropped so
        // _main resumes normal handling.
        if (m_autoSortieSpriteAnimation.isEnd())
        {
            m_autoSortieSpriteAnimation = null;
            if (!m_hasEnergyRecovery)
            {
                // With too few items, a caution dialog is shown and m_connect stays unchanged.
                CautionObjectOk.createAddObject(delegate
                {
                    MenuScene.m_instance.m_cautionObject = null;
                }, new IResFontSystem.IResStringData[1] { IResFontSystem.IResStringData.createObject("クエストEN回復(自分専用)が足りません", 1f, Color.white) });
                return;
            }
            // Setting CONNECT before starting the threads makes _main skip all handling until a
            // callback sets SUCCESS or ERROR.
            m_connect = ProtocolConnectKind.CONNECT;
            connectStart();
        }
    }

    public override void _main(IResInput input)
    {
        AnimationUpdate();
        if (m_autoSortieSpriteAnimation != null)
        {
            AutoSortieButtonTapUpdate();
        }
        else
        {
            // Input is blocked while requests are in flight; in NON, ERROR or SUCCESS_STATE the
            // button tap is checked, and it counts only when enough items are owned.
            if (m_connect == ProtocolConnectKind.CONNECT)
            {
                return;
            }
            // SUCCESS is set by the end step's callback; applying the result once and moving to
            // SUCCESS_STATE keeps this branch from running again.
            if (m_connect == ProtocolConnectKind.SUCCESS)
            {
                if (m_hasEnergyRecovery)
                {
                    ItemData itemData = GlobalDatas.m_userdata.searchItemIDItemSaveData(EN_RECOVERY_YOUR_OWN);
                    // The local count is reduced by the required amount, e.g. 5 owned and 3 needed
                    // leaves 2; with none owned nothing changes.
                    if (itemData.m_num > 0)
                    {
                        itemData.m_num -= m_autoSortieData.en_items_num;
                    }
                }
                // m_en_select is set to 1 and the local save is written before the dialog starts
                // closing.
                LocalSaveData.m_en_select = 1;
                LocalSaveData.save_file();
                m_connect = ProtocolConnectKind.SUCCESS_STATE;
                _returnAnimeStartFunc();
            }
            else if (m_energy.m_num >= m_autoSortieData.en_items_num && m_autoSortieButton.isTouchUp(input))
            {
                AutoSortieCallback();
            }
        }
    }

    /// <summary>
    /// Advances the window, button and item sprites once per _main call.
    /// </summary>
    private void AnimationUpdate()
    {
        m_messageWindow.main(null);
        m_energyWindow.main(null);
        m_autoSortieButtonSprite.main(null);
        m_energy.AnimationUpdate();
    }

    /// <summary>
    /// The alpha animation moves x from 0 to 1, so this value rises from 0 to 1 as the dialog
    /// opens.
    /// </summary>
    private float GetWindowAlpha()
    {
        return m_windowAlpha.pos.x;
    }

    private void QuestInfoDraw()
    {
        m_levelText.draw();
        m_energyText.draw();
        m_timeText.draw();
    }

    public override void _draw()
    {
        float windowAlpha = GetWindowAlpha();
        m_messageWindow.setColor(1f, 1f, 1f, windowAlpha);
        m_messageWindow.draw();
        m_messageText.setColor(1f, 1f, 1f, windowAlpha);
        m_messageText.draw();
        m_energyWindow.draw();
        m_energy.m_background.draw();
        // The thumbnail has no root, so it is shifted by the window's offset from its resting x of
        // 240: at x 720 it is drawn at 368 + 480 = 848.
        m_energy.m_thumbnail.m_pos.Set(368f + (m_energyWindow.pos.x - 240f), 207f);
        m_energy.m_thumbnail.draw();
        m_energy.m_sprite.draw();
        m_energy.m_text.draw();
        m_selectItemName.draw();
        QuestInfoDraw();
        // The light overlay appears only when enough items are owned.
        if (m_hasEnergyRecovery)
        {
            m_energy.m_light.draw();
        }
        m_autoSortieButtonSprite.draw();
        // The press effect is advanced here in _draw, not in _main, so _main sees its end on the
        // next frame.
        if (m_autoSortieSpriteAnimation != null)
        {
            m_autoSortieSpriteAnimation.Update();
            m_autoSortieSpriteAnimation.Draw();
        }
        // The operator sprite's x follows m_operator, so it slides in with the other animations;
        // the scale and vertical offset are fixed.
        Matrix44 matrix = Matrix44.createScale(1.35f, 1.35f, 1f) * Matrix44.createTranslate(m_operator.pos.x + -54.8f, 480f, 0f);
        string sPath = GameParameter.createOperatorPath(LocalSaveData.getOperator());
        IRes2DManager.drawSprite(sPath, 0f, -272f, 256f, 0f, 0f, matrix, 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
    }

    public void setEndCallback(EndCallback callback)
    {
        m_endCallback = callback;
    }

    public override void _inOutAnimetion()
    {
        m_energyWindownAnimation.update();
        m_operatorAnimation.update();
        m_windowAlphaAnimation.update();
    }

    /// <summary>
    /// True only once all three animations have ended.
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        if (m_windowAlphaAnimation.isEnd())
        {
            return m_energyWindownAnimation.isEnd() && m_operatorAnimation.isEnd();
        }
        return false;
    }

    /// <summary>
    /// Applies one mode to all three animations so they play together; add and return use mode 1,
    /// and restore uses mode 0.
    /// </summary>
    private void SetAnimations(int mode)
    {
        IRes_TransAnimeObject[] animations = new IRes_TransAnimeObject[3] { m_windowAlphaAnimation, m_energyWindownAnimation, m_operatorAnimation };
        foreach (IRes_TransAnimeObject animation in animations)
        {
            animation.SetMode(mode);
        }
    }

    public override void _addSceneAnimeStartFunc()
    {
        SetAnimations(1);
        base._addSceneAnimeStartFunc();
    }

    public override void _restoreAnimeStartFunc()
    {
        SetAnimations(0);
        base._restoreAnimeStartFunc();
    }

    public override void _returnAnimeStartFunc()
    {
        SetAnimations(1);
        base._returnAnimeStartFunc();
    }

    public override string getGuidanceText()
    {
        return "クエストENが不足している場合は、自動出撃を進行できません。";
    }

    /// <summary>
    /// Reports true only if SUCCESS_STATE was reached; closing after an error or without tapping
    /// reports false.
    /// </summary>
    public override void endFunc()
    {
        if (m_endCallback != null)
        {
            m_endCallback(m_connect == ProtocolConnectKind.SUCCESS_STATE);
        }
    }

    /// <summary>
    /// Called right after m_connect becomes CONNECT; runs the ticket request and then the sortie
    /// request through the manager.
    /// </summary>
    private void connectStart()
    {
        // Order matters. The sortie request reads the ticket id when it is sent, so the ticket
        // thread must run first. The sortie's answer queues the end step, which clears the ticket
        // and saves.
        m_manager.connectStart(new NetworkThreadObject[2] { LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, false, string.Empty), createRaidBossAutoSortieStartThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST) });
    }

    private NetworkThreadObject createRaidBossAutoSortieStartThread(bool isDummyConnect = true)
    {
        // When success is 1, the sortie list is refreshed and the end step is queued; a dummy
        // connect answers null and goes to the end step too. Any other answer drops the ticket
        // and ends in ERROR.
        NetworkThreadObject.connectSuccess success_call = m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
        {
            if (r != null)
            {
                raid_boss_sortie_start_R response = (raid_boss_sortie_start_R)r;
                if (response.success != 1)
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = ProtocolConnectKind.ERROR;
                    return;
                }
                // The server's updated sortie list is handed to AutoSortieManager.
                AutoSortieManager.GetInstance().Update(response.raid_boss_sortie_data_array);
            }
            m_manager.addConnectObject(new NetworkThreadObject[1] { createEndCall() });
        });
        // This dialog's part of error handling discards the ticket.
        NetworkThreadObject.connectError error_call = m_manager.createErrorCall(delegate
        {
            LocalSaveData.deleteTicketID();
        });
        // Besides the ticket, the request carries the dialog's raid boss id and the sortie's own
        // raid boss, force index and stage ids.
        return new NetworkThreadObject(() => new raid_boss_sortie_start_Q
        {
            user_id = LocalSaveData.getUserID(),
            ticket_id = LocalSaveData.getTicketID(),
            force_index = m_autoSortieData.force_index,
            raid_boss_id = m_raidBossId,
            sortie_raid_boss_id = m_autoSortieData.raid_boss_id,
            stage_id = m_autoSortieData.stage_id
        }, success_call, error_call, isDummyConnect, 200, 0, true, string.Empty);
    }

    /// <summary>
    /// Closing step: the request factory yields null and the thread is a dummy connect, so its
    /// success callback does the closing work.
    /// </summary>
    private NetworkThreadObject createEndCall()
    {
        NetworkThreadObject.connectSuccess success_call = m_manager.createSuccessCall(delegate
        {
            LocalSaveData.deleteTicketID();
            // A failed save is only logged; SUCCESS is still set, so _main still deducts the items
            // and closes the dialog.
            try
            {
                GlobalDatas.saveFunc();
            }
            catch (Exception ex)
            {
                PsUtility.PrintStackTrace(ex);
            }
            m_connect = ProtocolConnectKind.SUCCESS;
        });
        NetworkThreadObject.connectError error_call = m_manager.createErrorCall(delegate
        {
        });
        return new NetworkThreadObject(() => null, success_call, error_call, true, 0, 0, false, string.Empty);
    }
}
