/*
 * Manages a pickup container on the battle map through three stages: hidden, revealed (m_draw) and
 * finished (m_skip). While hidden, main reveals it when a live, non-idle player unit comes within
 * a reach widened by that unit's option parts. Once revealed, a touch within s_touch, auto-get or
 * the rectangle form of collect picks it up; otherwise m_angle grows by m_addTime each call until
 * it passes 360 and the container is dropped. Names, texts, ranges and timing sit in a static
 * Setting that loadDB must create before any instance reads it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class ContainerObject
{
	/// <summary>
	/// The per-type arrays are indexed by the TYPE value, one entry for each type before MAX.
	/// </summary>
	private class Setting
	{
		public string[] s_name = new string[4];

		public string[] s_text = new string[4];

		public float[] s_range = new float[4];

		public float s_touch = 45f;

		public float m_addTime = 1.2f;
	}

	public enum TYPE
	{
		SILVER,
		GOLD,
		HARO,
		HARORAINBOW,
		MAX
	}

	public int id;

	public ContainerObject.TYPE m_type;

	private BattleScene m_manager;

	private SpriteAnimeObject m_anim;

	private SpriteAnimeObject m_anim2;

	public IRes.Math.Vector2 m_pos = new IRes.Math.Vector2(0f, 0f);

	public bool m_draw;

	private bool m_skip;

	private float m_angle;

	private static ContainerObject.Setting m_setting = null;

	private float effect_scale = 1f;

	private float effect_alpha = 1f;

	/// <summary>
	/// Without container.xml, built-in values are used, including a count-up step of 0.3 that
	/// replaces the 1.2 field default; with the file, every value comes from it.
	/// </summary>
	public static void loadDB()
	{
		ContainerObject.m_setting = new ContainerObject.Setting();
		if (!FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "container.xml"))
		{
			ContainerObject.m_setting.s_name[0] = "銀のコンテナ";
			ContainerObject.m_setting.s_name[1] = "金のコンテナ";
			ContainerObject.m_setting.s_name[2] = "ハロコンテナ";
			ContainerObject.m_setting.s_name[3] = "ハロ（虹）コンテナ";
			ContainerObject.m_setting.s_text[0] = "CAPITAL＋１０％";
			ContainerObject.m_setting.s_text[1] = "報酬アイテム＋１個／レア報酬確率上昇";
			ContainerObject.m_setting.s_text[2] = "報酬アイテム＋２個／レア報酬確率上昇";
			ContainerObject.m_setting.s_text[3] = "特別報酬＋１個";
			ContainerObject.m_setting.s_range[0] = 180f;
			ContainerObject.m_setting.s_range[1] = 180f;
			ContainerObject.m_setting.s_range[2] = 180f;
			ContainerObject.m_setting.s_range[3] = 180f;
			ContainerObject.m_setting.s_touch = 45f;
			ContainerObject.m_setting.m_addTime = 0.3f;
		}
		else
		{
			IResXmlReader.ReadData readData = IResXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "container.xml", false);
			readData.debugDump();
			ContainerObject.m_setting.s_name[0] = readData.getData("CO/SILVER/name");
			ContainerObject.m_setting.s_name[1] = readData.getData("CO/GOLD/name");
			ContainerObject.m_setting.s_name[2] = readData.getData("CO/HARO/name");
			ContainerObject.m_setting.s_name[3] = readData.getData("CO/HARORAINBOW/name");
			ContainerObject.m_setting.s_text[0] = readData.getData("CO/SILVER/text");
			ContainerObject.m_setting.s_text[1] = readData.getData("CO/GOLD/text");
			ContainerObject.m_setting.s_text[2] = readData.getData("CO/HARO/text");
			ContainerObject.m_setting.s_text[3] = readData.getData("CO/HARORAINBOW/text");
			// float.Parse throws on a missing or malformed value and reads it using the invariant
			// culture.
			ContainerObject.m_setting.s_range[0] = float.Parse(readData.getData("CO/SILVER/range"), CultureInfo.InvariantCulture);
			ContainerObject.m_setting.s_range[1] = float.Parse(readData.getData("CO/GOLD/range"), CultureInfo.InvariantCulture);
			ContainerObject.m_setting.s_range[2] = float.Parse(readData.getData("CO/HARO/range"), CultureInfo.InvariantCulture);
			ContainerObject.m_setting.s_range[3] = float.Parse(readData.getData("CO/HARORAINBOW/range"), CultureInfo.InvariantCulture);
			ContainerObject.m_setting.s_touch = float.Parse(readData.getData("CO/TOUCH"), CultureInfo.InvariantCulture);
			ContainerObject.m_setting.m_addTime = float.Parse(readData.getData("CO/COUNTUP"), CultureInfo.InvariantCulture);
		}
	}

	public static void deleteDB()
	{
		ContainerObject.m_setting = null;
	}

	/// <summary>
	/// All four types load the same animation file, and MAX matches no case. m_anim sits 10 units
	/// above y; draw switches m_anim2 between sequences 35 and 38.
	/// </summary>
	public static ContainerObject createObject(BattleScene manager, int _id, ContainerObject.TYPE type, float x, float y)
	{
		ContainerObject containerObject = new ContainerObject();
		containerObject.m_manager = manager;
		containerObject.m_pos.copy(x, y);
		containerObject.m_type = type;
		containerObject.m_anim = new SpriteAnimeObject();
		containerObject.m_anim2 = new SpriteAnimeObject();
		containerObject.id = _id;
		switch (type)
		{
		case ContainerObject.TYPE.SILVER:
			containerObject.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
			break;
		case ContainerObject.TYPE.GOLD:
			containerObject.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
			break;
		case ContainerObject.TYPE.HARO:
			containerObject.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
			break;
		case ContainerObject.TYPE.HARORAINBOW:
			containerObject.m_anim.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container06_a.bytes");
			break;
		}
		containerObject.m_anim.ChangeSeq(0);
		containerObject.m_anim.m_pos.Set(x, y - 10f, 0f);
		containerObject.m_anim.Update();
		containerObject.m_anim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		containerObject.m_anim2.ChangeSeq(35);
		containerObject.m_anim2.m_pos.Set(x, y, 0f);
		containerObject.m_anim2.Update();
		return containerObject;
	}

	public ContainerObject()
	{
	}

	public void main(IResInput input)
	{
		if (m_skip)
		{
			return;
		}
		if (!m_draw)
		{
			List<BattleUnit> playerUnits = BattleScene.getUnitManager().m_playerUnits;

            foreach (BattleUnit battleUnit in playerUnits)
			{
				// Units in the RINBI state are skipped, as are dead or idle ones.
				if (battleUnit.m_state == BattleUnit.State.RINBI)
				{
                }
                else if (!(battleUnit.m_nowHP <= 0L) && battleUnit.m_state != BattleUnit.State.IDLE)
				{
					// Reach starts at 90 plus each option's getFindContPlus; with the
					// CONTAINER_FIND skill active, each non-zero multiplier adds its excess over
					// 100 to a percent rate. Example: pluses totalling 10 and multipliers 120 and
					// 150 give 100 * 170 / 100 = 170, with integer division truncating.
					int range = 90;
					int rate = 100;
					Array.ForEach<OpObject>(battleUnit.getOpObjects(false), delegate (OpObject v)
					{
						range += v.getFindContPlus();
						if (BattleScene.isSkill(GameParameter.SKILL_MESSAGE_ID.CONTAINER_FIND))
						{
							short findContMult = v.getFindContMult();
							if (findContMult != 0)
							{
								rate += findContMult - 100;
							}
						}
					});
					range = range * rate / 100;
					float num = battleUnit.m_pos.x - m_pos.x;
					float num2 = battleUnit.m_pos.y - m_pos.y;
					// Squared distances are compared to avoid a square root; the first qualifying
					// unit reveals the container and ends the scan.
					if (num * num + num2 * num2 <= (float)(range * range))
					{
						activate(true);
						((BattleUnit2)battleUnit).sendMessage(BattleUnit2.Message.FIND_CONTAINER, null);
						return;
					}
				}
			}
			return;
		}
		// Touch positions are screen coordinates, so the camera offset is added before comparing
		// in map space. A touch that misses falls through to the timer without checking auto-get.
		if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
		{
			IRes.Math.Vector2 vector = new IRes.Math.Vector2(input.m_touchPos.x + IResSceneManager.getCameraOffset().x, input.m_touchPos.y + IResSceneManager.getCameraOffset().y);
			if (IRes.Math.Vector2.lenght(vector - m_pos) <= m_setting.s_touch)
			{
				collect();
				return;
			}
		}
		else if (BattleScene.isAutoGet())
		{
			collect();
			return;
		}
		// With m_addTime 1.2 the container stays about 300 calls before m_angle passes 360; with
		// 0.3, about 1200.
		m_angle += m_setting.m_addTime;
		if (m_angle > 360f)
		{
			m_skip = true;
			return;
		}
		// The pulse ring fades by 0.01 and grows by 0.04 per call, returning to scale 1 and alpha
		// 1 after about 100 calls.
		effect_alpha -= 0.01f;
		effect_scale += 0.04f;
		if (effect_alpha <= 0f)
		{
            effect_scale = 1f;
            effect_alpha = 1f;
		}
		m_anim.Update();
		m_anim2.Update();
	}

	public void draw()
	{
		// Draws only while revealed and not yet collected or expired.
		if (this.m_skip || !this.m_draw)
		{
			return;
		}
		BattleUnit.UnitColor unitColor = BattleUnit.BattleParameterUtil.ARMY_COLOR[2];
		IRes2DManager.setDepthEnable(false);
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/round.png", -30f, -24f, 30f, 24f, 0.8f, IRes.Math.Matrix44.createScale(this.effect_scale, this.effect_scale, 0f) * IRes.Math.Matrix44.createTranslate(this.m_pos.x, this.m_pos.y, 1f), unitColor.r, unitColor.g, unitColor.b, this.effect_alpha, 0f, 0f, 1f, 1f);
		IRes2DManager.setDepthEnable(true);
		IRes2DManager.clearDepth(-30f + this.m_pos.x, -30f + this.m_pos.y, 30f + this.m_pos.x, 30f + this.m_pos.y, 100f);
		IRes2DManager.drawCircle(string.Empty, new Color(0f, 0f, 0f, 0f), IRes.Math.Matrix44.createScale(30f, 30f, 50f) * IRes.Math.Matrix44.createTranslate(this.m_pos.x, this.m_pos.y, 0f), this.m_angle);
        IRes2DManager.setDepthEnable(true);
        IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/round.png", -30f, -24f, 30f, 24f, 0.8f, IRes.Math.Matrix44.createTranslate(this.m_pos.x, this.m_pos.y, 0f), unitColor.r, unitColor.g, unitColor.b, unitColor.a, 0f, 0f, 1f, 1f);
        IRes2DManager.clearDepth(-30f + this.m_pos.x, -30f + this.m_pos.y, 30f + this.m_pos.x, 30f + this.m_pos.y, 100f);
		IRes2DManager.drawCircle(string.Empty, new Color(0f, 0f, 0f, 0f), IRes.Math.Matrix44.createScale(30f, 30f, 50f) * IRes.Math.Matrix44.createTranslate(this.m_pos.x, this.m_pos.y, 0f), this.m_angle);
		IRes2DManager.setDepthReverse(true);
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/round.png", -30f, -24f, 30f, 24f, 0.8f, IRes.Math.Matrix44.createTranslate(this.m_pos.x, this.m_pos.y, 60f), 1f, 0f, 0f, 1f, 0f, 0f, 1f, 1f);
		IRes2DManager.setDepthReverse(false);
		IRes2DManager.clearDepth(-30f + this.m_pos.x, -30f + this.m_pos.y, 30f + this.m_pos.x, 30f + this.m_pos.y, 100f);
		this.m_anim.Draw();
		// Above the camera's top or below offset plus 480, an edge marker is drawn clamped to that
		// edge, changing m_anim2's sequence only when it differs.
		if (this.m_pos.y < IResSceneManager.getCameraOffset().y)
		{
			if (this.m_anim2.GetSeqIndex() != 38)
			{
				this.m_anim2.ChangeSeq(38);
			}
			this.m_anim2.Draw(IRes.Math.Matrix44.createTranslate(this.m_pos.x, IResSceneManager.getCameraOffset().y, 0f));
		}
		else if (this.m_pos.y > IResSceneManager.getCameraOffset().y + 480f)
		{
			if (this.m_anim2.GetSeqIndex() != 35)
			{
				this.m_anim2.ChangeSeq(35);
			}
			this.m_anim2.Draw(IRes.Math.Matrix44.createTranslate(this.m_pos.x, IResSceneManager.getCameraOffset().y + 480f, 0f));
		}
	}

	/// <summary>
	/// Acts only when isMapDraw is false, so repeat calls on a shown container do not replay the
	/// effect; the sound plays only if its file is in the archive.
	/// </summary>
	public void activate(bool playSe = false)
	{
		if (!this.isMapDraw())
		{
			this.m_draw = true;
			if (playSe)
			{
				string text = GameParameter.createSePath(8);
				if (FileLoader.isFileInArchive(text))
				{
					IResSceneManager.m_soundManager.playSe(text, 0);
				}
			}
			BattleScene.getObjectManager().add(EffectObject.createObject(GameResourcesRoot.EFFECT_PATH + "001/mfx_001_a.bytes", this.m_pos));
		}
	}

	/// <summary>
	/// m_skip stops a second collection; the animation position is passed in screen space by
	/// subtracting the camera's y offset.
	/// </summary>
	public void collect()
	{
		if (this.m_skip)
		{
			return;
		}
		BattleScene.addGuideMessage(this.getName() + " を入手しました。");
		this.m_manager.addGetContainer(this, ContainerAnimeObject.createObject(this.m_anim, new Vector2(this.m_anim.m_pos.x, this.m_anim.m_pos.y - IResSceneManager.getCameraOffset().y), this.m_type));
		this.m_skip = true;
	}

	/// <summary>
	/// Collects when m_pos is strictly inside the rectangle grown by s_touch on each side; x 100, w
	/// 50 and s_touch 45 accept x between 55 and 195.
	/// </summary>
	public void collect(float x, float y, float w, float h)
	{
		if (!this.m_draw)
		{
			return;
		}
		float num = x - ContainerObject.m_setting.s_touch;
		float num2 = y - ContainerObject.m_setting.s_touch;
		float num3 = x + w + ContainerObject.m_setting.s_touch;
		float num4 = y + h + ContainerObject.m_setting.s_touch;
		if (this.m_pos.x > num && this.m_pos.y > num2 && this.m_pos.x < num3 && this.m_pos.y < num4)
		{
			this.collect();
		}
	}

	/// <summary>
	/// The getters index the static Setting by type, so loadDB must have run first.
	/// </summary>
	public string getText()
	{
		return ContainerObject.m_setting.s_text[(int)this.m_type];
	}

	public string getName()
	{
		return ContainerObject.m_setting.s_name[(int)this.m_type];
	}

	public float getRange()
	{
		return ContainerObject.m_setting.s_range[(int)this.m_type];
	}

	public bool isMapDraw()
	{
		return this.m_draw && !this.m_skip;
	}

	public float getDrawSize()
	{
		return 30f;
	}
}
