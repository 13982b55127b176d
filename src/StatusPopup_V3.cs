using UnityEngine;

/// <summary>
/// リストのアイコンから開く詳細ポップアップの共通部分
/// </summary>
public abstract class StatusPopup_V3 : MonoBehaviour
{
	public abstract void SetIconData(ListIconData_V3 data);

	/// <summary>
	/// checkFlg が false のときは案内パネルの文言を変えない
	/// </summary>
	public abstract void Appear(bool checkFlg = true);

	public abstract void Disappear();

	/// <summary>
	/// 案内パネルに詳細(true)かリスト(false)の文言を出す
	/// </summary>
	protected abstract void setInformation(bool showDetailText);

	/// <summary>
	/// 案内パネルの文言をポップアップを開く前のものに戻す
	/// </summary>
	protected void setInformationLastText()
	{
		GameObject.Find("Canvas").transform.FindChild("InformationPanel").GetComponent<InformationPanel_V3>().SetLastText();
	}
}
