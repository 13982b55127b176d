/*
 * Menu sub-scene. On its first main call after init, or after a restart that finds no object under
 * this scene's hash code, it adds one MissionListObject to the menu. It draws a background sprite
 * every frame and pops itself once every object under that hash has ended.
 */
using IRes;
using System;

internal class MissionListScene : MenuScene.MenuSubScene
{
    private MenuScene m_manager;

    private bool one_create = true;

    public MissionListScene(MenuScene manager)
    {
        this.m_manager = manager;
    }

    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
        // Creation is re-armed only when the manager holds no object for this scene's hash code,
        // so a restart while the list object is still alive does not add a second one.
        if (!MenuScene.m_instance.m_ggeneObjManager.isCodeObject(base.GetHashCode()))
        {
            this.one_create = true;
        }
    }

    public override void init()
    {
        this.restart();
    }

    public override void main(IResInput input)
    {
        if (this.one_create)
        {
            this.one_create = false;
            MenuScene.m_instance.addGGeneObject(new MissionListObject());
        }
        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(base.GetHashCode()))
        {
            MenuScene.m_instance.popScene(1);
        }
    }

    public override void draw()
    {
        IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0f, 0f, 360f, 240f, 0f, IRes.Math.Matrix44.createScale(2f, 2f, 1f) * IRes.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
    }
}
