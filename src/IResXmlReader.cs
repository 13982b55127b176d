using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// XMLを「要素名/要素名/...」のパスで値を引ける表にして読む
/// </summary>
public class IResXmlReader
{
	/// <summary>
	/// 読み込んだ値の表
	/// </summary>
	public class ReadData
	{
		Dictionary<string, string> m_data = new Dictionary<string, string>();

		public void setData(string key, string value) {
			m_data[key] = value;
		}

		/// <summary>
		/// パスの値。無ければnull
		/// </summary>
		public string getData(string key) {
			string value;
			m_data.TryGetValue(key, out value);
			return value;
		}

		public void debugDump() {
			foreach (KeyValuePair<string, string> pair in m_data) {
				IResDebugLogSystem.debugLog(pair.Key + " = " + pair.Value);
			}
		}
	}

	/// <summary>
	/// アーカイブのXMLを読む。isDumpなら読んだ値をログに出す。ファイルが無ければnull
	/// </summary>
	public static ReadData loadGetDataList(string path, bool isDump = true) {
		byte[] buffer = FileLoader.load(path);
		if (buffer == null) {
			return null;
		}
		ReadData data = new ReadData();
		using (XmlReader reader = XmlReader.Create(new MemoryStream(buffer))) {
			List<string> names = new List<string>();
			while (reader.Read()) {
				switch (reader.NodeType) {
				case XmlNodeType.Element:
					names.Add(reader.Name);
					if (reader.IsEmptyElement) {
						data.setData(string.Join("/", names.ToArray()), string.Empty);
						names.RemoveAt(names.Count - 1);
					}
					break;
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
					data.setData(string.Join("/", names.ToArray()), reader.Value);
					break;
				case XmlNodeType.EndElement:
					names.RemoveAt(names.Count - 1);
					break;
				}
			}
		}
		if (isDump) {
			data.debugDump();
		}
		return data;
	}
}
