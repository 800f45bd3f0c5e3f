/*
 * Lets a UI element be dragged by its own RectTransform, but only when the press landed on this
 * object itself rather than on a child. In precise mode the pointer keeps its grab point through
 * offset; otherwise the pivot snaps to the pointer. A custom cursor is shown while hovering the
 * object and is reset on exit or when a drag ends elsewhere.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class UIDragSelf : BaseDrag
{
    private RectTransform m_rt;


    // 鼠标指针 texture

    public Texture2D cursorSp;

    void Start()
    {
        m_rt = transform.GetComponent<RectTransform>();
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log(eventData.pointerPress);
        if (eventData.pointerPressRaycast.gameObject != this.gameObject)
        {
            Debug.Log("只能点击父物体变化");
            return;
        }
        //鼠标点击某点 相对于 某物体原点的 偏移量
        //物体 原坐标加上在屏幕中的向量的值 就是该物体当前在屏幕中的位置
        //以下用来实现，不在世界坐标系转化的拖拽

        //该物体屏幕坐标 加上 鼠标拖拽向量
        Vector3 v3;
        // offset is refreshed only in precise mode, which is also the only mode where OnDrag reads
        // it.
        if (m_isPrecision && RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform,
            eventData.position, eventData.pressEventCamera, out v3)) // 精准拖拽
        {
            // 拖拽前的物体屏幕坐标与射线鼠标点击的屏幕坐标的偏移量
            offset = transform.position - v3;
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Debug.Log(eventData.pointerPressRaycast.gameObject);
        // 只能点击父物体变化
        if (eventData.pointerPressRaycast.gameObject != this.gameObject)
        {
            Debug.Log("只能点击父物体变化");
            return;
        }

        if (m_isPrecision)
        {
            Vector3 v3 = Vector3.zero;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rt, eventData.position, eventData.pressEventCamera, out v3)) // 精准拖拽
            {
                m_rt.position = v3 + offset;
            }
        }
        else
        {
            Vector3 v3 = Vector3.zero;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_rt, eventData.position, eventData.pressEventCamera, out v3))//粗糙拖拽 不需要考虑点击点与物体原点偏移
            {
                m_rt.position = v3;
            }

        }

    }


    public override void OnEndDrag(PointerEventData eventData)
    {
        // 只能点击父物体变化
        if (eventData.pointerCurrentRaycast.gameObject == this.gameObject)
        {
            return;
        }
        // A null texture restores the default cursor; the hotspot at (0,0) is the texture's
        // top-left corner, and releasing over this object keeps the current cursor.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        // 只能点击父物体变化
        Debug.Log(eventData.pointerEnter);
        // Hover tests the current raycast target, so entering a child leaves the cursor unchanged.
        if (eventData.pointerCurrentRaycast.gameObject != this.gameObject)
        {
            Debug.Log("只能点击父物体变化");
            return;
        }
        // Without an assigned texture, hovering changes nothing.
        if (cursorSp == null)
        {
            return;
        }
        //鼠标点击某点 相对于 某物体原点的 偏移量
        //物体 原坐标加上在屏幕中的向量的值 就是该物体当前在屏幕中的位置
        //拖拽效果
        Vector3 v3;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform,
            eventData.position, eventData.pressEventCamera, out v3)) // 精准拖拽
        {
            Cursor.SetCursor(cursorSp, Vector2.zero, CursorMode.Auto);
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }
}
