/*
 * Hosts the trade list screen: on its first update it adds one NewTradeListTop object to the
 * menu's object manager, passing on the show-animation flag. It then pops itself once the manager
 * reports every object under this scene's hash code ended, and it draws a background each frame.
 */
using IRes;
using IRes.Math;

	/// <summary>
	/// 新トレード UI第二章
	/// </summary>
	class NewTradeListScene : MenuScene.MenuSubScene
	{
		private bool is_created = false;
		public static bool isOnSrech = false;
		public static string name_input = string.Empty;
		public static string id_input = string.Empty;
		
		private bool is_showanime = true;

		public NewTradeListScene(bool showanime = true)
		{
			is_showanime = showanime;
		}

		public override void init()
		{
			restart();
		}
		public override void restart()
		{
			MenuScene.m_instance.on_menu = true;
		}
		
		public override void main(IResInput input)
		{
			if(!is_created) {
				is_created = true;
				MenuScene.m_instance.addGGeneObject(new NewTradeListTop(is_showanime));
			}
			
			if(MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode())) {
				MenuScene.m_instance.popScene(1);
			}
		}
		public override void draw()
		{
			// A 360x240 quad scaled by 2 covers the 720x480 screen.
			IRes2DManager.drawSprite (
				GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", //テクスチャパス
				0,0,360,240, //座標とサイズ(2Dに適応
				0, //奥行き(デフォルトでは書かない)
				Matrix44.createScale(2,2,1)*Matrix44.createTranslate(0,0,0),
				0.5f, 0.5f, 0.5f,1.0f,
				0,0,1,1 //UV位置とUVサイズ
			);
		}
	}
