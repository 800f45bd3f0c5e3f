/*
 * Lets a UI card be dragged with the pointer, zoomed with the mouse wheel while hovered, and eased
 * back toward a bounded area when not being dragged. The pointer handlers keep isDrag and isOn
 * current, and Update reads both each frame. During a drag only OnDrag moves the card. Otherwise
 * the wheel may rescale it and MoveBack nudges it toward the limits. Scale keeps fScale equal to
 * the x scale, so MoveBack can size the card's extent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class DragableCard : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
{
    public RectTransform _limintRect;
    RectTransform rt;
    /// <summary>
    /// World-space gap from the press point to the card's pivot, so the pivot does not jump under
    /// the pointer.
    /// </summary>
    Vector3 posOffset;
    // pc端拖拽滑动范围限制
    bool isDrag;
    public float ScaleMax = 4;
    public float ScaleMin = 1;
    float fScale = 1;
    /// <summary>
    /// MoveBack compares these with localPosition: LimitRight acts as the lower x bound and
    /// LimitLeft as the upper one, while LimitTop is the lower y bound and LimitBottom the upper
    /// one.
    /// </summary>
    float LimitLeft;
    float LimitRight;
    float LimitTop;
    float LimitBottom;
    bool isOn = false;

    void Awake()
    {
        rt = GetComponent<RectTransform>();
    }

    /// <summary>
    /// 在拖拽开始时执行
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        Vector3 v3 = new Vector3();
        //鼠标点击某点 相对于 某物体原点的 偏移量
        //物体 原坐标加上在屏幕中的向量的值 就是该物体当前在屏幕中的位置
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out v3))
        {
            posOffset = rt.transform.position - v3;
        }
        isDrag = true;
    }

    private void Update()
    {
        float fDetla = Input.GetAxis("Mouse ScrollWheel");
        // Outside a drag, MoveBack runs every frame, so a card left beyond the bounds keeps easing
        // back; the wheel only zooms while the pointer is over the card.
        if (!isDrag)
        {
            // 缩放
            if (fDetla != 0 && isOn)
            {
                Scale(fDetla);
            }
            // 限制活动范围
            MoveBack(rt.gameObject);
        }
    }

    /// <summary>
    /// 指针进入时执行
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        isOn = true;
    }
    /// <summary>
    /// 指针退出时执行
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData)
    {
        isOn = false;
    }
    // 拖动
    public void OnDrag(PointerEventData eventData)
    {
        //该物体屏幕坐标 加上 鼠标拖拽向量
        Vector3 v3;
        if (isDrag)
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out v3))
            {
                rt.transform.position = posOffset + v3;
            }
    }

    /// <summary>
    /// 在拖拽结束时执行
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        posOffset = Vector3.zero;
        isDrag = false;
    }
    /// <summary>
    /// 限制活动范围
    /// </summary>
    /// <param name="objImg"></param>
    private void MoveBack(GameObject objImg)
    {
        // Each frame moves deltaTime × 10 of the remaining correction, so a correction of 50 at
        // deltaTime 0.02 moves 10 units and the card eases in over several frames.
        float x;
        float y;

        // 横向限制
        if (objImg.transform.localPosition.x < LimitRight - _limintRect.GetComponent<RectTransform>().rect.width / 2 * fScale)
        {
            // Half extents come from _limintRect's size times fScale: a width of 200 at fScale 2
            // gives 200, so with LimitRight 0 and x at -250 the correction is 0 - (-250 + 200) =
            // 50.
            x = LimitRight - (objImg.transform.localPosition.x + _limintRect.GetComponent<RectTransform>().rect.width / 2 * fScale);
        }
        else if (objImg.transform.localPosition.x > LimitLeft + _limintRect.GetComponent<RectTransform>().rect.width / 2 * fScale)
        {
            x = LimitLeft - (objImg.transform.localPosition.x - _limintRect.GetComponent<RectTransform>().rect.width / 2 * fScale);
        }
        else
        {
            x = 0;
        }
        // 纵向限制
        if (objImg.transform.localPosition.y > LimitBottom + _limintRect.GetComponent<RectTransform>().rect.height / 2 * fScale)
        {
            y = LimitBottom - (objImg.transform.localPosition.y - _limintRect.GetComponent<RectTransform>().rect.height / 2 * fScale);
        }
        else if (objImg.transform.localPosition.y < LimitTop - _limintRect.GetComponent<RectTransform>().rect.height / 2 * fScale)
        {
            y = LimitTop - (objImg.transform.localPosition.y + _limintRect.GetComponent<RectTransform>().rect.height / 2 * fScale);
        }
        else
        {
            y = 0;
        }

        // 移动
        objImg.transform.Translate(new Vector3(x, y, 0) * Time.deltaTime * 10f, Space.Self);
    }

    /// <summary>
    /// 缩放
    /// </summary>
    /// <param name="fDetla"></param>
    private void Scale(float fDetla)
    {
        Debug.Log(fDetla);
        // The wheel delta is added straight to the scale and then clamped, e.g. scale 1 with delta
        // -0.1 gives 0.9, which is reset to ScaleMin 1.
        rt.transform.localScale = new Vector3(rt.transform.localScale.x + fDetla,
       rt.transform.localScale.y + fDetla, 1);
        if (rt.transform.localScale.x < ScaleMin)
        {
            rt.transform.localScale = Vector3.one * ScaleMin;
        }
        else if (rt.transform.localScale.x > ScaleMax)
        {
            rt.transform.localScale = new Vector3(ScaleMax, ScaleMax, 1);
        }
        fScale = rt.transform.localScale.x;
    }
}
