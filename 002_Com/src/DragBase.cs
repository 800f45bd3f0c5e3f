/*
 * Drags a UI RectTransform with the pointer. On press it records the target's local position and
 * the pointer position in the parent's local space. Each drag event then places the target at that
 * start position plus the pointer's movement since the press. Awake must run first to resolve the
 * target (this object when none is assigned) and its parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 拖拽基类
/// </summary>
public class DragBase : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    // Vector2的Instantiate Local Pointer Position属性
    private Vector2 Local_Pointer_Position;
    // Vector3的Instantiate Panel Local Position属性
    private Vector3 Panel_Local_Position;
    // RectTransform的Target Object属性
    public RectTransform targetObject;
    // RectTransform的Parent Rect Transform属性
    private RectTransform parentRectTransform;
    // RectTransform的Target Rect Transform属性
    private RectTransform targetRectTransform;

    void Awake()
    {
        //获取物体自身的RectTransform
        if (targetObject == null)
        {
            targetObject = transform as RectTransform;
        }
        //获取物体父对象的RectTransform
        parentRectTransform = targetObject.parent as RectTransform;
        targetRectTransform = targetObject;
    }
    /// <summary>
    /// 鼠标点击时事件
    /// </summary>
    /// <param name="data"></param>
    public void OnPointerDown(PointerEventData data)
    {
        Panel_Local_Position = targetRectTransform.localPosition;
        // Both pointer points are measured in the parent's space because localPosition is relative
        // to the parent, so the offset can be added to it directly.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, data.position, data.pressEventCamera, out Local_Pointer_Position);
        //物体自身置顶
        targetObject.gameObject.transform.SetAsLastSibling();
    }
    /// <summary>
    /// 拖拽事件
    /// </summary>
    /// <param name="data"></param>
    public void OnDrag(PointerEventData data)
    {
        Vector2 Local_Mouse_Position;
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, data.position, data.pressEventCamera, out Local_Mouse_Position))
        {
            return;
        }
        // For example, pressed at (10,20) and now at (40,5), the offset is (30,-15).
        Vector3 offsetToOriginal = (Vector3)(Local_Mouse_Position - Local_Pointer_Position);

        targetObject.localPosition = Panel_Local_Position + offsetToOriginal;
    }
}
