/*
 * Handles the use button on a list item's status popup. The button is visible only in the scene
 * named ListScene_V3, and only for icons that are not of the Core kind. A click first runs an
 * eligibility check for two specific item IDs. It then opens a confirmation popup under
 * Canvas/CommonPopupPanel. Confirming hands the stored icon data to
 * ListSceneManager_V3.StartUseItemConnet and closes the enclosing popup objects.
 */
using UnityEngine;
using static PrilaLio.GameConnectProt;
using UnityEngine.UI;

public class ListStatupPopupUseButton_V3 : MonoBehaviour {

	/********************* Unity configure ***********/
	[SerializeField]
	private GameObject commonPopup;                   // 使用確認ポップアップ

	[SerializeField]
	private GameObject commonInformationPopup; // エラー時ポップアップ

	/********************* Script refarence **********/
	private ListIconData_V3 listIconData = new ListIconData_V3(); // アイコンデータ

	/******************** Script 変数 ****************/
	private static CommonPopup_V3.Callback gtb;       // コモンポップアップコールバック

	/******************** Start method ***************/

	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "ListScene_V3") {
			this.gameObject.SetActive (true);
		} else {
			this.gameObject.SetActive (false);
		}
	}

	/******************** public method **************/

	/// <summary>
	/// ステータスポップアップ使用ボタンの初期化
	/// </summary>
	/// <param name="iconData">ステータスポップアップのアイコンデータ</param>
	public void Init(ListIconData_V3 iconData){

		// Core icons hide the button even in the list scene. For any hidden case, listIconData
		// keeps its previous value.
		if (Application.loadedLevelName == "ListScene_V3" && iconData.kind != ListIconData_V3.Kind.Core) {
			this.gameObject.SetActive (true);
			listIconData = iconData;
		} else {
			this.gameObject.SetActive (false);
		}

	}

	/******************** Event method ***************/

	/// <summary>
	/// クリック時イベント
	/// </summary>
	public void OnClick(){

        // Only these two IDs get the EN check; every other ID goes straight to the confirmation
        // popup.
        if (this.listIconData.ID == 80000101 || this.listIconData.ID == 80000102) {
            // Blocks use when the current point value has reached or exceeded the maximum, e.g.
            // max 100 and current 100 is blocked, while current 99 proceeds.
            if (GlobalDatas.m_userdata.m_maxEN <= GlobalDatas.m_userdata.LoaclPoint) {
                string text = "クエストＥＮは最大値なので使用できません。";
                this.showInformationPopup(text);
                return;
            }
        }
        this.UseLockIcon ();
	}

    /// <summary>
    /// 使用時に使用ポップアップを開く
    /// </summary>
    public void UseLockIcon() {
        // コモンポップ表示
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);//サウンド追記180614

        // 親を取得
        Transform parent = GameObject.Find("Canvas").transform.FindChild("CommonPopupPanel");
        
        // リストシーンのマネージャーを取得
        ListSceneManager_V3 scene = GameObject.Find("ListSceneManager").GetComponent<ListSceneManager_V3>();

        //コールバック関数
        string text = "使用すると無くなりますが\nよろしいですか？";
        // Activating the panel before instantiating makes the new popup appear under a visible
        // parent.
        parent.gameObject.SetActive(true);
        GameObject popup = Instantiate(commonPopup);
        popup.transform.SetParent(parent);
        // SetParent keeps world values by default, so local scale and position are reset to centre
        // the popup at unit size.
        popup.transform.localScale = new Vector3(1f, 1f, 1f);
        popup.transform.localPosition = new Vector3(0f, 0f, 0f);
        
        // The OK delegate captures scene and listIconData as they are when the popup opens. The NG
        // delegate does nothing, so cancelling just leaves the status popup as it was.
        popup.GetComponent<CommonPopup_V3>().Init(text,
            //Ok用のCallback
            delegate() {
                scene.StartUseItemConnet(listIconData);
                // Destroys this button's parent, then hides the grandparent, which assumes the
                // button sits two levels below the popup panel.
                Destroy(this.transform.parent.gameObject);//SE音遅れて聞こえるから追記
                this.transform.parent.parent.gameObject.SetActive(false);//SE音遅れて聞こえるから追記
            },
            //Ng用のCallback
            delegate() {
                return;
            });
    }

	/******************** private method method ***************/

	/// <summary>
	/// エラーポップアップを表示メソッド
	/// </summary>
	/// <param name="text">Text.</param>
	private void showInformationPopup(string text){

		//ポップアップ表示
		Transform parent = GameObject.Find("Canvas").transform.FindChild("CommonPopupPanel");

		// Unlike UseLockIcon, this resets only scale and not position, and it activates the panel
		// after parenting.
		GameObject Obj = Instantiate (commonInformationPopup);
		Obj.transform.SetParent (parent);
		Obj.transform.localScale = new Vector3 (1f, 1f, 1f);
		parent.gameObject.SetActive(true);
		//メッセージセット
		Obj.GetComponent<CommonPopup_V3> ().Init (text);
	}
}
