/*
 * A sub scene adds one ColiseumOpponent on its first main after init or restart, and only when the
 * manager holds no object for its hash code. It pops itself once isAllEnd reports true for that
 * hash code.
 */
using UnityEngine;

public class ColiseumOpponentScene : MenuScene.MenuSubScene
{
	private MenuScene m_manager;

	private bool one_create = true;
	
	public ColiseumOpponentScene(MenuScene _manager)
	{
		m_manager = _manager;
	}
	
	public override void main(IResInput input)
	{
		if (one_create)
		{
			one_create = false;

			MenuScene.m_instance.addGGeneObject(new ColiseumOpponent(m_manager));
		}

		if( MenuScene.m_instance.m_ggeneObjManager.isAllEnd( GetHashCode() ) )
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

		if( false == MenuScene.m_instance.m_ggeneObjManager.isCodeObject( GetHashCode() ) )
		{
			one_create = true;
		}
	}
	
}
