/*
 * Menu sub-scene that hosts the operator list pop-up over a scaled background. main adds the
 * pop-up on its first call and pops this scene once the object manager reports its objects have
 * all ended.
 */
using IRes;
using System;

public class OperatorList2 : MenuScene.MenuSubScene
{
    public OperatorList2()
    {

    }

    private bool is_created = false;

    public override void init()
    {
        restart();
    }

    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
    }

    public override void main(IResInput input)
    {
        // The flag makes the pop-up get added only once, on the first main call.
        if (!is_created)
        {
            is_created = true;
            MenuScene.m_instance.addGGeneObject(new OperatorListPopup());
        }

        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(this.GetHashCode()))
        {
            MenuScene.m_instance.popScene(1);
        }
    }

    public override void draw()
    {
        IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240, 0.0f,
            IRes.Math.Matrix44.createScale(2.0f, 2.0f, 1.0f)
            * IRes.Math.Matrix44.createTranslate(0.0f, 0.0f, 0.0f), 0.5f, 0.5f, 0.5f);
    }
}
