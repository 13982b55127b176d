/*
 * Handles a container pickup on the battle map. loadDB fills a static Setting shared by all
 * containers, from container.xml or from built-in defaults. createObject places a hidden
 * container, and activate shows it. main then turns a countdown angle and a pulse effect each
 * frame. collect, reached from main or from the area test in collect(x, y, w, h), posts a guide
 * message and hands a ContainerAnimeObjectV3 to the BattleSceneV3Main owner. Once m_skip is set,
 * main, draw and collect do nothing. loadDB must run before main or the getters, and deleteDB
 * clears the settings.
 */
using UnityEngine;
using System;
using static BattleUnit;
using IRes;
using IRes.Math;

public class ContainerObjectV3
{
	public enum TYPE
	{
		SILVER,
		GOLD,
		HARO,
		HARORAINBOW,
		MAX
	};
	public int id;
	public TYPE m_type;
	private BattleSceneV3Main m_manager;
	private SpriteAnimeObject m_anim;
	private SpriteAnimeObject m_anim2;
	public IRes.Math.Vector2 m_pos= new IRes.Math.Vector2(0.0f,0.0f);
	public bool m_draw;
	private bool m_skip;
	private float m_angle;
	private float effect_scale = 1.0f;
	private float effect_alpha = 1.0f;

	public ContainerObjectV3 ()
	{
	}

	private static Setting m_setting = null;

	/// <summary>
	/// If the XML is absent, defaults fill all four slots. Otherwise each value is read by path,
	/// and numbers are parsed in invariant culture, so "0.3" reads the same in any locale. A
	/// non-numeric entry makes float.Parse throw.
	/// </summary>
	public static void loadDB()
	{
		m_setting = new Setting();
		if (!FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "container.xml")) 
		{
			m_setting.s_name[0] = "銀のコンテナ";
			m_setting.s_name[1] = "金のコンテナ";
			m_setting.s_name[2] = "ハロコンテナ";
			m_setting.s_name[3] = "ハロ（虹）コンテナ";
			m_setting.s_text[0] = "CAPITAL＋１０％";
			m_setting.s_text[1] = "報酬アイテム＋１個／レア報酬確率上昇";
			m_setting.s_text[2] = "報酬アイテム＋２個／レア報酬確率上昇";
			m_setting.s_text[3] = "特別報酬＋１個";
			m_setting.s_range[0] = 180.0f;
			m_setting.s_range[1] = 180.0f;
			m_setting.s_range[2] = 180.0f;
			m_setting.s_range[3] = 180.0f;
			m_setting.s_touch = 45.0f;
			m_setting.m_addTime = 0.3f;
		}
		else
		{
			IResXmlReader.ReadData data = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "container.xml", false);
			data.debugDump();
			m_setting.s_name[0] = data.getData("CO/SILVER/name");
			m_setting.s_name[1] = data.getData("CO/GOLD/name");
			m_setting.s_name[2] = data.getData("CO/HARO/name");
			m_setting.s_name[3] = data.getData("CO/HARORAINBOW/name");
			m_setting.s_text[0] = data.getData("CO/SILVER/text");
			m_setting.s_text[1] = data.getData("CO/GOLD/text");
			m_setting.s_text[2] = data.getData("CO/HARO/text");
			m_setting.s_text[3] = data.getData("CO/HARORAINBOW/text");
			m_setting.s_range[0] = float.Parse(data.getData("CO/SILVER/range"), System.Globalization.CultureInfo.InvariantCulture);
			m_setting.s_range[1] = float.Parse(data.getData("CO/GOLD/range"), System.Globalization.CultureInfo.InvariantCulture);
			m_setting.s_range[2] = float.Parse(data.getData("CO/HARO/range"), System.Globalization.CultureInfo.InvariantCulture);
			m_setting.s_range[3] = float.Parse(data.getData("CO/HARORAINBOW/range"), System.Globalization.CultureInfo.InvariantCulture);
			m_setting.s_touch = float.Parse(data.getData("CO/TOUCH"), System.Globalization.CultureInfo.InvariantCulture);
			m_setting.m_addTime = float.Parse(data.getData("CO/COUNTUP"), System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public static void deleteDB()
	{
		m_setting = null;
	}

	/// <summary>
	/// The arrays are indexed by (int)TYPE, and MAX gives their length of 4. Both branches of
	/// loadDB overwrite the defaults 45 and 1.2.
	/// </summary>
	private class Setting
	{
		public string[] s_name = new string[(int)TYPE.MAX];
		public string[] s_text = new string[(int)TYPE.MAX];
		public float[] s_range = new float[(int)TYPE.MAX];
		public float s_touch = 45.0f;
		public float m_addTime = 1.2f;
	}

	/// <summary>
	/// Every type loads the same map animation, so the type changes only the name, text, range and
	/// pickup animation. m_draw starts false, so the container stays hidden until activate.
	/// </summary>
	public static ContainerObjectV3 createObject(BattleSceneV3Main manager, int _id, TYPE type, float x, float y)
	{
		ContainerObjectV3 temp = new ContainerObjectV3();
		temp.m_manager = manager;
		temp.m_pos.copy (x,y);
		temp.m_type = type;
		temp.m_anim = new SpriteAnimeObject();
		temp.m_anim2 = new SpriteAnimeObject();
		temp.id = _id;
		switch (type) {
		case TYPE.SILVER:
			temp.m_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
			break;
		case TYPE.GOLD:
			temp.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
			break;
		case TYPE.HARO:
			temp.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
			break;
		case TYPE.HARORAINBOW:
			temp.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
			break;
		}
		temp.m_anim.ChangeSeq (0);
		temp.m_anim.m_pos.Set (x, y - 10, 0);
		temp.m_anim.Update ();
		temp.m_anim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		temp.m_anim2.ChangeSeq (35);
		temp.m_anim2.m_pos.Set (x, y, 0);
		temp.m_anim2.Update ();
			
		return temp;
	}

	public void main(IResInput input)
	{
		if (m_skip) {
			return;
		}

		if (!m_draw) {
			return;
		}

		// m_angle grows by m_addTime each frame. At the default 0.3 it passes 360 after about 1200
		// frames, and the container then stops updating and drawing.
		m_angle += m_setting.m_addTime;
		if (m_angle > 360.0f) {
			m_skip = true;
			return;
		}

		// In the pulse, alpha falls by 0.01 and scale grows by 0.04 each frame. After about 100
		// frames alpha reaches 0, and both reset, with scale near 5 at that point.
		effect_alpha -= 0.01f;
		effect_scale += 0.04f;
		if (effect_alpha <= 0.0f) {
			effect_scale = 1.0f;
			effect_alpha = 1.0f;
		}

		m_anim.Update ();
		m_anim2.Update ();
		collect ();
	}

	public void draw()
	{
		if (m_skip || !m_draw) {
			return;
		}
		// Every container uses army color 2.
		UnitColor col = BattleParameterUtil.ARMY_COLOR [2];

		// Each clearDepth over the 60x60 square around m_pos comes before a drawCircle in fully
		// transparent color, scaled to 30 and driven by m_angle. The round.png sprites drawn after
		// it are depth-tested against that circle. The final clearDepth leaves the square clear
		// for later draws.
		IRes2DManager.setDepthEnable (false);

		// The pulse sprite is drawn with depth testing off, so it is not masked.
		IRes2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "battle/round.png",-30f,-24f,30f,24f,  0.8f, Matrix44.createScale (effect_scale, effect_scale, 0.0f) * Matrix44.createTranslate (m_pos.x,m_pos.y,1.0f), col.r,col.g,col.b, effect_alpha, 0,0,1,1);

		IRes2DManager.setDepthEnable (true);
		IRes2DManager.clearDepth (-30f+m_pos.x,-30f+m_pos.y,30f+m_pos.x,30f+m_pos.y,100);
		IRes2DManager.drawCircle (string.Empty, new UnityEngine.Color(0.0f,0.0f,0.0f,0.0f), Matrix44.createScale (30f,30f,50) * Matrix44.createTranslate (m_pos.x, m_pos.y, 0f), m_angle);
		IRes2DManager.setDepthEnable (true);
		IRes2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "battle/round.png",-30f,-24f,30f,24f,  0.8f, Matrix44.createTranslate (m_pos.x,m_pos.y,0.0f), col.r,col.g,col.b, col.a, 0,0,1,1);

		IRes2DManager.clearDepth (-30f+m_pos.x,-30f+m_pos.y,30f+m_pos.x,30f+m_pos.y,100);
		IRes2DManager.drawCircle (string.Empty, new UnityEngine.Color(0.0f,0.0f,0.0f,0.0f), Matrix44.createScale (30f,30f,50) * Matrix44.createTranslate (m_pos.x, m_pos.y, 0f), m_angle);

		IRes2DManager.setDepthReverse (true);

		// The red sprite at z 60 is drawn with the depth test reversed, so it shows where the
		// army-colored one does not.
		IRes2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "battle/round.png",-30f,-24f,30f,24f,  0.8f, Matrix44.createTranslate (m_pos.x,m_pos.y,60f), 1f, 0.0f, 0.0f, 1.0f, 0,0,1,1);

		IRes2DManager.setDepthReverse (false);
		IRes2DManager.clearDepth (-30f+m_pos.x,-30f+m_pos.y,30f+m_pos.x,30f+m_pos.y,100);

		m_anim.Draw ();
	}

	/// <summary>
	/// Acts only while the container is not on the map, so a repeat call while shown does nothing.
	/// Sound 8 plays only if its file is in the archive, and an effect is spawned at m_pos.
	/// </summary>
	public void activate(bool playSe = false)
	{
		if (!isMapDraw ()) {
			m_draw = true;
			if(playSe)
			{
				string se_path = GameParameter.createSePath (8);
				
				if (FileLoader.isFileInArchive (se_path))
				{
					IResSceneManager.m_soundManager.playSe(se_path,0);
				}
			}
			BattleScene.getObjectManager ().add (EffectObject.createObject (GameResourcesRoot.EFFECT_PATH +"001/mfx_001_a.bytes", m_pos));
		}
	}

	/// <summary>
	/// The m_skip guard makes collection happen once. The pickup animation shares m_anim and gets
	/// screen coordinates by subtracting the camera offset.
	/// </summary>
	public void collect()
	{
		if (m_skip) {
			return;
		}
		BattleScene.addGuideMessage ( getName () + " を入手しました。");
		m_manager.addGetContainer(this, ContainerAnimeObjectV3.createObject(m_anim, new UnityEngine.Vector2(m_anim.m_pos.x - IResSceneManager.getCameraOffset().x,m_anim.m_pos.y - IResSceneManager.getCameraOffset().y), m_type));
		m_skip = true;
	}

	/// <summary>
	/// The rectangle grows by s_touch on each side. With the default 45, a 100x100 rectangle at (0,
	/// 0) accepts positions strictly between -45 and 145 on both axes. Hidden containers are
	/// ignored.
	/// </summary>
	public void collect(float x, float y, float w, float h)
	{
		if (!m_draw) {
			return;
		}
		float x1 = x - m_setting.s_touch;
		float y1 = y - m_setting.s_touch;

		float x2 = x + w + m_setting.s_touch;
		float y2 = y + h + m_setting.s_touch;

		if (m_pos.x > x1 && m_pos.y > y1 && m_pos.x < x2 && m_pos.y < y2) {
			collect();
		}
	}

	public string getText()
	{
		// Indexing with TYPE.MAX would be out of range, as the arrays have 4 slots.
		return m_setting.s_text [(int)m_type];
	}
	
	public string getName()
	{
		return m_setting.s_name [(int)m_type];
	}

	public float getRange()
	{
		return m_setting.s_range [(int)m_type];
	}

	public bool isMapDraw()
	{
		return m_draw && !m_skip;
	}

	public float getDrawSize()
	{
		return 30.0f;
	}
}
