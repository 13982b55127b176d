/// <summary>
/// On its first main call, adds either a tutorial or a normal colosseum result object built from
/// the stored NextParam. On every later call, it pops one scene once the object manager reports
/// that all objects for this scene's hash code have ended.
/// </summary>
public class ColiseumResultScene : MenuScene.MenuSubScene
{
    private MenuScene m_manager;
    private bool one_create = true;
    private bool m_istutorial;
    private NewColiseumResult.NextParam param;
    public ColiseumResultScene(MenuScene _manager, NewColiseumResult.NextParam p, bool istutorial = false)
    { 
        m_manager = _manager;
        param = p;
        m_istutorial = istutorial;
    }

    public override void main(IResInput input)
    {
        if (one_create == true)
        {
            // Clearing the flag before adding makes sure the result object is created at most once
            // for this scene.
            one_create = false;
            if (m_istutorial == true)
            {
                MenuScene.m_instance.addGGeneObject(new NewColiseumResultTutorial(param));
            }
            else
            {
                MenuScene.m_instance.addGGeneObject(new NewColiseumResult(m_manager, param));
            }
        }
        // This is checked on every call, including the one that created the object.
        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(this.GetHashCode()) == true)
        {
            MenuScene.m_instance.popScene(1);
        }
    }
    public override void init()
    {
        restart();
    }

    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
    }
}
