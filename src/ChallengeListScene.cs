/*
 * Shows the challenge list as a menu sub-scene that draws only a background and owns no list UI
 * itself. On the first update after init or restart it adds one ChallengeListObject to the shared
 * object manager. Once every object the manager tracks under this scene's hash code has ended, it
 * pops itself off the menu stack.
 */
using UnityEngine;

/// <summary>
/// チャレンジのリストのシーン.
/// </summary>
internal class ChallengeListScene : MenuScene.MenuSubScene
{
	/// <summary>
	/// 親の参照.
	/// </summary>
    private MenuScene	m_manager = null;

	/// <summary>
	/// 生成するかどうか判定.
	/// </summary>
    bool	one_create = true;
	
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public ChallengeListScene(MenuScene manager)
    {
        m_manager = manager;
    }

	/// <summary>
	/// 再スタート.
	/// </summary>
    public override void restart()
    {
        MenuScene.m_instance.on_menu = true;
        // Creation is rearmed only when the manager tracks no object under this scene's hash code,
        // so returning to the scene while such an object is alive adds no second one.
        if( !MenuScene.m_instance.m_ggeneObjManager.isCodeObject(GetHashCode()) ){
            one_create = true;
        }
    }

	/// <summary>
	/// 初期化.
	/// </summary>
    public override void init()
    {
        restart();
    }
	
	/// <summary>
	/// 更新.
	/// </summary>
    public override void main(IResInput input)
    {
        if (one_create)
        {
            one_create = false;
            MenuScene.m_instance.addGGeneObject(new ChallengeListObject(m_manager));
        }
        

        if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()))
        {
            MenuScene.m_instance.popScene();
        }
    }

	/// <summary>
	/// 描画
	/// </summary>
    public override void draw()
    {
        IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240, 0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);
    }
}
