/*
 * Slides one door along local x between its configured offset and x 0 with iTween, running an
 * optional callback after each slide. Appear first snaps the door to movePosition; Disappear moves
 * only x back, leaving y unchanged. iTween's oncomplete reaches the private handlers by name.
 */
using UnityEngine;

public class ConnectDoor_V3 : MonoBehaviour {
		[SerializeField]
		Vector2 movePosition;						//2015/03/04 追加	登場時の移動方向
		[SerializeField]
		float speed;								//2015/03/04 追加	中継シーン開始のドア時間設定

		public delegate void CallBack();
		CallBack appearDelegate;
		CallBack disappearDelegate;

		// Use this for initialization
		void Start () {
						
		}
		
		// Update is called once per frame
		void Update () {
		}


		public void Appear(CallBack callBack = null){
				// A new call replaces any callback still pending from an earlier slide.
				appearDelegate = callBack;
		transform.localPosition = movePosition;			//2015/03/04 変更
				iTween.MoveTo(gameObject,iTween.Hash("x",0,"isLocal",true,"time",speed,"oncomplete","AppearCallBack"));
		}

		public void Disappear(CallBack callBack=null){
				disappearDelegate = callBack;
				iTween.MoveTo(gameObject,iTween.Hash("x",movePosition.x,"isLocal",true,"time",speed,"oncomplete","DisappearCallBack"));//2015/03/04 変更
		}

		private void AppearCallBack () {
				if (appearDelegate != null) {
						appearDelegate ();
				}
		}
		
		private void DisappearCallBack () {
				if (disappearDelegate != null) {
						disappearDelegate ();
				}
		}
}
