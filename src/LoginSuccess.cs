using IRes.Math;
using UnityEngine;

/// <summary>
/// ログイン成功: shows the account that was logged in; its next button goes on to the
/// information screen (InformationScene), as EntrySuccess does after a registration.
/// </summary>
class LoginSuccess : MenuScene.MenuSubScene
{
    MenuScene m_manager;
    int m_userID;
    string m_name;
    SpriteAnimeObject m_anim = new SpriteAnimeObject();
    IResTouchButton m_next = new IResTouchButton();

    public LoginSuccess(MenuScene manager, int id, string name)
    {
        m_manager = manager;
        m_userID = id;
        m_name = name;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override void init()
    {
        m_anim.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        m_anim.ChangeSeq(12);
        m_anim.Update();

        // The next button is the one of EntrySuccess: sequence 14 idle, 15 pressed.
        m_next.Width = 80;
        m_next.Height = 80;
        m_next.Pos.Set(670, 420, 0);
        SpriteAnimeObject sprite_na = new SpriteAnimeObject();
        sprite_na.LoadFromFileResouce("FrameWork/anim/kidou2.bytes");
        sprite_na.ChangeSeq(14);
        m_next.setSpriteAnime(sprite_na, 0.5f, 0.5f, false, false);
        m_next.onTouchIndex = 15;
        m_next.noTouchIndex = 14;
        m_next.m_touchSe = 1;
    }

    public override void main(IResInput input)
    {
        m_anim.Update();
        if (m_next.isTouchUp(input))
        {
            m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new InformationScene(m_manager, true) });
        }
    }

    public override void draw()
    {
        IRes2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10, Matrix44.identity(), 1.0f, 1.0f, 1.0f, 1.0f, 0, 0, 1, 1);
        m_anim.Draw();
        m_next.draw();
        IRes2DManager.drawText(m_name, 360, 130, -1, Color.black, 14, 14, TextAnchor.MiddleCenter);
        IRes2DManager.drawText(m_userID.ToString(), 360, 290, -1, Color.black, 14, 14, TextAnchor.MiddleCenter);
    }
}
