/*
 * Runs a persistent connection overlay made of two sliding doors, a knob animator and a connecting
 * animation. StartConnection slides the doors in, and IntermediateConnect shows only the
 * animation. Both set onConnect, so repeat calls are ignored until it clears. ClearConnect raises
 * a flag that Update handles on the next frame: it slides the doors out, greys the knob and hides
 * the animation, and the left door's completion then hides the view and touch panel. CloseDoor
 * does the same closing after a wait and ignores IsLock.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ConnectCanvas_V3 : SingletonMonoBehaviour<ConnectCanvas_V3> {
		[SerializeField]
		GameObject ConnectView;
		[SerializeField]
		GameObject touchControlPanel;	//2014/12/11 追加
		[SerializeField]
		GameObject connectAnime;		//2014/04/04	追加 中継時に表示する接続アニメーション
		[SerializeField]
		ConnectDoor_V3 leftDoor;
		[SerializeField]
		ConnectDoor_V3 rightDoor;
		[SerializeField]
		Animator knob;				//2015/02/27 追加
		bool ConnectionEndFlg;
		bool onConnect;
		[SerializeField]	//2015/03/10 追加
		RawImage[] doorImages;
		public bool IsLock;			//2015/05/20 ハウスでは中継しないようロック

		public bool IsConnecting{
				get{ return onConnect; }
		}


		// Use this for initialization
		void Start () {
		// A copy that is not the registered singleton instance removes itself here.
		if(this != SingletonMonoBehaviour<ConnectCanvas_V3>.Instance || Application.loadedLevel.ToString() == "GGENE_BREAK"){
					Destroy(this.gameObject);
					return;
				}
				SetDoorImage();	//2015/03/10 追加
				DontDestroyOnLoad(this.gameObject);
		}

		// Update is called once per frame
		void Update () {
				// The request is handled here in the frame loop, so each ClearConnect call
				// triggers the closing steps at most once.
				if(ConnectionEndFlg){
						ConnectionEndFlg = false;
						onConnect = false;
						leftDoor.Disappear(ClearCallBack);
						rightDoor.Disappear();
						knob.enabled = false;
						knob.GetComponent<Image>().color = Color.gray;
						connectAnime.SetActive(false);
				}
		//2015/03/10 追加
		if(doorImages[0].texture == null){
			SetDoorImage();	//2015/03/10 追加
		}
		}

		public IEnumerator CloseDoor(){
				// Waits one frame at a time while the scene manager's flag stays set, then closes.
				while (IResSceneManager.isGoToVer2Main) {
						yield return null;
				}

				ConnectionEndFlg = false;
				onConnect = false;
				leftDoor.Disappear(ClearCallBack);
				rightDoor.Disappear();
				knob.enabled = false;
				knob.GetComponent<Image>().color = Color.gray;
				connectAnime.SetActive(false);
		}

		public void StartConnection(ConnectDoor_V3.CallBack callBack = null){
				if(!onConnect){
			//2015/04/22
				knob.GetComponent<Image>().color = Color.gray;
						
						ConnectView.SetActive(true);
						touchControlPanel.SetActive(true);
						onConnect = true;
						leftDoor.Appear(StartCallBack);
						rightDoor.Appear(callBack);
						knob.transform.localRotation = Quaternion.identity;	

						// In this case CloseDoor starts straight away, so the doors close again
						// right after they begin opening.
						if(TitleSceneManager_V3.GoToVer2Home){
								StartCoroutine(CloseDoor());
						}
				}

		}

		//2014/04/23 追加	システムメニュー中継時に表示する接続アニメーションを表示するメソッド
		public void IntermediateConnect(){
				if(!onConnect){
						ConnectView.SetActive(true);
						touchControlPanel.SetActive(true);
						onConnect = true;
						connectAnime.SetActive(true);
			knob.GetComponent<Image>().color =	Color.white;
				}
		}

		public void ClearConnect(){
						// While IsLock is set, close requests are dropped rather than queued.
						if(!IsLock){
						ConnectionEndFlg = true;
						}
		}

		private void StartCallBack(){

				knob.enabled = true;
		}

		private void ClearCallBack(){
				ConnectView.SetActive(false);
				touchControlPanel.SetActive(false);
		}

		/// <summary>
		/// ドアロゴに関る素材をセット
		/// </summary>
		private void SetDoorImage(){
		//2015/03/10 追加
			// 左から
			string texturePath = GameResourcesRoot.V3_PATH + "home/loading/loading_00.png";
			Texture texture = IResTextureManager.getTexture(texturePath);
			// Requires at least two door images: loading_00 goes to index 1 and loading_01 to
			// index 0.
			doorImages[1].texture = texture;

			// 右から
			texturePath = GameResourcesRoot.V3_PATH + "home/loading/loading_01.png";
			texture = IResTextureManager.getTexture(texturePath);
			doorImages[0].texture = texture;
		}

		//2015/12/03 追加
		public void ConnectAnimation(bool isAnim){
				// Toggles visibility only; onConnect and the door positions are left as they are.
				ConnectView.SetActive(isAnim);
			touchControlPanel.SetActive(isAnim);
			connectAnime.SetActive(isAnim);

		}
}
