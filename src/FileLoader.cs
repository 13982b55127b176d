/*
 * Reads game data by name from files under GameResourcesRoot.getRootPath(), keeping each file's
 * bytes in a static cache until clear or exit. It also loads TextAssets from Resources and
 * decrypts save files with the 3DES cipher that FileWriter shares; init and addBindCpk do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// ゲームデータの読み込み。
/// アーカイブ内の名前（"Resource/..."）はデータフォルダ（GameResourcesRoot.getRootPath()）の下のファイルとして探す。
/// セーブファイルはフルパスで渡し、3DESで暗号化されている。
/// </summary>
public class FileLoader
{
	//セーブファイルの鍵
	static readonly byte[] SAVE_KEY = System.Text.Encoding.ASCII.GetBytes("IResSaveDataKey_24Bytes!");
	static readonly byte[] SAVE_IV = System.Text.Encoding.ASCII.GetBytes("IResSvIV");

	//読み込んだデータのキャッシュ
	static Dictionary<string, byte[]> m_cache = new Dictionary<string, byte[]>();

	/// <summary>
	/// セーブファイル用の3DES
	/// </summary>
	internal static TripleDES createSaveCipher() {
		TripleDES des = TripleDES.Create();
		des.Key = SAVE_KEY;
		des.IV = SAVE_IV;
		des.Mode = CipherMode.CBC;
		des.Padding = PaddingMode.PKCS7;
		return des;
	}

	/// <summary>
	/// パックをマウントする（パックは読まず、データフォルダのファイルを読むので何もしない）
	/// </summary>
	public static void init(string[] cpkList) {
	}

	public static void addBindCpk(string[] cpkList) {
	}

	public static void exit() {
		clear();
	}

	/// <summary>
	/// 読み込みキャッシュを破棄する
	/// </summary>
	public static void clear() {
		m_cache.Clear();
	}

	static string getArchivePath(string name) {
		// No separator is inserted, so the root path is expected to end with one.
		return GameResourcesRoot.getRootPath() + name;
	}

	/// <summary>
	/// フルパスのファイルがあるか
	/// </summary>
	public static bool isFile(string path) {
		return File.Exists(path);
	}

	/// <summary>
	/// アーカイブ内にあるか
	/// </summary>
	public static bool isFileInArchive(string name) {
		if (string.IsNullOrEmpty(name)) {
			return false;
		}
		// A cached name counts as present even after its file is gone.
		return m_cache.ContainsKey(name) || File.Exists(getArchivePath(name));
	}

	/// <summary>
	/// アーカイブ内のデータを読む。無ければnull
	/// </summary>
	public static byte[] load(string name) {
		byte[] data;
		// A cache hit returns the stored array itself, so a caller that changes it also changes
		// later loads.
		if (m_cache.TryGetValue(name, out data)) {
			return data;
		}
		if (!isFileInArchive(name)) {
			return null;
		}
		// Read errors here are not caught and reach the caller.
		data = File.ReadAllBytes(getArchivePath(name));
		m_cache[name] = data;
		return data;
	}

	/// <summary>
	/// Resourcesフォルダのデータを読む（拡張子は付けずに探す）。無ければnull
	/// </summary>
	public static byte[] loadResourcesFile(string path) {
		// The extension is removed because Resources.Load takes names without one: "data/a.bytes"
		// becomes "data/a". The cast throws if the asset is not a TextAsset.
		TextAsset asset = (TextAsset)Resources.Load(Path.ChangeExtension(path, null));
		if (asset == null) {
			return null;
		}
		return asset.bytes;
	}

	/// <summary>
	/// 暗号化されたセーブファイルを読む。無い・壊れている場合はnull
	/// </summary>
	public static byte[] loadFile3Des(string path) {
		if (!File.Exists(path)) {
			return null;
		}
		try {
			byte[] data = File.ReadAllBytes(path);
			using (TripleDES des = createSaveCipher())
			using (ICryptoTransform transform = des.CreateDecryptor()) {
				// A wrong key or broken padding raises CryptographicException, which is turned
				// into null below.
				return transform.TransformFinalBlock(data, 0, data.Length);
			}
		} catch (CryptographicException) {
			return null;
		} catch (IOException) {
			return null;
		}
	}
}
