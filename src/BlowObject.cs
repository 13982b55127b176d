/*
 * Runs an area effect tied to one battle unit. While inactive it adds one to a counter on each
 * update where a live, non-idle target of the unit's army stands within m_area, and once the
 * counter reaches m_frame it turns active. Active, it plays its sprite animation; when that ends
 * it pushes every live, non-idle target in range away from the unit and, with positive m_dmage,
 * applies a hit-checked damage. Parameters come from a static CSV table that loadDatabase fills
 * before createObject(id) can return an object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BlowObject
{
	private float m_area;

	private float m_frame;

	private float m_dmage;

	private float m_power;

	private float m_time;

	private bool m_active;

	private SpriteAnimeObject m_anim;

	private static CSVReader2 ms_database = null;

	public static BlowObject createObject(float r, float f, float d, float p, SpriteAnimeObject anim)
	{
		return new BlowObject
		{
			m_area = r,
			m_frame = f,
			m_dmage = d,
			m_power = p,
			m_anim = anim
		};
	}

	/// <summary>
	/// Returns null for a non-positive id, an unloaded table or no match; a match at index 0 is
	/// also treated as none. Columns read: 1 area, 2 frame count, 3 damage, 4 push power, 5
	/// animation number, padded to four digits, so 7 loads 0007_a.bytes.
	/// </summary>
	public static BlowObject createObject(int id)
	{
		if (id <= 0)
		{
			return null;
		}
		if (BlowObject.ms_database == null)
		{
			return null;
		}
		int num = BlowObject.ms_database.searchItemIndex(0, id, (object a, object b) => (int)a == (int)b);
		if (num > 0)
		{
			SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
			spriteAnimeObject.LoadFromFile(string.Concat(new object[]
			{
				GameResourcesRoot.EFFECT_PATH,
				"attack/",
				string.Format("{0:0000}", BlowObject.ms_database.getItem<int>(num, 5)),
				"_a.bytes"
			}));
			spriteAnimeObject.ChangeSeq(0);
			return BlowObject.createObject(BlowObject.ms_database.getItem<float>(num, 1), (float)BlowObject.ms_database.getItem<int>(num, 2), BlowObject.ms_database.getItem<float>(num, 3), BlowObject.ms_database.getItem<float>(num, 4), spriteAnimeObject);
		}
		return null;
	}

	/// <summary>
	/// Leaves the table unchanged when the file is absent; the six parsers match the column types
	/// read in createObject(id).
	/// </summary>
	public static void loadDatabase(string path)
	{
		if (!FileLoader.isFileInArchive(path))
		{
			return;
		}
		BlowObject.ms_database = new CSVReader2();
		byte[] data = FileLoader.load(path);
		BlowObject.ms_database.createItem(data, new CSVReader2.createFunc[]
		{
			new CSVReader2.createFunc(CSVReader2.func_int),
			new CSVReader2.createFunc(CSVReader2.func_float),
			new CSVReader2.createFunc(CSVReader2.func_int),
			new CSVReader2.createFunc(CSVReader2.func_float),
			new CSVReader2.createFunc(CSVReader2.func_float),
			new CSVReader2.createFunc(CSVReader2.func_int)
		});
	}

	public static void deleteDatabase()
	{
		BlowObject.ms_database = null;
	}

	public bool isActive()
	{
		return this.m_active;
	}

	public void update(BattleUnit unit)
	{
		if (unit.m_nowHP <= 0L)
		{
			this.m_active = false;
			return;
		}
		if (!this.m_active)
		{
			// m_time is never reduced while waiting, so in-range updates need not be consecutive;
			// with m_frame 3, after three such updates the next call activates it.
			if (this.m_time >= this.m_frame)
			{
				this.m_time = 0f;
				this.m_active = true;
			}
			else
			{
				List<BattleUnit> targets = BattleScene.getUnitManager().getTargets(unit.m_army);
				for (int i = 0; i < targets.Count; i++)
				{
					if (targets[i].m_nowHP > 0L && targets[i].m_state != BattleUnit.State.IDLE)
					{
						if (BattleMath.getUnitToUnitRange(unit, targets[i]) <= this.m_area)
						{
							this.m_time += 1f;
							break;
						}
					}
				}
			}
			return;
		}
		this.m_anim.Update();
		// Rewinding to sequence 0 readies the animation for the next trigger; the push direction
		// is the normalised vector from the unit to each target.
		if (this.m_anim.isEnd())
		{
			this.m_active = false;
			this.m_anim.ChangeSeq(0);
			List<BattleUnit> targets2 = BattleScene.getUnitManager().getTargets(unit.m_army);
			for (int j = 0; j < targets2.Count; j++)
			{
				if (targets2[j].m_nowHP > 0L && targets2[j].m_state != BattleUnit.State.IDLE && BattleMath.getUnitToUnitRange(unit, targets2[j]) <= this.m_area)
				{
					targets2[j].addMoveHitPower(this.m_power, IRes.Math.Vector2.normal(targets2[j].m_pos - unit.m_pos));
					if (this.m_dmage > 0f)
					{
						bool skillAllRange = BattleScene.getSkillAllRange();
						DamageObject damageObject = new DamageObject(unit, targets2[j], this.m_dmage, null, false, false, false);
						if (BattleMath.isHit(unit, targets2[j], 0, 0, damageObject, 1f))
						{
							damageObject.attackHitAction(targets2[j], 0, false);
						}
					}
				}
			}
		}
	}

	public void draw(BattleUnit unit)
	{
		if (this.m_active)
		{
			this.m_anim.Draw(IRes.Math.Matrix44.createTranslate(unit.m_pos.x, unit.m_pos.y, -1f));
		}
	}
}
