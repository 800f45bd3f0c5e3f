/*
 * Drags a 3D object across a plane parallel to the camera screen. OnBeginDrag raycasts from the
 * mouse against the object's own layer. On a hit it enables dragging, saves the object's screen
 * depth and records the offset to the mouse point at that depth. OnDrag then maps the mouse back
 * into the world at that same depth.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ModelDragSelf : BaseDrag
{
    // Layer的名称
    private string LayerName;
    private Vector3 targetScreenPoint;


    [SerializeField]
    private bool isDrag = false;

    private void Start()
    {
        // Cached once, so the raycast mask uses the layer the object has at Start.
        LayerName = LayerMask.LayerToName(this.gameObject.layer);
    }
    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (CheckGameObject())
        {
            Vector3 temp = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPoint.z));
            offset = this.transform.position - temp;
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (isDrag)
        {
            //这两句表示： 得到屏幕的坐标，世界坐标，根据你的鼠标的x和y结合z轴的深度得到一个目标位置，
            //然后转为世界坐标，如果不是很理解工作原理的话，大家可以将z传一个固定值，看下会有什么变化
            Vector3 screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPoint.z);
            // Using the saved depth keeps the object's distance from the camera fixed while it
            // follows the mouse.
            Vector3 v3 = Camera.main.ScreenToWorldPoint(screenPoint);
            //之前存储的偏移值加上你目标的v3的坐标 即为你要拖拽到的位置
            if (m_isPrecision)
            {
                transform.position = v3 + offset;
            }
            else
            {
                transform.position = v3;
            }
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {

    }

    private bool CheckGameObject()
    {
        // 射线检测是否选择到拖拽物体
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        // The hit is filtered only by layer, so any collider on that layer starts the drag.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, LayerMask.GetMask(LayerName)))
        {
            isDrag = true;
            // 可以查看射线在 场景视图 中显示的绘制出的射线
            Debug.DrawLine(ray.origin, hit.point);
            targetScreenPoint = Camera.main.WorldToScreenPoint(this.transform.position);
            return true;
        }
        return false;
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
    }
}
