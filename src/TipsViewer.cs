/*
 * Menu sub-scene that shows every tip in order with a page counter and closes on a flick. It turns
 * Tips on when constructed and turns it off again when popped.
 */
using UnityEngine;

public class TipsViewer : MenuScene.MenuSubScene
{
    public TipsViewer()
    {
        // Sorted is set before Visibility, so the reset that Visibility runs builds the full
        // ordered list.
        Tips.Sorted = true;
        Tips.Visibility = true;
    }

    public override void init()
    {
        var instance = MenuScene.m_instance;

        // メニュー初期化
        instance.reset_menu();
        instance.on_menu = true;
        instance.g_menu.backMode = true;
    }

    public override void main(IResInput input)
    {
        var instance = MenuScene.m_instance;

        // タッチトラップ
        if (instance.g_menu.isFlick())
        {
            instance.popScene(1);
        }

        Tips.main(input);
    }

    public override void draw()
    {
        IRes2DManager.drawSprite("Image/connect_bg", 0, 0, 720, 480, 10, 1, 1, 1, 1, 0, 0, 1, 1);

        Tips.draw();

        // Shows a 1-based position such as "1/12". When no tips exist, Current is -1 and NumTips
        // is 0, so it reads "0/0".
        string val = (Tips.Current + 1) + "/" + Tips.NumTips;
        IRes2DManager.drawText(val, 360, 430, 0, Color.white, 12, 12, TextAnchor.UpperCenter);
    }

    public override void restart()
    {
        var instance = MenuScene.m_instance;
        instance.on_menu = true;
    }

    public override void popFunc()
    {
        // Puts Tips back into shuffled mode for other callers before hiding it.
        Tips.Sorted = false;
        Tips.Visibility = false;
    }
}
