/*
 * Copies one ForceInfo_V3 entry into the ace slot's unit, character and optional-parts icons, and
 * reports the optional part's cost while an ace unit is set; with no unit it hides the parts slot
 * and empties it.
 */
using UnityEngine;

public class EditLeaderController_V3 : MonoBehaviour {
	
	[SerializeField]
	public EditPopupIcon_V3 aceUnitComponent;
	[SerializeField]
	public EditPopupIcon_V3 aceCharComponent;
	[SerializeField]
	public EditPopupIcon_V3	msOptionalPartsComponent;
	
	[SerializeField]
	private GameObject m_optionalParts;
	
	/// <summary>
	/// Offset and index are set before SetIconItemID, so each icon can address its force entry when
	/// it stores the new id.
	/// </summary>
	public void SetForce(ForceInfo_V3 aceInfo, int offset, int index) {
		
		aceUnitComponent.force_offset = offset;
		aceUnitComponent.force_index = index;
		aceUnitComponent.SetIconItemID(aceInfo.UnitNumber);
		
		aceCharComponent.force_offset = offset;
		aceCharComponent.force_index = index;
		aceCharComponent.SetIconItemID(aceInfo.CharNumber);
		
		msOptionalPartsComponent.force_offset = offset;
		msOptionalPartsComponent.force_index = index;
		msOptionalPartsComponent.SetIconItemID(aceInfo.OpNumber);
	}
	
	public void RemoveAll() {
		aceUnitComponent.SetIconItemID("0");
		aceCharComponent.SetIconItemID("0");
		msOptionalPartsComponent.SetIconItemID("0");
	}
	
	/// <summary>
	/// "0" marks an empty slot; an empty ace unit returns 0 and resets the part to "0" only if it
	/// was set.
	/// </summary>
	public int GetParameter() {
		if (aceUnitComponent.itemID != "0") {
			m_optionalParts.SetActive(true);
			return OpObject_V3.createObject(msOptionalPartsComponent.itemID).getCost();
		}
		m_optionalParts.SetActive(false);
		if(msOptionalPartsComponent.itemID != "0")
		{
			msOptionalPartsComponent.SetIconItemID("0");
		}
		return 0;
	}
}
