/*
 * Forwards each pointer release on this object to the handlers registered on eventPointerUp.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class OptionPointerUP_V3 : MonoBehaviour , IPointerUpHandler
{
	#region PointerEvent定義群
	public UnityEvent eventPointerUp;
	#endregion
	
	public void OnPointerUp(PointerEventData ped)
	{
		eventPointerUp.Invoke();
	}
}
