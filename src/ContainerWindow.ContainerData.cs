/*
 * Holds one container slot. create picks a container animation by type and a thumbnail by the
 * numeric band of the ID, and the owning ContainerWindow then drives the slot. While
 * m_effect_end_flag is false, draw plays the container animation. Once the window sets that flag,
 * draw shows the thumbnail instead. main reports a touch only after the window has set m_active.
 */
using UnityEngine;

// IRes名前空間
using IRes;
// IResFontSystem名前空間
using static IResFontSystem;

// コンテナ一枚のオブジェクト
public partial class ContainerWindow
	{
	/// <summary>
	/// Build instances through create, which assigns m_thumbnail in every branch; main calls it
	/// without a null check.
	/// </summary>
	public class ContainerData
		{
			// 【外部に公開するパラメータ】ボタン押し込み許可
			public bool m_active;
			// 【外部に公開するパラメータ】種類
			public int m_type;
			// アニメ
			private SpriteAnimeObject m_container_anim;
			// サムネ
			private ThumbnailObject m_thumbnail;
			// 座標
			public Vector3 m_pos = new Vector3 (0.0f, 0.0f, 0.0f);
			// ID数値
			public long m_id;
			// 演出終了後アイテム中身表示
			public bool m_effect_end_flag;


			/*-------------------------------------------------------------
				@name	create
					@brief	サムネとボタンの作成
					@param	
						type		種類
						id			アイテムID
						pos		ポジション
					@return	ContainerDataオブジェクト
			-------------------------------------------------------------*/
				public static ContainerData create (int type, long id, Vector3 pos)
				{
						// 変数の初期化
						ContainerData object_container = new ContainerData ();
						object_container.m_type = type;
						object_container.m_id = id;
						// Both flags start false, so a new slot neither accepts presses nor shows
						// its content until ContainerWindow reaches it in the opening sequence or
						// skips the sequence.
						object_container.m_active = false;
						object_container.m_effect_end_flag = false;
						object_container.m_pos = pos;

						// コンテナを作成する
						object_container.m_container_anim = new SpriteAnimeObject ();
						// Types 0 to 3 each load their own animation file; any other type leaves
						// the animation object created but with nothing loaded.
						if (type == 0) {
								object_container.m_container_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container01_a.bytes");
								object_container.m_container_anim.ChangeSeq (0);
						} else if (type == 1) {
								object_container.m_container_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container02_a.bytes");
								object_container.m_container_anim.ChangeSeq (0);
						} else if (type == 2) {
								object_container.m_container_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container03_a.bytes");
								object_container.m_container_anim.ChangeSeq (0);
						} else if (type == 3) {
								object_container.m_container_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container04_a.bytes");
								object_container.m_container_anim.ChangeSeq (0);
						}
	 
						// オブジェクトの中身を作成
						if (40000000 < id && 50000000 > id) {
								// キャラ
								object_container.m_thumbnail = ThumbnailObject.createObject (GameParameter.createCharaThumbnailPath (id,false,false));
								// Only character and unit thumbnails are forced to 88 by 88; the
								// other branches keep the size createObject gives them.
								object_container.m_thumbnail.setImageSize (88, 88);
								object_container.m_thumbnail.m_button.m_touchSe = 1;
								object_container.m_thumbnail.m_pos.Set (pos.x, pos.y);
						} else if (30000000 < id && 40000000 > id) {
								// 機体
								object_container.m_thumbnail = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (id, false));
								object_container.m_thumbnail.setImageSize (88, 88);
								object_container.m_thumbnail.m_button.m_touchSe = 1;
								object_container.m_thumbnail.m_pos.Set (pos.x, pos.y);
						} else if (20000000 < id && 30000000 > id) {
								// 艦船
								object_container.m_thumbnail = ThumbnailObject.createObject (GameParameter.createShipThumbnailPath (id,false), true, 2);
								object_container.m_thumbnail.m_button.m_touchSe = 1;
								object_container.m_thumbnail.m_pos.Set (pos.x, pos.y);
						} else if (10000000 < id && 20000000 > id) {
								// オプションパーツ
								object_container.m_thumbnail = ThumbnailObject.createObject (GameParameter.createOptionPartThumbnailPath (id,false));
								object_container.m_thumbnail.m_button.m_touchSe = 1;
								object_container.m_thumbnail.m_pos.Set (pos.x, pos.y);

						object_container.m_thumbnail.m_button.m_active = false;
				} else if (80000000 < id && 90000000 > id) {
								// アイテム
								object_container.m_thumbnail = ThumbnailObject.createObject (GameParameter.createItemThumbnailPath (id));
								object_container.m_thumbnail.m_button.m_touchSe = 1;
								object_container.m_thumbnail.m_pos.Set (pos.x, pos.y);

								object_container.m_thumbnail.m_button.m_active = false;
						} else if (16 >= id && 0 <= id) {
								// 特殊パーツ(エンブレム含む)
								object_container.m_thumbnail = ThumbnailObject.createObject (GameParameter.createSpecialThumbnailPath (id));
								object_container.m_thumbnail.m_button.m_touchSe = 1;
								object_container.m_thumbnail.m_pos.Set (pos.x, pos.y);

								object_container.m_thumbnail.m_button.m_active = false;
						} else {
								// エラー時プレースホルダ
								object_container.m_thumbnail = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (0, false));
								object_container.m_thumbnail.m_button.m_touchSe = 1;
								object_container.m_thumbnail.m_pos.Set (pos.x, pos.y);

								object_container.m_thumbnail.m_button.m_active = false;
						}
	 
						return object_container;
				}
	 
	 
		/*-------------------------------------------------------------
			@name main
				@brief	ボタンの押し込み処理
				@param	none
				@return	成否
		-------------------------------------------------------------*/
				public bool main (IResInput input)
				{
						// ボタンを押し込んだか判定
						if (m_active == true && m_thumbnail.isTouchUp (input)) {
								return true;
						}
	 
						return false;
				}
	 
	 
		/*-------------------------------------------------------------
			name	:	draw
				@brief	描画処理
				@return	none
				@param	none
		-------------------------------------------------------------*/
				public void draw (float offset)
					{
						// バックグラウンドをアニメーションで用意
						if (m_effect_end_flag) {
							// オブジェクトの中身を描画
							if (m_thumbnail != null) {
								m_thumbnail.draw ();
								}
											} 
						else if (m_container_anim != null) {
								m_container_anim.Update ();
								// The animation advances one step per draw call and is placed at
								// the slot position plus the horizontal offset, shifted 44 on both
								// axes. For a slot at (150, 325) with offset 0, it is drawn at
								// (194, 369). The thumbnail above ignores the offset.
								m_container_anim.Draw (IRes.Math.Matrix44.createTranslate (m_pos.x + offset + 44, m_pos.y + 44, m_pos.z));
						}
		}
	}
}
