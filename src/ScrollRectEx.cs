/*
 * Extends ScrollRect to report a short drag as a click: OnBeginDrag records the start point, and
 * OnEndDrag invokes the listeners added by SetClickEvent when the end point lies less than 50
 * units away.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScrollRectEx : ScrollRect {
	public class ScrollRectExEvent : UnityEvent<PointerEventData> {}
	private const float MAX_DISTANCE = 50f;

	private Vector2 startPos;
	private ScrollRectExEvent onClicked = new ScrollRectExEvent();

	public override void OnBeginDrag(PointerEventData eventData) {
		startPos = eventData.position;
		base.OnBeginDrag(eventData);
	}

	public override void OnEndDrag(PointerEventData eventData) {
		base.OnEndDrag(eventData);

		float distance = Vector2.Distance(startPos, eventData.position);

		if(distance < MAX_DISTANCE) {
			onClicked.Invoke(eventData);
		}
	}
	public void SetClickEvent(UnityAction<PointerEventData> action) {
		this.onClicked.AddListener(action);
	}
}
