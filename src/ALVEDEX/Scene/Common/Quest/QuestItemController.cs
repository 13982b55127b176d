/*
 * Clamps an item count to the range 0 to 9999 and works out a display digit count of 2 to 4 from
 * it. Callers turn that digit count into a layout index with GetIndex. A static lookup gives 9999
 * as the cap for the three listed item IDs and 999 for every other ID.
 */
using UnityEngine;
using System.Linq;

// アイテム数と表示桁数を管理する

namespace ALVEDEX.Scene.Common.Quest {

	public class QuestItemController {

		// 最小桁数
		private const int MIN_DIGIT = 2;

		// 最大数が9999のアイテムID
		private static readonly int[] m_maxItemNumbers_9999 = { 80000901, 80000101, 80000102 };

		public int itemNum {
			get;
			private set;
		}

		public int digit {
			get;
			private set;
		}

		public QuestItemController() {
			Initialize();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void Initialize() {
			itemNum = 0;
			digit = 0;
		}

		/// <summary>
		/// アイテム数設定
		/// </summary>
		/// <param name="num">アイテム数</param>
		public void SetItemNum(int num) {
			Initialize();

			num = Mathf.Clamp(num, 0, 9999);
			itemNum = num;

			// 桁数を数える
			while (num > 0) {
				num /= 10;
				digit++;
			}

			// Zero and single-digit counts still get two digits: 7 counts 1 digit, which is then
			// raised to 2, while 9999 counts 4.
			digit = Mathf.Clamp(digit, MIN_DIGIT, 4);
		}

		/// <summary>
		/// 桁数に応じた番号取得
		/// </summary>
		/// <returns>番号</returns>
		public int GetIndex() {
			// Maps 2, 3 and 4 digits to index 0, 1 and 2.
			return Mathf.Max(digit - MIN_DIGIT, 0);
		}

		/// <summary>
		/// アイテムの最大数取得
		/// </summary>
		/// <param name="id">アイテムID</param>
		/// <returns>最大数</returns>
		public static int GetMaxItemNumber(int id) {
			return m_maxItemNumbers_9999.Any(_id => _id == id) ? 9999 : 999;
		}
	}
}
