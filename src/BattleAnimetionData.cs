using System;
using System.Collections.Generic;

public class BattleAnimetionData
{
	/// <summary>
	/// One attack's settings, filled from a single CSV row by createCsvReader.
	/// </summary>
	public class Parameter
	{
		public enum ActiveFlag : byte
		{
			ALWAYS,
			ON_USE_SKILL,
			ON_UNUSE_SKILL,
			SP_ATTACK
		}

		/// <summary>
		/// The "type" column holds two values. The remainder below 1000 is the attack type, and the
		/// thousands digit is the active flag. For example, 2015 gives type 15 and flag (2015 /
		/// 1000) % 10 = 2, which is ON_UNUSE_SKILL.
		/// </summary>
		public const short ACTIVE_FLAG_PLACE = 1000;

		public int id;
		public byte type;
		public Parameter.ActiveFlag active_flag;
		public float speed;
		public float range;
		public int fire_effect;
		public int bullet_effect;
		/// <summary>
		/// Starts empty rather than null, so load can read Length without a null check.
		/// </summary>
		public int[] sub_bullet_effects = new int[0];
		public int hit_effect;
		public List<int> frame = new List<int>();
		public List<byte> attack_pos = new List<byte>();
		public int fire_se;
		public byte hit_num = 1;
		public byte nock_back;
		/// <summary>
		/// Stays null unless the "back" column holds more than one value; getOption allows for
		/// that.
		/// </summary>
		public int[] option_param;

		/// <summary>
		/// Finds the row whose id matches. If there is none, it returns early and every field keeps
		/// its default.
		/// </summary>
		public void createCsvReader(CSVReader2 csv, int id)
		{
			int num = csv.searchItemIndex("id", id, (object a, object b) =>
			{
				return (int)a == (int)b;
			});
			if (num == -1)
			{
				return;
			}
			// The first value is the main bullet effect and the rest are sub-bullet effects. For
			// example, {5,7,9} gives bullet 5 and subs {7,9}.
			short[] item = csv.getItem<short[]>(num, "bullet");
			if (item.Length > 0)
			{
				this.bullet_effect = (int)item[0];
				if (item.Length > 1)
				{
					this.sub_bullet_effects = new int[item.Length - 1];
					for (int i = 0; i < this.sub_bullet_effects.Length; i++)
					{
						this.sub_bullet_effects[i] = (int)item[i + 1];
					}
				}
			}
			this.fire_effect = (int)csv.getItem<short>(num, "fire");
			// Times are truncated to whole frames. Later code reads attack_pos at the same index
			// as frame, so the two columns need equal lengths.
			float[] item2 = csv.getItem<float[]>(num, "time");
			for (int j = 0; j < item2.Length; j++)
			{
				this.frame.Add((int)item2[j]);
			}
			byte[] item3 = csv.getItem<byte[]>(num, "pos");
			for (int k = 0; k < item3.Length; k++)
			{
				this.attack_pos.Add(item3[k]);
			}
			this.hit_effect = (int)csv.getItem<short>(num, "hit");
			this.id = csv.getItem<int>(num, "id");
			this.range = csv.getItem<float>(num, "length");
			this.speed = csv.getItem<float>(num, "speed");
			short item4 = csv.getItem<short>(num, "type");
			this.type = (byte)(item4 % ACTIVE_FLAG_PLACE);
			try
			{
				this.active_flag = (BattleAnimetionData.Parameter.ActiveFlag)((byte)(item4 / ACTIVE_FLAG_PLACE % 10));
			}
			catch (System.InvalidCastException)
			{
			}
			this.fire_se = (int)csv.getItem<short>(num, "se");
			this.hit_num = csv.getItem<byte>(num, "hit_num");
			// The first value becomes the knockback and the rest become option_param. For example,
			// {3,10,20} gives nock_back 3 and options {10,20}.
			int[] item5 = csv.getItem<int[]>(num, "back");
			if (item5.Length > 0)
			{
				this.nock_back = (byte)item5[0];
				if (item5.Length > 1)
				{
					this.option_param = new int[item5.Length - 1];
					for (int l = 0; l < item5.Length - 1; l++)
					{
						this.option_param[l] = item5[l + 1];
					}
				}
			}
		}
	}

	public SpriteAnimeObject m_fireAnim;

	public SpriteAnimeObject m_bulletAnim;

	public SpriteAnimeObject[] m_subBulletAnim;

	public SpriteAnimeObject m_hitAnim;

	public BattleAnimetionData.Parameter param = new BattleAnimetionData.Parameter();

	/// <summary>
	/// Elapsed time in frame units, advanced by update and wrapped back to 0 at the end of a loop.
	/// </summary>
	public double m_time;

	/// <summary>
	/// Number of hits that fell inside the most recent update step.
	/// </summary>
	private byte m_num;

	public bool m_oneLoopEnd;

	private List<byte> m_posList = new List<byte>();

	public float m_damagePar = 1f;

	public BattleAnimetionData()
	{
	}

	/// <summary>
	/// Passing false clears the loop flag and the hit positions but keeps the current time.
	/// </summary>
	public void reset(bool time)
	{
		if (time)
		{
			this.m_time = 0.0;
		}
		this.m_oneLoopEnd = false;
		this.m_posList.Clear();
	}

	private string createAnimPath(int number)
	{
		// Ids are zero-padded to four digits, so 12 becomes "0012_a.bytes".
		return GameResourcesRoot.EFFECT_PATH + "attack/" + string.Format("{0:0000}", number) + "_a.bytes";
	}

	/// <summary>
	/// Loads each effect whose id is positive. Sub-bullets are loaded whenever the array is
	/// non-empty.
	/// </summary>
	public void load()
	{
		if (this.param.fire_effect > 0)
		{
			this.m_fireAnim = new SpriteAnimeObject();
			this.m_fireAnim.LoadFromFile(this.createAnimPath(this.param.fire_effect));
		}
		if (this.param.bullet_effect > 0)
		{
			this.m_bulletAnim = new SpriteAnimeObject();
			this.m_bulletAnim.LoadFromFile(this.createAnimPath(this.param.bullet_effect));
		}
		if (this.param.sub_bullet_effects.Length > 0)
		{
			this.m_subBulletAnim = Array.ConvertAll<int, SpriteAnimeObject>(this.param.sub_bullet_effects, (int id) =>
			{
				SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
				spriteAnimeObject.LoadFromFile(this.createAnimPath(id));
				return spriteAnimeObject;
			});
		}
		if (this.param.hit_effect > 0)
		{
			this.m_hitAnim = new SpriteAnimeObject();
			this.m_hitAnim.LoadFromFile(this.createAnimPath(this.param.hit_effect));
		}
		// Counts hit groups by merging equal adjacent frames, and splits damage evenly across the
		// groups. Frames {10,10,20} make two groups, so the factor is 0.5. {10,20,10} counts as
		// three.
		float num = 0f;
		int num2 = -1;
		for (int i = 0; i < this.param.attack_pos.Count; i++)
		{
			if (this.param.frame[i] == num2)
			{
				continue;
			}
			else
			{
				num2 = this.param.frame[i];
				num += 1f;
			}
		}
		// With no groups the factor stays 1, which avoids dividing by zero.
		this.m_damagePar = 1f / ((num <= 0f) ? 1f : num);
	}

	public void update(float speed)
	{
		// Nothing advances when there are no frames, when type is 0, or when the only frame is 0.
		if (this.param.frame.Count == 0 || this.param.type == 0)
		{
			return;
		}
		if (this.param.frame.Count == 1 && this.param.frame[0] == 0)
		{
			return;
		}
		this.m_num = 0;
		this.m_posList.Clear();
		// Collects hits whose frame lies in (m_time, m_time + speed]. With m_time 9, speed 2 and
		// frames {10,10,20}, the result is m_num 2 and two positions.
		for (int i = 0; i < this.param.frame.Count; i++)
		{
			if ((float)this.param.frame[i] > (float)this.m_time && (float)this.param.frame[i] <= (float)(this.m_time + (double)speed))
			{
				this.m_num += 1;
				this.m_posList.Add(this.param.attack_pos[i]);
			}
		}
		this.m_time += (double)speed;
		// Past the last frame, SP_ATTACK keeps its time, so no later frame can hit again. Other
		// flags wrap to 0.
		if ((double)this.param.frame[this.param.frame.Count - 1] < this.m_time)
		{
			if (this.param.active_flag == BattleAnimetionData.Parameter.ActiveFlag.SP_ATTACK)
			{
				return;
			}
			this.m_time = 0.0;
			this.m_oneLoopEnd = true;
		}
		// Landing exactly on the last frame marks the loop as ended without wrapping.
		if ((double)this.param.frame[this.param.frame.Count - 1] <= this.m_time)
		{
			this.m_oneLoopEnd = true;
		}
	}

	public int getOption(int idx, int def = 0)
	{
		int[] option_param = this.param.option_param;
		// Returns def for a null array, a negative index or an index past the end.
		return (option_param == null || idx < 0 || option_param.Length <= idx) ? def : option_param[idx];
	}

	public byte attackNum()
	{
		return this.m_num;
	}

	public List<byte> getAttackPos()
	{
		return this.m_posList;
	}

	/// <summary>
	/// Returns the first non-zero frame at or after the current time, or 1 if there is none.
	/// </summary>
	public float getNextTime()
	{
		for (int i = 0; i < this.param.frame.Count; i++)
		{
			if ((double)this.param.frame[i] >= this.m_time && this.param.frame[i] != 0)
			{
				return (float)this.param.frame[i];
			}
		}
		return 1f;
	}

	/// <summary>
	/// Counts the first frame strictly after m_time, plus any later entries with the same value
	/// wherever they sit.
	/// </summary>
	public int getNextAttackNum()
	{
		int num = 0;
		for (int i = 0; i < this.param.frame.Count; i++)
		{
			if ((double)this.param.frame[i] > this.m_time)
			{
				num++;
				for (int j = i + 1; j < this.param.frame.Count; j++)
				{
					if (this.param.frame[j] == this.param.frame[i])
					{
						num++;
					}
				}
				break;
			}
		}
		return num;
	}

	public float getNowTime()
	{
		return (float)this.m_time;
	}

	/// <summary>
	/// Uses the same selection as getNextAttackNum but returns the attack positions.
	/// </summary>
	public int[] getNextPos()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < this.param.frame.Count; i++)
		{
			if ((double)this.param.frame[i] > this.m_time)
			{
				list.Add((int)this.param.attack_pos[i]);
				for (int j = i + 1; j < this.param.frame.Count; j++)
				{
					if (this.param.frame[j] == this.param.frame[i])
					{
						list.Add((int)this.param.attack_pos[j]);
					}
				}
				break;
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Types 28 and 43–46 multiply hit_num by the truncated speed. An empty frame list throws, and
	/// the catch then reports 3600, 0 and 0.
	/// </summary>
	public void getDebugData(out float time, out int num, out int mnum)
	{
		try
		{
			time = (float)this.param.frame[this.param.frame.Count - 1];
			num = (int)this.param.hit_num;
			byte type = this.param.type;
			if (type != 28)
			{
				if (type >= 43 && type <= 46)
				{
					num *= (int)this.param.speed;
				}
			}
			else
			{
				num *= (int)this.param.speed;
			}
			mnum = (int)this.param.hit_num;
		}
		catch
		{
			time = 3600f;
			num = 0;
			mnum = 0;
		}
	}

	public bool IsSpecialAttack()
	{
		return this.param.active_flag == BattleAnimetionData.Parameter.ActiveFlag.SP_ATTACK;
	}
}
