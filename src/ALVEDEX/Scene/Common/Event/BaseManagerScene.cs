/*
 * Draws one background image from the menu data path as a 360 by 240 sprite, placed through a
 * static matrix that doubles the X and Y scale.
 */
using System;
using UnityEngine;

namespace ALVEDEX.Scene.Common.Event
{
	public class BaseManagerScene : MenuScene.MenuSubScene
        {
		private static readonly IRes.Math.Matrix44 MATRIX = IRes.Math.Matrix44.createScale(2.0f, 2.0f, 1.0f) * IRes.Math.Matrix44.createTranslate(0.0f, 0.0f, 00.0f);
		
		public override void draw()
		{
			IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0.0f, 0.0f, 360, 240, 0.0f, MATRIX, 0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1.0f, 1.0f);
		}
	}
}
