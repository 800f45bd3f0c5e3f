/*
 * Relays each scroll over this UI element to the inspector-assignable scroll event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class ScrollEvent : MonoBehaviour,IScrollHandler {
    public UnityEvent scroll=new UnityEvent();

    public void OnScroll(PointerEventData eventData)
    {
        scroll.Invoke();
    }
}
