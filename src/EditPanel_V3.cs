using UnityEngine;
using UnityEngine.UI;

public class EditPanel_V3 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void HomeButton(){
		// ホームデータを読む
		GlobalDatas_V3.loadForce ();
		// The scene changes only after the connection call returns through this callback.
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection (
			delegate() {
				Application.LoadLevel ("HomeScene_V3");
			});
	}

	public void OKButton(){
		// OKを押したらホームに戻る
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection (
			delegate()
			{
				Application.LoadLevel ("HomeScene_V3");
			});
	}
}
