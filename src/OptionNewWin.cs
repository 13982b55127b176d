/*
 * Menu sub-scene that creates an OptionWinObject on its first main call and waits until the object
 * manager reports that all objects have ended. If the object's m_flag is 0, the scene is popped;
 * otherwise a TipsViewer is pushed.
 */
using IRes;
using IRes.Math;
using UnityEngine;

public class OptionNewWin : MenuScene.MenuSubScene
{
	private bool is_created;
	private OptionWinObject obj;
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
		if (!this.is_created)
		{
			this.is_created = true;
			this.obj = new OptionWinObject();
			MenuScene.m_instance.addGGeneObject(this.obj);
		}
		if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(this.GetHashCode()))
		{
			if (this.obj.m_flag == 0)
			{
				MenuScene.m_instance.popScene(1);
			}
			else
			{
				// Clearing is_created makes the next main call build a fresh OptionWinObject.
				this.obj.m_flag = 0;
				this.is_created = false;
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new TipsViewer()
				});
			}
		}
	}
	public override void draw()
	{
		// Draws a 360 by 240 background region scaled to twice its size.
		IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0f, 0f, 360f, 240f, 0f, Matrix44.createScale(2f, 2f, 1f) * Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
	}
}
