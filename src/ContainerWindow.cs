/*
 * Lays out a grid of containers and opens them one after another. create builds a ContainerData
 * for each type/ID pair. draw, called every frame, runs the opening sequence through effect_draw,
 * and main reports presses once that sequence is over. After a 120-call delay, each slot in list
 * order plays an effect that reveals its content partway through. After the last effect, every
 * slot becomes pressable. skipEffectEnd jumps straight to that final state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using IRes;

// コンテナを開く窓
public partial class ContainerWindow
{
		// 【外部に公開するパラメータ】開ける終了したかどうか
		public bool m_effect_end;
		// 【外部に公開するパラメータ】ボタン押し込み許可
		public bool m_push_active;
		// 【外部に公開するパラメータ】何個めのコンテナまで終了したか
		public int m_effect_end_num;
		// 【外部に公開するパラメータ】データの総数
		public int m_data_num;
		// 【外部に公開するパラメータ】DXレアの演出を開始したか
		public bool m_capital_effect_start;

		// プライベートパラメータ
		// 演出用アニメオブジェクト
		private SpriteAnimeObject m_effect_anim;
		// 開けるまでの時間
		private int m_time = 120;
		// ContainerDataを格納しておくリスト
		private List<ContainerData> m_container_data_list = new List<ContainerData> ();


		/*-------------------------------------------------------------
			name	:	ContainerWindow
				@brief	コンストラクタ
				@param	none
				@return	none
	-------------------------------------------------------------*/
		public ContainerWindow ()
		{
		}
	 
	 
	/*-------------------------------------------------------------
		name	:	create
			@brief	コンテナ一枚ごとのオブジェクトの作成
			@param	types, ids	種類のリスト, IDのリスト
			@return	ContainerWindowオブジェクト
-------------------------------------------------------------*/
		public static ContainerWindow create (List<int> types, List<long> ids)
		{
				// 変数の初期化
				ContainerWindow container_window = new ContainerWindow ();	
				container_window.m_push_active = false;
				container_window.m_effect_end = false;
				container_window.m_time = 120;
				container_window.m_effect_end_num = 0;
				container_window.m_container_data_list.Clear ();
	 
				// typeを渡されたものに更新してxpos、yposを再計算する
				// また、m_container_data_listにコンテナオブジェクトを追加する
				int num = 1;
				for (int i = 0; i < types.Count; i++) {
						// xpos,yposを設定
						Vector3 pos;
						pos = new Vector3 ();
						pos.Set (40 + (num % 5) * 110, 325 + (num / 5) * 110, 0.0f);
						num++;
						container_window.m_container_data_list.Add (ContainerData.create (types [i], ids [i], pos));
				}

				// データの数を記録する
				container_window.m_data_num = container_window.m_container_data_list.Count;
	 
				return container_window;
		}
	 
	 
	/*-------------------------------------------------------------
		name	:	main
			@brief	ボタン押し込みチェック
			@param	none
			@return	押した場合その要素のIDを返す。押してない場合0を返す。
-------------------------------------------------------------*/
		public long main (IResInput input)
		{
				// Touchチェック
				if (m_push_active) {
						// Returns the ID of the first slot, in list order, that reports a press.
						for (int i = 0; i < m_container_data_list.Count; i++) {
								// タッチチェック
								if (m_container_data_list [i].main (input)) {
										// 押した要素のIDを返す
										return m_container_data_list [i].m_id;
								}
						}
				}
	 
				// 失敗した場合は0
				return 0;
		}
	 
	 
	/*-------------------------------------------------------------
		name	:	draw
			@brief	描画処理
			@param	none
			@return	none
	-------------------------------------------------------------*/
		public void draw (float offset)
		{
				// ContainerDataの描画処理
				for (int i = 0; i < m_container_data_list.Count; i++) {
						m_container_data_list [i].draw (offset);
				}
	 
				// 開けるまでの演出があればそ演出
				effect_draw ();
		}
	 
		/*-------------------------------------------------------------
			name	:	effect_draw
				@brief	開けるまでの演出
				@param	none
				@return	none
		-------------------------------------------------------------*/
		public void effect_draw ()
		{
				// 指定の時間が経ったらコンテナを開ける
				m_time = IRes.Math.Common.MAX (0, m_time - 1);
				// The countdown clamps at zero and keeps running after the sequence ends; nothing
				// is opened until it reaches zero.
				if (m_effect_end) {
						return;
				}
				if (m_time > 0) {
						return;
				}
	 
				// コンテナを開ける演出
				if (m_effect_anim != null) {
						// Only one effect runs at a time, and a newly created effect is first
						// drawn on the following call.
						m_effect_anim.Update ();
						m_effect_anim.Draw ();

						// 演出の途中で必須オブジェの表示開始
						if (m_effect_anim.m_player.m_totalTime >= 22 && !m_container_data_list [m_effect_end_num].m_effect_end_flag) {
								IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (8));
					m_container_data_list[m_effect_end_num].m_effect_end_flag = true;
			  }

						// 演出が終わったら空にして次の演出を開始させる
						if (m_effect_anim.isEnd ()) {
								// Clearing the effect lets the next call take the creation branch
								// for the following slot.
								m_effect_anim = null;
								m_effect_end_num++;
						}
			 
			  // コンテナを開ける演出の準備
				} else if (m_effect_end_num < m_container_data_list.Count) {
						// 開ける演出の作成
						m_effect_anim = new SpriteAnimeObject ();
						m_effect_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/res_fl.bytes");
						m_effect_anim.ChangeSeq (0);
						m_effect_anim.m_pos.Set (m_container_data_list [m_effect_end_num].m_pos.x + 44, m_container_data_list [m_effect_end_num].m_pos.y + 44, 0.0f);
						IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (38));
						
						// DXレアの場合爆発演出開始
						if (m_container_data_list [m_effect_end_num].m_type == 0) {
								m_capital_effect_start = true;
						}

						// 終了演出
				} else {
						// 必須オブジェの表示を開始させる
						for (int i = 0; i < m_container_data_list.Count; i++) {
								m_container_data_list [i].m_active = true;
						}
						// Reached once every slot has played its effect, or at once when the list
						// is empty.
						m_effect_end = true;
			  
						// ボタンの押し込みを有効化
						m_push_active = true;
				}
		}
		
		/*-------------------------------------------------------------
			name	:	skipEffectEnd
				@brief	演出のスキップ
				@param	none
				@return	none
		-------------------------------------------------------------*/
		public void skipEffectEnd ()
		{
		 // Enables and reveals every slot at once. An effect already running stays in
		 // m_effect_anim but is no longer drawn, because effect_draw returns early once
		 // m_effect_end is set.
		 for (int i = 0; i < m_container_data_list.Count; i++)
		 {
			m_container_data_list[i].m_active = true;
			m_container_data_list[i].m_effect_end_flag = true;
		}
		m_effect_end = true;
		m_push_active = true;
		}
}
