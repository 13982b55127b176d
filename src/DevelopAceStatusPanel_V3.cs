/*
 * Shows a developed item's name, level and cost. It then hands the item's stats to either the unit
 * or the character sub-panel and hides the other one, choosing by the item's ace type.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevelopAceStatusPanel_V3 : MonoBehaviour
{

		[SerializeField]
		private Text aceNameText;
		[SerializeField]
		private Text aceLvText;
		[SerializeField]
		private Text aceCostText;
		[SerializeField]
		private DevelopAceUnitPanel_V3 aceUnitStatus;
		[SerializeField]
		private DevelopAceCharPanel_V3 aceCharStatus;

		/// <summary>
		/// ace_type 1 looks the id up as a unit and 2 as a character. Any other value changes
		/// nothing, so the texts and panel visibility from the previous call remain. appli_item_id
		/// must be a decimal number, since long.Parse throws otherwise.
		/// </summary>
		public void InitStatusPanel (PrilaLio.GameConnectProt.v3_create_data _dev_data)
		{
				// ユニットのとき
				if (_dev_data.ace_type == 1) {
						// ID検索
						DataBaseAceUnit.AceUnitInfo unitInfo = DataBaseAceUnit.searchIDInfo (long.Parse (_dev_data.appli_item_id));
						// 各値セット
						aceNameText.text = unitInfo.Name;
						// The level is shown as 1 regardless of the item data.
						aceLvText.text = "1";
						aceCostText.text = unitInfo.m_cost.ToString ();
						aceUnitStatus.StatusSetUP (unitInfo);
						// 表示OFFON
						aceUnitStatus.gameObject.SetActive (true);
						aceCharStatus.gameObject.SetActive (false);
				}
				// キャラのとき
				else if (_dev_data.ace_type == 2) {
						// ID検索
						DataBaseAceChara.AceCharaInfo charaInfo = DataBaseAceChara.searchIDInfo (long.Parse (_dev_data.appli_item_id));
						// 各値セット
						aceNameText.text = charaInfo.Name;
						aceLvText.text = "1";
						aceCostText.text = charaInfo.m_cost.ToString ();
						aceCharStatus.StatusSetUP (charaInfo);
						// 表示OFFON
						aceCharStatus.gameObject.SetActive (true);
						aceUnitStatus.gameObject.SetActive (false);
				}
				
		}
}
