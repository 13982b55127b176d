using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 押してから 0.5 秒以内に離すとタップ、0.5 秒押し続けるとロングタップ。
/// ドラッグするとどちらも取り消す(スクロールで誤って開かないように)。
/// </summary>
public abstract class TouchStatusPopup_V3 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	private bool onPressed = false;
	private float pressTime = 0;

	protected abstract void TapEvent();

	protected abstract void LongTapEvent();

	void Update()
	{
		if (onPressed)
		{
			pressTime += Time.deltaTime;
			// Checked once per frame, so the long tap fires on the first frame at or past 0.5
			// seconds.
			if (pressTime >= 0.5f)
			{
				// ロングタップの後に離してもタップにならないようにする
				onPressed = false;
				pressTime = 0;
				LongTapEvent();
			}
		}
	}

	public void OnPointerDown(PointerEventData ped)
	{
		// pressTime is already 0 here, because release, drag and long tap all reset it.
		onPressed = true;
	}

	public void OnPointerUp(PointerEventData ped)
	{
		if (onPressed)
		{
			TapEvent();
		}
		onPressed = false;
		pressTime = 0;
	}

	public void OnDrag(PointerEventData ped)
	{
		// A drag clears onPressed, so releasing afterwards gives no tap.
		onPressed = false;
		pressTime = 0;
	}
}
