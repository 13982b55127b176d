/*
 * Shows the home base background scaled by 2 and, on its first main call, adds a HomebasePopUP
 * object. Once the manager reports every object for this scene's hash code as ended, the scene
 * pops itself.
 */
using UnityEngine;

public class HomebaseListScene : MenuScene.MenuSubScene
{
    bool iscreated;
    
    public HomebaseListScene()
    {


    }








	public override void init()
    {
        MenuScene.m_instance.on_menu = true;


    }

    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
    }

    public override void main(IResInput input)
    {
        if(!iscreated){
            // The flag keeps the pop-up from being added again on later main calls.
            iscreated = true;

            MenuScene.m_instance.addGGeneObject(new HomebasePopUP());
        }

        if(MenuScene.m_instance.m_ggeneObjManager.isAllEnd(this.GetHashCode())){

            MenuScene.m_instance.popScene(1);
        
        }
    }

	public override void draw()
    {



        IRes2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0, 0,
            360, 240, 0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);

    }
}
