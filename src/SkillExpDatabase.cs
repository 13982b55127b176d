/*
 * Loads a table of skill-description templates once and, for a given CharacterSkill, returns the
 * templates whose conditions hold, filled with field values read by reflection. Each data row
 * pairs a condition over one or more CharacterSkill fields with a text holding brace placeholders.
 * The constructor parses both into ExpData entries and rewrites the placeholders as String.Format
 * indexes. getSkillList works only after createDatabase has set the shared instance; it calls
 * getSkillExp, then appends texts chosen by the skill's change ranges.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System;

public class SkillExpDatabase
{
	/// <summary>
	/// Shared instance set by createDatabase and cleared by deleteDatabase; getSkillList returns
	/// null while it is unset.
	/// </summary>
	static SkillExpDatabase c_inst;

	private enum Condition
	{
		GREATOR,
		GREATOR_EQUAL,
		LESS,
		LESS_EQUAL,
		EQUAL,
		NOT_EQUAL,
	}

	private class ExpData
	{
		/// <summary>
		/// Field names from the condition, split on '+', whose values are summed before comparing;
		/// "atk+def&gt;=10" gives atk and def.
		/// </summary>
		public string[] m_condParam1;
		/// <summary>
		/// Right-hand threshold of the condition, 0 when there is no operator or the number fails
		/// to parse.
		/// </summary>
		public float m_condParam2;
		public Condition m_condFunc;

		public string m_exp;
		/// <summary>
		/// Slot 0 holds the '*' placeholder or stays null; later slots are named fields in order of
		/// appearance. The array is empty when the text had no placeholders.
		/// </summary>
		public ArgData[] m_args;

		public class ArgData
		{
			public string m_name;
			public Func<float, string> m_format;
			public static string normalFormat(float val) { return ((int)val).ToString(); }
			/// <summary>
			/// Truncates toward zero before taking the absolute value, so -3.7 gives 3.
			/// </summary>
			public static string intAbsFormat(float val) { return Mathf.Abs((int)val).ToString(); }
			/// <summary>
			/// Scales a fraction to a percentage: 0.15 gives 15.
			/// </summary>
			public static string floatFormat(float val) { return Math.Round((double)(val * 100f)).ToString(); }
			/// <summary>
			/// Treats the value as a multiplier: 1.25 gives 25.
			/// </summary>
			public static string type1(float val) { return Math.Round((double)((val - 1f) * 100f)).ToString(); }
		}

		public static bool check(Condition c, float a, float b)
		{
			switch (c)
			{
				case Condition.EQUAL: return a == b;
				case Condition.NOT_EQUAL: return a != b;
				case Condition.GREATOR: return a > b;
				case Condition.GREATOR_EQUAL: return a >= b;
				case Condition.LESS: return a < b;
				case Condition.LESS_EQUAL: return a <= b;
				default: return false;
			}
		}
	}

	List<ExpData> m_data;

	/// <summary>
	/// Public fields of CharacterSkill by name. As a field initializer it is built before the
	/// constructor body, which uses it to choose formats.
	/// </summary>
	Dictionary<string, FieldInfo> m_dict = ZenleVo.PsUtility.ToDictionary(typeof(CharacterSkill).GetFields(), v => v.Name, v => v);

	private SkillExpDatabase()
	{
		// If the file is missing, m_data stays null and getSkillExp returns an empty list.
		var buff = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "skillexp.bytes");
		if (buff == null) return;

		// The file is read as UTF-16, and CRLF is normalized so lines don't keep a trailing '\r'.
		var src = System.Text.Encoding.Unicode.GetString(buff).Replace("\r\n", "\n").Split('\n');

		m_data = new List<ExpData>();

		// Row 0 is skipped as a header, and blank rows and rows starting with '#' are ignored.
		// Column 0 is the condition and column 1 the template text.
		for (int i = 1; i < src.Length; i++)
		{
			var v = src[i];
			if (v == string.Empty || v.StartsWith("#", StringComparison.Ordinal)) continue;

			var words = v.Split(',');
			if (words.Length < 2) continue;

			var d = new ExpData();

			getCondition(words[0], out d.m_condParam1, out d.m_condFunc, out d.m_condParam2);
			if (d.m_condParam1 == null) continue;

			var exp = new List<char>();
			var args = new List<ExpData.ArgData> { null };
			
			var chars = words[1].ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				if (chars[index] != '{') { exp.Add(chars[index]); continue; }
				
				string[] w;
				// getName returns the length inside the braces, so adding one leaves index on the
				// closing '}' and the loop's increment steps past it. For "{atk/1}", w is ["atk",
				// "1"].
				index += getName(chars, index, out w) + 1;

				if (w == null) continue;

				int argIndex = 0;
				ExpData.ArgData arg = new ExpData.ArgData();
				bool isFloat = false;
				if (w[0] != "*")
				{
					arg.m_name = w[0];
					argIndex = args.Count;

					// Only placeholders without a format flag are checked against CharacterSkill;
					// an unknown name drops the placeholder from the text.
					if (w[1] == null)
					{
						var field = ZenleVo.PsUtility.GetValueOrDefault(m_dict, w[0], null);
						if (field == null) continue;
						isFloat = (field.FieldType == typeof(float));
					}

					args.Add(arg);
				}
				else
				{
					// '*' stands for the summed condition value and is formatted as a float if any
					// condition field is a float.
					isFloat = Array.Exists(d.m_condParam1, _v =>
					{
						var field = ZenleVo.PsUtility.GetValueOrDefault(m_dict, _v, null);
						return field != null && field.FieldType == typeof(float);
					});
					args[0] = arg;
				}

				// Flag "1" selects type1 and "!" the absolute integer; otherwise float fields get
				// the percentage format and the rest are truncated to int.
				if (arg.m_format == null)
				{
					if (w[1] == "1") arg.m_format = ExpData.ArgData.type1;
					else if (w[1] == "!") arg.m_format = ExpData.ArgData.intAbsFormat;
					else if (isFloat) arg.m_format = ExpData.ArgData.floatFormat;
					else arg.m_format = ExpData.ArgData.normalFormat;
				}

				exp.Add('{');
				// The placeholder becomes {n}, where n is its slot in args.
				exp.Add((char)('0' + argIndex));
				exp.Add('}');
			}

			// A text with no placeholders ends up with an empty args array.
			if (args.Count == 1 && args[0] == null) args.Clear();

			d.m_args = args.ToArray();
			// A literal backslash-n in the data becomes a line break followed by a full-width
			// space.
			d.m_exp = new string(exp.ToArray()).Replace("\\n", "\n　");

			m_data.Add(d);
		}
	}

	public static void createDatabase() { c_inst = new SkillExpDatabase(); }
	public static void deleteDatabase() { c_inst = null; }

	/// <summary>
	/// Reads the placeholder whose '{' is at idx and splits its content at the last '/' into name
	/// and flag; words[1] stays null when there is no '/'. An unclosed brace is read to the end of
	/// the array.
	/// </summary>
	private int getName(char[] src, int idx, out string[] words)
	{
		words = new string[2];
		int w = -1;
		int i = idx;
		for (; i < src.Length && src[i] != '}'; ++i)
		{
			if (src[i] == '/') w = i;
		}

		if (w != -1)
		{
			words[0] = new string(src, idx + 1, w - idx - 1);
			words[1] = new string(src, w + 1, i - w - 1);
		}
		else if (i > idx)
		{
			words[0] = new string(src, idx + 1, i - idx - 1);
		}
		else
		{
			words = null;
			return 0;
		}

		return i - idx - 1;
	}

	/// <summary>
	/// Operators are tried in the order &gt;, &lt;, !=, ==, each at its first occurrence; a lone
	/// '=' or '!' doesn't count. Without an operator, the whole text is a field list tested for a
	/// sum greater than 0.
	/// </summary>
	private void getCondition(string src, out string[] words, out Condition c, out float value)
	{
		words = null;
		c = Condition.EQUAL;
		value = 0f;

		int idx = -1;
		int cndIdx = -1;
		var chars = src.ToCharArray();

		if ((idx = src.IndexOf('>')) >= 0)
		{
			if ((idx + 1 < chars.Length) && chars[idx + 1] == '=')
			{
				c = Condition.GREATOR_EQUAL;
				cndIdx = idx + 1;
			}
			else
			{
				c = Condition.GREATOR;
				cndIdx = idx;
			}
		}
		else if ((idx = src.IndexOf('<')) >= 0)
		{
			if ((idx + 1 < chars.Length) && chars[idx + 1] == '=')
			{
				c = Condition.LESS_EQUAL;
				cndIdx = idx + 1;
			}
			else
			{
				c = Condition.LESS;
				cndIdx = idx;
			}
		}
		else if ((idx = src.IndexOf('!')) >= 0 && (idx + 1 < chars.Length) && chars[idx + 1] == '=')
		{
			c = Condition.NOT_EQUAL;
			cndIdx = idx + 1;
		}
		else if ((idx = src.IndexOf('=')) >= 0 && (idx + 1 < chars.Length) && chars[idx + 1] == '=')
		{
			c = Condition.EQUAL;
			cndIdx = idx + 1;
		}
		else
		{
			c = Condition.GREATOR;
			words = src.Split('+');
			value = 0f;
			return;
		}

		words = src.Substring(0, idx).Split('+');
		float.TryParse(src.Substring(cndIdx + 1), out value);
	}

	public static List<string> getSkillList(CharacterSkill skill)
	{
		if (c_inst == null) return null;
		var v = c_inst.getSkillExp(skill);
		// For each change range, the first entry whose fields include the skill's change-range
		// text and whose condition holds against the range is appended. Its text is added as
		// stored, without filling its placeholders.
		var ranges = skill.GetChangeRangeList();
		if (ranges.Count > 0)
		{
			string text = skill.GetChangeRangeSkillText();
			var _data = c_inst.m_data.Where(_explanation => _explanation.m_condParam1.Any(_text => _text == text)).ToList();

			foreach (var range in ranges)
			{
				var d = _data.FirstOrDefault(_explanation =>
				{
					return ExpData.check(_explanation.m_condFunc, range, _explanation.m_condParam2);
				});

				if (d != null) v.Add(d.m_exp);
			}
		}
		return v;
	}

	private List<string> getSkillExp(CharacterSkill skill)
	{
		var ret = new List<string>();

		if (m_data == null) return ret;

		for (int i = 0; i < m_data.Count; i++)
		{
			var d = m_data[i];
			float val = 0f;
			// Fields missing from CharacterSkill add nothing to the sum.
			for (int j = 0; j < d.m_condParam1.Length; j++)
			{
				var field = ZenleVo.PsUtility.GetValueOrDefault(m_dict, d.m_condParam1[j], null);
				if (field != null) val += getValue(field.GetValue(skill));
			}
			if (ExpData.check(d.m_condFunc, val, d.m_condParam2))
			{
				var argLength = d.m_args.Length;
				object[] args = new object[argLength];
				// When the text had only named placeholders, slot 0 is filled with 0.
				if (argLength > 0)
				{
					// String.Format receives the formatted condition value at {0}, and each other
					// field value passed through its own m_format.
					if (d.m_args[0] != null) args[0] = d.m_args[0].m_format(val);
					else args[0] = 0;

					for (int argIndex = 1; argIndex < argLength; argIndex++)
					{
						var field = ZenleVo.PsUtility.GetValueOrDefault(m_dict, d.m_args[argIndex].m_name, null);
						// A named field missing from CharacterSkill is passed as 0.
						if (field != null) args[argIndex] = d.m_args[argIndex].m_format(getValue(field.GetValue(skill)));
						else args[argIndex] = 0f;
					}
				}
				ret.Add(string.Format(d.m_exp, args));
			}
		}

		return ret;
	}

	/// <summary>
	/// Values that aren't IConvertible, such as null, read as 0. Bools read as 1 or 0, and strings
	/// are parsed with the current culture.
	/// </summary>
	static private float getValue(object v)
	{
		var _v = v as System.IConvertible;
		float ret = 0f;

		if (_v != null)
		{
			ret = Convert.ToSingle(v, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
		}

		return ret;
	}
}
