/*
 * Fills a character status panel: StatusSetUP passes the wake rank to the rank widget and writes
 * five combat stats from the info object into their text fields as plain numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevelopAceCharPanel_V3 : MonoBehaviour {


		[SerializeField]
		private WakeRankController_V3 WakeStatus;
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



		/// <summary>
		/// Called by DevelopAceStatusPanel_V3 when the item's ace type is 2; a null charaInfo
		/// throws at the first line.
		/// </summary>
		public void StatusSetUP(DataBaseAceChara.AceCharaInfo charaInfo)
		{
				WakeStatus.SetWake(charaInfo.m_wake_rank);
				ShortPowerStatusText.text = charaInfo.m_short_power.ToString ();
				MiddlePowerStatusText.text = charaInfo.m_middle_power.ToString ();
				LongPowerStatusText.text = charaInfo.m_long_power.ToString ();
				DefenseStatusText.text = charaInfo.m_defense.ToString ();
				ResponseStatusText.text = charaInfo.m_response.ToString ();
		}
}
