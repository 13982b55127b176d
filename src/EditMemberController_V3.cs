/*
 * Drives one member panel of the formation editor. SetForce loads a saved entry into the unit,
 * character, sub-character and optional-parts icons and the tactics buttons, and tags each icon
 * with the force offset and index it edits. GetParameter and MemberCostCheck turn the icon state
 * into a cost shown in the panel's text. AddMemberPanel, RemoveMemberPanel and SetOderNum show,
 * clear or write back parts of the panel. The cost field is shared, so whichever of the two cost
 * methods ran last decides what memberCost and the text hold.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditMemberController_V3 : MonoBehaviour {
	[SerializeField] public EditPopupIcon_V3 unitComponent;
	[SerializeField] public EditPopupIcon_V3 unitCharComponent;
	[SerializeField] public EditPopupIcon_V3 unitSubCharComponent;
	[SerializeField] public EditPopupIcon_V3 unitOptionalPartsComponent;
	[SerializeField] public EditButtonGroup_V3 tacticsComponent;
	[SerializeField] Text costTextComponent;
	/// <summary>
	/// Set by SetOderNum from the OperationButton group and then copied into the stored force
	/// entry.
	/// </summary>
	[SerializeField] string currentOrder = "0";
	public int memberCost;


	/// <summary>
	/// メンバーのコスト計算
	/// </summary>
	/// <returns>The cost check.</returns>
	public int MemberCostCheck(){
		// Sums the item costs of the four icons only; the tactics group adds nothing. Resetting
		// first keeps repeated calls from adding up.
		memberCost = 0;
		memberCost += unitComponent.itemCost;
		memberCost += unitCharComponent.itemCost;
		memberCost += unitSubCharComponent.itemCost;
		memberCost += unitOptionalPartsComponent.itemCost;
		costTextComponent.text = memberCost.ToString();
		return memberCost;
	}
	/// <summary>
	/// Editmenuのパネルに表示
	/// </summary>
	/// <returns>The parameter.</returns>
	public MachineParameter_V3 GetParameter(){
		memberCost = 0;
		int offsetNum = unitComponent.force_offset;
		int indexNum = unitComponent.force_index;
		// The optional-parts slot is shown only while a unit is chosen. With no unit ("0") the
		// slot is hidden and any part in it is reset to "0", so no part is left in a hidden slot.
		if(unitComponent.itemID != "0"){
			transform.FindChild("OptionalParts").gameObject.SetActive(true);

		} else {
			transform.FindChild("OptionalParts").gameObject.SetActive(false);
			if(unitOptionalPartsComponent.itemID != "0"){
				unitOptionalPartsComponent.SetIconItemID("0");
			}
		}
		// The cost here comes from the parameter object built for this panel's offset and index,
		// not from the icons' own itemCost sums used in MemberCostCheck.
		MachineParameter_V3 result = MachineParameter_V3.createObject(indexNum, offsetNum);
		memberCost = result.getCost();
		costTextComponent.text = memberCost.ToString();
		return result;
	}
	/// <summary>
	/// メンバーパネル追加
	/// </summary>
	/// <param name="seatFlg">If set to <c>true</c> sub character.</param>
	/// <param name="leaderFlg">If set to <c>true</c> leader MS.</param>
	public void AddMemberPanel(bool seatFlg = false,bool leaderFlg = false){
		gameObject.SetActive(true);
		// Without a sub seat the sub-character slot is hidden and its item reset to "0", so a
		// hidden slot keeps no character.
		transform.FindChild("SubCharacter").gameObject.SetActive(seatFlg);
		if(!seatFlg && unitSubCharComponent.itemID != "0"){
			unitSubCharComponent.SetIconItemID("0");
		}
		transform.FindChild("LeaderImage").gameObject.SetActive(leaderFlg);
	}
	/// <summary>
	/// 覚醒用エフェクト
	/// </summary>
	/// <param name="setFlag">If set to <c>true</c> set flag.</param>
	public void LackWakeAnimation(bool setFlag = false){
		GameObject target = transform.FindChild("AwakeAnimetion").gameObject;
		target.SetActive(setFlag);
		Animation anim = target.GetComponent<Animation>();
		// Stopping before playing restarts the animation from its start even if it is already
		// running.
		anim.Stop();
		anim.Play();
	}
	/// <summary>
	/// メンバーパネル消去
	/// </summary>
	public void RemoveMemberPanel(){
		unitComponent.RemoveIconItemID();
		unitCharComponent.RemoveIconItemID();
		unitSubCharComponent.RemoveIconItemID();
		unitOptionalPartsComponent.RemoveIconItemID();
		// Clears all four icons and puts the tactics group on button 3 before the panel is hidden.
		tacticsComponent.ChangeButton(3);
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// フォーメーション要素をセット
	/// </summary>
	/// <param name="memberInfo">Member info.</param>
	public void SetForce(ForceInfo_V3 memberInfo, ForceInfo_V3 subSheetInfo, int offset, int index){
		unitComponent.force_offset = offset;
		unitComponent.force_index = index;
		unitComponent.SetIconItemID(memberInfo.UnitNumber);
		unitCharComponent.force_offset = offset;
		unitCharComponent.force_index = index;
		unitCharComponent.SetIconItemID(memberInfo.CharNumber);
		unitOptionalPartsComponent.force_offset = offset;
		unitOptionalPartsComponent.force_index = index;
		unitOptionalPartsComponent.SetIconItemID(memberInfo.OpNumber);
		unitSubCharComponent.force_offset = offset;
		// The sub-character uses the slot eight past the member it rides with, so index 2 maps to
		// slot 10 and its icon edits a different entry from the main character while sharing the
		// offset.
		unitSubCharComponent.force_index = index + 8;
		unitSubCharComponent.SetIconItemID(subSheetInfo.CharNumber);
		tacticsComponent.OrderButton(memberInfo.OrderNumber);
	}
	/// <summary>
	/// ユニット削除
	/// </summary>
	public void RemoveAll(){
		RemoveMemberPanel();
	}
	/// <summary>
	/// 指揮官機用の行動パターンをセット
	/// </summary>
	/// <param name="in_order">行動パターン</param>
	public void SetOderNum(string in_order){
		// The order comes from the OperationButton group's current orderNumber.
		currentOrder = transform.FindChild("OperationButton").GetComponent<EditButtonGroup_V3>().orderNumber;
		int offsetNum = 0;
		int indexNum = 0;
		// The offset is taken from the ancestor three levels up: a name containing "GroupA" gives
		// 0, "GroupB" gives 1, and anything else gives 2.
		string tmpName = transform.parent.parent.parent.name;
		if(tmpName.Contains("GroupA")){
			offsetNum = 0;
		} else if(tmpName.Contains("GroupB")){
			offsetNum = 1;
		} else {
			offsetNum = 2;
		}
		// The index is the last character of this object's name minus one, so a name ending in "3"
		// writes to entry 2. The name must end in a digit or int.Parse throws.
		indexNum = (int.Parse(name.Substring(name.Length - 1, 1))) - 1;
		GlobalDatas_V3.m_userdata.m_force[offsetNum][indexNum].OrderNumber = currentOrder;
	}

	/// <summary>
	/// ボイスボタンの表示制御
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	public void SetVoiceActive(bool active)
	{
		// Only a character icon of type EditCharcterIcon_V3 is told to show or hide its voice
		// button; any other icon type is left as is.
		var character2 = unitCharComponent as EditCharcterIcon_V3;
		if (character2 != null) {
			character2.SetVoiceActive(active);
			}
	}
}
