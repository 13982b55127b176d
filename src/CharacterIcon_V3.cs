/*
 * Opens a status popup when the icon is held down for one second. PointerDown starts the timer in
 * Update, and PointerUp or Drag cancels it and clears the elapsed time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterIcon_V3 : MonoBehaviour {
	[SerializeField] GameObject statusPopupObj;
	//  新規ポップアップタップ検出
	bool onPressed;
	float pressTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (onPressed) {
			pressTime += Time.deltaTime;
		
			// Time accumulates from deltaTime, so at 60 frames per second this fires after about
			// 60 held frames; clearing onPressed afterwards gives one popup per press.
			if (pressTime >= 1.0f) {
				openStatusPopup();
				onPressed = false;
				pressTime = 0;
			}
		
		}
	}

	void openStatusPopup() {
		// BaseCanvasが無いからCanvasで検出する
		GameObject statusParent = GameObject.Find ("Canvas").transform.FindChild ("StatusPopupPanel").gameObject;

        //有効化
		statusParent.SetActive(true);
		GameObject tmp = Instantiate(statusPopupObj);
        tmp.transform.SetParent(statusParent.transform);
        tmp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        tmp.GetComponent<StatusPopup_V3>().Appear(true);
	}

	public void PointerDown() {
		onPressed = true;
	}
	
	public void PointerUp() {
		onPressed = false;
		pressTime = 0;
	}
	
	public void Drag() {
		onPressed = false;
		pressTime = 0;
	}
}
