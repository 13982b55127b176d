/*
 * Encrypts save data with FileLoader's 3DES cipher and writes it to a full path, so loadFile3Des
 * can read it back. IO or access errors return false.
 */
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// セーブファイルの書き込み（FileLoader.loadFile3Desで読める3DES形式）
/// </summary>
public class FileWriter
{
	/// <summary>
	/// 暗号化してフルパスへ書く。書けなかった場合はfalse
	/// </summary>
	public static bool fileWriter3Des(byte[] data, string path) {
		try {
			byte[] enc;
			using (TripleDES des = FileLoader.createSaveCipher())
			using (ICryptoTransform transform = des.CreateEncryptor()) {
				enc = transform.TransformFinalBlock(data, 0, data.Length);
			}
			File.WriteAllBytes(path, enc);
			return true;
		} catch (IOException) {
			return false;
		} catch (System.UnauthorizedAccessException) {
			return false;
		}
	}
}
