/*
 * Turns a press and release into a tap event while passing drags on to a ScrollRect, so a list
 * item can be tapped without blocking scrolling. OnPointerDown records the start point and clears
 * the drag flag, and any drag start, drag end or pointer exit sets it again. OnPointerUp fires
 * eventPointer only when the flag is still clear and the pointer moved at most 100 units.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointerUpButton_V3 : MonoBehaviour,IDragHandler ,IEndDragHandler, IPointerUpHandler, IPointerDownHandler, IBeginDragHandler, IPointerExitHandler {
	
	public UnityEngine.Events.UnityEvent eventPointer;
    [SerializeField]
    private ScrollRect scrollRect;

    private bool drag = false;

    private Vector2 startTapPosition;
    /// <summary>
    /// Example: pressing at (0,0) and releasing at (80,60) gives a distance of 100, which is not
    /// greater than this limit, so a tap can still fire.
    /// </summary>
    private float MaxDistance = 100f;

    // UIセットする
    public void Init(ScrollRect rect) {
        scrollRect = rect;//ScrollRect
    }

    public void OnPointerDown(PointerEventData eventData) {
        startTapPosition = eventData.position;
        drag = false;
    }

    public void OnPointerUp(PointerEventData ped) {
        float distance = Vector2.Distance(startTapPosition, ped.position);

        if( distance > this.MaxDistance ) {
            return; // スクロールの指先移動）だった場合、何もしない
        }

        if( !drag ) {
            this.eventPointer.Invoke(); // 有効な Tap だった場合、イベント通知する
        }
    }

    /// <summary>
    /// Calls the drag.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnDrag(PointerEventData eventData) {
		// While a tutorial controller instance exists, drags are not forwarded and the list does
		// not scroll.
		if(TutorialProcessController_V3.INSTANCE==null){
	        scrollRect.OnDrag( eventData ); // スクロールにイベント横流し
		}
    }

    /// <summary>
    /// スクロール開始.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnBeginDrag(PointerEventData eventData) {
		drag = true;
		if(TutorialProcessController_V3.INSTANCE==null){
	        scrollRect.OnBeginDrag( eventData ); // スクロールにイベント横流し
		}
    }
	/// <summary>
	/// スクロール終了
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnEndDrag(PointerEventData eventData) {
	    drag = true;
		if(TutorialProcessController_V3.INSTANCE==null){
	        scrollRect.OnEndDrag( eventData ); // スクロールにイベント横流し
		}
	}
	
	public void OnPointerExit(PointerEventData eventData) {
		drag = true;
	}
}
