/*
 * Shows an item's detail popup from ListIconData_V3. It displays the title with count, the cost,
 * the description text and the icon texture. Like the unit popup, it starts at DisappearPosX,
 * tweens to x = 0 and, on close, tweens back before destroyGameObject hides the parent and
 * destroys itself. SetIconData must precede Appear, because init reads iconData directly. Opening
 * sets the InformationPanel to the item detail text, and closing restores the item list text, or
 * the last text in the result scene.
 */
using UnityEngine;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;

public class ListV3ItemStatusPopup_V3 : StatusPopup_V3{

	/* ユニティ変数 */
	[SerializeField]
	RawImage image;
	
	/* アイテム */
	[SerializeField]
	Text title;
	[SerializeField]
	Text text;
	[SerializeField]
	Text cost;

	//アイコンデータ
	private ListIconData_V3 iconData;
	
	/* ユニティ変数 */
	[SerializeField] private float disappearSpeed = 0.2f;			// 左側に消えるときの速度
	[SerializeField] private float appearSpeed = 0.5f;				// 右側から出るときの速度
	/// <summary>
	/// Serves as both the off-screen start position and the slide-out target.
	/// </summary>
	[SerializeField] private float DisappearPosX = 760f;			// X座標左側の初期値

	/// <summary>
	/// Sets the data of the icon.
	/// </summary>
	/// <param name="data">Data.</param>
	public override void SetIconData (ListIconData_V3 data)
	{
		this.iconData = data;
	}

	/// <summary>
	/// ステータスポップアップ出現
	/// </summary>
	public override void Appear (bool checkFlg = true)
	{
		// Ignores checkFlg and always switches to the item detail text.
		this.setInformation(true);

		this.transform.localPosition = new Vector2 (DisappearPosX, 0);
		this.init ();
		this.StartMove();
	}

	/// <summary>
	/// ステータスポップアップ退出に使用するメソッド
	/// </summary>
	public override void Disappear ()
	{
		// The completion message name must match destroyGameObject, which iTween calls on this
		// GameObject.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", this.disappearSpeed, "oncomplete", "destroyGameObject"));
    }

	/// <summary>
	/// ステータスのクローズボタン
	/// </summary>
	public void CloseButton(){
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        //情報ステータス文変更
        if (Application.loadedLevelName == "ResultScene_V3") {
			// The result scene restores its previous text through the base class.
			this.setInformationLastText();
		} else {
			this.setInformation(false);
		}
		this.Disappear();
	}

	/// <summary>
	/// ステータスの売却ボタン
	/// </summary>
	public void SellButton(){

	}

	/// <summary>
	/// オブジェクト削除メソッド
	/// </summary>
	private void destroyGameObject(){
		(this.transform.parent).gameObject.SetActive (false);
		// Hides the parent panel, then removes the popup itself.
		Destroy(this.gameObject);
	}

	/// <summary>
	/// ポップアップが右から左への切り上げメソッド
	/// </summary>
	private void StartMove()
	{
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", 0, "isLocal", true, "time", this.appearSpeed));
	}

	private void init(){
		// A positive count is appended, e.g. title "Potion" with count 3 shows "Potion x 3"; a
		// count of 0 or less shows the title alone.
		if (this.iconData.ItemCount > 0) {
			this.title.text = string.Format ("{0} x {1}", this.iconData.ItemTitle, this.iconData.ItemCount);
		} else {
			this.title.text = this.iconData.ItemTitle;
		}
		this.cost.text = this.iconData.Cost.ToString ();
		this.text.text = this.iconData.ItemInformation;
		this.image.texture = this.iconData.texture;
	}

	/// <summary>
	/// ステータスポップアップの情報を操作
	/// </summary>
	/// <param name="Flg">If set to <c>true</c> flg.</param>
	protected override void setInformation( bool showDetailText ){
		// Looks up Canvas/InformationPanel by name on every call. true selects the item detail
		// text and false the item list text.
		GameObject informationObject = GameObject.Find("Canvas").transform.FindChild ("InformationPanel").gameObject;
		string text = string.Empty;
		if (showDetailText) {
			text = informationObject.GetComponent<InformationPanel_V3> ().DetailPopup_Text_Item;
		} else {
			text = informationObject.GetComponent<InformationPanel_V3>().ListScene_Text_Item;
		}
		informationObject.GetComponent<InformationPanel_V3>().SetText( text );
	}
}
