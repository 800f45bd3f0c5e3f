using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 该父类 实现拖拽接口
/// </summary>
public abstract class BaseDrag : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Derived drags keep this grab offset while moving when true, and snap the object's origin to
    /// the pointer when false. offset holds object position minus pointer world position from drag
    /// start.
    /// </summary>
    [Header("是否精准拖拽！")]
    public bool m_isPrecision = true;

    /// <summary>
    /// 物体与鼠标的相对坐标
    /// </summary>
    [SerializeField]
    protected Vector3 offset = Vector3.zero;

    /// <summary>
    /// 鼠标移入触发
    /// </summary>
    public abstract void OnPointerEnter(PointerEventData eventData);
    /// <summary>
    /// 鼠标移出触发
    /// </summary>
    public abstract void OnPointerExit(PointerEventData eventData);
    /// <summary>
    ///拖拽开始触发一次
    /// </summary>
    public abstract void OnBeginDrag(PointerEventData eventData);

    /// <summary>
    /// 拖拽时触发
    /// </summary>
    public abstract void OnDrag(PointerEventData eventData);

    /// <summary>
    /// 拖拽结束
    /// </summary>
    public abstract void OnEndDrag(PointerEventData eventData);
}
