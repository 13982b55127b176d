/*
 * Unit status panel with two tabs. StatusSetUP writes the wake rank and eight unit stats into text
 * fields. The StatusTab and WeaponTab toggle handlers each show or hide their own layout panel and
 * the opposite state of their tab's mask overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevelopAceUnitPanel_V3 : MonoBehaviour {
		[SerializeField]
		private GameObject StatusLayoutPanel;
		[SerializeField]
		private GameObject WeaponLayoutPanel;
		[SerializeField]
		private WakeRankController_V3 WakeStatus;
		[SerializeField]
		private Text HPStatusText;
		[SerializeField]
		private Text HitStatusText;
		[SerializeField]
		private Text ShortPowerStatusText;
		[SerializeField]
		private Text MiddlePowerStatusText;
		[SerializeField]
		private Text LongPowerStatusText;
		[SerializeField]
		private Text DefenseStatusText;
		[SerializeField]
		private Text ResponseStatusText;
		[SerializeField]
		private Text SpeedStatusText;
		/// <summary>
		/// Three slots each for weapon type, name and power; the inspector's serialized arrays
		/// replace these defaults.
		/// </summary>
		[SerializeField]
		private Text[]	weaponType = new Text[3];
		[SerializeField]
		private Text[]	weaponName = new Text[3];
		[SerializeField]
		private Text[]	weaponPower = new Text[3];


		public void StatusSetUP(DataBaseAceUnit.AceUnitInfo unitInfo)
		{
				// Called by DevelopAceStatusPanel_V3 when the item's ace type is 1.
				WakeStatus.SetWake(unitInfo.Wake_rank);
				HPStatusText.text = unitInfo.m_hp.ToString ();
				HitStatusText.text = unitInfo.m_hit_score.ToString ();
				ShortPowerStatusText.text = unitInfo.m_short_power.ToString ();
				MiddlePowerStatusText.text = unitInfo.m_middle_power.ToString ();
				LongPowerStatusText.text = unitInfo.m_long_power.ToString ();
				DefenseStatusText.text = unitInfo.m_defense.ToString ();
				ResponseStatusText.text = unitInfo.m_response.ToString ();
				SpeedStatusText.text = unitInfo.m_speed.ToString ();
		}

		public void StatusTab( bool isOn )
		{
				if (isOn == true) {
						// The mask child is hidden while the tab is on and shown while it is off.
						// FindChild returns null when the TabGroup path is missing, so this line
						// then throws.
						transform.FindChild("TabGroup/StatusTab/Mask").gameObject.SetActive(false);
						StatusLayoutPanel.SetActive(true);
				} else {
						transform.FindChild("TabGroup/StatusTab/Mask").gameObject.SetActive(true);
						StatusLayoutPanel.SetActive(false);
				}
		}

		public void WeaponTab( bool isOn )
		{
				if (isOn == true) {
						// Works like StatusTab but touches only the weapon panel and mask, so both
						// panels stay visible if both toggles are on.
						transform.FindChild("TabGroup/WeaponTab/Mask").gameObject.SetActive(false);
						WeaponLayoutPanel.SetActive(true);
				} else {
						transform.FindChild("TabGroup/WeaponTab/Mask").gameObject.SetActive(true);
						WeaponLayoutPanel.SetActive(false);
				}
		}

}
