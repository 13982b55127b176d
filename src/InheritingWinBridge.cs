/*
 * Menu sub-scene that adds an InheritingPopUP on its first main call, draws a background, and pops
 * itself once isGGeneCodeObject reports false for this scene's hash code.
 */
using System;
using UnityEngine;

public class InheritingWinBridge : MenuScene.MenuSubScene
{
	private bool iscreated;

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
		if (!this.iscreated)
		{
			this.iscreated = true;
			MenuScene.m_instance.addGGeneObject(new InheritingPopUP());
		}
		if (!MenuScene.m_instance.isGGeneCodeObject(base.GetHashCode()))
		{
			MenuScene.m_instance.popScene(1);
		}
	}

	public override void draw()
	{
		IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0f, 0f, 360f, 240f, 0f, IRes.Math.Matrix44.createScale(2f, 2f, 1f) * IRes.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
	}
}
