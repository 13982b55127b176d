/*
 * Shows a countdown as digit sprites, with the minutes and seconds each split into images and the
 * lowest digit in element 0. Update uses _timer without a null check, so SetTime must be called
 * before the first frame; IsClosed, by contrast, treats a missing timer as not closed.
 */
using ALVEDEX.Scene.Common.Timer;
using UnityEngine;
using UnityEngine.UI;

namespace ALVEDEX.Scene.Building {
	public class BuildingRemainingTime : MonoBehaviour {
		[SerializeField]
		private BuildingTextureManager m_textureManager;

		[SerializeField]
		private Image[] m_seconds;

		[SerializeField]
		private Image[] m_minutes;

		[SerializeField]
		private Image m_colon;

		[SerializeField]
		private BuildingRemainingTimeNumber m_remainingTimeNumber;

		private CountTimer _timer;


		private void Start() {
			m_colon.sprite = m_remainingTimeNumber.GetColon();
		}

		public void SetTime(string time) {
			_timer = new CountTimer(time);
		}

		private void Update() {
			_timer.Update();
			UpdateTime(m_seconds, _timer.seconds);
			UpdateTime(m_minutes, _timer.minutes);
		}

		public string GetTime() {
			return _timer.GetTime();
		}

		public bool IsClosed() {
			return _timer != null && _timer.IsTimeUp();
		}

		private void UpdateTime(Image[] images, int time) {
			for(int i = 0; i < images.Length; ++i) {
				// This is time % 10; e.g. 47 puts 7 in images[0] and 4 in images[1], and any
				// digits beyond the array length are dropped.
				int n = time - time / 10 * 10;
				time /= 10;
				images[i].sprite = m_remainingTimeNumber.GetNumber(n);
			}
		}
	} //BuildingRemainingTime
} //namespace ALVEDEX.Scene.Building
