/// <summary>
/// IResのアーカイブ関連
/// </summary>
public class IResArchive
{
	/// <summary>
	/// 保存データの並べ替え暗号。cipherで変換したものをanalysisで元に戻す
	/// </summary>
	public static class CipherSystem
	{
		const byte KEY = 0x5A;

		public static byte[] cipher(byte[] data) {
			byte[] ret = new byte[data.Length];
			for (int i = 0; i < data.Length; i++) {
				// Byte i is XORed with the low byte of KEY + i and stored from the end. analysis
				// reads from the end with the same i, so the two calls undo each other.
				ret[data.Length - 1 - i] = (byte)(data[i] ^ (KEY + i));
			}
			return ret;
		}

		public static byte[] analysis(byte[] data) {
			byte[] ret = new byte[data.Length];
			for (int i = 0; i < data.Length; i++) {
				ret[i] = (byte)(data[data.Length - 1 - i] ^ (KEY + i));
			}
			return ret;
		}
	}
}
