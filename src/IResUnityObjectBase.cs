using System.Globalization;
using System.Xml;
using UnityEngine;

namespace IResUnityObjects
{
	/// <summary>
	/// シーン上でIResの部品を組むためのオブジェクトの基本クラス。
	/// 設定をXMLへ保存・読み込みし、同じ部品を作るプログラムコードを出力する。毎フレームmain()を呼ぶ
	/// </summary>
	public class IResUnityObjectBase : MonoBehaviour
	{
		void Update() {
			main();
		}

		/// <summary>
		/// 毎フレームの処理
		/// </summary>
		public virtual void main() {
		}

		public virtual void draw() {
		}

		public virtual bool isEnd() {
			return true;
		}

		public virtual void setColor(float r, float g, float b, float a) {
		}

		//プログラムコード出力（変数定義・初期化・処理・描画・PC向け）
		public virtual string getProgramCode_define() {
			return string.Empty;
		}

		public virtual string getProgramCode_init() {
			return string.Empty;
		}

		public virtual string _getProgramCode_main() {
			return string.Empty;
		}

		public virtual string getProgramCode_draw() {
			return string.Empty;
		}

		public virtual string getProgramCode_pc() {
			return string.Empty;
		}

		/// <summary>
		/// 設定をXMLへ書く
		/// </summary>
		public virtual void getSaveString(XmlTextWriter w) {
		}

		/// <summary>
		/// 位置・拡縮・Z回転を書く
		/// </summary>
		public void addBaseXml(XmlTextWriter w) {
			Vector3 p = transform.localPosition;
			Vector3 s = transform.localScale;
			w.WriteElementString("position", p.x.ToString(CultureInfo.InvariantCulture) + "," + p.y.ToString(CultureInfo.InvariantCulture) + "," + p.z.ToString(CultureInfo.InvariantCulture));
			w.WriteElementString("scale", s.x.ToString(CultureInfo.InvariantCulture) + "," + s.y.ToString(CultureInfo.InvariantCulture) + "," + s.z.ToString(CultureInfo.InvariantCulture));
			w.WriteElementString("rotation", transform.localEulerAngles.z.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// addBaseXmlで書いた値を読む。offsetはこのオブジェクトの要素までのパス
		/// </summary>
		public virtual void loadXml(IResXmlReader.ReadData data, string offset) {
			string p = data.getData(offset + "position");
			if (p != null) {
				transform.localPosition = parseVector(p);
			}
			string s = data.getData(offset + "scale");
			if (s != null) {
				transform.localScale = parseVector(s);
			}
			string r = data.getData(offset + "rotation");
			if (r != null) {
				transform.localEulerAngles = new Vector3(0f, 0f, float.Parse(r, CultureInfo.InvariantCulture));
			}
		}

		static Vector3 parseVector(string str) {
			string[] v = str.Split(',');
			return new Vector3(float.Parse(v[0], CultureInfo.InvariantCulture), float.Parse(v[1], CultureInfo.InvariantCulture), float.Parse(v[2], CultureInfo.InvariantCulture));
		}
	}
}
