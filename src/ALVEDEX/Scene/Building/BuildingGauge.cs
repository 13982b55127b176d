/*
 * Fills the gauge image with the share of the maximum that the current points reach, capped at
 * full. It hides the release number when there is nothing to release, and passes the capped points
 * to the event point display.
 */
using ALVEDEX.Scene.Building;
using UnityEngine;
using UnityEngine.UI;

namespace ALVEDEX.Scene.Building
{
	public class BuildingGauge : MonoBehaviour
	{
		[SerializeField] private BuildingTextureManager	m_textureManager;
		[SerializeField] private Image					m_gauge;
		[SerializeField] private EnergyNumbers			m_releasePoint;
		[SerializeField] private BuildingEventPoint		m_eventPoint;

		public void SetPoint(long nowPoint, long maxPoint, long releasePoint)
		{
			m_textureManager.SetSprite(BuildingTextureManager.TextureKind.PointGauge, m_gauge);

			// Clamping first keeps the fill at most 1 and caps the value shown by the event point
			// display, e.g. 150 of 100 becomes 100, a full gauge.
			if (maxPoint < nowPoint) nowPoint = maxPoint;
			m_gauge.fillAmount = (float)((double)nowPoint / (double)maxPoint);

			// Zero or a negative release point hides the number instead of drawing it.
			if (releasePoint <= 0)
			{
				m_releasePoint.gameObject.SetActive(false);
			}
			else
			{
				m_releasePoint.Make(releasePoint);
			}

			m_eventPoint.MakeNumber(nowPoint, maxPoint);
		}
	}
}
