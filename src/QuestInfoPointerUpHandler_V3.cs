/*
 * Forwards a pointer release to a UnityEvent set in the inspector, but only when no tutorial
 * controller instance exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class QuestInfoPointerUpHandler_V3 : MonoBehaviour, IPointerUpHandler
{
    public UnityEvent eventPointerUp;

    /// <summary>
    /// マウスが離された時
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        if(TutorialProcessController_V3.INSTANCE==null)
        {
            eventPointerUp.Invoke();
        }
    }
}
