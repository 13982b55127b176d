/*
 * Runs a menu sub-scene that shows a user window popup and leaves when it finishes. main adds the
 * popup once, then pops one scene when the manager reports that everything keyed to this scene's
 * hash code has ended. restart re-arms the popup creation.
 */
using UnityEngine;

public class UserinfScene : MenuScene.MenuSubScene
{
    bool iscreateUserwin;
    float TimeCont;

    public UserinfScene()
    {
    }

    public override void init()
    {
        MenuScene.m_instance.on_menu = true;
    }

    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
        //최초에 다른 GGenePopObject가 없었다면 아래 if문은 무조건 true
        if (!MenuScene.m_instance.m_ggeneObjManager.isCodeObject(this.GetHashCode()))
        {
            // Clearing the flag makes the next main call add a fresh popup.
            iscreateUserwin = false;
        }
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override bool isDrawEN()
    {
        return false;
    }

    public override void main(IResInput input)
    {
        if (iscreateUserwin == false)
        {
            // The flag is set before adding so later frames add no second popup.
            iscreateUserwin = true;
            MenuScene.m_instance.addGGeneObject(new UserWinPopup(GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f));
        }

        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(this.GetHashCode()))
        {
            MenuScene.m_instance.popScene(1);
        }
    }

    public override void draw()
    {
        
    }
}
