/*
 * Plays a sound effect on pointer release, passing the chosen CallSE value to SoundManager_V3 as
 * an int.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SoundCall_V3 : MonoBehaviour, IPointerUpHandler {
	/// <summary>
	/// 呼び出すコード
	/// </summary>
	public enum CallSE{
		/// <summary>
		/// Numbering starts at 1, so the codes sent run from 1 to 5.
		/// </summary>
		System_SE=1,
		System_Message_On_SE,
		System_Message_Off_SE,
		Confirm_SE,
		Erorro_SE

	}
	[SerializeField]
	private CallSE callSE=CallSE.Confirm_SE;
	public void OnPointerUp (PointerEventData eventData) {
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE((int)callSE);
	}
}
