/*
 * Draws an item icon with its count laid over it, one frame of a number animation per digit, and
 * provides a 48 by 48 touch area on the icon. SetParent has to run before drawing, because the
 * number object and the touch area are rooted on the icon sprite. Each DrawNum call runs
 * QuestItemController again on itemNum. That gives the clamped count and a digit-based index,
 * which selects offsets from three-entry tables.
 */
using UnityEngine;

// 使用アイテムのアイコンに使用数表示を付けた物

namespace ALVEDEX.Scene.Common.Quest {
	
	public class QuestUsedItem {
		
		private IRes_Sprite m_itemSprite;
		private IRes_AnimeObject m_itemNum;
		private IRes_UnityTouchState m_touch;
		private QuestItemController m_questItemController = new QuestItemController();
		
		public int itemNum {
			private get;
			set;
		}

		public QuestUsedItem(float positionX, float positionY) {
			m_itemSprite = new IRes_Sprite(positionX, positionY, string.Empty, 48, 48);
			m_itemNum = new IRes_AnimeObject(24, 48, "menu/data/anim/lv_num2.bytes", 23);
			m_touch = new IRes_UnityTouchState(0, 0, 24, 24, new Vector2(0, 0), new Vector2(48, 0), new Vector2(48, 48), new Vector2(0, 48));
		}

		public void SetParent(IRes_Object parent) {

			// 各描画オブジェクトの親にする
			m_itemSprite.root = parent;

			m_itemNum.root = m_itemSprite;
			m_touch.root = m_itemSprite;
		}

		/// <summary>
		/// アイテムのID設定
		/// </summary>
		/// <param name="id">ID</param>
		public void SetId(int id) {
			// アイコン設定
			m_itemSprite.path = GameParameter.createItemThumbnailPath(id);
		}

		public IRes_Sprite GetSprite() {
			return m_itemSprite;
		}

		/// <summary>
		/// タッチチェック
		/// </summary>
		/// <param name="input">インプット</param>
		/// <returns>タッチしたかどうか</returns>
		public bool IsTouchUp(IResInput input) {
			return m_touch.isTouchUp(input);
		}
		
		/// <summary>
		/// 描画
		/// </summary>
		public void Draw() {

			// アイコン描画
			m_itemSprite.draw();
			
			// 数値描画
			DrawNum();
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Draw(bool isDrawNum) {

			// アイコン描画
			m_itemSprite.draw();

			if (!isDrawNum)
			{
				return;
			}

			// 数値描画
			DrawNum();
		}
	
		// 数値描画
		private void DrawNum() {
			
			// All three tables are indexed by GetIndex: 0 for two digits, 1 for three, 2 for four.
			// beforeX is the gap between neighbouring digits, so wider counts are packed closer
			// together.
			float[] destX = { 18, 21, 22 };
			float[] separateX = { 7, 9, 12 };
			int[] beforeX = { 12, 10, 8 };

			m_questItemController.SetItemNum(itemNum);

			int num = m_questItemController.itemNum;
			int index = m_questItemController.GetIndex();

			IRes.Math.Vector3 destination = m_itemNum.getPos();
			float height = destination.y - 19;

			SpriteAnimeObject anim = m_itemNum.anim;

			anim.color = new SpriteAnimetion.Color(1, 1, 1, 1);
			// Four-digit counts are squeezed to 80% width so they fit under the icon.
			anim.m_scale = new Vector3(m_questItemController.digit < 4 ? 1 : 0.8f, 1, 1);
			anim.m_pos = new Vector3(destination.x - destX[index], height, destination.z);

			// lvという文字は表示しない
			anim.ChangeSeq(23);
			anim.Update();
			anim.Draw();

			// Digits are drawn right to left. The ones digit goes at destination.x + separateX and
			// each next digit sits beforeX further left. For example, 45 at index 0 draws 5 at x+7
			// and 4 at x-5. A count of 0 still draws two zeros, because digit is at least 2.
			for (int i = 0; i < m_questItemController.digit; i++) {
				// num - num/10*10 is the lowest decimal digit, used as the sequence number of that
				// digit's frame.
				anim.ChangeSeq((short)(num - (num / 10 * 10)));
				anim.m_pos = new Vector3(destination.x + separateX[index] - beforeX[index] * i, height, destination.z);
				anim.Update();
				anim.Draw();
				num /= 10;
			}
		}
	}
}
