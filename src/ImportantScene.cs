using IRes.Math;

/// <summary>
/// 重要なお知らせ: the server's notice (InfomationObject) before the title. A notice the player
/// has closed once is not shown again; an empty one none at all. Then the title follows.
/// </summary>
public class ImportantScene : MenuScene.MenuSubScene
{
    private MenuScene m_manager;
    private InfomationObject m_info = new InfomationObject();
    private bool m_wait = true;

    public ImportantScene(MenuScene manager)
    {
        m_manager = manager;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[]
        {
            m_info.getServerInformation(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
        };
    }

    public override void init()
    {
        IResSceneManager.frameDraw = true;
    }

    public override void main(IResInput input)
    {
        // The screen runs once its request has answered (or failed): the notice is set up.
        if (m_wait)
        {
            m_wait = false;
            m_info.init();
            return;
        }
        if (!m_info.m_isEnd)
        {
            m_info.main(input);
            return;
        }
        m_manager.clearAddScene(new GameTitle(m_manager));
    }

    public override void draw()
    {
        IRes2DManager.drawSprite("Image/connect_bg", 0, 0, 720f, 480f, 10, Matrix44.identity(), 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f);
        if (!m_wait && !m_info.m_isEnd)
        {
            m_info.draw(true);
        }
    }
}
