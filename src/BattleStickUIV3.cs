/*
 * Acts as a virtual joystick knob. The drag handlers add up pointer deltas and hold the knob's
 * local position within a circle of radius range. Value reports that position divided by range,
 * with y inverted. TouchID holds the dragging pointer's id, or -1 when idle, and ending a drag or
 * calling Reset snaps the knob back to its starting position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BattleStickUIV3
    : MonoBehaviour
    , IDragHandler
    , IEndDragHandler
    , IBeginDragHandler
{
    RectTransform rect;
    Vector3 origin;
    Vector2 drag;

    [SerializeField]
    float range = 80f;

    public bool IsTouch 
    {
        get { return 0 <= TouchID; }
    }

    public int TouchID
    {
        get;
        private set;
    }

    public Vector2 Value
    {
        get 
        {
            if (!IsTouch) return Vector2.zero;

            var v = rect.localPosition;
            
            // For example, a knob at (40, -80) with range 80 gives (0.5, 1).
            return new Vector2(v.x / range, -v.y / range);
        }
    }

    void Awake()
    {
        rect = GetComponent<RectTransform>();
        origin = rect.localPosition;
        TouchID = -1;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        TouchID = eventData.pointerId;
    }

    public void OnDrag(PointerEventData eventData)
    {
        var p = rect.localPosition;
        drag.x += eventData.delta.x;
        drag.y += eventData.delta.y;
        // The summed drag is measured from the start position, and past range it is projected onto
        // the circle's edge; for example, with range 80 and origin at zero, a drag of (120, 0)
        // places the knob at (80, 0).
        var d = new Vector2(drag.x - origin.x, drag.y - origin.y);
        var mag = d.magnitude;

        if (range < mag)
        {
            var atan = Mathf.Atan2(d.y, d.x);
            p.x = Mathf.Cos(atan) * range;
            p.y = Mathf.Sin(atan) * range;
        }
        else
        {
            p = drag;
        }

        rect.localPosition = p;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        rect.localPosition = origin;
        drag = Vector2.zero;
        TouchID = -1;
    }

    public void Reset()
    {
        rect.localPosition = origin;
        drag = Vector2.zero;
        TouchID = -1;
    }
}
