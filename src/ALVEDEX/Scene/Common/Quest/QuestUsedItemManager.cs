using UnityEngine;
using System.Collections.Generic;

// 複数の使用アイテムを管理する

namespace ALVEDEX.Scene.Common.Quest {
	
	/// <summary>
	/// Holds the used-item icons in order; indexes follow the positions given to CreateItem.
	/// </summary>
	public class QuestUsedItemManager {
		
		private const int INVALID_TOUCH_ID = -1;

		private List<ALVEDEX.Scene.Common.Quest.QuestUsedItem> m_items;
		
		public QuestUsedItemManager() {

			// 初期化
			m_items = new List<ALVEDEX.Scene.Common.Quest.QuestUsedItem>();
		}

		/// <summary>
		/// 使用アイテム作成
		/// </summary>
		public void CreateItem(params Vector2[] positions) {

			// Calling again replaces all items, so earlier IDs, counts and parents must be set
			// again.
			m_items.Clear();
			
			for(int i = 0; i < positions.Length; ++i) {
				// アイテム作成
				m_items.Add(new ALVEDEX.Scene.Common.Quest.QuestUsedItem(positions[i].x, positions[i].y) );
			}
		}

		/// <summary>
		/// 親オブジェクト設定
		/// </summary>
		/// <param name="parent">親オブジェクト</param>
		public void SetParent(IRes_Object parent) {
			m_items.ForEach( _item => _item.SetParent(parent) );
		}

		/// <summary>
		/// アイテム取得
		/// </summary>
		/// <param name="index">指定番号</param>
		/// <returns>アイテム</returns>
		public ALVEDEX.Scene.Common.Quest.QuestUsedItem GetItem(int index) {
			// No range check; the index must lie in 0..Count-1.
			return m_items[index];
		}

		/// <summary>
		/// アイテム数設定
		/// </summary>
		/// <param name="index">指定番号</param>
		/// <param name="num">アイテム数</param>
		public void SetItemNum(int index, int num) {
			m_items[index].itemNum = num;
		}
		
		/// <summary>
		// タッチチェック
		/// </summary>
		/// <param name="input">インプット</param>
		/// <returns>タッチしている項目</returns>
		public int TouchUpCall(IResInput input) {
			// The first item touched wins when touch areas overlap.
			for (int i = 0; i < m_items.Count; ++i) {
				if (m_items[i].IsTouchUp(input) ) {
					return i;
				}
			}
			
			return INVALID_TOUCH_ID;
		}

		/// <summary>
		/// 指定の項目がタッチされた
		/// </summary>
		/// <param name="touchId">項目</param>
		/// <returns>指定項目かどうか</returns>
		public bool IsEnabledTouchId(int touchId) {
			return touchId != INVALID_TOUCH_ID;
		}

		/// <summary>
		/// 項目のID設定
		/// </summary>
		/// <param name="param">ID群</param>
		public void SetItemId(int[] param) {
			// Extra IDs are ignored and extra items keep their old icon path.
			int count = Mathf.Min(m_items.Count, param.Length);

			for(int i = 0; i < count; i++) {
				m_items[i].SetId(param[i]);
			}
		}

		/// <summary>
		/// 描画
		/// </summary>
		/// <param name="index">指定項目</param>
		public void Draw(int index) {
			m_items[index].Draw();
		}

		/// <summary>
		/// 描画
		/// </summary>
		/// <param name="index">指定項目</param>
		/// <param name="isDrawNum">数値を描画するかどうか</param>
		public void Draw(int index, bool isDrawNum) {
			m_items[index].Draw(isDrawNum);
		}
	}
}
