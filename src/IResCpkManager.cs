using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

/// <summary>
/// ダウンロードしたリソースパック（cpk）の管理。
/// パックはバージョン名ごとにデータフォルダへ保存され、登録したものがマウント対象になる。
/// </summary>
public class IResCpkManager
{
	class CpkInfo
	{
		public string name;
		public string version;
	}

	List<CpkInfo> m_cpkList = new List<CpkInfo>();

	/// <summary>
	/// バージョン名からパックのファイル名を作る
	/// </summary>
	public string createCpkName(string version) {
		// Files are named only by version, so two names with the same version share one file.
		return version + ".cpk";
	}

	public string getCpkFullPath(string version) {
		return GameResourcesRoot.getRootPath() + createCpkName(version);
	}

	/// <summary>
	/// ダウンロードを終えたパックを登録する
	/// </summary>
	public void addCpk_Version(string name, int size, string version) {
		// Registering the same name again replaces its entry. The size is not kept.
		m_cpkList.RemoveAll(c => c.name == name);
		CpkInfo info = new CpkInfo();
		info.name = name;
		info.version = version;
		m_cpkList.Add(info);
	}

	public bool isVersion(string version) {
		return m_cpkList.Exists(c => c.version == version);
	}

	/// <summary>
	/// 指定バージョンのパックを登録から外し、ファイルも消す
	/// </summary>
	public void deleteCpk(string[] versions) {
		foreach (string v in versions) {
			string path = getCpkFullPath(v);
			if (File.Exists(path)) {
				File.Delete(path);
			}
			// The entry is removed from the list even when its file was already gone.
			m_cpkList.RemoveAll(c => c.version == v);
		}
	}

	/// <summary>
	/// マウントするパックのフルパス（保存されているものだけ）
	/// </summary>
	public string[] getCpkMountList() {
		List<string> list = new List<string>();
		foreach (CpkInfo c in m_cpkList) {
			string path = getCpkFullPath(c.version);
			// Registered packs whose file is missing are left out.
			if (File.Exists(path)) {
				list.Add(path);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// サーバーのリソースバージョン一覧（1行1バージョン）を読み、取得するもの・消すものを決める
	/// </summary>
	public class RSDFReader
	{
		List<string> m_versions = new List<string>();
		List<string> m_deleteList = new List<string>();

		/// <summary>
		/// サーバーのバージョンファイルを読む
		/// </summary>
		public void readRSDFToServer(string url) {
			m_versions.Clear();
			try {
				using (HttpClient client = new HttpClient()) {
					// Waits for the download to finish. Any failure is logged and leaves the
					// version list empty, since it was cleared above.
					byte[] data = client.GetByteArrayAsync(url).Result;
					// addVersions trims each line, so a trailing "\r" from CRLF endings is removed
					// too.
					addVersions(Encoding.UTF8.GetString(data).Split('\n'));
				}
			} catch (Exception e) {
				IResDebugLogSystem.debugLog("RSDF read error " + url + " " + e.Message);
			}
		}

		/// <summary>
		/// 通信で受け取ったバージョン一覧を読む
		/// </summary>
		public void readRSDFToServer(IResCpkManager manager, string[] versionList) {
			m_versions.Clear();
			if (versionList != null) {
				addVersions(versionList);
			}
		}

		void addVersions(string[] lines) {
			foreach (string line in lines) {
				string v = line.Trim();
				// Blank lines and repeats are dropped, and first-seen order is kept.
				if (v.Length > 0 && !m_versions.Contains(v)) {
					m_versions.Add(v);
				}
			}
		}

		/// <summary>
		/// まだ持っていないバージョン。持っていて一覧にないものは削除リストへ入る
		/// </summary>
		public List<string> getLoadList(IResCpkManager manager) {
			// Also rebuilds the delete list, so this must run before getDeleteList.
			m_deleteList.Clear();
			foreach (CpkInfo c in manager.m_cpkList) {
				if (!m_versions.Contains(c.version)) {
					m_deleteList.Add(c.version);
				}
			}
			// Returns the versions not registered yet, in server order.
			return m_versions.FindAll(v => !manager.isVersion(v));
		}

		public string[] getDeleteList() {
			return m_deleteList.ToArray();
		}
	}

	/// <summary>
	/// パックのダウンロード。update()を呼ぶたびに1つずつ取得して保存する
	/// </summary>
	public class IResCpkLoader
	{
		public delegate void EndCallback(string name, int size, string version);

		/// <summary>
		/// ダウンロード1件分
		/// </summary>
		public class CpkLoaderObject
		{
			public string m_url;
			public string m_fullPath;
			public string m_version;
			public string m_name;
			public EndCallback m_callback;

			public CpkLoaderObject(string url, string urlDir, string fullPath, string version, string name, EndCallback callback) {
				m_url = url;
				m_fullPath = fullPath;
				m_version = version;
				m_name = name;
				m_callback = callback;
			}
		}

		CpkLoaderObject[] m_list;
		int m_index = 0;
		bool m_error = false;

		public IResCpkLoader(CpkLoaderObject[] list) {
			m_list = list;
		}

		/// <summary>
		/// 次の1件を取得する。全て終わるか失敗したらtrue
		/// </summary>
		public bool update() {
			if (isEnd()) {
				return true;
			}
			CpkLoaderObject o = m_list[m_index];
			try {
				using (HttpClient client = new HttpClient()) {
					// Fetches one file per call. On failure m_index stays where it is and m_error
					// ends the loader, so later entries are not tried.
					byte[] data = client.GetByteArrayAsync(o.m_url).Result;
					File.WriteAllBytes(o.m_fullPath, data);
					if (o.m_callback != null) {
						o.m_callback(o.m_name, data.Length, o.m_version);
					}
				}
				m_index++;
			} catch (Exception e) {
				IResDebugLogSystem.debugLog("cpk download error " + o.m_url + " " + e.Message);
				m_error = true;
			}
			return isEnd();
		}

		public bool isEnd() {
			return m_error || m_index >= m_list.Length;
		}

		/// <summary>
		/// 進み具合（0～1）
		/// </summary>
		public float getProgress() {
			// An empty list counts as done. Example: 2 of 5 files fetched gives 0.4.
			return m_list.Length == 0 ? 1f : (float)m_index / m_list.Length;
		}
	}
}
