/*
 * Shows or hides four warning objects from per-group error flags. groupErrorCheck holds one flag
 * set per group, indexed by the snap panel's groupNumber, which must be 0 to 2.
 */
using UnityEngine;
public class EditAnimationView_V3 : MonoBehaviour
{
	public class GroupErrorCheck{

		public bool AceUnit;

		public bool AceChar;

		public bool WarShip;

		public bool Cost;

	}

	[SerializeField]
	private GameObject 				AceUnitSelectCheck;

	[SerializeField]
	private GameObject 				AceCharaSelectCheck;

	[SerializeField]
	private GameObject 				MotherShipSelectCheck;

	[SerializeField]
	private GameObject 				CostCheck;

	[SerializeField]
	private SnapPanelController_V3 	snapGroupCommponent;

	//G1-G3をここに格納、
	public GroupErrorCheck[] groupErrorCheck = new GroupErrorCheck[3] { new GroupErrorCheck (), new GroupErrorCheck (), new GroupErrorCheck () };

	//NGに該当するページに移動したときに呼ぶ。
	public void AnimetionActiveReapply ()
	{
		// The flags are read for the group shown now, so the call belongs after each page change.
		int selectGroup = snapGroupCommponent.groupNumber;
		AceUnitSelectCheck.SetActive (groupErrorCheck [selectGroup].AceUnit);
		AceCharaSelectCheck.SetActive (groupErrorCheck [selectGroup].AceChar);
		MotherShipSelectCheck.SetActive (groupErrorCheck [selectGroup].WarShip);
		CostCheck.SetActive (groupErrorCheck [selectGroup].Cost);
	}

	//NG該当時に自動編成を突っ走った場合に呼ぶ。
	public void AnimetionAllClear(){

		// Only the objects are hidden; the flags stay, so a later reapply shows them again.
		AceUnitSelectCheck.SetActive (false);
		AceCharaSelectCheck.SetActive (false);
		MotherShipSelectCheck.SetActive (false);
		CostCheck.SetActive (false);


	}

}
