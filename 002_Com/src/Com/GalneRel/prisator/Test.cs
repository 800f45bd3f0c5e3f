/*
 * Tracks whether a pointer is held on this UI element: a press runs OrderName._tishiBtnCallBack
 * when it is set and raises isClick, and a release clears isClick. Awake stores the component in
 * _instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Com.GalneRel.prisator
{
    public class Test : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public static Test _instance;
        public bool isClick;
        private Test()
        {
        }
        private void Awake()
        {
            _instance = this;
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            if (OrderName._tishiBtnCallBack != null)
            {
                isClick = true;
                OrderName._tishiBtnCallBack();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isClick = false;
        }

    }
}
