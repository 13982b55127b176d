using IRes.Math;
using UnityEngine;

/// <summary>
/// リソースのダウンロード: fetches the resource packs of an IResCpkLoader one a frame, shows the
/// progress and then calls its callback. Opened as a screen of its own (a web page's
/// "downLoadResource"), it checks the resources first and closes when done.
/// </summary>
public class DownLoadScene : MenuScene.MenuSubScene
{
    public delegate void EndCallback();

    private MenuScene m_manager;
    private EndCallback m_callback;
    private IResCpkManager.IResCpkLoader m_loader;
    private ResourceCheck m_check;

    public DownLoadScene(EndCallback callback)
    {
        m_callback = callback;
    }

    public DownLoadScene(MenuScene manager)
    {
        m_manager = manager;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override bool isDrawTips()
    {
        return true;
    }

    /// <summary>As a screen: starts the resource check.</summary>
    public override void init()
    {
        m_check = new ResourceCheck();
    }

    public void init(IResCpkManager.IResCpkLoader loader)
    {
        m_loader = loader;
    }

    public override void main(IResInput input)
    {
        if (m_check != null)
        {
            m_check.main(input, m_manager);
            if (m_check.isEnd())
            {
                m_check = null;
                m_manager.popScene(1);
            }
            return;
        }
        if (m_loader == null)
        {
            return;
        }
        if (m_loader.update())
        {
            m_loader = null;
            if (m_callback != null)
            {
                m_callback();
            }
        }
    }

    public override void draw()
    {
        if (m_check != null)
        {
            m_check.draw();
            return;
        }
        IRes2DManager.drawSprite("Image/connect_bg", 0, 0, 720f, 480f, 10, Matrix44.identity(), 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f);
        if (m_loader != null)
        {
            int percent = (int)(m_loader.getProgress() * 100f);
            IRes2DManager.drawText("ダウンロード中 " + percent + "%", 360, 440, 0, Color.white, 12, 12, TextAnchor.MiddleCenter);
        }
    }

    public override void exit()
    {
        m_loader = null;
    }
}
