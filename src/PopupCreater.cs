/*
 * Manages several PopupBase panels, sliding each one in from an off-screen Y and out again with
 * iTween. Init shows a popup and records it as open. Update closes the first open popup when
 * Escape is pressed, and closes any popup whose getEnd returns true. Disappear moves a popup from
 * the open list to the closing list. The tween completion callback finishes panels that have
 * reached the off-screen Y and hides the creator once both lists are empty.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class PopupCreater : MonoBehaviour {
	// 開いたり閉じたりするのにかかる時間
	[SerializeField, Header("POPUP開く閉じる時間")]
	protected float speed = 0.5f;

	// POPUPが消えるY位置
	[SerializeField, Header("POPUPが消えるのY位置")]
	protected float DisapearPostionY = -500f;

	// 表示するポップアップウィンドウ
	private List<PopupBase> m_popups = new List<PopupBase>();

	// 消すポップアップウィンドウ
	private List<PopupBase> m_removePopups = new List<PopupBase>();

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="popup"></param>
	public void Init(PopupBase popup) {
		Appear(popup);

		m_popups.Add(popup);
	}

	/// <summary>
	/// popup再生
	/// </summary>
	public void Appear(PopupBase popup) {
		gameObject.SetActive(true);

		popup.popupPanel.transform.localPosition = new Vector2(0, DisapearPostionY);

		StartMove(popup);
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update() {
		// ポップアップウィンドウがあるならば処理を行う
		if( m_popups.Count <= 0 ) {
			return;
		}

		// ESCキーが押されたらPopupを閉じる
		if( Input.GetKeyDown( KeyCode.Escape ) ) {
			// The earliest added open popup is picked, so Escape closes popups in the order they
			// were opened.
			PopupBase popup = m_popups.FirstOrDefault();
			if( popup != null ) {
				Disappear(popup);
				MessageOffSound();
			}
		}

		// Iterates over a copy because Disappear removes entries from m_popups.
		m_popups.ToList().ForEach( p => {
			if(p.getEnd()) {
				Disappear(p);
			}
		});
	}

	/// <summary>
	/// popup破棄
	/// </summary>
	public void Disappear(PopupBase popup) {
		// Every closing tween calls destroyGameObject on the creator, and that sweep checks all
		// closing panels, not only this one.
		iTween.MoveTo (popup.popupPanel, iTween.Hash ("y", DisapearPostionY, "isLocal", true, "time", speed, "oncomplete", "destroyGameObject", "oncompletetarget", gameObject));

		// 表示リストから消すリストに変更
		m_removePopups.Add(popup);
		m_popups.Remove(popup);
	}

	/// <summary>
	/// Confirm音再生
	/// </summary>
	public void ConfirmSound() {
		if( SoundManager_V3.Instance != null ) {
			SoundManager_V3.Instance.PlaySE( SoundManager_V3.Instance.Confirm_SE );
		}
	}

	/// <summary>
	/// ポップアップウィンドウを閉じるの音再生
	/// </summary>
	public void MessageOffSound() {
		if( SoundManager_V3.Instance != null ) {
			SoundManager_V3.Instance.PlaySE( SoundManager_V3.Instance.System_Message_Off_SE );
		}
	}

	/// <summary>
	/// Popup破棄
	/// </summary>
	private void destroyGameObject() {

		// Popup削除
		m_removePopups.ToList().ForEach( p => {
			// Only panels at or below the off-screen Y are finished. The rest stay listed until a
			// later tween completion sweeps again.
			if (p.popupPanel.transform.localPosition.y <= DisapearPostionY)
			{
				p.destroyGameObject();
				m_removePopups.Remove(p);
				p = null;
			}
		});

		// ポップアップウィンドウがなくなったら
		if( m_popups.Count <= 0 && m_removePopups.Count <= 0 ) {
			// The creator hides itself only when no popup is left open or still closing.
			gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// 移動
	/// </summary>
	private void StartMove(PopupBase popup) {
		iTween.MoveTo( popup.popupPanel, iTween.Hash( "y", 0, "isLocal", true, "time", speed ) );
	}
}
