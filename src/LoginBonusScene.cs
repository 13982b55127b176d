/// <summary>
/// A menu sub-scene that shows the login bonus. It adds one LoginBonus_overlap object on its first
/// main call and draws a background behind it each frame. It pops itself once the object manager's
/// isAllEnd check for this scene's hash code passes. The constructor's MenuScene is only handed on
/// to that object.
/// </summary>
public class LoginBonusScene : MenuScene.MenuSubScene
{
    private MenuScene m_manager;

    /// <summary>
    /// Set on the first main call, so the overlap object is added only once even though main runs
    /// every frame.
    /// </summary>
    private bool one_create;

    public LoginBonusScene(MenuScene manager)
    {
        this.m_manager = manager;
    }

    public override void init()
    {
        this.restart();
    }

    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
    }

    public override void main(IResInput input)
    {
        if (!this.one_create)
        {
            this.one_create = true;
            MenuScene.m_instance.addGGeneObject(new LoginBonus_overlap(this.m_manager));
        }
        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(this.GetHashCode()))
        {
            MenuScene.m_instance.popScene(1);
        }
    }

    public override void draw()
    {
        IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0f, 0f, 360f, 240f, 0f, IRes.Math.Matrix44.createScale(2f, 2f, 1f) * IRes.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
    }
}
