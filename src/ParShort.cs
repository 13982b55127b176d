/// <summary>
/// 百分率の補正値（short）。加算して使い、shortに戻して読む
/// </summary>
public class ParShort
{
	/// <summary>
	/// Stored as a short; the implicit int conversion lets it join int arithmetic without a cast.
	/// </summary>
	short m_value;

	public ParShort(short value) {
		m_value = value;
	}

	public static implicit operator ParShort(short value) {
		return new ParShort(value);
	}

	public static explicit operator short(ParShort p) {
		return p.m_value;
	}

	public static implicit operator int(ParShort p) {
		return p.m_value;
	}

	/// <summary>
	/// The sum wraps in an unchecked context: for example, 30000 + 30000 gives -5536.
	/// </summary>
	public static ParShort operator +(ParShort a, ParShort b) {
		return new ParShort((short)(a.m_value + b.m_value));
	}

	/// <summary>
	/// short.Parse throws on text that is not a number within the short range.
	/// </summary>
	public static ParShort parse(string s) {
		return new ParShort(short.Parse(s));
	}

	public override string ToString() {
		return m_value.ToString();
	}
}
