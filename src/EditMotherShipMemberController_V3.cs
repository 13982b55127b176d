/*
 * Drives the mother-ship panel of the formation editor, which holds a unit, a captain character,
 * up to three sub-crew characters and optional parts. SetForce loads a saved captain and crew into
 * the icons and tags each with its force offset and index. AddMotherShip shows as many crew seats
 * as asked, and RemoveAll resets every icon. MemberCostCheck and GetParameter both build the
 * parameter object for index 6 of offsetNum and refresh memberCost, maxCost and maxDeployment, so
 * offsetNum must be set before either is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditMotherShipMemberController_V3 : MonoBehaviour {
	[SerializeField] public EditPopupIcon_V3 msUnitComponent;
	[SerializeField] public EditPopupIcon_V3 msCharComponent;
	[SerializeField] public EditPopupIcon_V3[] msSubCharComponents = new EditPopupIcon_V3[3];
	[SerializeField] public EditPopupIcon_V3 msOptionalPartsComponent;
	[SerializeField] Text costTextComponent;
	public int offsetNum;
	public int memberCost;
	public int maxCost;
	public int maxDeployment;


	public int MemberCostCheck(){
		memberCost = 0;
		// The fixed index 6 together with this panel's offsetNum selects the entry the cost is
		// read from.
		MachineParameter_V3 tmpP = MachineParameter_V3.createObject(6, offsetNum);
		memberCost = tmpP.getCost ();
		costTextComponent.text = memberCost.ToString();
		// The ship limits are read only when a unit is chosen; an empty or "0" unit leaves both at
		// zero.
		if (msUnitComponent.itemID != "0" && !string.IsNullOrEmpty (msUnitComponent.itemID)) {
			maxCost = tmpP.getShipCost ();
			maxDeployment = tmpP.getDeployment ();
		} else {
			maxCost = 0;
			maxDeployment = 0;
		}

		return memberCost;
	}

	public MachineParameter_V3 GetParameter(){
		memberCost = 0;
		// The operation icon shows only when a unit is chosen. With no unit it is hidden and any
		// optional part is reset to "0".
		if(msUnitComponent.itemID != "0"){
			transform.FindChild("Cost/OperationIcon").gameObject.SetActive(true);
		} else {
			transform.FindChild("Cost/OperationIcon").gameObject.SetActive(false);
			if(msOptionalPartsComponent.itemID != "0"){
				msOptionalPartsComponent.SetIconItemID("0");
			}
		}
		MachineParameter_V3 tmpP = MachineParameter_V3.createObject(6, offsetNum);
		memberCost = tmpP.getCost ();
		costTextComponent.text = memberCost.ToString();
		if (msUnitComponent.itemID != "0" && !string.IsNullOrEmpty (msUnitComponent.itemID)) {
			maxCost = tmpP.getShipCost ();
			maxDeployment = tmpP.getDeployment ();
		} else {
			maxCost = 0;
			maxDeployment = 0;
		}
		return tmpP;
	}

	public void AddMotherShip(int subCrewNum = 0){
		// Seats below subCrewNum are shown and the rest are hidden and cleared, so subCrewNum 2
		// shows seats 0 and 1 and empties seat 2, and 0 hides all.
		for(int i = 0; i < msSubCharComponents.Length; i++) {
			if(subCrewNum > i) {
				msSubCharComponents[i].gameObject.SetActive(true);
			} else {
				msSubCharComponents[i].gameObject.SetActive(false);
				msSubCharComponents[i].RemoveIconItemID();
				}
		}
	}

	/// <summary>
	/// When captainInfo is not null, subCrewInfos must hold at least as many entries as there are
	/// seats. With a null captain every icon is reset to "0" and subCrewInfos is not read.
	/// </summary>
	public void SetForce(ForceInfo_V3 captainInfo,ForceInfo_V3[] subCrewInfos , int offset, int index){
		if(captainInfo != null) {
			msUnitComponent.force_offset = offset;
			msUnitComponent.force_index = index;
			msUnitComponent.SetIconItemID(captainInfo.UnitNumber);
			msCharComponent.force_offset = offset;
			msCharComponent.force_index = index;
			msCharComponent.SetIconItemID(captainInfo.CharNumber);
			msOptionalPartsComponent.force_offset = offset;
			msOptionalPartsComponent.force_index = index;
			msOptionalPartsComponent.SetIconItemID(captainInfo.OpNumber);
			for(int i = 0; i < msSubCharComponents.Length; i++) {
				msSubCharComponents[i].force_offset = offset;
				// Crew seats follow the captain's index by eight plus their position, so index 6
				// gives 14, 15 and 16.
				msSubCharComponents[i].force_index = index + 8 + i;
				msSubCharComponents[i].SetIconItemID(subCrewInfos[i].CharNumber);
			}
		} else {
			msUnitComponent.force_offset = offset;
			msUnitComponent.force_index = index;
			msUnitComponent.SetIconItemID("0");
			msCharComponent.force_offset = offset;
			msCharComponent.force_index = index;
			msCharComponent.SetIconItemID("0");
			msOptionalPartsComponent.force_offset = offset;
			msOptionalPartsComponent.force_index = index;
			msOptionalPartsComponent.SetIconItemID("0");
			for(int i = 0; i < msSubCharComponents.Length; i++) {
				msSubCharComponents[i].force_offset = offset;
				// With no captain the seats are still numbered from eight past the index.
				msSubCharComponents[i].force_index = index + 8 + i;
				msSubCharComponents[i].SetIconItemID("0");
				}
		}
	}

	public void RemoveAll(){
		// Unlike SetForce, this writes "0" straight into each icon and leaves their offset and
		// index as they were.
		msUnitComponent.SetIconItemID("0");
		msCharComponent.SetIconItemID("0");
		foreach(EditPopupIcon_V3 icon in msSubCharComponents){
			icon.SetIconItemID("0");
		}
		msOptionalPartsComponent.SetIconItemID("0");
	}
	/// <summary>
	/// ボイスボタンの表示制御
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	public void SetVoiceActive(bool active)
	{
		// Only a captain icon of type EditCharcterIcon_V3 is told to show or hide its voice
		// button.
		var character2 = msCharComponent as EditCharcterIcon_V3;
		if (character2 != null) {
			character2.SetVoiceActive(active);
		}
	}
}
