/*
 * Shows another player's force in a menu sub-scene, opened from the coliseum, solo boss or special
 * ranking screens. startConnect fetches a ticket and the target's player information, and a
 * successful reply stores it in playerinformation. On the first main call the scene builds a force
 * viewer from that data if it has arrived. After that it pops itself once the object manager
 * reports that all objects tied to its hash code have ended, and draw only paints the home-base
 * background.
 */
using System;
using System.Runtime.CompilerServices;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using IRes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ForceViewerSence : MenuScene.MenuSubScene {
    public ForceViewerSence(MenuScene scene, int user_id, string name, int rank, long point, byte friend, bool boss) {
        this.m_manager = scene;
        this.m_user_id = user_id;
        this.m_name = name;
        this.m_rank = rank;
        this.m_point = point;
        this.m_time = 0f;
        this.m_friend = friend;
        // Boss true gives FROMSOLO and false gives FROMCOLISEUM; this overload carries a point
        // value and no time.
        this.m_from = ((!boss) ? ForceViewer.FROMTYPE.FROMCOLISEUM : ForceViewer.FROMTYPE.FROMSOLO);
    }

    public ForceViewerSence(MenuScene scene, int user_id, string name, int rank, float time, byte friend) {
        this.m_manager = scene;
        this.m_user_id = user_id;
        this.m_name = name;
        this.m_rank = rank;
        // The ranking overload carries a time instead of points, so points are fixed at zero and
        // the origin is FROMSPRANKING.
        this.m_point = 0L;
        this.m_time = time;
        this.m_friend = friend;
        this.m_from = ForceViewer.FROMTYPE.FROMSPRANKING;
    }

    public override void restart() {
        MenuScene.m_instance.on_menu = true;
    }

    public override void init() {
        this.restart();
    }

    public override void main(IResInput input) {
        // one_create is cleared on the first call whether or not playerinformation has arrived, so
        // the viewer is built at most once.
        if (this.one_create) {
            this.one_create = false;
            if (this.playerinformation != null) {
                // wakaba equal to 1 becomes true and any other value false; the user id is passed
                // as its decimal string.
                MenuScene.m_instance.addGGeneObject(ForceViewer.createObject(this.playerinformation.unit_appli_item_ids, this.playerinformation.unit_levels, this.playerinformation.character_appli_item_ids, this.playerinformation.character_levels, this.playerinformation.ship_appli_item_id, this.playerinformation.ship_level, this.playerinformation.ship_option_part_appli_item_id, this.playerinformation.ship_character_appli_item_id, this.playerinformation.ship_character_level, this.playerinformation.option_part_appli_item_ids, this.m_from, this.m_name, this.m_user_id.ToString(), string.Empty, (this.playerinformation.wakaba != 1) ? false : true, this.m_time, this.m_point, this.m_friend));
            }
        }
        // The scene's hash code keys the objects it added, so the scene pops one level only when
        // they have all ended.
        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(base.GetHashCode())) {
            MenuScene.m_instance.popScene(1);
        }
    }

    public override void draw() {
        // The 360 by 240 home-base sprite is doubled in scale and tinted to half brightness behind
        // the viewer.
        IRes2DManager.drawSprite(GameParameter.createHomeBasePath((int)LocalSaveData.getHomebase()), 0f, 0f, 360f, 240f, 0f, IRes.Math.Matrix44.createScale(2f, 2f, 1f) * IRes.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
    }

    public override NetworkThreadObject[] startConnect() {
        // Both requests use the friend dummy-connect setting, with the ticket request listed
        // first.
        return new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
            this.get_playerinformation(NetworkSetting.IS_DUMMY_CONNECT_FRIEND)
        };
    }

    private NetworkThreadObject get_playerinformation(bool dummy = true) {
        return new NetworkThreadObject(delegate {
            return new get_player_information_Q {
                user_id = (int)GlobalDatas.m_userdata.m_userID,
                target_user_id = this.m_user_id
            };
        }, MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r) {
            // A null reply or a nonzero error code leaves playerinformation null, so no viewer
            // gets built.
            if (r == null) {
                return;
            }
            get_player_information_R get_player_information_R = (get_player_information_R)r;
            if ((int)get_player_information_R._error != 0) {
                return;
            }
            this.playerinformation = PlayerInformation.createObject(get_player_information_R);
        }), MenuScene.m_instance.createErrorCall(delegate() {
            // A failed request deletes the stored ticket id.
            LocalSaveData.deleteTicketID();
        }), dummy, 200, 0, true, string.Empty);
    }

    public PlayerInformation playerinformation;

    private MenuScene m_manager;
    private bool one_create = true;
    private int m_user_id;
    private string m_name = string.Empty;
    private int m_rank;
    private long m_point;
    private float m_time;
    private byte m_friend;
    private ForceViewer.FROMTYPE m_from = ForceViewer.FROMTYPE.FROMCOLISEUM;
    private static MenuScene.addCallback das;
}
