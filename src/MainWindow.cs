using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// 拠点TOP (the main menu): the home base with the menu window (G_Menu's GMenu_MainWindow), whose
/// buttons open the other screens. On entry it fetches the bulletin, the running campaigns
/// (GMenu_MainMenu.eventInfo) and, when marked, the user's data again; once a day the login
/// bonus (LoginBonusObject), which shows over the home base before the menu window.
/// </summary>
public class MainWindow : MenuScene.MenuSubScene
{
    /// <summary>Set when the user's data changed elsewhere; the next main menu reloads it.</summary>
    public static bool m_loadPerformanceFlag;

    private MenuScene m_manager;
    private bool m_isChange;
    private bool m_shopRequested;
    private LoginBonusObject m_loginBonus;

    public MainWindow(MenuScene manager, bool isHomeScene = false, bool isChange = false)
    {
        m_manager = manager;
        m_isChange = isChange;
    }

    public override NetworkThreadObject[] startConnect()
    {
        bool load = m_loadPerformanceFlag;
        m_loadPerformanceFlag = false;
        List<NetworkThreadObject> list = new List<NetworkThreadObject>
        {
            GMenu_MainWindow.createTimeThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
            load ? NetworkThread.createLoadUserInfoThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE) : null,
            LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
            createCampaignStateThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
        };
        // The login bonus: asked once a day (ticket, bonus, the user's data again).
        NetworkThreadObject[] bonus = LoginBonusObject.createConnects(System.DateTime.Now);
        if (bonus != null)
        {
            list.AddRange(bonus);
        }
        return list.ToArray();
    }

    public override NetworkThreadObject[] returnConnect()
    {
        return startConnect();
    }

    public override void init()
    {
        m_manager.test = "拠点TOP";
        // A changed home base is drawn from its new picture.
        if (m_isChange)
        {
            IResTextureManager.deleteTexture(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()));
        }
        setupMenu();
    }

    public override void restart()
    {
        m_shopRequested = false;
        setupMenu();
    }

    private void setupMenu()
    {
        m_manager.reset_menu();
        m_manager.g_menu.setup_mainwindow();
        m_manager.on_menu = true;
        IResSceneManager.frameDraw = true;
        // A bonus that came with the answers shows first; the menu window waits under it.
        m_loginBonus = LoginBonusObject.createObject();
        if (m_loginBonus != null)
        {
            m_manager.on_menu = false;
        }
    }

    public override void main(IResInput input)
    {
        if (m_loginBonus != null)
        {
            m_loginBonus.main(input);
            if (m_loginBonus.isEnd())
            {
                m_loginBonus = null;
                m_manager.on_menu = true;
            }
            return;
        }
        // Arrival from V3's shop request (IResSceneManager.RequestSceneShop): the shop opens at
        // once; ShopWindow2 lowers the flag when it starts, so it opens only once.
        if (IResSceneManager.isGoToVer2Main && !m_shopRequested)
        {
            m_shopRequested = true;
            m_manager.addSubScene(new MenuScene.MenuSubScene[] { new ShopWindow2(m_manager) });
        }
    }

    public override void draw()
    {
        // Home base background, at half brightness and scaled by 2, behind the menu window.
        IRes2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0, 0, 360, 240, 0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1, 1);
        if (m_loginBonus != null)
        {
            m_loginBonus.draw();
        }
    }

    /// <summary>開催中のキャンペーン・イベント</summary>
    private NetworkThreadObject createCampaignStateThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            return new get_campaign_state_Q()
            {
                user_id = LocalSaveData.getUserID(),
                flag = 0,
                ticket_id = LocalSaveData.getTicketID()
            };
        }, m_manager.createSuccessCall((GssProtocolBase r) =>
        {
            LocalSaveData.deleteTicketID();
            if (r == null)
            {
                return;
            }
            GMenu_MainMenu.eventInfo = new GameEventObject((get_campaign_state_R)r);
        }), m_manager.createErrorCall(() =>
        {
            LocalSaveData.deleteTicketID();
        }), dummy);
    }
}
