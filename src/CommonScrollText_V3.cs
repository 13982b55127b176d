/*
 * Holds text for a scroll view and writes it into the Text child under its content. Text set
 * before Start is stored, then applied once Start finds that child.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonScrollText_V3 : MonoBehaviour
{
		/**
		 * スクロールビューがリストを表示するときで１個目にインスタンスするテキスト
		 */
		[SerializeField]
		GameObject content;
		private Text elem1st;
		string text;

		// Use this for initialization
		void Start ()
		{
				if (content == null) {
			content = this.transform.FindChild ("Viewport/Content").gameObject;
				}

				elem1st = content.transform.FindChild ("Text").gameObject.GetComponent<Text> ();
				if (elem1st != null) {
						elem1st.text = text;
				}

		}

		// テキスト設定
		public void SetText (string t)
		{
				text = t;

				if (elem1st != null) {
						elem1st.text = text;
				}
		}
}
