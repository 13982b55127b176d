/*
 * Turns pointer input on a UI element into two events: releasing fires eventTap, and holding for
 * half a second fires eventLongTap from Update. Dragging cancels both by clearing the pressed flag
 * and the timer. A long tap also clears onPressed, so the pointer-up that follows fires no tap.
 */
using UnityEngine;

public class QuestGroupPanel_V3 : MonoBehaviour, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IEventSystemHandler, UnityEngine.EventSystems.IPointerUpHandler, UnityEngine.EventSystems.IPointerDownHandler
{
    [SerializeField]
    private UnityEngine.Events.UnityEvent eventTap;
    [SerializeField]
    private UnityEngine.Events.UnityEvent eventLongTap;

    private bool onPressed = false;
    private float pressTime = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (onPressed)
        {
            // The timer grows only while pressed; pointer-up and drag both reset it to zero.
            pressTime += Time.deltaTime;
            if (pressTime >= 0.5f)
            {
                eventLongTap.Invoke();
                onPressed = false;
                pressTime = 0;
            }
        }
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData ped)
    {
        onPressed = true;
    }

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData ped)
    {
        if (onPressed)
        {
            eventTap.Invoke();
        }
        onPressed = false;
        pressTime = 0;
    }

    public void OnDrag(UnityEngine.EventSystems.PointerEventData ped)
    {
        onPressed = false;
        pressTime = 0;
    }
}
