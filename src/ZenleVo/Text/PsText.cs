/*
 * String extension methods that parse a numeric type and fall back to the supplied default, zero
 * unless given, whenever parsing fails. Each wraps the type's standard TryParse, so null,
 * malformed or out-of-range text, such as "300" for a byte, yields def rather than an exception.
 */
namespace ZenleVo.Text {
	public static class PsText {
		public static byte TryParseByte(this string txt, byte def = 0) {
			return byte.TryParse(txt, out var res) ? res : def;
		}

		public static sbyte TryParseSbyte(this string txt, sbyte def = 0) {
			return sbyte.TryParse(txt, out var res) ? res : def;
		}

		public static short TryParseShort(this string txt, short def = 0) {
			return short.TryParse(txt, out var res) ? res : def;
		}

		public static ushort TryParseUshort(this string txt, ushort def = 0) {
			return ushort.TryParse(txt, out var res) ? res : def;
		}

		public static int TryParseInt(this string txt, int def = 0) {
			return int.TryParse(txt, out var res) ? res : def;
		}

		public static uint TryParseUint(this string txt, uint def = 0) {
			return uint.TryParse(txt, out var res) ? res : def;
		}

		public static long TryParseLong(this string txt, long def = 0) {
			return long.TryParse(txt, out var res) ? res : def;
		}

		public static ulong TryParseUlong(this string txt, ulong def = 0) {
			return ulong.TryParse(txt, out var res) ? res : def;
		}

		/// <summary>
		/// float and double parse with the current culture, so the decimal separator accepted
		/// depends on the thread's culture settings.
		/// </summary>
		public static float TryParseFloat(this string txt, float def = 0) {
			return float.TryParse(txt, out var res) ? res : def;
		}

		public static double TryParseDouble(this string txt, double def = 0) {
			return double.TryParse(txt, out var res) ? res : def;
		}
	}
}
